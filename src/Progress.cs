using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace zunplex
{
    /// <summary>
    /// Shows the transfer's progress; Cancel asks the copying worker to stop after its current song.
    /// </summary>
    public partial class Progress : Form
    {
        private BackgroundWorker worker;

        public Progress(BackgroundWorker worker)
        {
            InitializeComponent();
            this.worker = worker;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            worker.CancelAsync();
            buttonCancel.Enabled = false;
        }
    }
}
