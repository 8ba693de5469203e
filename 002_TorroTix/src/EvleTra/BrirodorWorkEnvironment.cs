using System;
using System.IO;
using System.Reflection;

namespace BRIRODORDesignAPIProject
{
    /// <summary>
    /// The add-in's work settings: NorviRen.ini beside the add-in, read by section and key.
    /// </summary>
    public static class BrirodorWorkEnvironment
    {
        public static string IniFilePath => Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "NorviRen.ini");

        /// <summary>
        /// The value of key in [section]; empty when the file, the section or the key is missing.
        /// </summary>
        public static string ReadValueFromIni(string section, string key)
        {
            if (!File.Exists(IniFilePath))
            {
                return string.Empty;
            }
            string current = null;
            foreach (string raw in File.ReadAllLines(IniFilePath))
            {
                string line = raw.Trim();
                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    current = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(current, section, StringComparison.OrdinalIgnoreCase)
                    && string.Equals(line.Substring(0, eq).Trim(), key, StringComparison.OrdinalIgnoreCase))
                {
                    return line.Substring(eq + 1).Trim();
                }
            }
            return string.Empty;
        }
    }
}
