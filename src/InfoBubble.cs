using System.Drawing;
using System.Windows.Forms;

namespace zunplex
{
    /// <summary>
    /// A small window that shows a text over its owner while the owner does a slow step. It is
    /// painted at once, before the step blocks the owner's thread, and may be made and closed
    /// from another thread than the owner's.
    /// </summary>
    public partial class InfoBubble : Form
    {
        public InfoBubble(string text, Form owner)
        {
            InitializeComponent();
            labelText.Text = text;
            if (owner.InvokeRequired) { owner.Invoke((MethodInvoker)delegate { ShowOver(owner); }); }
            else { ShowOver(owner); }
        }

        private void ShowOver(Form owner)
        {
            Location = new Point(owner.Left + (owner.Width - Width) / 2, owner.Top + (owner.Height - Height) / 2);
            Show();
            Application.DoEvents();
            Refresh();
        }

        /// <summary>
        /// Takes the window away. A second call does nothing.
        /// </summary>
        public new void Close()
        {
            if (IsDisposed) { return; }
            if (InvokeRequired) { Invoke((MethodInvoker)base.Close); }
            else { base.Close(); }
        }
    }
}
