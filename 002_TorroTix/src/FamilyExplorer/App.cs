/*
 * Gathers the family-library add-in's state behind one App object. It holds a UI-control object
 * with settings and external-login state, a per-user save folder under roaming application data,
 * version and build-stamp strings read from the executing assembly, and registration lookups by
 * key. Settings persists only the language, as one line in Settings.txt inside the same folder as
 * PathStartupSave.
 */
using System;
using System.IO;
using System.Reflection;
using BRIRODORFamilyInterFace;

namespace FamilyExplorer
{
    /// <summary>
    /// 族库插件的应用状态：设置、外部登录、保存目录、版本与注册信息
    /// </summary>
    public class App
    {
        public UiCtrlApp Revitm_UiCtrlApp { get; } = new UiCtrlApp();

        /// <summary>
        /// 本机保存目录（以分隔符结尾）
        /// </summary>
        public string PathStartupSave { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorviRen", "FamilyExplorer") + Path.DirectorySeparatorChar;

        /// <summary>
        /// The four-part assembly version string, such as 1.2.0.0.
        /// </summary>
        public string AssemblyVersion => Assembly.GetExecutingAssembly().GetName().Version.ToString();

        /// <summary>
        /// Both stamps come from the assembly file's last write time in local time, so rewriting
        /// the file changes them; this one is formatted yyyyMMdd and the next one HHmm.
        /// </summary>
        public string AssemblyDate => File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location).ToString("yyyyMMdd");

        public string AssemblyHourMinutes => File.GetLastWriteTime(Assembly.GetExecutingAssembly().Location).ToString("HHmm");

        public RegInfos RegInfos { get; } = new RegInfos();
    }

    public class UiCtrlApp
    {
        public Settings obj_Settings { get; } = new Settings();
        public ExternalLogin obj_ExternalLogin { get; } = new ExternalLogin();
    }

    public class Settings
    {
        public SettingsValue Revitm_SettingsValue { get; } = new SettingsValue();

        /// <summary>
        /// 保存设置（语言）到本机
        /// </summary>
        public void SaveSettingsInDBProj()
        {
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorviRen", "FamilyExplorer");
            // CreateDirectory does nothing when the folder already exists, so a missing folder
            // does not make the write below fail.
            Directory.CreateDirectory(folder);
            // Overwrites the whole file each time; with the default empty language it writes the
            // single line Language=.
            File.WriteAllText(Path.Combine(folder, "Settings.txt"), "Language=" + Revitm_SettingsValue.Language);
        }
    }

    public class SettingsValue
    {
        /// <summary>
        /// 当前 Revit 版本，由命令设置
        /// </summary>
        public string RevitVersion { get; set; } = "";

        /// <summary>
        /// 族库支持的 Revit 版本
        /// </summary>
        public int RevitSupportedVersion { get; set; } = 2019;

        public string Language { get; set; } = "";
    }

    public class ExternalLogin
    {
        public bool LoginExternalOk { get; set; }
        public bool LoginExternalOkEnt { get; set; }
        public BRIRODORFamilyRest LoginExternalApi { get; set; }
    }

    /// <summary>
    /// 插件注册信息
    /// </summary>
    public class RegInfos
    {
        public string GetRegInfo(string key)
        {
            // Keys are matched exactly; any other key returns an empty string rather than
            // throwing.
            switch (key)
            {
                case "AddInName":
                    return "NorviRen";
                case "AddInVersionName":
                    return Assembly.GetExecutingAssembly().GetName().Version.ToString();
                default:
                    return "";
            }
        }
    }
}
