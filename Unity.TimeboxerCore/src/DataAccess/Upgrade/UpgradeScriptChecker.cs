/*
 * Collects upgrade script strings from the static non-public properties of ResUpgradeScripts whose
 * names start with "TbUpgradeScript" and go on to encode a version. Only scripts newer than the
 * given version are kept. The results are keyed by Version in a SortedDictionary, so enumeration
 * yields them oldest first. GetVersion parses each version from the underscore-separated parts of
 * the property name.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;
using Unity.TimeboxerCore.DataAccess.SQLDataAccess.SQLite;

namespace Unity.TimeboxerCore.DataAccess.Upgrade
{
    /// <summary>
    /// Checks resources for upgrade "scripts," which are applied to the SQLite data file/structure
    /// in order, based on the current version of data and the version of TB that's been set to work with it.
    /// </summary>
    public class UpgradeScriptChecker
    {
        private const int MAJOR = 0;
        private const int MINOR = 1;
        private const int BUILD = 2;

        /// <summary>
        /// Gets the upgrade scripts.
        /// </summary>
        /// <param name="version">The version.</param>
        /// <returns></returns>
        public IDictionary<Version, string> GetUpgradeScripts(Version version)
        {
            IDictionary<Version, string> dict = new SortedDictionary<Version, string>();

            PropertyInfo[] props = typeof(ResUpgradeScripts).GetProperties(
                BindingFlags.Static | BindingFlags.NonPublic);

            Version v;

            foreach (PropertyInfo prop in props)
            {
                // The length check requires text after the prefix, so a property named exactly
                // TbUpgradeScript is skipped.
                if (prop.Name.Length > "TbUpgradeScript".Length
                    && prop.Name.Substring(0, "TbUpgradeScript".Length) == "TbUpgradeScript")
                {
                    v = GetVersion(prop.Name);
                    // The comparison is strictly greater. For a given 1.2.0, the script for 1.2.0
                    // is left out and 1.2.1 is included.
                    if (v.CompareTo(version) > 0)
                    {
                        // Assigning through the indexer means that two names parsing to the same
                        // version keep the last one read instead of throwing.
                        dict[v] = (string)prop.GetValue(null, null);
                    }
                }
            }

            return dict;
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns></returns>
        private Version GetVersion(string name)
        {
            StringBuilder majorString = new StringBuilder();
            StringBuilder minorString = new StringBuilder();
            StringBuilder buildString = new StringBuilder();
            // Starting at -1 makes the loop ignore the prefix before the first underscore. For
            // TbUpgradeScript_1_2_3, the parts "1", "2" and "3" become 1.2.3. Any text after a
            // third underscore has no case and is dropped.
            int counter = -1;
            
            foreach (char c in name)
            {
                if (c == '_')
                {
                    counter++;
                }
                else if (counter >= 0)
                {
                    switch (counter)
                    {
                        case MAJOR:
                            majorString.Append(c);
                            break;
                        case MINOR:
                            minorString.Append(c);
                            break;
                        case BUILD:
                            buildString.Append(c);
                            break;
                    }
                }
            }

            // int.Parse throws FormatException when a part is empty or not numeric, for example
            // when a name has only two underscore parts.
            int major = int.Parse(majorString.ToString());
            int minor = int.Parse(minorString.ToString());
            int build = int.Parse(buildString.ToString());

            Version version = new Version(major, minor, build);
            return version;
        }

    }
        
}
