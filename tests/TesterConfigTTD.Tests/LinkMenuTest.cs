/*
 * Drives the configuration editor through the Hosted wrapper. Each test writes XML configuration
 * files with Config, queues replies with Answer and clicks menu items by their text. It then
 * checks the grid rows, the labels and the recorded Shown prompts. Rows that come from a link
 * carry a "(linked)" suffix in Rows and embedded rows do not, which is how the tests tell merged
 * rows from own ones.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace RALNOZA.TesterConfigTTD.Tests
{
    /// <summary>
    /// The Link menu and Refresh File: rows merged from, or embedded out of, another file.
    /// </summary>
    public class LinkMenuTest
    {
        [Fact]
        public void AddNewLinkMergesTheFileAfterAskingToOverwriteALocalRow()
        {
            using (Hosted host = new Hosted())
            {
                string link = host.Config("link.xml", null, "Shared=linked", "Extra=x");
                host.Answer(host.Config("main.xml", null, "Own=1", "Shared=local"));
                host.Click("Open");

                // The link file answers the second file prompt and Yes accepts the overwrite
                // question, so Shown[2] is that question, coming after the two Open prompts.
                host.Answer(link, DialogResult.Yes);
                host.Click("Add New Link");

                Assert.Equal("Some information of this tester configuration will be overlapped by the link file. Do you want to continue?", host.Shown[2]);
                // Shared=local is replaced in place by the linked value and keeps its position,
                // while Extra is appended after the own rows.
                Assert.Equal(new[] { "Own=1", "Shared=linked (linked)", "Extra=x (linked)" }, host.Rows());
                // Row 2 is Extra, a row that exists only in the link, and it is locked against
                // editing.
                Assert.True(host.Get<DataGridView>("dataGridView").Rows[2].ReadOnly);
                Assert.Equal("Link File: " + link, host.Get<Label>("lblCurrentFileMerger").Text);
            }
        }

        [Fact]
        public void AddNewLinkRefusesAnUntitledFileItselfAndASecondLink()
        {
            using (Hosted host = new Hosted())
            {
                string link = host.Config("link.xml", null, "Linked=1");
                string file = host.Config("main.xml", null, "Own=1");
                host.Click("New");
                // Each answer pairs with the Shown entry at the same index below. OK dismisses the
                // untitled warning, file opens main.xml, and file again picks main.xml as its own
                // link. OK then dismisses that refusal, link is accepted, and No keeps the first
                // link when a second is tried.
                host.Answer(DialogResult.OK, file, file, DialogResult.OK, link, DialogResult.No);
                host.Click("Add New Link");
                host.Click("Open");
                host.Click("Add New Link");
                host.Click("Add New Link");
                host.Click("Add New Link");

                Assert.Equal(new[] { "You need to save this file with a name before adding a link to it.", "Open", "Open", "You cannot link a file to itself.", "Open", "You cannot have more than one link. Do you want to remove current link?" }, host.Shown);
                Assert.Equal(new[] { "Own=1", "Linked=1 (linked)" }, host.Rows());
            }
        }

        [Fact]
        public void OpenLinkedFileOpensItInItsOwnTab()
        {
            using (Hosted host = new Hosted())
            {
                host.Answer(host.Config("main.xml", host.Config("link.xml", null, "Linked=1"), "Own=1"));
                host.Click("Open");
                // Index -1 hits no tab, and the assertion shows that Open Linked File then adds no
                // second entry.
                host.ClickTab(-1, MouseButtons.Left);
                host.Click("Open Linked File");
                Assert.Single(host.Get<ListView>("listViewConfigs").Items);

                host.ClickTab(0, MouseButtons.Left);
                host.Click("Open Linked File");

                // The linked file becomes the second list item, and the grid shows its rows
                // without the linked marker.
                Assert.Equal("link.xml", host.Get<ListView>("listViewConfigs").Items[1].Text);
                Assert.Equal(new[] { "Linked=1" }, host.Rows());
            }
        }

        [Fact]
        public void RemoveLinkKeepsTheOwnRowsAndMarksTheFileUnsaved()
        {
            using (Hosted host = new Hosted())
            {
                // Linked=local has the same key as the linked row, so it is shadowed by the link
                // and goes away together with it.
                string file = host.Config("main.xml", host.Config("link.xml", null, "Linked=1"), "Linked=local", "Own=1");
                // No declines the save prompt that is Shown[2], which leaves the file unsaved
                // until the later Save click.
                host.Answer(file, DialogResult.OK, DialogResult.No);
                host.Click("Open");

                host.Click("Remove Link");

                Assert.Equal(new[] { "Own=1" }, host.Rows());
                Assert.Equal("", host.Get<Label>("lblCurrentFileMerger").Text);
                // GetConfiguration already reflects the removal before anything is saved.
                Assert.Equal(new[] { "Own=1" }, Hosted.Rows(host.PlugIn.GetConfiguration(file, false)));
                Assert.Equal("Do you want to save main.xml?", host.Shown[2]);
                host.Click("Save");
                Assert.Equal(new[] { "Own=1", "" }, Hosted.Saved(file));
            }
        }

        [Fact]
        public void RefreshFileRereadsTheLinkedRowsAndKeepsOwnEdits()
        {
            using (Hosted host = new Hosted())
            {
                string link = host.Config("link.xml", null, "Linked=1");
                host.Answer(host.Config("main.xml", link, "Own=1"));
                host.Click("Open");
                host.Edit(0, "Value", "2");
                // Rewriting link.xml after opening changes only the file on disk, and the grid
                // keeps Linked=1 until Refresh File rereads it.
                host.Config("link.xml", null, "Linked=3");

                // Refresh File is reached through a right click on the open file's tab.
                host.ClickTab(0, MouseButtons.Right);
                host.Click("Refresh File");

                // The edited own value survives the refresh, while the linked row takes the new
                // value from disk.
                Assert.Equal(new[] { "Own=2", "Linked=3 (linked)" }, host.Rows());
            }
        }

        [Fact]
        public void EmbedFileMakesTheRowsOwnAndSavesThem()
        {
            using (Hosted host = new Hosted())
            {
                string file = host.Config("main.xml", null, "Own=1");
                // main.xml answers the Open prompt and other.xml answers the Embed File prompt.
                host.Answer(file, host.Config("other.xml", null, "Embedded=2"));
                host.Click("Open");

                host.Click("Embed File");
                host.Click("Save");

                // Embedded rows carry no linked marker, so they are saved together with the own
                // rows.
                Assert.Equal(new[] { "Own=1", "Embedded=2" }, host.Rows());
                Assert.Equal(new[] { "Own=1", "Embedded=2", "" }, Hosted.Saved(file));
            }
        }

        [Fact]
        public void EmbeddingTheLinkedFileAsksToRemoveTheLinkFirst()
        {
            using (Hosted host = new Hosted())
            {
                string link = host.Config("link.xml", null, "Linked=1");
                // The answers come in this order: main.xml for Open, link.xml for the embed
                // prompt, Yes to remove the link, and OK for the next prompt.
                host.Answer(host.Config("main.xml", link, "Own=1"), link, DialogResult.Yes, DialogResult.OK);
                host.Click("Open");

                host.Click("Embed File");

                Assert.StartsWith("If you want to embed the same file that you have link to", host.Shown[2]);
                // The linked row is gone, and link.xml's rows are not added back as own rows.
                Assert.Equal(new[] { "Own=1" }, host.Rows());
            }
        }
    }
}
