using System.Collections;
using System.IO;
using System.Xml.Serialization;

namespace RALNOZA.TesterConfigTTD
{
    /// <summary>
    /// A tester configuration file: its lists of rows and the path of the file it links to.
    /// </summary>
    public class ArrayOfSerialConfig
    {
        public enum MergeFileStatus { NoMerger, LinkFilePresent, LinkFileNotFound }

        private string linkFile = "";

        [XmlElement(typeof(SerialConfig))]
        public ArrayList SerialConfig = new ArrayList();

        /// <summary>
        /// Setting the link also sets LinkFilePreesentStatus from whether that file exists.
        /// </summary>
        public string LinkFile
        {
            get { return linkFile; }
            set
            {
                linkFile = value;
                if (linkFile == string.Empty)
                    LinkFilePreesentStatus = MergeFileStatus.NoMerger;
                else if (File.Exists(linkFile))
                    LinkFilePreesentStatus = MergeFileStatus.LinkFilePresent;
                else
                    LinkFilePreesentStatus = MergeFileStatus.LinkFileNotFound;
            }
        }

        [XmlIgnore]
        public MergeFileStatus LinkFilePreesentStatus;

        [XmlIgnore]
        public string AbsoluteName = "";

        [XmlIgnore]
        public string Name = "";

        [XmlIgnore]
        public bool SaveFlag;
    }
}
