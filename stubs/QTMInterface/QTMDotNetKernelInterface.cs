// Stand-in for the host program's kernel interface (namespace RALNOZA.QTMDotNetKernelInterface):
// the host's global variables, which the host stand-in sets.
using System.Collections.Generic;

namespace RALNOZA.QTMDotNetKernelInterface
{
    public static class GlobalVariable
    {
        private static readonly Dictionary<string, string> variables = new Dictionary<string, string>();

        public static void SetGlobalVariable(string name, string value)
        {
            variables[name] = value;
        }

        /// <summary>
        /// Throws KeyNotFoundException for a name the host has not set.
        /// </summary>
        public static void GetGlobalVariable(string name, out string value)
        {
            value = variables[name];
        }
    }
}
