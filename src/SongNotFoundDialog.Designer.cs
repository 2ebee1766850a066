using System.Windows.Forms;

namespace zunplex
{
    public partial class SongNotFoundDialog : System.Windows.Forms.Form
    {
        private Label labelText;
        private Label labelSong;
        private Label labelQuestion;
        private CheckBox checkBoxDoAlways;
        private Button buttonRemove;
        private Button buttonKeep;
        private Button buttonQuit;
        public ListBox listBox1;

        private void InitializeComponent()
        {
            this.labelText = new System.Windows.Forms.Label();
            this.labelSong = new System.Windows.Forms.Label();
            this.labelQuestion = new System.Windows.Forms.Label();
            this.checkBoxDoAlways = new System.Windows.Forms.CheckBox();
            this.buttonRemove = new System.Windows.Forms.Button();
            this.buttonKeep = new System.Windows.Forms.Button();
            this.buttonQuit = new System.Windows.Forms.Button();
            this.listBox1 = new System.Windows.Forms.ListBox();
            this.SuspendLayout();
            this.labelText.Location = new System.Drawing.Point(12, 9);
            this.labelText.Name = "labelText";
            this.labelText.Size = new System.Drawing.Size(440, 16);
            this.labelText.TabIndex = 0;
            this.labelSong.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
            this.labelSong.Location = new System.Drawing.Point(12, 28);
            this.labelSong.Name = "labelSong";
            this.labelSong.Size = new System.Drawing.Size(440, 30);
            this.labelSong.TabIndex = 1;
            this.labelQuestion.Location = new System.Drawing.Point(12, 60);
            this.labelQuestion.Name = "labelQuestion";
            this.labelQuestion.Size = new System.Drawing.Size(440, 44);
            this.labelQuestion.TabIndex = 2;
            this.checkBoxDoAlways.Location = new System.Drawing.Point(12, 106);
            this.checkBoxDoAlways.Name = "checkBoxDoAlways";
            this.checkBoxDoAlways.Size = new System.Drawing.Size(440, 20);
            this.checkBoxDoAlways.TabIndex = 3;
            this.checkBoxDoAlways.Text = "Do this always (the same answer for all further songs)";
            this.buttonRemove.Location = new System.Drawing.Point(12, 134);
            this.buttonRemove.Name = "buttonRemove";
            this.buttonRemove.Size = new System.Drawing.Size(140, 26);
            this.buttonRemove.TabIndex = 4;
            this.buttonRemove.Text = "Remove song";
            this.buttonRemove.Click += new System.EventHandler(this.buttonRemove_Click);
            this.buttonKeep.Location = new System.Drawing.Point(162, 134);
            this.buttonKeep.Name = "buttonKeep";
            this.buttonKeep.Size = new System.Drawing.Size(140, 26);
            this.buttonKeep.TabIndex = 5;
            this.buttonKeep.Text = "Keep song (skip)";
            this.buttonKeep.Click += new System.EventHandler(this.buttonKeep_Click);
            this.buttonQuit.Location = new System.Drawing.Point(312, 134);
            this.buttonQuit.Name = "buttonQuit";
            this.buttonQuit.Size = new System.Drawing.Size(140, 26);
            this.buttonQuit.TabIndex = 6;
            this.buttonQuit.Text = "Quit zunplex";
            this.buttonQuit.Click += new System.EventHandler(this.buttonQuit_Click);
            this.listBox1.Location = new System.Drawing.Point(12, 200);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new System.Drawing.Size(440, 121);
            this.listBox1.TabIndex = 7;
            this.AcceptButton = this.buttonKeep;
            this.ClientSize = new System.Drawing.Size(464, 333);
            this.Controls.Add(this.labelText);
            this.Controls.Add(this.labelSong);
            this.Controls.Add(this.labelQuestion);
            this.Controls.Add(this.checkBoxDoAlways);
            this.Controls.Add(this.buttonRemove);
            this.Controls.Add(this.buttonKeep);
            this.Controls.Add(this.buttonQuit);
            this.Controls.Add(this.listBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SongNotFoundDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
