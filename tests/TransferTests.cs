/*
 * Drives the main window through whole transfers of the three generated songs (a 3000, b 2000 and
 * c 1000 bytes). The checks cover the files written under the target, the grid's Status and
 * targetRelativePath columns, the closing message and the saved zunplex.xml record. Each test
 * builds its own Ui, which lays out the songs and playlist, and calls Start before touching any
 * control. Transfer clicks the button and waits for the copy worker and progress window to end.
 * Meanwhile Ui's timer answers each dialog with the button text the answer function returns, or OK
 * when none is given.
 */
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using Xunit;

namespace zunplex.Tests
{
    public class TransferTests
    {
        /// <summary>
        /// Waits for the button to be enabled first, since PerformClick on a disabled button raises
        /// no Click; whileRunning runs on this thread right after the click, before any message is
        /// pumped, so it sees the transfer just begun.
        /// </summary>
        static void Transfer(Ui ui, System.Func<Form, string> answer = null, System.Action whileRunning = null)
        {
            ui.Pump(() => ui.Get<Button>("buttonTransfer").Enabled);
            ui.Click("buttonTransfer");
            if (whileRunning != null) { whileRunning(); }
            // Done only when the worker is idle and the progress window is disposed, so every
            // dialog of the run has been answered before the asserts read Seen.
            ui.Pump(() => !ui.Get<BackgroundWorker>("backgroundWorkerCopy").IsBusy && ui.Get<Progress>("progress").IsDisposed, answer);
        }

        [Theory]
        [InlineData(0, 2, "music/Artist/Album/")]
        [InlineData(1, 2, "Artist/Album/")]
        [InlineData(2, 2, "")]
        [InlineData(3, 2, "{root}/music/Artist/Album/")]
        [InlineData(4, 4, "Artist/")]
        public void EachFolderModePlacesTheSongs(int mode, int number, string folder)
        {
            using (var ui = new Ui())
            {
                ui.Start();
                ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex = mode;
                ui.Get<NumericUpDown>("numericSelectorNumber").Value = number;
                Transfer(ui);

                // Example: for mode 3 the expected file is target + Root without its leading slash
                // + /music/Artist/Album/a.mp3, the source's full path repeated under the target.
                string relative = folder.Replace("{root}", ui.Root.TrimStart('/')) + "a.mp3";
                Assert.True(File.Exists(ui.Target + "/" + relative), relative);
                // The grid shows the first song's path with backslashes, and mode 3 keeps the
                // leading separator of the full path, hence the extra slash.
                Assert.Equal(Ui.Win((mode == 3 ? "/" : "") + relative), ui.Column("targetRelativePath")[0]);
                Assert.Equal(new[] { "copied", "copied", "copied" }, ui.Column("Status"));
            }
        }
    
        [Fact]
        public void TransferWritesM3uAndRecordAndSkipsExistingSongsUnlessOverwrite()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex = 2;
                ui.Get<CheckBox>("checkBoxCreateM3U").Checked = true;
                Transfer(ui);
                Assert.Equal("zunplex\nCopy finished!\r\nCopied: 3 / Skipped 0", ui.Seen.Last());
                Assert.Equal(new[] { "a.mp3", "b.mp3", "c.mp3" }, File.ReadAllLines(ui.Target + "/list.M3U"));
                SongInfoList record;
                using (var r = new StreamReader(ui.Target + "/zunplex.xml")) { record = (SongInfoList)new XmlSerializer(typeof(SongInfoList)).Deserialize(r); }
                Assert.Equal(new[] { "copied", "copied", "copied" }, record.list.Select(s => s.Status));
                // The record keeps full source paths in backslash form while mode 2 stores bare
                // file names as relative paths.
                Assert.Equal(new[] { ui.Src("Artist/Album/a.mp3"), "b.mp3" }, new[] { record.list[0].FullSourcePath, record.list[1].targetRelativePath });
                Assert.Equal(ui.Zpl, record.zplOriginPath);
                Assert.Equal(2, record.OneOfFiveSetting);
                Assert.Equal(1, record.FolderPathAmount);

                // b and c already exist from the first run, so with a also present all three count
                // as skipped.
                File.WriteAllText(ui.Target + "/a.mp3", "old");
                Transfer(ui);
                Assert.Equal("zunplex\nCopy finished!\r\nCopied: 0 / Skipped 3", ui.Seen.Last());
                Assert.Equal(new[] { "skipped", "skipped", "skipped" }, ui.Column("Status"));
                // The list still has three lines, not six, after a run that copied nothing.
                Assert.Equal(3, File.ReadAllLines(ui.Target + "/list.M3U").Length);

                ui.Get<CheckBox>("checkBoxForceOverwrite").Checked = true;
                Transfer(ui);
                Assert.Equal("zunplex\nCopy finished!\r\nCopied: 3 / Skipped 0", ui.Seen.Last());
                // 3000 bytes is a's source size, so the three-byte file was replaced.
                Assert.Equal(3000, new FileInfo(ui.Target + "/a.mp3").Length);
            }
        }
    
        [Fact]
        public void CopyFailureCanBeRetriedSkippedOrCancelTheTransfer()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                // With a and b missing at the source, the first song fails at once; c still
                // exists.
                File.Delete(ui.Root + "/music/Artist/Album/a.mp3");
                File.Delete(ui.Root + "/music/Artist/Album/b.mp3");
                // Cancelling from the failure dialog ends the whole run: no finish message follows
                // and not even c is copied.
                Transfer(ui, f => "Cancel transfer");
                Assert.Single(ui.Seen);
                Assert.StartsWith("zunplex - Copy failed\nFailed to copy " + ui.Target + "\\a.mp3:", ui.Seen[0]);
                Assert.Empty(Directory.GetFiles(ui.Target, "*.mp3", SearchOption.AllDirectories));

                ui.Seen.Clear();
                // Seen already holds the dialog when answer runs, so the first CopyFailedDialog
                // (a) retries, the second (b) is skipped and the finish message gets OK.
                Transfer(ui, f => f is CopyFailedDialog && ui.Seen.Count == 1 ? Retry(ui) : f is CopyFailedDialog ? "Skip this song" : "OK");
                Assert.Equal(3, ui.Seen.Count);
                Assert.Contains("b.mp3", ui.Seen[1]);
                Assert.Equal("zunplex\nCopy finished!\r\nCopied: 2 / Skipped 1", ui.Seen[2]);
                Assert.Equal(new[] { "copied", "failed", "copied" }, ui.Column("Status"));
            }
        }

        /// <summary>
        /// Recreates a's source with its 3000 bytes before answering, so the retried copy finds the
        /// file; it runs from the timer tick before the button is clicked.
        /// </summary>
        static string Retry(Ui ui)
        {
            ui.Song("Artist/Album/a.mp3", 3000);
            return "Retry";
        }

        [Fact]
        public void CancelStopsTheTransferAfterTheCurrentSong()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                // The worker waits for this thread before its first song, so Cancel comes before it; Transfer is off meanwhile.
                Transfer(ui, null, () => { Assert.False(ui.Get<Button>("buttonTransfer").Enabled); ((Button)ui.Get<Progress>("progress").Controls["buttonCancel"]).PerformClick(); });
                Assert.StartsWith("zunplex\nCopy finished!", ui.Seen.Last());
                // Row 1 (b) keeps an empty status because the worker stopped after a.
                Assert.Equal("", ui.Column("Status")[1]);
                Assert.False(File.Exists(ui.Target + "/music/Artist/Album/b.mp3"));
            }
        }

        [Fact]
        public void TargetOfAnEarlierTransferOffersItsFolderMode()
        {
            using (var ui = new Ui())
            {
                ui.Start();
                // A record in Root with mode 3 and number 2 makes Root look like the target of an
                // earlier transfer.
                using (var w = new StreamWriter(ui.Root + "/zunplex.xml")) { new XmlSerializer(typeof(SongInfoList)).Serialize(w, new SongInfoList { OneOfFiveSetting = 3, FolderPathAmount = 2 }); }
                ui.Type("textBoxTarget", ui.Root, f => "No");
                Assert.Contains("different than used while transfering last time", ui.Seen.Single());
                Assert.Equal(0, ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex);

                // The trailing slash changes the text so the target change is handled again, and
                // answering Yes adopts the recorded mode and number.
                ui.Type("textBoxTarget", ui.Root + "/", f => "Yes");
                Assert.Equal(3, ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex);
                Assert.Equal(2, ui.Get<NumericUpDown>("numericSelectorNumber").Value);
            }
        }
    }
}
