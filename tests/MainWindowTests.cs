/*
 * Drives the main window through its controls and checks what each action leaves on screen, on
 * disk, and in the saved settings and saved-links files. Controls, menu items and dialog buttons
 * are looked up by name or text strings, so these strings must follow any renaming in the designer
 * files or in the message texts. Messages appear in Seen as caption, newline, text, so an empty
 * caption leaves a leading "\n", as in "\nFailed to open directory".
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace zunplex.Tests
{
    public class MainWindowTests
    {
        [Fact]
        public void StartRestoresTheSavedSessionAndReadsItsPlaylist()
        {
            using (var ui = new Ui())
            {
                // One saved pair, the same zpl and target the window starts with, so the Load menu
                // at the end must hold exactly that entry, written as "zpl > target".
                File.WriteAllText(ui.Root + "/zunplexSavedLinks.xml", "<ArrayOfSavedLink><SavedLink><sourcePath>" + ui.Zpl + "</sourcePath><targetPath>" + ui.Target + "</targetPath></SavedLink></ArrayOfSavedLink>");
                // The arguments follow the order of the asserts below: zpl, target, folder mode 4,
                // number 3, force overwrite, create M3U, keep track of deletions.
                ui.Set(ui.Zpl, ui.Target, 4, 3, true, true, false);
                ui.StartAsIs();

                // Matches the full title, so changing the version shown there means changing this
                // line.
                Assert.Equal("zunplex - Ver. 12", ui.Form.Text);
                Assert.Equal(ui.Zpl, ui.Get<TextBox>("textBoxZpl").Text);
                Assert.Equal(ui.Target, ui.Get<TextBox>("textBoxTarget").Text);
                Assert.Equal(4, ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex);
                Assert.Equal(3, ui.Get<NumericUpDown>("numericSelectorNumber").Value);
                Assert.True(ui.Get<CheckBox>("checkBoxForceOverwrite").Checked);
                Assert.True(ui.Get<CheckBox>("checkBoxCreateM3U").Checked);
                Assert.False(ui.Get<CheckBox>("checkBoxKeepTrackOfDels").Checked);
                // The grid lists the songs in the order the playlist file gives them.
                Assert.Equal(new[] { ui.Src("Artist/Album/a.mp3"), ui.Src("Artist/Album/b.mp3"), ui.Src("Other/Best/c.mp3") }, ui.Column("FullSourcePath"));
                // Only the ending is checked because the amount of free space differs from machine
                // to machine.
                Assert.EndsWith(" GB free", ui.Get<Label>("labelDiskSpace").Text);
                Assert.Equal(ui.Zpl + " > " + ui.Target, ui.Get<ToolStripMenuItem>("loadSavedPairToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single().Text);
            }
        }
    
        [Fact]
        public void SelectZplReadsThePickedPlaylist()
        {
            using (var ui = new Ui())
            {
                ui.StartAsIs();
                // The user's music folder may be missing here; the dialog then starts in the playlist's folder.
                ui.Get<OpenFileDialog>("openFileDialog1").InitialDirectory = ui.Root;
                // The callback types the playlist path into the dialog's last empty combo box and
                // answers Open, standing in for the user picking the file.
                ui.Click("buttonSelectZpl", f => { Ui.All(f).OfType<ComboBox>().Last(c => c.Text == "").Text = ui.Root + "/list.zpl"; return "Open"; });

                Assert.Equal(new[] { ui.Src("Artist/Album/a.mp3"), ui.Src("Artist/Album/b.mp3"), ui.Src("Other/Best/c.mp3") }, ui.Column("FullSourcePath"));
                Assert.Equal(new[] { "3000", "2000", "1000" }, ui.Column("Size"));
                Assert.Equal("3 songs in zpl", ui.Get<Label>("labelZplSongs").Text);
                // The three sizes add up to 6000 bytes, which shown in MB to two decimals gives
                // 0.01, whether the divisor is 1,000,000 or 1,048,576.
                Assert.Equal("0.01 MB", ui.Get<Label>("labelZplSize").Text);
                Assert.Equal("3 files from " + ui.Root + "/list.zpl added", ui.Get<ToolTip>("toolTip1").GetToolTip(ui.Grid));
            }
        }

        [Fact]
        public void ReloadShowsTheZplAsItIsNowOnDisk()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                ui.WriteZpl("Other/Best/c.mp3");
                ui.Click("button2");
                Assert.Equal(new[] { ui.Src("Other/Best/c.mp3") }, ui.Column("FullSourcePath"));
                // The label text is matched exactly, including its fixed wording for a single
                // song.
                Assert.Equal("1 songs in zpl", ui.Get<Label>("labelZplSongs").Text);
            }
        }

        [Fact]
        public void SetTargetShowsItsContentsAndTheTimerKeepsTheButtonsInLine()
        {
            using (var ui = new Ui())
            {
                // Starts with an empty target, so nothing about the target is shown until the test
                // types one.
                ui.Set(ui.Zpl, "", 0, 1, false, false, true);
                ui.StartAsIs();
                Directory.CreateDirectory(ui.Target + "/sub");
                // One folder and one file, hence "1 files and 1 directorys found"; the zunplex.xml
                // file is also what enables the analyze-target button, and deleting it below
                // disables that button again.
                File.WriteAllText(ui.Target + "/zunplex.xml", "");
                ui.Type("textBoxTarget", ui.Target);
                // The folder dialog is cancelled, so the path typed above stays in place and is
                // the one examined.
                ui.Click("buttonSelectTarget", f => "Cancel");

                Assert.Equal("1 files and 1 directorys found", ui.Get<ToolTip>("toolTip1").GetToolTip(ui.Get<TextBox>("textBoxTarget")));
                Assert.Matches(@"^\d+\.\d\d GB free$", ui.Get<Label>("labelDiskSpace").Text);
                // The buttons follow the target through the window's timer, not through the typing
                // itself, so these conditions are handed to Pump rather than asserted at once.
                ui.Pump(() => ui.Get<Button>("buttonTransfer").Enabled && ui.Get<Button>("buttonAnalyzeTarget").Enabled && ui.Get<Button>("buttonAnalyzePlaylist").Enabled);

                File.Delete(ui.Target + "/zunplex.xml");
                ui.Pump(() => !ui.Get<Button>("buttonAnalyzeTarget").Enabled);
                ui.Type("textBoxTarget", ui.Root + "/missing");
                // A target folder that does not exist both disables Transfer and turns the box's
                // text red.
                ui.Pump(() => !ui.Get<Button>("buttonTransfer").Enabled && ui.Get<TextBox>("textBoxTarget").ForeColor == System.Drawing.Color.Red);
            }
        }

        [Fact]
        public void OpenHandsTheTargetToTheDesktopAndSaysWhenThatFails()
        {
            using (var ui = new Ui())
            {
                ui.RecordDesktop();
                ui.Start();
                ui.Click("button1");
                // Opened(1) expects exactly one hand-over to the desktop, here the target folder
                // itself.
                Assert.Equal(new[] { ui.Target }, ui.Opened(1));

                ui.Type("textBoxTarget", ui.Root + "/missing");
                ui.Click("button1");
                // Single also proves that the first, successful open produced no message.
                Assert.StartsWith("\nFailed to open directory\r\n", ui.Seen.Single());
            }
        }

        [Fact]
        public void LinksHandTheirAddressesToTheDesktop()
        {
            using (var ui = new Ui())
            {
                ui.RecordDesktop();
                ui.Start();
                foreach (string link in new[] { "linkLabel1", "linkLabel2" })
                {
                    LinkLabel label = ui.Get<LinkLabel>(link);
                    // OnLinkClicked is protected, so it is called directly with each label's first
                    // link instead of by a real click.
                    Ui.Call(label, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(label.Links[0]));
                }
                // Sorted before comparing, so the order in which the two addresses reach the
                // desktop does not matter.
                Assert.Equal(new[] { "http://project-site.example/", "mailto:author@mail.example" }, ui.Opened(2).OrderBy(a => a));
            }
        }

        [Fact]
        public void DeleteEmptiesTheTargetOnlyWhenConfirmed()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                Directory.CreateDirectory(ui.Target + "/sub/deeper");
                File.WriteAllText(ui.Target + "/sub/deeper/x.mp3", "");
                File.WriteAllText(ui.Target + "/y.mp3", "");
                ui.Click("button4", f => "No");
                // Answering No leaves both top-level entries, the sub folder and y.mp3.
                Assert.Equal(2, Directory.GetFileSystemEntries(ui.Target).Length);
                ui.Click("button4", f => "Yes");
                // Answering Yes clears the nested folder as well, not only the top-level file.
                Assert.Empty(Directory.GetFileSystemEntries(ui.Target));
            }
        }

        /// <summary>
        /// CurrentCell is set first because the song menu's commands act on that row, as the
        /// deletions of rows 0 and 2 below show; the menu is closed again so it does not stay open
        /// over the later steps.
        /// </summary>
        static void RightClick(Ui ui, int row)
        {
            ui.Grid.CurrentCell = ui.Grid.Rows[row].Cells[0];
            Ui.Call(ui.Grid, "OnCellMouseUp", new DataGridViewCellMouseEventArgs(0, row, 5, 5, new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0)));
            ui.Get<ContextMenuStrip>("contextMenuStripSongInCell").Close();
        }

        [Fact]
        public void SongMenuDeletesFromZplOrDiskAndPlays()
        {
            using (var ui = new Ui())
            {
                ui.RecordDesktop();
                // c.mp3 is listed twice so that deleting it brings up the question about
                // duplicates.
                ui.WriteZpl("Artist/Album/a.mp3", "Artist/Album/b.mp3", "Other/Best/c.mp3", "Other/Best/c.mp3");
                ui.Start();
                RightClick(ui, 0);
                ui.Menu("playSongToolStripMenuItem");
                Assert.Equal(new[] { ui.Root + "/music/Artist/Album/a.mp3" }, ui.Opened(1));

                ui.Menu("deleteFromZplListToolStripMenuItem", f => "OK");
                Assert.Equal(new[] { ui.Src("Artist/Album/b.mp3"), ui.Src("Other/Best/c.mp3"), ui.Src("Other/Best/c.mp3") }, ui.Column("FullSourcePath"));
                // Deleting from the zpl only changes the list; the file stays on disk.
                Assert.True(File.Exists(ui.Root + "/music/Artist/Album/a.mp3"));

                RightClick(ui, 2);
                // Answering No to the duplicate question keeps all three rows; answering Yes below
                // removes both copies of c.mp3, leaving b.mp3 alone.
                ui.Menu("deleteFromZplListToolStripMenuItem", f => f.Text == "zunplex" ? "No" : "OK");
                Assert.Contains("c.mp3 was found more than once in zpl. Delete them all?", ui.Seen.Last());
                Assert.Equal(3, ui.Grid.Rows.Count);
                ui.Menu("deleteFromZplListToolStripMenuItem", f => f.Text == "zunplex" ? "Yes" : "OK");
                Assert.Equal(new[] { ui.Src("Artist/Album/b.mp3") }, ui.Column("FullSourcePath"));

                RightClick(ui, 0);
                ui.Menu("deleteSongFromHardDiskToolStripMenuItem", f => "OK");
                // Deleting from the hard disk removes the file, its line in the zpl and its row in
                // the grid.
                Assert.False(File.Exists(ui.Root + "/music/Artist/Album/b.mp3"));
                Assert.DoesNotContain("b.mp3", File.ReadAllText(ui.Root + "/list.zpl"));
                Assert.Equal(0, ui.Grid.Rows.Count);
            }
        }

        [Fact]
        public void SavedPairsAreSavedLoadedDeletedAndKeptAtClose()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                ToolStripMenuItem load = ui.Get<ToolStripMenuItem>("loadSavedPairToolStripMenuItem");
                ui.Menu("saveCurrentPairToolStripMenuItem");
                ui.Menu("saveCurrentPairToolStripMenuItem");
                // The second save of the same pair is refused, and Single shows that the first
                // save gave no message.
                Assert.Equal("\nThis pair of zpl & target already exists in the savedLink list", ui.Seen.Single());
                Assert.Equal(ui.Zpl + " > " + ui.Target, load.DropDownItems[0].Text);

                ui.Type("textBoxTarget", "");
                ui.Menu("saveCurrentPairToolStripMenuItem");
                Assert.Equal("\nYou must first select both playlist and target folder", ui.Seen.Last());
                ui.Type("textBoxZpl", "");
                ui.Grid.DataSource = null;
                // With the zpl box and the grid cleared, loading the saved pair has to fill in
                // both paths and read the playlist again, giving its 3 rows.
                load.DropDownItems[0].PerformClick();
                Assert.Equal(ui.Zpl, ui.Get<TextBox>("textBoxZpl").Text);
                Assert.Equal(ui.Target, ui.Get<TextBox>("textBoxTarget").Text);
                Assert.Equal(3, ui.Grid.Rows.Count);

                ui.Form.Close();
                // Closing the window writes the saved pairs to disk.
                Assert.Contains(ui.Target, File.ReadAllText(ui.Root + "/zunplexSavedLinks.xml"));
                ui.StartAsIs();
                // After a restart the current pair matches the saved one, so deleting the current
                // set empties the Load menu.
                ui.Menu("deleteCurrentSetFromSavedConnectionsToolStripMenuItem");
                Assert.Empty(ui.Get<ToolStripMenuItem>("loadSavedPairToolStripMenuItem").DropDownItems);
            }
        }

        [Fact]
        public void NumberIsUsedOnlyByFolderModesZeroOneAndFour()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                // Select is lazy, so each mode is set and the number box read in turn only while
                // ToArray runs, in the order 2, 3, 4, 1, 0.
                var enabled = new[] { 2, 3, 4, 1, 0 }.Select(mode => { ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex = mode; return ui.Get<NumericUpDown>("numericSelectorNumber").Enabled; });
                Assert.Equal(new[] { false, false, true, true, true }, enabled.ToArray());
            }
        }

        [Fact]
        public void SettingsComeBackAfterClosing()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex = 4;
                ui.Get<NumericUpDown>("numericSelectorNumber").Value = 5;
                ui.Get<CheckBox>("checkBoxForceOverwrite").Checked = true;
                ui.Get<CheckBox>("checkBoxCreateM3U").Checked = true;
                ui.Get<CheckBox>("checkBoxKeepTrackOfDels").Checked = false;
                ui.Type("textBoxTarget", ui.Root);
                ui.Form.Close();
                // These blanks are overwritten by Reload below, which reads back what was last
                // saved, so the next start shows the values that Close saved.
                ui.Set("", "", 0, 1, false, false, true);

                Properties.Settings.Default.Reload();
                ui.StartAsIs();
                // The 3 rows show that the restored zpl was read again at start.
                Assert.Equal(new object[] { ui.Zpl, ui.Root, 4, 5m, true, true, false, 3 }, new object[] {
                    ui.Get<TextBox>("textBoxZpl").Text, ui.Get<TextBox>("textBoxTarget").Text, ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex,
                    ui.Get<NumericUpDown>("numericSelectorNumber").Value, ui.Get<CheckBox>("checkBoxForceOverwrite").Checked,
                    ui.Get<CheckBox>("checkBoxCreateM3U").Checked, ui.Get<CheckBox>("checkBoxKeepTrackOfDels").Checked, ui.Grid.Rows.Count });
            }
        }
    }
}
