/*
 * Sends JSON POST requests to a login service to log in, update the login state, register and
 * reset a password, and reads each reply as an ELogin. Every public call adds an endpoint name to
 * the base address it is given and goes through the shared Post helper. A failed request comes
 * back as null, which the calls turn into Code -1 or false, so callers can read Code without a
 * null check. The base address is held in RestUrl, which the constructor sets and which can be
 * changed afterwards.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;

namespace BRIRODORFamilyInterFace
{
    /// <summary>
    /// 登录服务的 REST 客户端。地址取设置 BRIRODOR_REST_URL（环境变量），否则为本机的服务
    /// </summary>
    public partial class BRIRODORFamilyRest
    {
        /// <summary>
        /// 服务地址
        /// </summary>
        public string RestUrl { get; set; }

        public BRIRODORFamilyRest()
        {
            string url = Environment.GetEnvironmentVariable("BRIRODOR_REST_URL");
            // An unset variable and an empty one both fall back to the built-in address. Endpoint
            // names are appended directly to this value, so it needs a trailing slash.
            RestUrl = string.IsNullOrEmpty(url) ? "http://localhost/BRIRODORFamily/api/" : url;
        }

        /// <summary>
        /// 登录；服务无应答时 Code 为 -1
        /// </summary>
        public ELogin PostLogin(string url, string userName, string password, string token)
        {
            // The token, when not empty, goes out as a Bearer Authorization header; the user name
            // and password go in the JSON body.
            return Post<ELogin>(url + "Login", new { Username = userName, Password = password }, token) ?? new ELogin { Code = -1 };
        }

        /// <summary>
        /// 更新登录状态（绑定本机）；服务无应答时为假
        /// </summary>
        public bool PostUpdateLoginState(string url, ELoginState loginState, string token)
        {
            // Both a missing reply and any nonzero Code give false. Only the Code of the reply is
            // looked at.
            return Post<ELogin>(url + "UpdateLoginState", loginState, token)?.Code == 0;
        }

        /// <summary>
        /// 注册；服务无应答时 Code 为 -1
        /// </summary>
        public ELogin PostRegister(string url, string userName, string password)
        {
            // No token is sent here, so the request carries no Authorization header.
            return Post<ELogin>(url + "Register", new { Username = userName, Password = password }, "") ?? new ELogin { Code = -1 };
        }

        /// <summary>
        /// 申请重置密码；服务无应答时 Code 为 -1
        /// </summary>
        public ELogin PostForgetPassword(string url, string userName)
        {
            return Post<ELogin>(url + "ForgetPassword", new { Username = userName }, "") ?? new ELogin { Code = -1 };
        }

        /// <summary>
        /// Returns null only when a WebException is raised, such as a network failure, the 10
        /// second timeout or an HTTP error status. Other exceptions, such as a reply that is not
        /// valid JSON, reach the caller.
        /// </summary>
        private static T Post<T>(string url, object body, string token) where T : class
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = "POST";
                request.ContentType = "application/json";
                // The value is in milliseconds and applies to both getting the request stream and
                // getting the response.
                request.Timeout = 10000;
                if (!string.IsNullOrEmpty(token))
                {
                    request.Headers["Authorization"] = "Bearer " + token;
                }
                // Anonymous bodies serialize with their property names as the JSON keys, for
                // example {"Username":...,"Password":...}.
                byte[] data = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(body));
                using (Stream stream = request.GetRequestStream())
                {
                    stream.Write(data, 0, data.Length);
                }
                using (WebResponse response = request.GetResponse())
                using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                {
                    return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
                }
            }
            catch (WebException)
            {
                return null;
            }
        }
    }

    /// <summary>
    /// 登录结果
    /// </summary>
    public partial class ELogin
    {
        /// <summary>
        /// 0 为成功，其他为错误码
        /// </summary>
        public int Code { get; set; }
        public string Username { get; set; }
        public string AccessToken { get; set; }
        /// <summary>
        /// Starts as an empty object, so Hard_id is not null unless a reply explicitly sets it to
        /// null.
        /// </summary>
        public EHardId Hard_id { get; set; } = new EHardId();
    }

    /// <summary>
    /// 登录绑定的本机标识
    /// </summary>
    public class EHardId
    {
        public string MacCode { get; set; }
        public string Mac标识 { get; set; }
    }

    /// <summary>
    /// 登录状态
    /// </summary>
    public class ELoginState
    {
        public string Name { get; set; }
        public string MacCode { get; set; }
        public string Mac模块号 { get; set; }
    }
}
