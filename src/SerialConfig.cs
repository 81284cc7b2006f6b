using System.Collections;
using System.Xml.Serialization;

namespace RALNOZA.TesterConfigTTD
{
    /// <summary>
    /// A list of configuration rows; also the root of the new-file template.
    /// </summary>
    public class SerialConfig
    {
        [XmlArrayItem(typeof(Config))]
        public ArrayList Configuration = new ArrayList();
    }
}
