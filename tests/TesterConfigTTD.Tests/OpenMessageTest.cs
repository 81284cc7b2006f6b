/*
 * Checks that opening a file through the plug-in's Open menu message, with no dialog, makes
 * GetConfiguration return the file's own rows merged with the linked file's rows, along with their
 * extra settings.
 */
using System.Collections;
using System.IO;
using RALNOZA.QTMInterface;
using Xunit;

namespace RALNOZA.TesterConfigTTD.Tests
{
    public class OpenMessageTest
    {
        [Fact]
        public void OpenedFileHandsOutItsRowsMergedWithTheLinkedFile()
        {
            using (Hosted host = new Hosted())
            {
                string link = host.Config("link.xml", null, "Shared=linked", "Extra=x");
                // Replace changes every occurrence, so DropdownOptions and OverwriteWhenLinked are
                // added to each row of link.xml.
                File.WriteAllText(link, File.ReadAllText(link).Replace("</Value>", "</Value><DropdownOptions>a;b</DropdownOptions>").Replace("</RememberLastValue>", "</RememberLastValue><OverwriteWhenLinked>true</OverwriteWhenLinked>"));
                string file = host.Config("main.xml", link, "Own=1", "Shared=local");
                host.Tree(file);

                host.PlugIn.MenuMessages("Open");
                ArrayList rows = host.PlugIn.GetConfiguration(file, false);

                // These rows carry no linked marker, unlike the grid, and Shared takes the linked
                // value.
                Assert.Equal(new[] { "Own=1", "Shared=linked", "Extra=x" }, Hosted.Rows(rows));
                Assert.Equal("a;b", ((TesterConfigurationInfo)rows[1]).DropdownOptions);
                Assert.True(((TesterConfigurationInfo)rows[2]).OverwriteWhenLinked);
                // The message-driven open raises no prompt.
                Assert.Empty(host.Shown);
            }
        }
    }
}
