/*
 * Keeps one login record as XML in a fixed file under the user's roaming application data, and
 * reads the version of the dongle library. Loading gives an empty record when the file does not
 * exist. Saving creates the folder first and then overwrites the whole file. The version read
 * turns any failure of the library into null.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Com.BitAnswer.Library;

namespace TalteNix
{
    /// <summary>
    /// 登录记录
    /// </summary>
    public class BRIRODORRegister
    {
        /// <summary>
        /// Both default to empty strings, so a new record and an XML file that lacks either element
        /// still give non-null values.
        /// </summary>
        public string RegName { get; set; } = "";
        public string PassWord { get; set; } = "";
    }

    /// <summary>
    /// 本机登录记录文件（Register.xml）
    /// </summary>
    public static class BRIRODORFileFunction
    {
        internal static string RegisterPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "NorviRen", "Register.xml");

        /// <summary>
        /// 读取登录记录；没有时为空记录
        /// </summary>
        public static BRIRODORRegister LoadReadRegister_XMLFile()
        {
            if (!File.Exists(RegisterPath))
            {
                return new BRIRODORRegister();
            }
            using (FileStream stream = File.OpenRead(RegisterPath))
            {
                // A file that does not deserialize to this type makes the serializer throw, and
                // that exception is not caught here.
                return (BRIRODORRegister)new XmlSerializer(typeof(BRIRODORRegister)).Deserialize(stream);
            }
        }

        /// <summary>
        /// 保存登录记录
        /// </summary>
        public static void SaveWriteRegister_XMLFile(BRIRODORRegister register)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(RegisterPath));
            // File.Create truncates an existing file, so the old record is replaced entirely.
            using (FileStream stream = File.Create(RegisterPath))
            {
                new XmlSerializer(typeof(BRIRODORRegister)).Serialize(stream, register);
            }
        }

        /// <summary>
        /// 密码加密。加密方法不在本机：不保存密码
        /// </summary>
        public static string TextEncrypt(string text)
        {
            return "";
        }

        /// <summary>
        /// 密码解密。解密方法不在本机：不还原密码
        /// </summary>
        public static string TextDecrypt(string text)
        {
            return "";
        }
    }

    /// <summary>
    /// 加密狗库调用
    /// </summary>
    public static class TestBitFunCall
    {
        /// <summary>
        /// 加密狗库的版本；本机没有加密狗（库不在本机，或调用不成功）时为 null
        /// </summary>
        public static Version BitAnswerVersion2()
        {
            uint version = 0;
            try
            {
                // Any status other than success gives null, the same result as a missing library;
                // the status code itself is not passed on.
                if (new BitAnswerX86().GetVersion(ref version) != (int)StatusCode.BIT_SUCCESS)
                {
                    return null;
                }
            }
            catch (TypeInitializationException)
            {
                // Only a failure in the library type's static setup is caught here; other
                // exceptions from the call reach the caller.
                return null;
            }
            // The 32-bit value holds one byte per version part, highest byte first: 0x01020304
            // gives 1.2.3.4.
            return new Version((int)(version >> 24), (int)((version >> 16) & 0xFF), (int)((version >> 8) & 0xFF), (int)(version & 0xFF));
        }
    }
}
