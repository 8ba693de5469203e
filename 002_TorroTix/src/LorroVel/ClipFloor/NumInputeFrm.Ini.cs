/*
 * Reads and writes integer settings for the input form in a plain-text ini file, parsing the lines
 * by hand. ReadIni finds the [section] header and returns whatever follows the first '=' on the
 * matching key's line. GetProfileOfString turns that text into an int or falls back to the
 * default. WrixteProfileString rewrites the whole file, replacing the key where it stands or
 * adding it to its section.
 */
using System.Collections.Generic;
using System.IO;

namespace LorroVel.ClipFloor
{
    public partial class NumInputeFrm
    {
        /// <summary>
        /// 读取ini文件中的整数：文件、节或键不存在，或值不是整数时返回默认值
        /// </summary>
        private int GetProfileOfString(string path, string section, string key, int def)
        {
            string value = ReadIni(path, section, key);
            int result;
            // A missing file, section or key yields null, and text such as "12a" fails TryParse;
            // either way def comes back.
            return value != null && int.TryParse(value, out result) ? result : def;
        }

        /// <summary>
        /// 写入ini文件中的值：没有的文件、节或键会被添加
        /// </summary>
        private void WrixteProfileString(string path, string section, string key, string value)
        {
            List<string> lines = File.Exists(path) ? new List<string>(File.ReadAllLines(path)) : new List<string>();
            // Headers are compared after trimming, so a line "  [Size]  " matches section "Size",
            // and only the first such header is used.
            int sectionLine = lines.FindIndex(l => l.Trim() == "[" + section + "]");
            if (sectionLine < 0)
            {
                // A section that is not there is appended at the end of the file together with its
                // key.
                lines.Add("[" + section + "]");
                lines.Add(key + "=" + value);
            }
            else
            {
                int i = sectionLine + 1;
                while (i < lines.Count && !lines[i].Trim().StartsWith("["))
                {
                    if (lines[i].Split('=')[0].Trim() == key)
                    {
                        lines[i] = key + "=" + value;
                        break;
                    }
                    i++;
                }
                // When the scan reached the next header or the end of the file without a match,
                // the key is inserted there, as the last line of its section.
                if (i == lines.Count || lines[i].Trim().StartsWith("["))
                {
                    lines.Insert(i, key + "=" + value);
                }
            }
            // Creating the parent folder first keeps the write from failing when the folder does
            // not exist yet.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllLines(path, lines);
        }

        private static string ReadIni(string path, string section, string key)
        {
            if (!File.Exists(path))
            {
                return null;
            }
            bool inSection = false;
            foreach (string raw in File.ReadAllLines(path))
            {
                string line = raw.Trim();
                if (line.StartsWith("["))
                {
                    // Every header resets the flag, so a key is only matched between its own
                    // header and the next one.
                    inSection = line == "[" + section + "]";
                }
                else if (inSection && line.Contains("=") && line.Split('=')[0].Trim() == key)
                {
                    return line.Substring(line.IndexOf('=') + 1).Trim();
                }
            }
            return null;
        }
    }
}
