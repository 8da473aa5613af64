using System;
using System.Collections;
using System.Configuration;
using System.Linq;

using Fta.Jobs;

namespace Fta.Core
{
    /// <summary>
    /// Check if a job contains near line path
    /// </summary>
    public static class NearLinePathChecker
    {
        /// <summary>
        /// Retrieve near line paths from the application configuration file
        /// </summary>
        private static string[] GetNearLinePath()
        {
            try
            {
                // The section must be readable as a Hashtable; only its values are used as root
                // folders.
                var section = (Hashtable)ConfigurationManager.GetSection("NearLines");
                if (section != null && section.Count > 0)
                {
                    var nearLinePaths = new string[section.Count];
                    int index = 0;
                    foreach (DictionaryEntry pair in section)
                    {
                        nearLinePaths[index] = (string)pair.Value;
                        index++;
                    }
                    return nearLinePaths;
                }
            }
            catch (ConfigurationException)
            {
            }
            return null;
        }

        /// <summary>
        /// Read once when the type is initialised; configuration changes need a restart to take
        /// effect.
        /// </summary>
        static readonly string[] _nearLinePath = GetNearLinePath();

        private static bool IsNearLinePath(string path)
        {
            if (_nearLinePath == null || _nearLinePath.Length == 0)
            {
                return false;
            }

            foreach (var rootFolder in _nearLinePath)
            {
                if (IsSubFolder(path, rootFolder))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Case-insensitive prefix match that must end at a folder separator, so root C:\Media
        /// does not match C:\MediaOld\a.txt.
        /// </summary>
        public static bool IsSubFolder(string testFolders, string rootFolders)
        {
            if (testFolders.Length < rootFolders.Length)
            {
                return false;
            }
            return testFolders.StartsWith(rootFolders, StringComparison.OrdinalIgnoreCase)
                && (testFolders.Length == rootFolders.Length || rootFolders.EndsWith('/') || rootFolders.EndsWith('\\')
                    || testFolders[rootFolders.Length] == '/' || testFolders[rootFolders.Length] == '\\');
        }

        /// <summary>
        /// Check if a job source file is contains in configuration file. 
        /// </summary>
        public static bool IsNearLineJobSource(Source[] sources)
        {
            // Only the first file locator found decides the result; later sources and locators are
            // never examined.
            foreach (var s in sources)
            {
                foreach (var l in s.Locators)
                {
                    if (l.Path.IsFile)
                    {
                        return IsNearLinePath(l.Path.LocalPath);
                    }
                }
            }
            return false;
        }
    }
}
