/*
 * Decides whether bundled files must be copied by comparing last-write times between a source file
 * and its mapped destination. checkFileDate and CheckNewFileByFolder each build path pairs by
 * string replacement. Each stops at the first pair for which CheckNewFile reports the destination
 * missing or older.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.InteropServices;
public class CheckNeedCopyFile
{
    /// <summary>
    /// Win32 CopyFile import. SetLastError lets a caller read the failure code through
    /// Marshal.GetLastWin32Error when the call returns false.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "CopyFile", CharSet = CharSet.Auto, SetLastError = true)]
    internal static extern bool CopyFile(string src, string dst, bool failIfExists);
    /// <summary>
    /// 对比所有配置文件路径下文件更新与本地最新文件的时间
    /// 确定是否需要覆盖配置文件
    /// </summary>
    /// <param name="installPath"></param>
    /// <param name="bundlePath"></param>
    /// <returns></returns>
    public bool checkFileDate(string installPath, string bundlePath)
    {
        // bundlePath is concatenated directly, so it needs a trailing separator for the
        // destination folder path to be well formed.
        string newDLLPath = bundlePath + @"RST_Families\";
        List<string> allNewFile = new List<string>();
        if (installPath != null)
        {
            // Every file under the folder that contains installPath becomes a candidate, searched
            // recursively. A null installPath leaves the list empty, and the method returns false.
            string appAdminPath = Path.GetDirectoryName(installPath) + @"\";
            List<string> appAddmineFileList = Directory.GetFiles(appAdminPath, "*", SearchOption.AllDirectories).ToList();
            for (int i = 0; i < appAddmineFileList.Count; ++i)
            {
                appAddmineFileList[i] = appAddmineFileList[i].Replace(appAdminPath, appAdminPath);
            }
            allNewFile.AddRange(appAddmineFileList);
        }

        for (int i = 0; i < allNewFile.Count; ++i)
        {
            string fileName = allNewFile[i];
            // The destination path comes from replacing bundlePath inside the candidate path. A
            // candidate that does not contain bundlePath maps to itself.
            string targetFilename = fileName.Replace(bundlePath, newDLLPath);
            bool needCopyNewFile = CheckNewFile(fileName, targetFilename);
            if (needCopyNewFile)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 比对文件配置路径下最新文件与本地文件的日期，及加载族有误的文件
    /// </summary>
    /// <param name="fromFolder"></param>
    /// <param name="toFolder"></param>
    /// <returns></returns>
    public bool CheckNewFileByFolder(string fromFolder, string toFolder)
    {
        bool needCopyNewfile = false;
        string[] toFileArray = Directory.GetFiles(fromFolder, "*", SearchOption.AllDirectories);//打开目标文件夹0701
        if (needCopyNewfile == false && Directory.Exists(toFolder))
        {
            // Only files that already exist in toFolder are checked, each mapped back to
            // fromFolder. A missing toFolder returns false.
            toFileArray = Directory.GetFiles(toFolder, "*", SearchOption.AllDirectories);//打开目标文件夹
            foreach (string toFile in toFileArray)
            {
                //所有的目标文件和源文件的大小都是一样的，所以报错得越少文件族加载也快
                string fromFile = toFile.Replace(toFolder, fromFolder);
                //对比文件更新日期
                needCopyNewfile = CheckNewFile(fromFile, toFile);
                if (needCopyNewfile)
                {
                    break;
                }
            }
        }
        return needCopyNewfile;
    }
    /// <summary>
    /// 检查源文件与目标文件是否有差异,如果有差异拷源文件到目标文件
    /// </summary>
    /// <param name="fromFile">源文件</param>
    /// <param name="toFile">目标文件</param>
    /// <returns></returns>
    public bool CheckNewFile(string fromFile, string toFile)
    {
        bool needCopyNewfile = false;
        if (false == File.Exists(toFile))
        {
            needCopyNewfile = true;
        }
        else
        {
            // If fromFile does not exist, GetLastWriteTime returns a fixed earliest time, so a
            // missing source never counts as newer.
            DateTime fromFileLastWriteTime = File.GetLastWriteTime(fromFile);
            DateTime toFileLastWriteTime = File.GetLastWriteTime(toFile);
            if (fromFileLastWriteTime > toFileLastWriteTime)
            {
                needCopyNewfile = true;
            }
        }
        return needCopyNewfile;
    }

}
