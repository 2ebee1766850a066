using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace zunplex.Tests
{
    /// <summary>
    /// Sets up a folder with songs, a playlist and a target, starts the main window as Program
    /// does, and answers the windows it opens the way a user clicks.
    /// </summary>
    public class Ui : IDisposable
    {
        public readonly string Root = Path.Combine(Path.GetTempPath(), "zunplex-" + Guid.NewGuid().ToString("N"));
        public string Zpl { get { return Win(Root + "/list.zpl"); } }
        public string Target { get { return Root + "/target"; } }
        public MainForm Form;
        /// <summary>Texts of the windows answered so far.</summary>
        public readonly List<string> Seen = new List<string>();
        readonly List<Form> answered = new List<Form>();

        public Ui()
        {
            answered.AddRange(Application.OpenForms.Cast<Form>());
            Directory.CreateDirectory(Target);
            Environment.CurrentDirectory = Root;
            Song("Artist/Album/a.mp3", 3000);
            Song("Artist/Album/b.mp3", 2000);
            Song("Other/Best/c.mp3", 1000);
            WriteZpl("Artist/Album/a.mp3", "Artist/Album/b.mp3", "Other/Best/c.mp3");
            Set("", "", 0, 1, false, false, true);
        }

        /// <summary>A path the way a playlist writes it: backslashes, no drive letter.</summary>
        public static string Win(string path) { return path.Replace('/', '\\'); }

        public string Src(string song) { return Win(Root + "/music/" + song); }

        public void Song(string song, int size)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Root + "/music/" + song));
            File.WriteAllBytes(Root + "/music/" + song, new byte[size]);
        }

        public void WriteZpl(params string[] songs)
        {
            File.WriteAllText(Root + "/list.zpl", "<?zpl version=\"2.0\"?>\n<smil>\n<head><title>list</title></head>\n<body>\n<seq>\n"
                + string.Concat(songs.Select(s => "<media src=\"" + Src(s) + "\" duration=\"" + s.Length + "\"/>\n"))
                + "<media src=\"zunemp:1\" duration=\"1\"/>\n</seq>\n</body>\n</smil>\n");
        }

        public void Set(string zpl, string target, int mode, decimal number, bool overwrite, bool m3u, bool keepTrack)
        {
            Properties.Settings s = Properties.Settings.Default;
            s.playlistFilename = zpl; s.targetPathname = target; s.SubDirTypeListboxIndex = mode; s.subdirsLevel = number;
            s.forceOverwrite = overwrite; s.CreateM3U = m3u; s.KeepTrackOfDels = keepTrack;
        }

        /// <summary>Starts the main window with the playlist and target set, as a saved session would.</summary>
        public MainForm Start(Func<Form, string> answer = null)
        {
            Set(Zpl, Target, 0, 1, false, false, true);
            return StartAsIs(answer);
        }

        public MainForm StartAsIs(Func<Form, string> answer = null)
        {
            Answering(answer, () => { Form = new MainForm(); Form.Show(); });
            Pump(() => true);
            return Form;
        }

        public T Get<T>(string name) where T : class
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public).GetValue(Form);
        }

        public void Click(string button, Func<Form, string> answer = null)
        {
            Answering(answer, () => Get<Button>(button).PerformClick());
        }

        public void Menu(string item, Func<Form, string> answer = null)
        {
            Answering(answer, () => Get<ToolStripMenuItem>(item).PerformClick());
        }

        public void Type(string box, string text, Func<Form, string> answer = null)
        {
            Answering(answer, () => Get<TextBox>(box).Text = text);
        }

        /// <summary>Calls a protected or private method, as the window's own events do.</summary>
        public static void Call(object target, string method, params object[] args)
        {
            target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(target, args);
        }

        /// <summary>Puts an xdg-open on the PATH that writes what the desktop is handed into opened.txt.</summary>
        public void RecordDesktop()
        {
            Directory.CreateDirectory(Root + "/bin");
            File.WriteAllText(Root + "/bin/xdg-open", "#!/bin/sh\necho \"$1\" >> " + Root + "/opened.txt\n");
            Process.Start("chmod", "+x " + Root + "/bin/xdg-open").WaitForExit();
            Environment.SetEnvironmentVariable("PATH", Root + "/bin:" + Environment.GetEnvironmentVariable("PATH"));
        }

        public string[] Opened(int count)
        {
            Pump(() => File.Exists(Root + "/opened.txt") && File.ReadAllLines(Root + "/opened.txt").Length >= count);
            return File.ReadAllLines(Root + "/opened.txt");
        }

        public DataGridView Grid { get { return Get<DataGridView>("dataGridView1"); } }

        public List<string> Column(string name)
        {
            return Grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells[name].Value)).ToList();
        }

        /// <summary>
        /// Runs action while a timer on this thread answers each new window: answer gets the window
        /// and returns the text of the button to click.
        /// </summary>
        public void Answering(Func<Form, string> answer, Action action)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            timer.Tick += delegate { AnswerOpenWindows(answer); };
            timer.Start();
            try { action(); }
            finally { timer.Stop(); timer.Dispose(); }
        }

        void AnswerOpenWindows(Func<Form, string> answer)
        {
            List<Form> open;
            // The copy worker may open a window on its own thread while this one reads the list; the next tick tries again.
            try { open = Application.OpenForms.Cast<Form>().ToList(); } catch (InvalidOperationException) { return; }
            foreach (Form f in open)
            {
                if (f is MainForm || f is Progress || f is InfoBubble || answered.Contains(f) || !f.Visible) { continue; }
                answered.Add(f);
                string text = TextOf(f);
                Seen.Add(text);
                string choice = answer == null ? "OK" : answer(f);
                f.BeginInvoke((MethodInvoker)delegate
                {
                    foreach (Control c in All(f)) { if (c is CheckBox && c.Text.StartsWith("Do this always") && choice.EndsWith("+always")) { ((CheckBox)c).Checked = true; } }
                    All(f).OfType<Button>().First(b => b.Text == choice.Replace("+always", "")).PerformClick();
                });
            }
        }

        public static IEnumerable<Control> All(Control c)
        {
            foreach (Control child in c.Controls) { yield return child; foreach (Control g in All(child)) { yield return g; } }
        }

        /// <summary>The window's title and texts; a message box keeps its text in a private field.</summary>
        public static string TextOf(Form f)
        {
            FieldInfo message = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
            string texts = message != null ? (string)message.GetValue(f) : string.Join("\n", All(f).OfType<Label>().Select(l => l.Text));
            return f.Text + "\n" + texts;
        }

        /// <summary>Lets the window handle its messages until done() holds, for at most 20 seconds.</summary>
        public void Pump(Func<bool> done, Func<Form, string> answer = null)
        {
            Answering(answer, () =>
            {
                DateTime end = DateTime.Now.AddSeconds(20);
                do { Application.DoEvents(); Thread.Sleep(20); } while (!done() && DateTime.Now < end);
                Application.DoEvents();
            });
            Assert.True(done(), "timed out; open: " + string.Join(", ", Application.OpenForms.Cast<Form>().Select(f => f.GetType().Name + ":" + f.Visible)) + "; answered: " + string.Join(" | ", Seen));
        }

        public void Dispose()
        {
            if (Form != null && !Form.IsDisposed) { Form.Close(); Form.Dispose(); }
            Environment.CurrentDirectory = Path.GetTempPath();
            try { Directory.Delete(Root, true); } catch (IOException) { }
        }
    }
}
