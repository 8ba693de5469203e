/*
 * Records and reports exceptions. WriteToBRIRODORFile appends a timestamped entry to an
 * Exception.txt file and, when asked and allowed by a config setting, sends the same details to a
 * remote logging call; WriteToExcepFile appends arbitrary text the same way. ShowBRIRODORFormat
 * builds a Revit TaskDialog whose heading is chosen from the exception message and, when
 * writeToFile is set, also logs with the remote flag on. The path helpers derive folders from the
 * parent of the directory holding an assembly, and both writers swallow their own errors so a
 * logging failure never reaches the caller.
 */
using System;
using System.IO;
using System.Reflection;
using Autodesk.Revit.UI;

public static class BrirodorException
    {
        /// <summary>
        ///     func to write down the message in a txt file called Exception.txt
        /// </summary>
        /// <param name="ex">exception instance</param>
        /// <param name="cmdName">name of method called</param> 
        /// <param name="exceptionFileFullName">exception txt文件全名</param> 
        public static async void WriteToBRIRODORFile(this Exception ex, string  cmdName, bool saveExceptionToCloud=false,string whyAndHow=null, string exceptionFileFullName = null)
        {
            // All work sits in one try whose catch discards any exception, so a missing folder or
            // a locked file leaves the caller unaware and nothing is written.
            try
            {
                string FileName = null;
                // A caller-supplied path is used only if that file already exists; otherwise the
                // default file is used.
                if(exceptionFileFullName != null)
                {
                    if (File.Exists(exceptionFileFullName))
                    {
                        FileName = exceptionFileFullName;
                    }
                }
                
                if(FileName == null)
                {
                    // The default file sits one level above the assembly folder: for an assembly
                    // in D:\App\bin the entry goes to D:\App\Exception.txt, which is first created
                    // empty if absent.
                    string installpath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(BrirodorException)).Location);
                    var installAppPath = Path.GetDirectoryName(installpath);
                    FileName = installAppPath + "\\Exception.txt";
                    if (!File.Exists(FileName))
                    {
                        File.Create(FileName).Dispose();
                    }
                }
               
                // Each entry is a date;time line, then optional command-name and whyAndHow lines,
                // then the message and stack trace, ending with a blank line that separates it
                // from the next entry.
                var content = DateTime.Now.ToLongDateString() + ";" + DateTime.Now.ToLongTimeString() + "\r\n";
                if (cmdName !=null)
                content = content + "命令名：" + cmdName + "\r\n";
                if (whyAndHow != null)
                content = content+whyAndHow + "\r\n";
                content = content + ex.Message + "\r\n";
                content = content + ex.StackTrace + "\r\n\r\n";
                File.AppendAllText(@FileName, content);

                if (saveExceptionToCloud)
                {
                    string res = "";
                    try
                    {

                        string sPath = BrirodorException.GetConfigPath() + "GLScontact.txt";

                        // Remote logging runs only when the Exception/LoggedToDb setting read from
                        // GLScontact.txt in the config folder equals "1".
                        string brirodor_exception_log_to_db = CalreRen.OTSetting.Read("Exception", "LoggedToDb", "1", 10, sPath);
                        if (brirodor_exception_log_to_db == "1")
                        {
                            //执行写Log
                            //用户名记为机器名
                            string LogManFrom = Environment.MachineName;

                            string LogFormatTime = "";
                            string LogTimeYear = DateTime.Now.Year.ToString();
                            string LogTimeMonth = DateTime.Now.Month.ToString();
                            string LogTimeDay = DateTime.Now.Day.ToString();
                            // Month, day, hour, minute and second are padded to two digits, so
                            // month 3 and hour 7 become "03" and "07" and the stamp has the shape
                            // year-MM-dd HH:mm:ss.
                            if (LogTimeMonth.Length < 2) LogTimeMonth = "0" + LogTimeMonth;
                            if (LogTimeDay.Length < 2) LogTimeDay = "0" + LogTimeDay;

                            string logTimeH = DateTime.Now.Hour.ToString();
                            string logTimeM = DateTime.Now.Minute.ToString();
                            string logTimeS = DateTime.Now.Second.ToString();
                            if (logTimeH.Length < 2) logTimeH = "0" + logTimeH;
                            if (logTimeM.Length < 2) logTimeM = "0" + logTimeM;
                            if (logTimeS.Length < 2) logTimeS = "0" + logTimeS;
                            LogFormatTime = LogTimeYear + "-" + LogTimeMonth + "-" + LogTimeDay + " " + logTimeH + ":" + logTimeM + ":" + logTimeS;
                            //Command Name
                            String cCommandName = Path.GetFileName(Assembly.GetCallingAssembly().Location);
                            string readme_file_name = getOBVAZARootPath() + "BRIRODOR.txt";
                            string folder_name = getOBVAZARootPath() + @"Family";
                            // The remote call is made only when a Family folder exists under the
                            // root from getOBVAZARootPath. The version comes from BRIRODOR.txt
                            // when that file is present and stays empty otherwise.
                            if (Directory.Exists(folder_name))
                            {
                                String app_Ver = "";

                                if (File.Exists(readme_file_name))
                                {
                                    app_Ver = CalreRen.OTSetting.Read("App", "version", "", 10, readme_file_name);
                                }

                                CalreRen.BRIRODORCommon.BRIRODORCommon LogBRIRODORException = new CalreRen.BRIRODORCommon.BRIRODORCommon();

                                // The inner catch drops any failure in this remote block; by then
                                // the file entry above has already been written.
                                res = LogBRIRODORException.LogBRIRODORException(cCommandName, cmdName, whyAndHow, ex.Message, ex.StackTrace, LogFormatTime, LogManFrom, app_Ver, "<log-service-key>");
                                LogBRIRODORException = null;
                            }
                        }
                    }
                    catch (Exception ex2)
                    {
                    }
                }
            }
            catch (Exception e)
            {
                //do nothing
            }
        }



        /// <summary>
        /// Appends caller-supplied text with a date;time line in front. It resolves the target file
        /// exactly as WriteToBRIRODORFile does and discards any error.
        /// </summary>
        public static void WriteToExcepFile(string cmdName, string content, string exceptionFileFullName = null)
        {
            try
            {
                string FileName = null;
                if (exceptionFileFullName != null)
                {
                    if (File.Exists(exceptionFileFullName))
                    {
                        FileName = exceptionFileFullName;
                    }
                }

                if (FileName == null)
                {
                    string installpath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(BrirodorException)).Location);
                    var installAppPath = Path.GetDirectoryName(installpath);
                    FileName = installAppPath + "\\Exception.txt";
                    if (!File.Exists(FileName))
                    {
                        File.Create(FileName).Dispose();
                    }
                }

                 content = DateTime.Now.ToLongDateString() + ";" + DateTime.Now.ToLongTimeString() + "\r\n" + content + "\r\n";
                 File.AppendAllText(@FileName, content);
            }
            catch (Exception e)
            {
                //do nothing
            }
        }


/// <summary>
/// Shows a modal Revit TaskDialog for ex. With writeToFile set, the heading is a short hint picked
/// from the message, and the expanded area holds troubleshooting steps, the message, runtime
/// details and the stack trace. Otherwise the main text itself carries the message, time, command
/// name and environment details.
/// </summary>
public static void ShowBRIRODORFormat(this Exception ex, string cmdName, string whyAndHow = null, bool writeToFile = true, string contactBRIRODORInfo = null)
        {
            TaskDialog dialog = new TaskDialog("出错辣(>_<)，错误信息如下：");
            string Title = "GLSBIM错误提示";
            // A null contact text is replaced with a built-in Chinese notice; the contact text is
            // shown only in the writeToFile branch.
            if (contactBRIRODORInfo == null)
            {
                contactBRIRODORInfo = "如果您是GLSBIM金牌客服身份，" +
                         "\n请联系青岛分公司...." +
                         "\n如果您不是GLSBIM金牌客服身份，感谢您的支持，" +
                         "\n请发邮件截图ExceptionInfo.txt，并写明遇到的问题，" +
                         "并发送至support@contact.example， " +
                         "\n我们会第一时间处理。" ;
            }
            dialog.AllowCancellation = false;
            string TitleWithIndex = @"错误信息";
            string expType = ex.Message;
            // The checks run in order and the first match wins, using case-sensitive substring
            // tests on the message. An unmatched message keeps the generic heading set above.
            if (expType.IndexOf("REVIT") >= 0)
            {
                TitleWithIndex = "本命令需要在激活文档环境下执行";
            }
            else if (expType == "cannot start a transaction in pre-API context")
            {
                TitleWithIndex = "本命令需要在激活文档环境下执行";
            }
            else if (expType.IndexOf("APIUsage") >= 0)
            {
                TitleWithIndex = "本命令不适用于三维视图，请切换至其他视图后使用";
            }
            else if (expType.IndexOf("modal dialog") >= 0)
            {
                TitleWithIndex = "Revit内部警告弹窗，建议重启后再试";
            }
            else if (expType.IndexOf("Default Generic Annotation.rfa") >= 0 ) 
            {
                TitleWithIndex = "给Revit打上安装完成后的第一个补丁包";
            }


            if (writeToFile)
            {
                // Logging is started with the remote flag set to true, so a database entry is
                // attempted whenever the config setting and the Family folder allow it.
                ex.WriteToBRIRODORFile(cmdName, true, whyAndHow);//虽然Async但不加await让他后台执行
                dialog.TitleAutoPrefix = false;

                dialog.MainInstruction = TitleWithIndex;
                dialog.ExpandedContent = Title + "\n"

                    + "\n" + "0、退出当前命令，再执行L2层命令一次，看是否续出此提示（重要）"
                    + "\n" + "1、Revit状态界面检查；如果有顶端游离滚动菜单：看提供操作的中文帮助   和   前方弹窗"
                    + "\n" + "2、命令栏检查；如果命令执行到一半：看提供操作的中文帮助   和  前方弹窗   和   视图场景"
                    + "\n" + "3、手动查看exception文件 using Notepad++，如果3个folder  window  revitdirectory被改过，"
                     + "\n" + "可以重新安装kama。"
                    + "\n" + "4、类别为Cable Tray，Electrical Fixtures，Electrical Equipment，"
                    + "\n" + "Electrical Circuiting，Data Devices，Telephone Devices,Nurse Call Devices,"
                    + "\n" + "Security Devices,Fire Alld Devices,Pipe不可复制粘贴。"
                    + "\n" + "5、新建平面1:100比例，不支持复制详图到其他类型平面视图"
                    + "\n" + "6、项目信息只支持新建项目界面打开的项目"
                    + "\n"
                    + "\n"
                 + ex.Message
                      + "\n" 
                      + "\n" 
                      + "\n" + Environment.NewLine +
                           "Backup From Revit Software Context " + "\n" +"Please Email to:" + contactBRIRODORInfo

                     + "\n" + "CLR version:" + Environment.Version
                     + "\n" + "Computer platform:" + Environment.OSVersion.Platform.ToString()
                     + "\n" + "Computer system:" + Environment.OSVersion.ServicePack
                     + "\n " + "Computer name" + Environment.UserDomainName
                    ;
                dialog.ExpandedContent += "\n" + ex.StackTrace;
            }
            else
            {
                // Without file logging the dialog has no expanded area; everything goes into
                // MainInstruction.
                dialog.TitleAutoPrefix = false;
                dialog.MainInstruction = "如果向您收费请立即投诉" +
                                          "\n \n 如果您需要自助排除遇到问题，请对以下内容进行分析 \n \n"
                    + "\n" + ""
                    + Environment.NewLine
                    + ex.Message
                    + "\n" + "o(╥﹏╥)o出错时间：" + DateTime.Now
                    + "                 出错模块：" + cmdName
                     + "\n" + "Computer platform:" + Environment.OSVersion.Platform.ToString()
                     + "\n" + "Computer System" + Environment.OSVersion.ServicePack
                     + "\n" + "Computer Name" + Environment.UserName + "\n"
                     + "\n" + "File System" + Environment.CurrentDirectory + "\n";
            }
            dialog.Show();
        }
        /// <summary>
        /// Returns the Config folder under the parent of the assembly's folder, with a trailing
        /// backslash: an assembly in D:\App\bin gives D:\App\Config\.
        /// </summary>
        public static string GetConfigPath()
        {
            string strKAMAConfigPath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(BrirodorExternalDataWrapper)).Location);
            string ProgramDataPath = Path.GetDirectoryName(strKAMAConfigPath);
            ProgramDataPath = ProgramDataPath + "\\Config\\";
            return ProgramDataPath;
        }



        /// <summary>
        /// Returns the same parent folder as GetConfigPath, with a trailing backslash, e.g. D:\App\
        /// for an assembly in D:\App\bin. WriteToBRIRODORFile builds the BRIRODOR.txt and Family
        /// paths from it.
        /// </summary>
        public static string getOBVAZARootPath()
        {
            string cmd_path = Path.GetDirectoryName(Assembly.GetAssembly(typeof(BrirodorExternalDataWrapper)).Location);
            string kama_path = Path.GetDirectoryName(cmd_path);
            kama_path = kama_path + "\\";
            return kama_path;
        }

        public static string GetAssemblyPath()
        {
            string ret = "";
            string installpath = Path.GetDirectoryName(Assembly.GetAssembly(typeof(BrirodorException)).Location);
            // Rejoins every segment but the last with backslashes and appends window\, so
            // D:\App\bin becomes D:\App\window\.
            string[] ss = installpath.Split('\\');
            for (int i = 0; i < ss.Length - 1; ++i)
            {
                ret += ss[i] + '\\';
            }
            ret += "window\\";
            return ret;
        }
    }
