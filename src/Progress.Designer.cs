using System.Windows.Forms;

namespace zunplex
{
    public partial class Progress : System.Windows.Forms.Form
    {
        public Label labelFrom;
        public Label labelTo;
        public Label labelNumbers;
        public ProgressBar progressBar1;
        private Button buttonCancel;

        private void InitializeComponent()
        {
            this.labelFrom = new System.Windows.Forms.Label();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelNumbers = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            this.labelFrom.Location = new System.Drawing.Point(12, 9);
            this.labelFrom.Name = "labelFrom";
            this.labelFrom.Size = new System.Drawing.Size(460, 30);
            this.labelFrom.TabIndex = 0;
            this.labelTo.Location = new System.Drawing.Point(12, 42);
            this.labelTo.Name = "labelTo";
            this.labelTo.Size = new System.Drawing.Size(460, 30);
            this.labelTo.TabIndex = 1;
            this.labelNumbers.Location = new System.Drawing.Point(12, 78);
            this.labelNumbers.Name = "labelNumbers";
            this.labelNumbers.Size = new System.Drawing.Size(100, 23);
            this.labelNumbers.TabIndex = 2;
            this.progressBar1.Location = new System.Drawing.Point(118, 78);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(268, 23);
            this.progressBar1.TabIndex = 3;
            this.buttonCancel.Location = new System.Drawing.Point(397, 78);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 4;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            this.ClientSize = new System.Drawing.Size(484, 113);
            this.Controls.Add(this.labelFrom);
            this.Controls.Add(this.labelTo);
            this.Controls.Add(this.labelNumbers);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Progress";
            this.ShowInTaskbar = false;
            this.Text = "zunplex - Transfer";
            this.ResumeLayout(false);
        }
    }
}
