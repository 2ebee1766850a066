using System;
using System.Windows.Forms;

namespace zunplex
{
    /// <summary>
    /// Asks what to do with a missing song: remove it, keep it, or quit the program. The list
    /// below the buttons holds the missing songs still to be answered.
    /// </summary>
    public partial class SongNotFoundDialog : Form
    {
        private SongNotFoundDialogResult result = new SongNotFoundDialogResult();

        public SongNotFoundDialog(string text, string song, string question, string title)
        {
            InitializeComponent();
            labelText.Text = text;
            labelSong.Text = song;
            labelQuestion.Text = question;
            Text = title;
        }

        public SongNotFoundDialogResult ShowIt(IWin32Window owner)
        {
            ShowDialog(owner);
            result.doAlways = checkBoxDoAlways.Checked;
            return result;
        }

        private void buttonRemove_Click(object sender, EventArgs e) { result.deleteSong = true; Close(); }

        private void buttonKeep_Click(object sender, EventArgs e) { Close(); }

        private void buttonQuit_Click(object sender, EventArgs e) { result.quit = true; Close(); }
    }
}
