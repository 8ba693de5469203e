/*
 * Provides process-wide statics: the family library's App object, stored as object so callers must
 * cast it back, and a small table of interface strings looked up by key.
 */
using System.Collections.Generic;

namespace CalreRenKM
{
    /// <summary>
    /// 族库插件的全局对象
    /// </summary>
    public static class FGen
    {
        /// <summary>
        /// CmdFamilyLogin casts this to FamilyExplorer.App, so assigning an object of another type
        /// would make that cast throw.
        /// </summary>
        public static object Revitm_UiCtrledApp = new FamilyExplorer.App();
    }

    /// <summary>
    /// 界面文字
    /// </summary>
    public static class LanguageManager
    {
        public static string CurrentLanguage { get; set; } = "";

        private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
        {
            { "Str_ERROR", "Error" },
            { "Str_NOT_SUPPORTED", " is not supported" },
            { "Str_MdpKO1", "Wrong user name or password" },
            { "Str_MdpKO2", "Access forbidden" },
            { "Str_MdpKO3", "Login failed" },
        };

        public static string GetString(string key)
        {
            // A missing key returns the key itself, so GetString("Str_X") gives "Str_X" and a
            // lookup never throws for an unknown key.
            return strings.TryGetValue(key, out string text) ? text : key;
        }
    }
}
