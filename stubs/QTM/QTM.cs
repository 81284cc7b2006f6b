// Stand-in for the test host program: it loads the tester configuration plug-in, shows it in its
// window and makes the host's calls to it from its menus.
using System;
using System.Collections;
using System.Windows.Forms;
using RALNOZA.QTMDotNetKernelInterface;
using RALNOZA.QTMInterface;
using RALNOZA.QTMSecurity;

namespace RALNOZA.QTM
{
    public class QTM : Form
    {
        private readonly TTDPlugIn plugIn = new RALNOZA.TesterConfigTTD.TesterConfigTTD();

        /// <summary>
        /// Each NAME=VALUE argument is set as a host global variable.
        /// </summary>
        [STAThread]
        public static void Main(string[] args)
        {
            foreach (string arg in args)
            {
                int equals = arg.IndexOf('=');
                if (equals > 0)
                    GlobalVariable.SetGlobalVariable(arg.Substring(0, equals), arg.Substring(equals + 1));
            }
            Application.Run(new QTM());
        }

        public QTM()
        {
            WSpaceConfig wsc = new WSpaceConfig();
            wsc.ShowToolTips = true;
            plugIn.OnConfigInfo(wsc);
            QSecurity.UserAccessLevel = AccessLevel.Engineer;
            plugIn.Dock = DockStyle.Fill;
            Text = plugIn.Caption;
            Width = 1000;
            Height = 700;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem file = new ToolStripMenuItem("File");
            file.DropDownItems.Add("New", null, delegate { plugIn.MenuMessages("New"); });
            file.DropDownItems.Add("Open", null, delegate { OpenTree(); });
            file.DropDownItems.Add("Save", null, delegate { plugIn.MenuMessages("Save"); });
            file.DropDownItems.Add("Exit", null, delegate { plugIn.MenuMessages("Exit"); Close(); });
            ToolStripMenuItem configuration = new ToolStripMenuItem("Configuration");
            configuration.DropDownItems.Add("Get Configuration", null, delegate { Write(plugIn.GetConfiguration()); });
            configuration.DropDownItems.Add("Get Configuration Of File", null, delegate { GetConfigurationOfFile(); });
            ToolStripMenuItem access = new ToolStripMenuItem("Access Level");
            access.DropDownItems.Add("Engineer", null, delegate { QSecurity.UserAccessLevel = AccessLevel.Engineer; });
            access.DropDownItems.Add("User", null, delegate { QSecurity.UserAccessLevel = AccessLevel.User; });
            menu.Items.AddRange(new ToolStripItem[] { file, configuration, access });

            Controls.Add(plugIn);
            Controls.Add(menu);
            MainMenuStrip = menu;
        }

        private static string AskForFile(string title)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Title = title;
            dialog.Filter = "Xml files (*.Xml)|*.Xml|All files (*.*)|*.*";
            return dialog.ShowDialog() == DialogResult.OK ? dialog.FileName : "";
        }

        /// <summary>
        /// A test tree file is an XML file whose ConfigFileName element names the configuration.
        /// </summary>
        private void OpenTree()
        {
            string tree = AskForFile("Open Test Tree");
            if (tree == "")
                return;
            plugIn.XmlTreeName = tree;
            plugIn.MenuMessages("Open");
        }

        private void GetConfigurationOfFile()
        {
            string file = AskForFile("Tester Configuration File");
            if (file == "")
                return;
            bool refresh = MessageBox.Show(this, "Refresh " + file + " from disk?", Text, MessageBoxButtons.YesNo) == DialogResult.Yes;
            Write(plugIn.GetConfiguration(file, refresh));
        }

        private static void Write(ArrayList configuration)
        {
            if (configuration == null || configuration.Count == 0)
            {
                Console.WriteLine("No tester configuration came back.");
                return;
            }
            foreach (TesterConfigurationInfo info in configuration)
            {
                Console.WriteLine("{0} = {1} (Description: {2}; ErrorMsg: {3}; RegEx: {4}; DropdownOptions: {5}; Editable: {6}; DisplayAtGoNoGo: {7}; IncludeInTestResults: {8}; PartOfUnitID: {9}; OverwriteWhenLinked: {10})",
                    info.Name, info.Value, info.Description, info.ErrorMsg, info.RegEx, info.DropdownOptions,
                    info.Editable, info.DisplayAtGoNoGo, info.IncludeInTestResults, info.PartOfUnitID, info.OverwriteWhenLinked);
            }
        }
    }
}
