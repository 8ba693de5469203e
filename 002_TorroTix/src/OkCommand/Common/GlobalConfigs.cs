using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using OkCommand.Services;

namespace OkCommand.Common
{
    public static class GlobalConfigs
    {
        /// <summary>The dock menu's own module; the disciplines it lists come from the add-in modules.</summary>
        public const string ModuleName = "OkCommand";

        /// <summary>The Revit version whose shortcut file is used when no UIApplication is at hand.</summary>
        public const string DefaultRevitVersoin = "2022";
    }

    public enum InternalModuleType
    {
        Revit,
        Discipline
    }

    /// <summary>
    /// Whether a module must be updated before its commands are shown.
    /// </summary>
    public static class ModuleUpdateHelper
    {
        /// <summary>Null when the module is ready; the modules here ship with the add-in, so none waits for an update.</summary>
        public static object Check(string moduleName, InternalModuleType type)
        {
            return null;
        }
    }

    /// <summary>
    /// Remembers, per module, which accordion item of each category was used last: "name=index" lines in a file.
    /// </summary>
    public static class ModuleHelper
    {
        public static string GetForgeFilePath(string moduleName)
        {
            return Path.Combine(XS.BasePath, moduleName + ".forge");
        }

        public static IDictionary<string, int> ReadLastUsedCategoryItemIndexDictionaryFromFile(string path)
        {
            var indexes = new Dictionary<string, int>();
            if (!File.Exists(path))
            {
                return indexes;
            }
            foreach (var parts in File.ReadAllLines(path).Select(l => l.Split('=')).Where(p => p.Length == 2))
            {
                if (int.TryParse(parts[1], out var index))
                {
                    indexes[parts[0]] = index;
                }
            }
            return indexes;
        }

        /// <summary>
        /// Records the category as used; true when it had no index yet, so its first item is to be selected.
        /// </summary>
        public static bool UpgradeLastUsedCategoryItemIndex(string moduleName, InternalModuleType type, string categoryName)
        {
            var path = GetForgeFilePath(moduleName);
            var indexes = ReadLastUsedCategoryItemIndexDictionaryFromFile(path);
            if (indexes.ContainsKey(categoryName))
            {
                return false;
            }
            indexes[categoryName] = 0;
            File.WriteAllLines(path, indexes.Select(kv => kv.Key + "=" + kv.Value));
            return true;
        }
    }

    /// <summary>
    /// Prints how long a block took, to the debug output, when disposed.
    /// </summary>
    public sealed class PerfTimer : IDisposable
    {
        private readonly string name;
        private readonly Stopwatch watch = Stopwatch.StartNew();

        public PerfTimer(string name)
        {
            this.name = name;
        }

        public void Dispose()
        {
            Debug.Print(name + ": " + watch.ElapsedMilliseconds + " ms");
        }
    }
}
