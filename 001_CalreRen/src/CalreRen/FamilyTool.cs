/*
 * Resolves a family file name, given with its extension, to a full path recorded in the shared
 * settings, and asks the user for directories when no path is recorded. The saved directory list
 * and full-name list are read through OTSetting as '$'-separated strings and searched by file
 * name, and a hit is returned at once. On a miss a Yes/No box opens, then a loop shows
 * RootSelection2 to collect directories, scans their files and records a matching full path in the
 * in-memory list. That loop leaves only through return statements, and each of those returns an
 * empty string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using System.Windows;

namespace CalreRen
{
    /// <summary>
    /// 族文件类
    /// 1. 全名获得
    /// </summary>
    class FamilyTool
    {

        #region 通过Fil文件名获取全称
        /// <summary>
        /// Precondition: OTSetting.GetConfigFile has run, because the settings reads and writes
        /// here fall back to its static file paths. The argument is compared with the exact result
        /// of Path.GetFileName, so it must include the extension and match case.
        /// </summary>
        public string GetFamilyFullName(string fileShortNameWithExt)
        {
            

            string houzhuiExt = ".sat";  // 后缀
            string dotExt = ".";
            string openFileShortName;    // 打开的文件短名称
            string puth;                 // 族文件路径
            string fileShortName;        // 已有短文件名
            string fileFullName;         // 已有族全称
            String[] fileFullNames;      // 全称列表
            String[] puths;              // 路径列表
            int keyd;                    // 索引
            bool matched;                // 匹配标记


            // The suffix comes from ProgDllNames and replaces the initial value. It decides below
            // whether only the part before the first '-' is compared.
            houzhuiExt = ProgDllNames.族材料附加Ext;


            // 从配置文件中读取文件列表
            puth = OTSetting.Read(KEY.FAM, KEY.PATH, ProgDllNames.族列表, 1000);
           
            // 拆分目录列表
            puth = puth.Trim();
            puths = puth.Split('$');

            // 读入完整文件列表
            List<string> allFiles = new List<string>();
            for (int i = 0; i < puths.Length; i++)
            {
                if (!Directory.Exists(puths[i]))
                {
                    continue;
                }
                string[] files = Directory.GetFiles(puths[i], "*.*");

                for (int j = 0; j < files.Length; j++)
                {
                    allFiles.Add(files[j]);
                }
            }
            fileFullNames = new string[allFiles.Count];
            for (int i = 0; i < allFiles.Count;i++ )
            {
                fileFullNames[i] = allFiles[i];
            }

            // 读取已保存的文件路径和完整名称文件
            puth = OTSetting.Read(KEY.FAM, KEY.PATH, ProgDllNames.族列表, 1000);
            fileFullName = OTSetting.Read(KEY.FAM, KEY.FILE, ProgDllNames.族名称齐全, 10000);

            puth = puth.Trim();
            fileFullName = fileFullName.Trim();

            // 拆分配置文件记录文件
            puths = puth.Split('$');
            // Both settings values are '$'-separated lists. A trailing '$', as written by the
            // saves below, leaves an empty last entry. Values are cut to the buffer sizes passed
            // to Read (1000 and 10000).
            fileFullNames = fileFullName.Split('$');

            matched = false;
            // Linear search on the file-name part only: the first entry whose name equals the
            // argument exactly wins, and keyd keeps its index. Example: a stored D:\Fam\door.rfa$
            // with argument door.rfa returns D:\Fam\door.rfa.
            for (keyd = 0; keyd < fileFullNames.Length; keyd++)
            {
                fileShortName = Path.GetFileName(fileFullNames[keyd]);

                // 与文件名匹配
                if (fileShortName == fileShortNameWithExt)
                {
                    matched = true;
                    break;
                }
            }

            // 匹配则返回
            if (matched)
            {
                return fileFullNames[keyd];
            }

            // 路径目录
            puth = OTSetting.Read(KEY.FAM, KEY.PATH, ProgDllNames.族列表, 1000);

            // 初始化文件
            openFileShortName = "";

            // 询问族文件
            DialogResult dr = System.Windows.Forms.MessageBox.Show(
                "族文件" + fileShortNameWithExt + "在目录\n" + puth + "\n中不存在, 是否重新选择族文件所在的目录？",
                QUERY.QUE, MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1, System.Windows.Forms.MessageBoxOptions.DefaultDesktopOnly);

            // 选择否则返回
            if (dr == DialogResult.No)
            {
                // Answering No returns an empty string and leaves the settings untouched.
                return openFileShortName;
            }

            // 打开目录冻结
            bool open = true;

            // 去掉后缀，统一模型匹配材料类型
            string file = fileShortNameWithExt;
            // For names that contain the suffix, only the text before the first '-' is compared,
            // so every variant of one base name resolves to the same family file. Example: wall-x
            // plus the suffix is searched as wall.
            if (file.Contains(houzhuiExt))
            {
                file = fileShortNameWithExt.Split('-')[0];
            }

            // open is never cleared, so this loop ends only through one of its return statements.
            while (open)
            {
                // 选择目录
                RootSelection2 sf = new RootSelection2();
                // The dialog shows the ProgDllNames instruction followed by the searched name,
                // after any '-' trimming above.
                sf.rtb.Text = ProgDllNames.在打开器找文件说明 + file;
                sf.ShowDialog();

                // 选择目录
                List<string> directories = new List<string>(sf.pathDirectories);

                // 没有选择目录则返回
                if (directories.Count == 0)
                {
                    // With no directory chosen, the current lists are written back with their
                    // ProgDllNames prefixes and a trailing '$', and an empty string is returned.
                    OTSetting.Write(KEY.FAM, KEY.PATH, ProgDllNames.族列表 + puth + "$");
                    OTSetting.Write(KEY.FAM, KEY.FILE, ProgDllNames.族名称齐全 + fileFullName + "$");
                    return openFileShortName;
                }

                // 选择新目录返回
                puth = directories[0];
                // Selected directories are joined with '$' in the format the settings use.
                // Example: D:\A and D:\B give D:\A$D:\B.
                for (int i = 1; i < directories.Count; i++)
                {
                    puth = puth + "$" + directories[i];
                }

                // 文件列表
                List<string> files = new List<string>();

                // Files come from each selected directory, using the ProgDllNames search pattern.
                // GetFiles here does not descend into subfolders.
                for (int m = 0; m < directories.Count; m++)
                {
                    // 文件
                    string[] fi = Directory.GetFiles(directories[m], ProgDllNames.所有文件显示);

                    // 加入列表
                    for (int i = 0; i < fi.Length; i++)
                    {
                        files.Add(fi[i]);
                    }
                }

                // 选择文件
                string file1, file2, filename;
                int index = fileFullNames.Length;
                // Only paths containing ProgDllNames.族名称 count, and the first file whose short
                // name (or prefix before '-') equals the sought name is taken. It fills the first
                // entry equal to file1, which holds openFileShortName, an empty string, so the
                // empty entry left by a trailing '$' is reused. Example: [D:\a.rfa, ""] gets the
                // new path at index 1.
                for (int j = 0; j < files.Count; j++)
                {
                    file1 = openFileShortName;
                    if (files[j].Contains(ProgDllNames.族名称) == false)
                    {
                        continue;
                    }
                    file2 = Path.GetFileName(files[j]);
                    filename = file2;
                    if (file.Contains(houzhuiExt))
                    {
                        file2 = file2.Split('-')[0];
                    }
                    if (file2 == file)
                    {
                        for (int k = 0; k < fileFullNames.Length;k++ )
                        {
                            if (fileFullNames[k] == file1)
                            {
                                index = k;
                                break;
                            }
                        }
                        // With no empty entry left, the file is added at the end of the list.
                        if (index == fileFullNames.Length)
                        {
                            Array.Resize(ref fileFullNames, index + 1);
                        }
                        fileFullNames[index] = files[j];
                        fileShortName = Path.GetFileName(fileFullNames[index]);
                        break;
                    }
                }
                // This check compares whole short names, not '-' prefixes, so a file matched above
                // only by its prefix does not set isok.
                bool isok = false;
                foreach (var fn in fileFullNames)
                {
                    if (Path.GetFileName(fn) == fileShortNameWithExt)
                    {
                        isok = true;
                        break;
                    }
                }
                if (isok)
                {
                    MessageBoxResult r2 = UI.MessageBoxUI.MessageBox(ERROR.ERR, "该目录已经选择过\r\n请重新选择目录", MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
                    // OK starts another directory round; Cancel returns an empty string.
                    if (r2 == MessageBoxResult.OK)
                    {
                        continue;
                    }
                    else
                    {
                        return openFileShortName;
                    }
                }
                else
                {

                    // When no entry carries the exact name, the user confirms whether a file was
                    // chosen. OK goes back to the directory dialog, and Cancel returns an empty
                    // string.
                    MessageBoxResult r1 = UI.MessageBoxUI.MessageBox(ERROR.ERR,
                        "您是否已经选择了文件?\r\n"+ProgDllNames.是否已经选择了文件, MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.OK);
                    if (r1 == MessageBoxResult.OK)
                    {
                        continue;
                    }
                    else
                    {
                        return openFileShortName;
                    }

                }

            }

            // 文件列表
            string pontstrCol, pathstrCol;

            pontstrCol = Path.GetFileName(fileFullNames[0]);
            for (int i = 1; i < fileFullNames.Length; i++)
            {
                pontstrCol = pontstrCol + "$" + Path.GetFileName(fileFullNames[i]);
            }

            // 写入路径
            OTSetting.Write(KEY.FAM, KEY.PATH, ProgDllNames.族列表 + puth + "$");

            // 写入文件
            OTSetting.Write(KEY.FAM, KEY.FILE, pontstrCol + "$");

            // 返回文件短名
            return openFileShortName;
        }
        #endregion
    }
}
