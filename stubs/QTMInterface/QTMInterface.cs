// Stand-in for the host program's interface assembly (namespace RALNOZA.QTMInterface): only the
// members the tester configuration plug-in calls.
using System.Collections;
using System.IO;
using System.Windows.Forms;

namespace RALNOZA.QTMInterface
{
    /// <summary>
    /// Workspace settings the host hands to every plug-in.
    /// </summary>
    public class WSpaceConfig
    {
        public bool ShowToolTips;
    }

    /// <summary>
    /// One configuration row as the host reads it from a plug-in.
    /// </summary>
    public class TesterConfigurationInfo
    {
        public string Name;
        public string Value;
        public string Description;
        public string ErrorMsg;
        public string RegEx;
        public string DropdownOptions;
        public bool Editable;
        public bool DisplayAtGoNoGo;
        public bool IncludeInTestResults;
        public bool PartOfUnitID;
        public bool OverwriteWhenLinked;
    }

    /// <summary>
    /// Base class of the controls the host shows as plug-ins.
    /// </summary>
    public class TTDPlugIn : UserControl
    {
        private string caption = "";
        private string xmlTreeName = "";

        /// <summary>
        /// Workspace settings last handed in by OnConfigInfo.
        /// </summary>
        protected WSpaceConfig wsc;

        public virtual bool MenuMessages(string menuMessage)
        {
            return false;
        }

        /// <summary>
        /// No configuration: the host reads null as none.
        /// </summary>
        public virtual ArrayList GetConfiguration()
        {
            return null;
        }

        public virtual ArrayList GetConfiguration(string testerConfigName, bool refresh)
        {
            return null;
        }

        public virtual string Caption
        {
            get { return caption; }
            set { caption = value; }
        }

        public virtual string XmlTreeName
        {
            get { return xmlTreeName; }
            set { xmlTreeName = value; }
        }

        public virtual void OnConfigInfo(WSpaceConfig wsc)
        {
            this.wsc = wsc;
        }
    }

    public static class PathUtils
    {
        /// <summary>
        /// Resolves a relative file name against the folder of treeFile; an absolute name is kept.
        /// </summary>
        public static string ConvertToAbsolute(string treeFile, string file)
        {
            if (Path.IsPathRooted(file))
                return file;
            return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(Path.GetFullPath(treeFile)), file));
        }
    }
}
