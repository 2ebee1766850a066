using System.Windows.Forms;

namespace zunplex
{
    public partial class CopyFailedDialog : System.Windows.Forms.Form
    {
        private Label labelMessage;
        private Button buttonRetry;
        private Button buttonSkip;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelMessage = new System.Windows.Forms.Label();
            this.buttonRetry = new System.Windows.Forms.Button();
            this.buttonSkip = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelMessage.Location = new System.Drawing.Point(12, 9);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new System.Drawing.Size(440, 70);
            this.labelMessage.TabIndex = 0;
            this.buttonRetry.Location = new System.Drawing.Point(12, 86);
            this.buttonRetry.Name = "buttonRetry";
            this.buttonRetry.Size = new System.Drawing.Size(140, 26);
            this.buttonRetry.TabIndex = 1;
            this.buttonRetry.Text = "Retry";
            this.buttonRetry.Click += new System.EventHandler(this.buttonRetry_Click);
            this.buttonSkip.Location = new System.Drawing.Point(162, 86);
            this.buttonSkip.Name = "buttonSkip";
            this.buttonSkip.Size = new System.Drawing.Size(140, 26);
            this.buttonSkip.TabIndex = 2;
            this.buttonSkip.Text = "Skip this song";
            this.buttonSkip.Click += new System.EventHandler(this.buttonSkip_Click);
            this.buttonCancel.Location = new System.Drawing.Point(312, 86);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(140, 26);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "Cancel transfer";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(464, 124);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonRetry);
            this.Controls.Add(this.buttonSkip);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CopyFailedDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "zunplex - Copy failed";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
