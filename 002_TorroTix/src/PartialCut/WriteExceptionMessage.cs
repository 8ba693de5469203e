/*
 * Appends an exception report to a text log on a network share, one log per user per day, as the
 * time, command name and exception text joined by four dashes.
 */
using System;
using System.Linq;
using System.Drawing.Imaging;
using System.IO;

namespace PartialCut
{
   public class WriteExceptionMessage
    {
       public static void TxtWrite(string commandName, Exception ex)
       {
            bool retValue;
           string userName = Environment.UserName.ToLower();
           // The file name joins today's date as yyyy-MM-dd with the lower-cased user name, so
           // each user writes to a new file each day; true opens it for appending.
           StreamWriter sw = new StreamWriter(@"\\logserver.example\logs\software" + @"\\" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "_" + userName + ".txt", true);
           if (!File.Exists(@"\\logserver.example\logs\software" + @"\\" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "_" + userName + ".txt"))
           {
               FileStream fs = new FileStream(@"\\logserver.example\logs\software" + @"\\" + DateTime.Now.Date.ToString("yyyy-MM-dd") + "_" + userName + ".txt", FileMode.Append, FileAccess.Write);
               StreamWriter sww = new StreamWriter(fs);
               //开始写入  
               string time = DateTime.Now.ToString();
               //向记事本里写入请求.
               sww.Write(time + "----" + commandName + "----" + ex.ToString());
               //把缓存的数据强制写入文件.
               sww.Flush();
               //锁住文件释放资源。  
               sww.Close();
               fs.Close();
           }
           else
           {
               //向记事本里写入请求.
               sw.Write("\r\n" + DateTime.Now.ToString() + "----" + commandName + "----" + ex.ToString());
               //释放资源  
               sw.Flush();
               sw.Close();
           }
            
       }
      
    }
}
