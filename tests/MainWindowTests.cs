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
                File.WriteAllText(ui.Root + "/zunplexSavedLinks.xml", "<ArrayOfSavedLink><SavedLink><sourcePath>" + ui.Zpl + "</sourcePath><targetPath>" + ui.Target + "</targetPath></SavedLink></ArrayOfSavedLink>");
                ui.Set(ui.Zpl, ui.Target, 4, 3, true, true, false);
                ui.StartAsIs();

                Assert.Equal("zunplex - Ver. 12", ui.Form.Text);
                Assert.Equal(ui.Zpl, ui.Get<TextBox>("textBoxZpl").Text);
                Assert.Equal(ui.Target, ui.Get<TextBox>("textBoxTarget").Text);
                Assert.Equal(4, ui.Get<DomainUpDown>("selector1of5Types").SelectedIndex);
                Assert.Equal(3, ui.Get<NumericUpDown>("numericSelectorNumber").Value);
                Assert.True(ui.Get<CheckBox>("checkBoxForceOverwrite").Checked);
                Assert.True(ui.Get<CheckBox>("chechBoxCreateM3U").Checked);
                Assert.False(ui.Get<CheckBox>("checkBoxKeepTrackOfDels").Checked);
                Assert.Equal(new[] { ui.Src("Artist/Album/a.mp3"), ui.Src("Artist/Album/b.mp3"), ui.Src("Other/Best/c.mp3") }, ui.Column("FullSourcePath"));
                Assert.EndsWith(" GB free", ui.Get<Label>("labelDiskSpace").Text);
                Assert.Equal(ui.Zpl + " > " + ui.Target, ui.Get<ToolStripMenuItem>("testToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single().Text);
            }
        }
    }
}
