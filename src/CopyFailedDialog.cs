using System;
using System.Windows.Forms;

namespace zunplex
{
    /// <summary>
    /// Shows why a song could not be copied and waits for the answer, which it leaves in
    /// result: 0 Cancel the transfer, 1 Retry the song, 2 Skip it.
    /// </summary>
    public partial class CopyFailedDialog : Form
    {
        public static int result;

        public CopyFailedDialog(string message)
        {
            InitializeComponent();
            labelMessage.Text = message;
            result = 0;
            ShowDialog();
        }

        private void buttonCancel_Click(object sender, EventArgs e) { result = 0; Close(); }

        private void buttonRetry_Click(object sender, EventArgs e) { result = 1; Close(); }

        private void buttonSkip_Click(object sender, EventArgs e) { result = 2; Close(); }
    }
}
