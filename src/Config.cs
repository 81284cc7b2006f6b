/*
 * Holds one configuration row as public fields defaulting to empty strings and false;
 * SerialConfig's XmlArrayItem attribute reads these rows, and a missing element leaves its
 * default.
 */
namespace RALNOZA.TesterConfigTTD
{
    /// <summary>
    /// One configuration row of a tester configuration file.
    /// </summary>
    public class Config
    {
        public string LinkFile = "";
        public string Name = "";
        public string Value = "";
        public string Description = "";
        public string ErrorMsg = "";
        public string RegEx = "";
        public string DropdownOptions = "";
        public bool IncludeInTestResults;
        public bool DisplayAtGoNoGo;
        public bool EditableAtGoNoGo;
        public bool PartOfUnitID;
        public bool RememberLastValue;
        public bool OverwriteWhenLinked;
    }
}
