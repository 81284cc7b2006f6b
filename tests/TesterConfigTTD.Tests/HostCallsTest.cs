/*
 * Calls the plug-in as the host does: MenuMessages with Open, Save and Exit, both GetConfiguration
 * overloads, and changes of QSecurity.UserAccessLevel. Hosted.Tree writes a test tree naming the
 * configuration file and sets XmlTreeName, which Open and Save read, while GetConfiguration(file,
 * false) opens further files without a dialog. Message boxes are answered from Hosted's queue and
 * checked through Shown.
 */
using System.IO;
using System.Windows.Forms;
using RALNOZA.QTMDotNetKernelInterface;
using RALNOZA.QTMSecurity;
using Xunit;

namespace RALNOZA.TesterConfigTTD.Tests
{
    /// <summary>
    /// The calls the host makes: its menu messages, GetConfiguration and the access level.
    /// </summary>
    public class HostCallsTest
    {
        [Fact]
        public void OpenResolvesTheTreesRelativeNameAndReloadsAnOpenFile()
        {
            using (Hosted host = new Hosted())
            {
                string file = host.Config("main.xml", null, "Own=1");
                // A name without a folder is expected to resolve against the tree file's folder,
                // Dir, where main.xml was written.
                host.Tree("main.xml");
                host.PlugIn.MenuMessages("Open");
                host.Config("main.xml", null, "Own=2");

                // A second Open of the same file, rewritten on disk with Own=2, must reload it
                // into the one tab.
                host.PlugIn.MenuMessages("Open");

                Assert.Equal(new[] { "Own=2" }, Hosted.Rows(host.PlugIn.GetConfiguration(file, false)));
                Assert.Single(host.Get<ListView>("listViewConfigs").Items);

                host.Edit(0, "Value", "3");
                host.PlugIn.GetConfiguration(host.Config("other.xml", null, "B=2"), false);
                // With main.xml edited and other.xml opened, Open asks to save main.xml first; Yes
                // writes Own=3 and its empty link.
                host.Answer(DialogResult.Yes);
                host.PlugIn.MenuMessages("Open");
                Assert.Equal(new[] { "Own=3", "" }, Hosted.Saved(file));
            }
        }

        [Fact]
        public void SaveMakesTheTreesFileTheConfigurationOnlyWhileItAndItsLinkExist()
        {
            using (Hosted host = new Hosted())
            {
                string main = host.Config("main.xml", host.Config("link.xml", null, "Linked=1"), "Own=1");
                host.Tree(main);
                host.PlugIn.MenuMessages("Save");
                // After Save with the tree naming main.xml, the parameterless GetConfiguration
                // gives its own row, then its linked row.
                Assert.Equal(new[] { "Own=1", "Linked=1" }, Hosted.Rows(host.PlugIn.GetConfiguration()));

                host.Edit(0, "Value", "2");
                host.PlugIn.GetConfiguration(host.Config("other.xml", null, "B=2"), false);
                host.Tree(Path.Combine(host.Dir, "missing.xml"));
                // Yes saves the edited main.xml and the two OKs close the two "file does not
                // exist" messages; afterwards only other.xml is open and there is no
                // configuration.
                host.Answer(DialogResult.Yes, DialogResult.OK, DialogResult.OK);
                host.PlugIn.MenuMessages("Save");
                Assert.Equal(new[] { "Own=2", Path.Combine(host.Dir, "link.xml") }, Hosted.Saved(main));
                Assert.Equal("other.xml", ((ListViewItem)Assert.Single(host.Get<ListView>("listViewConfigs").Items)).Text);
                Assert.Null(host.PlugIn.GetConfiguration());

                host.Tree(main);
                host.PlugIn.MenuMessages("Save");
                // broken.xml links to a file never written, which gives the link-file message
                // twice.
                host.Tree(host.Config("broken.xml", Path.Combine(host.Dir, "gone.xml"), "Own=1"));
                host.Answer(DialogResult.OK, DialogResult.OK);
                host.PlugIn.MenuMessages("Save");
                Assert.Null(host.PlugIn.GetConfiguration());

                Assert.Equal(new[] { "Do you want to save main.xml?", "Tester Configuration file does not exist.", "Tester Configuration file does not exist.", "Tester Configuration link file does not exist.", "Tester Configuration link file does not exist." }, host.Shown);
            }
        }

        [Fact]
        public void GetConfigurationSkipsBlankNamesAndRemembersHostGlobals()
        {
            using (Hosted host = new Hosted())
            {
                GlobalVariable.SetGlobalVariable("Remembered", "7");
                GlobalVariable.SetGlobalVariable("EmptyGlobal", "");
                // A third part sets Remember Last Value: Remembered takes the global 7,
                // EmptyGlobal keeps 2 as its global is empty, Unknown keeps 3 with no global set,
                // the blank-named row is skipped and Plain keeps 5.
                host.Tree(host.Config("main.xml", null, "Remembered=1=", "EmptyGlobal=2=", "Unknown=3=", " =4", "Plain=5"));

                Assert.Equal(new[] { "Remembered=7", "EmptyGlobal=2", "Unknown=3", "Plain=5" }, Hosted.Rows(host.PlugIn.GetConfiguration()));
            }
        }

        [Fact]
        public void GetConfigurationOfAFileIsNullWhereItOrItsLinkIsMissing()
        {
            using (Hosted host = new Hosted())
            {
                string broken = host.Config("broken.xml", Path.Combine(host.Dir, "gone.xml"), "Own=1");
                host.Answer(DialogResult.OK, DialogResult.OK);

                // A missing file and a file whose link is missing both give null, each after one
                // message box naming the missing path.
                Assert.Null(host.PlugIn.GetConfiguration(Path.Combine(host.Dir, "missing.xml"), true));
                Assert.Null(host.PlugIn.GetConfiguration(broken, false));
                Assert.Equal(new[] { "Tester Configuration file " + Path.Combine(host.Dir, "missing.xml") + " does not exist.", "Linked file " + Path.Combine(host.Dir, "gone.xml") + " not present " }, host.Shown);
            }
        }

        [Fact]
        public void ExitClosesEveryOpenFile()
        {
            using (Hosted host = new Hosted())
            {
                host.PlugIn.GetConfiguration(host.Config("one.xml", null, "A=1"), false);
                host.PlugIn.GetConfiguration(host.Config("two.xml", null, "B=2"), false);

                // Both files are unchanged and no answer is queued, so Exit must close them
                // without a prompt.
                host.PlugIn.MenuMessages("Exit");

                Assert.Empty(host.Get<ListView>("listViewConfigs").Items);
            }
        }

        [Fact]
        public void UserAccessDisablesTheEditorAndEngineerEnablesIt()
        {
            using (Hosted host = new Hosted())
            {
                ToolStripItemCollection menus = host.Get<MenuStrip>("menuStrip").Items;

                // Setting the level raises QSecurity's change event; User must disable the plug-in
                // and the first five menus, Engineer enable them again.
                QSecurity.UserAccessLevel = AccessLevel.User;
                Assert.False(host.PlugIn.Enabled);
                Assert.False(menus[0].Enabled || menus[1].Enabled || menus[2].Enabled || menus[3].Enabled || menus[4].Enabled);

                QSecurity.UserAccessLevel = AccessLevel.Engineer;
                Assert.True(host.PlugIn.Enabled);
                Assert.True(menus[0].Enabled && menus[1].Enabled && menus[2].Enabled && menus[3].Enabled && menus[4].Enabled);
            }
        }
    }
}
