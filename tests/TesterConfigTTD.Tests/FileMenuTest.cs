/*
 * Drives the editor's File menu, the file list's context menu and Help through Hosted, which
 * clicks items with simulated mouse events and answers dialogs from a queue that Answer fills
 * before each click. Files go into the test's own folder through Hosted.Config and are checked
 * through Rows for the grid and Saved for the disk. Shown lists each dialog's text in order, so
 * asserts on it also fix which prompts appeared.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace RALNOZA.TesterConfigTTD.Tests
{
    /// <summary>
    /// The editor's own file menus and the file list's context menu.
    /// </summary>
    public class FileMenuTest
    {
        [Fact]
        public void NewAndNewFileOpenUntitledTabsFromTheTemplate()
        {
            using (Hosted host = new Hosted())
            {
                // ID is static and keeps its value between tests in one process, so it is reset to
                // 1; from there the tabs are expected as "New File" and then "New File 2".
                typeof(TesterConfigTTD).GetField("ID", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 1);
                ListView list = host.Get<ListView>("listViewConfigs");

                host.Click("New");
                // Right-clicks the empty space below the tabs, the point ClickTab uses for index
                // -1, before New File is chosen from the list's context menu.
                host.Click(list, new Rectangle(60, 400, 0, 0), MouseButtons.Right);
                host.Click("New File");

                Assert.Equal(new[] { "New File", "New File 2" }, new[] { list.Items[0].Text, list.Items[1].Text });
                Assert.Empty(host.Rows());
                // With a file open, every menu on the bar is expected enabled; the Close All test
                // expects item 6 disabled once none is open.
                foreach (ToolStripItem menu in host.Get<MenuStrip>("menuStrip").Items)
                    Assert.True(menu.Enabled, menu.Text);
            }
        }

        [Fact]
        public void OpenShowsTheFileWithItsLinkedRowsAndRefusesOtherXml()
        {
            using (Hosted host = new Hosted())
            {
                // Both files hold a Shared row, yet the grid is expected to show only the linked
                // Shared=linked after Own=1, and Shared=local not at all.
                string link = host.Config("link.xml", null, "Shared=linked");
                string file = host.Config("main.xml", link, "Own=1", "Shared=local");
                string bad = Path.Combine(host.Dir, "bad.xml");
                File.WriteAllText(bad, "<Tree />");
                ListView list = host.Get<ListView>("listViewConfigs");
                DataGridView grid = host.Get<DataGridView>("dataGridView");

                host.Answer(file);
                host.Click("Open");
                Assert.Equal(new[] { "Own=1", "Shared=linked (linked)" }, host.Rows());
                Assert.Equal(link, grid.Rows[1].Cells["Link File"].Value);
                Assert.True(grid.Rows[1].ReadOnly);
                Assert.Equal(Color.Blue, grid.Rows[1].Cells["Name"].Style.ForeColor);
                Assert.Equal("Link File: " + link, host.Get<Label>("lblCurrentFileMerger").Text);

                // Opening other.xml and then main.xml again must leave two tabs with main.xml
                // selected, so an open file gets selected, not loaded into a second tab.
                host.Answer(host.Config("other.xml", null, "B=2"));
                host.Click("Open");
                host.Answer(file);
                host.Click("Open");
                Assert.Equal(2, list.Items.Count);
                Assert.Equal("main.xml", list.SelectedItems[0].Text);
                Assert.Equal(new[] { "Own=1", "Shared=linked (linked)" }, host.Rows());

                // bad.xml is well-formed XML with the wrong root; its error is Shown[4] because
                // the four Open dialogs fill indexes 0 to 3, and OK closes it.
                host.Answer(bad, DialogResult.OK);
                host.Click("Open");
                Assert.Equal("Invalid Tester Configuration", host.Shown[4]);
                Assert.Equal(2, list.Items.Count);
            }
        }

        [Fact]
        public void SaveWritesTheOwnRowsAndTheLinkPath()
        {
            using (Hosted host = new Hosted())
            {
                string link = host.Config("link.xml", null, "Linked=1");
                string file = host.Config("main.xml", link, "Own=1");
                host.Answer(file);
                host.Click("Open");

                host.Edit(0, "Value", "2");
                host.Click("Save");
                // The own row is written with its edited value and the linked row is left out;
                // only the link's path is saved after it.
                Assert.Equal(new[] { "Own=2", link }, Hosted.Saved(file));

                host.Edit(0, "Value", "3");
                host.ClickTab(0, MouseButtons.Right);
                host.Click("Save File");
                Assert.Equal(new[] { "Own=3", link }, Hosted.Saved(file));
            }
        }

        [Fact]
        public void SaveAsWritesToTheChosenPathAndRenamesTheTab()
        {
            using (Hosted host = new Hosted())
            {
                ListView list = host.Get<ListView>("listViewConfigs");
                string untitled = Path.Combine(host.Dir, "untitled.xml");
                host.Click("New");
                host.Answer(host.Config("other.xml", null, "B=2"));
                host.Click("Open");
                // Tab 1 is the unchanged other.xml and no answer is queued, so a save prompt on
                // closing it would fail the test at Dispose.
                host.ClickTab(1, MouseButtons.Right);
                host.Click("Close File");
                // The untitled file has no rows, so row 0 is the new-row line and typing a name
                // adds row A with an empty value, saved as "A=".
                host.Edit(0, "Name", "A");
                host.Answer(untitled);
                host.Click("Save");
                Assert.Equal(new[] { "A=", "" }, Hosted.Saved(untitled));
                Assert.Equal("untitled.xml", list.Items[0].Text);
                host.Answer(untitled);
                host.Click("Open");
                Assert.Single(list.Items);

                string copy = Path.Combine(host.Dir, "copy.xml");
                host.Answer(copy);
                host.Click("Save As");
                Assert.Equal(new[] { "A=", "" }, Hosted.Saved(copy));
                Assert.Equal("copy.xml", list.Items[0].Text);

                string second = Path.Combine(host.Dir, "second.xml");
                host.ClickTab(0, MouseButtons.Right);
                host.Answer(second);
                host.Click("Save File As");
                Assert.Equal(new[] { "A=", "" }, Hosted.Saved(second));
                Assert.Equal("second.xml", list.Items[0].Text);
            }
        }

        [Fact]
        public void CloseFileAndCloseAllAskToSaveChangedOrUntitledFiles()
        {
            using (Hosted host = new Hosted())
            {
                ListView list = host.Get<ListView>("listViewConfigs");
                host.Click("New");
                string untitled = list.Items[0].Text;
                host.Answer(host.Config("one.xml", null, "A=1"));
                host.Click("Open");
                host.Answer(host.Config("two.xml", null, "B=2"));
                host.Click("Open");
                host.Edit(0, "Value", "3");

                host.ClickTab(1, MouseButtons.Right);
                host.Click("Close File");
                string saved = Path.Combine(host.Dir, "saved.xml");
                // Close All is expected to prompt for the untitled file, answered Yes and then
                // saved.xml in Save As, and for two.xml, changed by the Value edit above, answered
                // No; one.xml closed earlier without a prompt.
                host.Answer(DialogResult.Yes, saved, DialogResult.No);
                host.Click("Close All");
                Assert.Equal(new[] { "" }, Hosted.Saved(saved));

                Assert.Equal(new[] { "Open", "Open", "Do you want to save " + untitled + "?", "Save As", "Do you want to save two.xml?" }, host.Shown);
                Assert.Empty(list.Items);
                Assert.Empty(host.Rows());
                Assert.False(host.Get<MenuStrip>("menuStrip").Items[6].Enabled);
            }
        }

        [Fact]
        public void HelpOpensTheHelpDialog()
        {
            using (Hosted host = new Hosted())
            {
                host.Answer(DialogResult.OK);
                host.Click("Help");
                Assert.Equal(new[] { "Tester Configuration Help" }, host.Shown);
            }
        }
    }
}
