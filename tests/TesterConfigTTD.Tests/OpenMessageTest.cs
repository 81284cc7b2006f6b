using System.Collections;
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
                string file = host.Config("main.xml", link, "Own=1", "Shared=local");
                host.Tree(file);

                host.PlugIn.MenuMessages("Open");
                ArrayList rows = host.PlugIn.GetConfiguration(file, false);

                Assert.Equal(new[] { "Own=1", "Shared=linked", "Extra=x" }, Hosted.Rows(rows));
                Assert.Empty(host.Shown);
            }
        }
    }
}
