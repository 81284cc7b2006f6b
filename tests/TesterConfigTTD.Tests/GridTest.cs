/*
 * Checks how grid edits land in the open files: name cleaning, rows typed on the new-row line, the
 * GoNoGo check-box rules, row deletion and header tool tips. Each test opens files through Hosted,
 * edits cells with simulated clicks and typing, and compares the grid, GetConfiguration's rows and
 * the saved file.
 */
using System.IO;
using System.Windows.Forms;
using RALNOZA.QTMInterface;
using Xunit;

namespace RALNOZA.TesterConfigTTD.Tests
{
    /// <summary>
    /// Editing in the grid: names, the GoNoGo flags, deleting rows and the column tool tips.
    /// </summary>
    public class GridTest
    {
        [Fact]
        public void NameLosesCharactersThatXmlNamesCannotHold()
        {
            using (Hosted host = new Hosted())
            {
                host.Answer(host.Config("main.xml", null, "Own=1"));
                host.Click("Open");

                // The space and the '#' are expected dropped while letters and digits stay: "Bin
                // VDD#1" becomes "BinVDD1", and Value 1 is untouched.
                host.Edit(0, "Name", "Bin VDD#1");

                Assert.Equal(new[] { "BinVDD1=1" }, host.Rows());
            }
        }

        [Fact]
        public void RowsTypedIntoTheNewRowLineStayInTheirOwnFile()
        {
            using (Hosted host = new Hosted())
            {
                string untitled = Path.Combine(host.Dir, "untitled.xml");
                string file = host.Config("main.xml", null, "Own=1");
                host.Click("New");
                // The untitled file is empty, so this adds row A; after Open the grid shows
                // main.xml, whose row 1 is its new-row line, so B lands there.
                host.Edit(0, "Name", "A");
                host.Answer(file);
                host.Click("Open");
                host.Edit(0, "Value", "2");
                host.Edit(1, "Name", "B");
                host.ClickTab(0, MouseButtons.Left);
                // Back on the untitled tab row 1 is again the new-row line; C must join A there
                // and not main.xml, as both saves below confirm.
                host.Edit(1, "Name", "C");
                Assert.Equal(new[] { "A=", "C=" }, host.Rows());

                host.Answer(untitled);
                host.Click("Save As");
                host.ClickTab(1, MouseButtons.Left);
                host.Click("Save");

                Assert.Equal(new[] { "A=", "C=", "" }, Hosted.Saved(untitled));
                Assert.Equal(new[] { "Own=2", "B=", "" }, Hosted.Saved(file));
            }
        }

        [Fact]
        public void PartOfUnitIdForcesAndLocksEditableWhichForcesAndLocksDisplay()
        {
            using (Hosted host = new Hosted())
            {
                host.Answer(host.Config("main.xml", null, "Own=1"));
                host.Click("Open");
                DataGridViewRow row = host.Get<DataGridView>("dataGridView").Rows[0];

                host.Edit(0, "Part of Unit ID");
                // Clicking another cell moves off the check box so its edit is committed before
                // the checks.
                host.Edit(0, "Value");

                Assert.Equal(true, row.Cells["Part of Unit ID"].Value);
                Assert.Equal(true, row.Cells["Editable At GoNoGo"].Value);
                Assert.Equal(true, row.Cells["Display At GoNoGo"].Value);
                Assert.True(row.Cells["Editable At GoNoGo"].ReadOnly && row.Cells["Display At GoNoGo"].ReadOnly);
            }
        }

        [Fact]
        public void DeleteRowRemovesTheSelectedOwnRowsOnly()
        {
            using (Hosted host = new Hosted())
            {
                string link = host.Config("link.xml", null, "L1=1", "L2=2");
                string file = host.Config("main.xml", link, "A=1", "B=2", "C=3");
                host.Answer(file);
                host.Click("Open");
                DataGridView grid = host.Get<DataGridView>("dataGridView");
                // Rows 0, 2 and 3 are A, C and the linked L1; only A and C are expected to go, L1
                // to stay.
                foreach (int selected in new[] { 0, 2, 3 })
                    grid.Rows[selected].Selected = true;

                // Yes goes to the first dialog after the click and No to the save prompt, which
                // Shown holds third, after Open and that dialog.
                host.Answer(DialogResult.Yes, DialogResult.No);
                host.Click("Delete Rows");

                Assert.Equal(new[] { "B=2", "L1=1 (linked)", "L2=2 (linked)" }, host.Rows());
                // GetConfiguration already reflects the unsaved grid: own rows first, then linked
                // rows without the "(linked)" mark.
                Assert.Equal(new[] { "B=2", "L1=1", "L2=2" }, Hosted.Rows(host.PlugIn.GetConfiguration(file, false)));
                Assert.Equal("Do you want to save main.xml?", host.Shown[2]);
                host.Click("Save");
                Assert.Equal(new[] { "B=2", link }, Hosted.Saved(file));
            }
        }

        [Fact]
        public void ColumnToolTipsShowOnlyWhenTheWorkspaceAsks()
        {
            using (Hosted host = new Hosted())
            {
                host.Answer(host.Config("main.xml", null, "Own=1"));
                host.Click("Open");
                DataGridView grid = host.Get<DataGridView>("dataGridView");

                // The tool tip is expected to follow the last WSpaceConfig when a column's cell is
                // clicked: Name was clicked with tips off, Value with them on.
                host.PlugIn.OnConfigInfo(new WSpaceConfig { ShowToolTips = false });
                host.Edit(0, "Name");
                host.PlugIn.OnConfigInfo(new WSpaceConfig { ShowToolTips = true });
                host.Edit(0, "Value");

                Assert.Equal("", grid.Columns["Name"].HeaderCell.ToolTipText);
                Assert.Equal("Value associated with the configuration", grid.Columns["Value"].HeaderCell.ToolTipText);
            }
        }
    }
}
