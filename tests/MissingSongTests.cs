/*
 * Checks how missing songs are handled in three places: when the playlist is read, after a copied
 * song disappears from the target, and after a song leaves the playlist. Each case answers the
 * SongNotFoundDialog with one of its button texts, then checks the messages seen, the zpl file,
 * zunplex.xml and the grid.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace zunplex.Tests
{
    public class MissingSongTests
    {
        [Fact]
        public void MissingSongsWhileReadingAreSkippedOrRemovedFromTheZpl()
        {
            using (var ui = new Ui())
            {
                // Three missing songs between two real ones.
                ui.WriteZpl("Artist/Album/a.mp3", "gone/x1.mp3", "gone/x2.mp3", "gone/x3.mp3", "Other/Best/c.mp3");
                // x1 is answered Keep, so it stays in the zpl; x2 is answered Remove with always,
                // which also covers x3 without a third dialog, so two dialogs plus the summary
                // make the 3 messages.
                ui.Start(f => !(f is SongNotFoundDialog) ? "OK" : ui.Seen.Count == 1 ? "Keep song (skip)" : "Remove song+always");

                Assert.Equal(3, ui.Seen.Count);
                Assert.StartsWith("Zunplex - Read songs from playlist\nFailed to find song from playlistlist.zpl\n" + ui.Src("gone/x1.mp3") + "\n", ui.Seen[0]);
                Assert.Contains(ui.Src("gone/x2.mp3"), ui.Seen[1]);
                // The summary counts all three missing songs, the kept one included.
                Assert.Equal("\n2 songs read\r\n3 songs not found / loaded", ui.Seen[2]);
                string zpl = File.ReadAllText(ui.Root + "/list.zpl");
                Assert.Contains("x1.mp3", zpl);
                Assert.DoesNotContain("x2.mp3", zpl);
                Assert.DoesNotContain("x3.mp3", zpl);
                Assert.Equal(new[] { ui.Src("Artist/Album/a.mp3"), ui.Src("Other/Best/c.mp3") }, ui.Column("FullSourcePath"));
            }
        }

        /// <summary>
        /// Runs a whole transfer and waits until the progress window is gone and the analyze-target
        /// button is enabled, then clears Seen so that later asserts count only new messages.
        /// </summary>
        static void Transferred(Ui ui)
        {
            ui.Start();
            ui.Pump(() => ui.Get<Button>("buttonTransfer").Enabled);
            ui.Click("buttonTransfer");
            ui.Pump(() => ui.Get<Progress>("progress").IsDisposed);
            ui.Pump(() => ui.Get<Button>("buttonAnalyzeTarget").Enabled);
            ui.Seen.Clear();
        }

        [Fact]
        public void CheckTargetDeletionsOffersToRemoveTheMissingSongsFromTheZpl()
        {
            using (var ui = new Ui())
            {
                Transferred(ui);
                // The copy's path in the target is built from the song's source path, so this
                // deletes the copied b.mp3.
                string song = Ui.Win(ui.Root.Substring(5) + "/music/Artist/Album/b.mp3");
                File.Delete(ui.Target + "/" + song);
                ListBox list = null;
                ui.Click("buttonAnalyzeTarget", f => { list = ((SongNotFoundDialog)f).listBox1; return "Remove song"; });

                Assert.Equal("1 missing\nThe song\n" + song + "\nis missing in target. Do you want to remove it from your zpl?", ui.Seen.Single());
                Assert.Equal(new object[] { song }, list.Items.Cast<object>());
                Assert.DoesNotContain("b.mp3", File.ReadAllText(ui.Root + "/list.zpl"));
                Assert.Equal(2, ui.Grid.Rows.Count);
                // Removing the song updates the zpl, the grid and the zunplex.xml record, so the
                // second check below finds nothing.
                Assert.DoesNotContain("b.mp3", File.ReadAllText(ui.Target + "/zunplex.xml"));

                ui.Click("buttonAnalyzeTarget");
                Assert.Equal("\nEverything is fine", ui.Seen.Last());
            }
        }

        [Fact]
        public void CheckPlaylistDeletionsOffersToDeleteTheRemovedSongsFromTheTarget()
        {
            using (var ui = new Ui())
            {
                Transferred(ui);
                // The playlist is rewritten without c.mp3 and reloaded, so the check finds the
                // copy of c.mp3 that the playlist no longer has.
                ui.WriteZpl("Artist/Album/a.mp3", "Artist/Album/b.mp3");
                ui.Click("button2");
                string song = Ui.Win(ui.Root.Substring(5) + "/music/Other/Best/c.mp3");
                ui.Click("buttonAnalyzePlaylist", f => "Remove song");

                Assert.Equal("1 missing\nThe song\n" + song + "\n is now missing in the playlist. Do you want to remove it from your target?", ui.Seen.Single());
                Assert.False(File.Exists(ui.Target + "/" + song));
                Assert.DoesNotContain("c.mp3", File.ReadAllText(ui.Target + "/zunplex.xml"));

                ui.Click("buttonAnalyzePlaylist");
                Assert.Equal("\nEverything is fine", ui.Seen.Last());

                // Compared with the record's own zpl instead of a shorter one picked since.
                File.WriteAllLines(ui.Root + "/other.zpl", File.ReadAllLines(ui.Root + "/list.zpl").Where(l => !l.Contains("b.mp3")));
                ui.Type("textBoxZpl", Ui.Win(ui.Root + "/other.zpl"));
                ui.Click("button2");
                ui.Click("buttonAnalyzePlaylist", f => f is SongNotFoundDialog ? "Keep song (skip)" : f.Text == "zunplex question" ? "No" : "OK");
                Assert.Equal("\nEverything is fine", ui.Seen.Last());
                // Although other.zpl lacks b.mp3, nothing is reported missing and the grid ends
                // with a and b, the songs the record's own list.zpl holds; the callback answers
                // Keep, No or OK so that nothing would be removed if a dialog came up.
                Assert.Equal(new[] { ui.Src("Artist/Album/a.mp3"), ui.Src("Artist/Album/b.mp3") }, ui.Column("FullSourcePath"));
            }
        }
    }
}
