/*
 * Provides the client side of the family-library login. BRIRODORFamilyRest sends status probes and
 * login posts to its service URL and copies the account fields of the reply into the caller's
 * ELogin, which carries the credentials and the returned rights, language and access values.
 * KMFileLock holds a file open with no sharing until it is disposed, and MyDatabaseManagerLib
 * keeps the folder of the offline library.
 */
using System;
using System.IO;
using System.Net;

namespace BRIRODORFamilyInterFace
{
    /// <summary>
    /// 族库登录：服务、密码文件与离线库
    /// </summary>
    public partial class BRIRODORFamilyRest
    {
        /// <summary>
        /// Overwrites the property initialisers, so passing null for downLoadDirPath or appRes
        /// leaves them null instead of the temp folder and an empty AppResources.
        /// </summary>
        public BRIRODORFamilyRest(string url, string downLoadDirPath, string id, object appRes)
        {
            RestUrl = url;
            DownLoadDirPath = downLoadDirPath;
            Id = id;
            AppRes = appRes;
        }

        public string Id { get; set; }

        /// <summary>
        /// 下载目录（以分隔符结尾）
        /// </summary>
        public string DownLoadDirPath { get; set; } = Path.Combine(Path.GetTempPath(), "NorviRen", "FamilyDownload") + Path.DirectorySeparatorChar;

        public object AppRes { get; set; } = new AppResources();

        /// <summary>
        /// 服务状态；服务无应答时为 ServiceUnavailable
        /// </summary>
        public HttpStatusCode GetStatusService(string method, string path, string query)
        {
            try
            {
                // The URL is the service root, then path, then method, then "?" and the query
                // without leading ampersands; for example, path "api/", method "Status" and query
                // "&a=1" give RestUrl + "api/Status?a=1".
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(RestUrl + path + method + "?" + query.TrimStart('&'));
                // Ten seconds in milliseconds; when it expires, the request throws a WebException,
                // which is handled below.
                request.Timeout = 10000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return response.StatusCode;
                }
            }
            catch (WebException ex)
            {
                // An HTTP error such as 404 still carries a response, so its real status code is
                // returned; a timeout or a refused connection has no response and maps to
                // ServiceUnavailable.
                return (ex.Response as HttpWebResponse)?.StatusCode ?? HttpStatusCode.ServiceUnavailable;
            }
        }

        public WebExceptionStatus LoadLogin(ELogin login)
        {
            // Authenticate with the method name LoadLogin and an empty log-app tag.
            return Authenticate(login, "LoadLogin", "");
        }

        /// <summary>
        /// 族库登录；成功时把返回的账户信息写回 login
        /// </summary>
        public WebExceptionStatus Authenticate(ELogin login, string method, string logApp)
        {
            ELogin answer = Post<ELogin>(RestUrl + method, new { login.Username, login.Password, login.Id, LogApp = logApp }, "");
            // A null reply is reported as ConnectFailure, and login is left unchanged.
            if (answer == null)
            {
                return WebExceptionStatus.ConnectFailure;
            }
            // These fields are copied before Code is checked, so a rejected login still overwrites
            // them.
            login.habilitation = answer.habilitation;
            login.Language = answer.Language;
            login.pwdAccess = answer.pwdAccess;
            // Only Code 0 counts as success; any other code becomes ProtocolError.
            return answer.Code == 0 ? WebExceptionStatus.Success : WebExceptionStatus.ProtocolError;
        }

        public WebExceptionStatus AuthenticateEnt(ELogin login, string method, string logApp)
        {
            // Sends the same request as Authenticate; only the method name and tag passed by the
            // caller differ.
            return Authenticate(login, method, logApp);
        }

        /// <summary>
        /// 读取保存的库密码。密码文件的解密方法不在本机：不还原密码
        /// </summary>
        public WebExceptionStatus GetPassword(string path, string name, string key, out string password)
        {
            password = "";
            return WebExceptionStatus.UnknownError;
        }

        /// <summary>
        /// 库密码。解密方法不在本机：没有密码
        /// </summary>
        public string GetPasswordString(string key)
        {
            return null;
        }

        /// <summary>
        /// 保存密码文件。加密方法不在本机：文件中不写密码
        /// </summary>
        public void SavePassword(string dir, string name, string password)
        {
            Directory.CreateDirectory(dir);
            File.WriteAllText(Path.Combine(dir, name), "");
        }

        /// <summary>
        /// 加密密码文件。加密方法不在本机：文件保持为空
        /// </summary>
        public void EncryptFile(string path, string key, FilePasswordTypeEnum type)
        {
        }
    }

    public partial class ELogin
    {
        /// <summary>
        /// Leaves every property at its default: null strings, 0 rights and DateTime.MinValue.
        /// </summary>
        public ELogin()
        {
        }

        public ELogin(string userName, string password, DateTime date, string id)
        {
            Username = userName;
            Password = password;
            Date = date;
            Id = id;
        }

        public string Id { get; set; }
        public string Password { get; set; }
        public DateTime Date { get; set; }
        public int habilitation { get; set; }
        public string Language { get; set; }
        public string pwdAccess { get; set; }
    }

    public enum FilePasswordTypeEnum
    {
        CommonElements,
        EntrepriseElements
    }

    /// <summary>
    /// 族库资源
    /// </summary>
    public class AppResources
    {
    }

    /// <summary>
    /// 文件锁：在使用期间独占打开文件
    /// </summary>
    public class KMFileLock : IDisposable
    {
        /// <summary>
        /// Held open for the whole lifetime of the lock; FileShare.None makes any other open of the
        /// file fail until Dispose.
        /// </summary>
        private readonly FileStream stream;

        public KMFileLock(string path)
        {
            // The parent folder is created first so that OpenOrCreate can make the file on first
            // use.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            stream = new FileStream(path, FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.None);
        }

        public void Dispose()
        {
            stream.Dispose();
        }
    }

    /// <summary>
    /// 离线族库数据库
    /// </summary>
    public class MyDatabaseManagerLib
    {
        private readonly string dbDir;

        public string DATABASE_PWD;

        public MyDatabaseManagerLib(string dbDir, string downLoadDir, string id, AppResources appRes)
        {
            this.dbDir = dbDir;
        }

        /// <summary>
        /// 离线登录：路径文件指向的数据库须以 DATABASE_PWD 打开。数据库引擎不在本机：连接失败
        /// </summary>
        public int LoadLogin(string dbPathFile, ref ELogin login, string addinVersionName)
        {
            return (int)WebExceptionStatus.ConnectFailure;
        }
    }
}
