using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Com.BitAnswer.Library
{
    /// <summary>
    /// Bit Answer exception.
    /// Always check ErrorCode!!!
    /// </summary>
    public class BitAnswerException : Exception
    {
        /// <summary>
        /// Only the code is stored. Message is rebuilt from ErrorCode on every read, so changing
        /// ErrorCode changes Message.
        /// </summary>
        public BitAnswerException(int status)
        {
            ErrorCode = status;
        }

        /// <summary>
        /// error code
        /// </summary>
        public int ErrorCode { get; set; }

        /// <summary>
        /// Get error message
        /// </summary>
        public override string Message
        {
            get
            {
                // A code that is not a defined StatusCode member prints as its decimal number,
                // because that is how enum ToString behaves.
                return ((StatusCode)ErrorCode).ToString();
            }
        }
    }

    /// <summary>
    /// Wrapper for BitAnswer API.
    /// </summary>
    public class BitAnswerX86 : BitAnswerInterface
    {
        /// <summary>
        /// Every DllImport below binds to this constant, so the native module is located through
        /// the normal Windows DLL search under this name.
        /// </summary>
        public const string BitAnswerDllName = "00002BAE_000025EA";

        /// <summary>
        /// Static, so every instance passes the same 4-byte buffer to each call that takes
        /// applicationData.
        /// </summary>
        private static byte[] applicationData;
        /// <summary>
        /// Per instance. It holds whatever Login or LoginEx last wrote back, and every feature,
        /// data-item and session call passes it.
        /// </summary>
        private UInt32 handle;

        /// <summary>
        /// Calling Bit_GetVersion forces the native library to load the first time this type is
        /// used. If loading fails, the error surfaces as a TypeInitializationException, and the
        /// type stays unusable for the rest of the AppDomain.
        /// </summary>
        static BitAnswerX86()
        {
            applicationData = new byte[4];

            // try to load library here
            // If failed, exception will be thrown.
            uint version = 0;
            // The status code is ignored. Only the load side effect matters here.
            Bit_GetVersion(ref version);
        }

        #region DllImport of functions.
        /// <summary>
        /// With no CharSet given, string arguments are marshalled as ANSI. Non-ASCII text in url,
        /// sn or item names therefore depends on the system code page.
        /// </summary>
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_Login(string url, string sn, byte[] applicationData, ref UInt32 handle, int mode);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_LoginEx(string url, string sn, UInt32 featureId, string xmlScope,
            byte[] applicationData, ref UInt32 handle, int mode);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_Logout(UInt32 handle);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_ConvertFeature(UInt32 handle, UInt32 featureId, UInt32 para1, UInt32 para2, UInt32 para3, UInt32 para4, ref UInt32 result);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_ReadFeature(UInt32 handle, UInt32 featureId, ref UInt32 featureValue);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_WriteFeature(UInt32 handle, UInt32 featureId, UInt32 featureValue);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_EncryptFeature(UInt32 handle, UInt32 featureId, byte[] plainBuffer, byte[] cipherBuffer, UInt32 bufferLen);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_DecryptFeature(UInt32 handle, UInt32 featureId, byte[] cipherBuffer, byte[] plainBuffer, UInt32 bufferLen);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_QueryFeature(UInt32 handle, UInt32 featureId, ref UInt32 capacity);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_ReleaseFeature(UInt32 handle, UInt32 featureId, ref UInt32 capacity);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetFeatureInfo(UInt32 handle, UInt32 featureId, ref FEATURE_INFO featureInfo);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetDataItemNum(UInt32 handle, ref UInt32 number);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetDataItemName(UInt32 handle, UInt32 index, byte[] dataItemName, ref UInt32 DataItemNameLen);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetDataItem(UInt32 handle, string dataItemName, byte[] dataItemValue, ref UInt32 dataItemValueLen);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_SetDataItem(UInt32 handle, string dataItemName, byte[] dataItemValue, UInt32 dataItemValueLen);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_RemoveDataItem(UInt32 handle, string dataItemName);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetSessionInfo(UInt32 handle, UInt32 type, byte[] sessionInfo, ref UInt32 sessionInfoLen);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetRequestInfo(string sn, byte[] applicationData, UInt32 bindingType, byte[] requestInfo, ref UInt32 requestInfoSize);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetUpdateInfo(string url, string sn, byte[] applicationData, string requestInfo, byte[] updateInfo, ref UInt32 updateInfoSize);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_ApplyUpdateInfo(byte[] applicationData, string updateInfo, byte[] receiptInfo, ref UInt32 receiptInfoSize);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_UpdateOnline(string url, string sn, byte[] applicationData);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_SetRootPath(string szPath);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetProductPath(byte[] applicationData, byte[] productPath, UInt32 productPathSize);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_Revoke(string url, string sn, byte[] applicationData, byte[] revocationInfo,
            ref UInt32 revocationInfoSize);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetInfo(string sn, byte[] applicationData, UInt32 type, byte[] info, ref UInt32 infoSize);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_SetProxy(byte[] applicationData, string host, UInt32 port, string userId, string password);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_SetLocalServer(byte[] applicationData, string host, UInt32 port, UInt32 timeoutSeconds);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_RemoveSn(string sn, byte[] applicationData);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_GetVersion(ref UInt32 version);

        [DllImport(BitAnswerDllName)]
        private static extern int Bit_CheckOutSn(string url, UInt32 featureId, byte[] applicationData, UInt32 durationDays);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_CheckOutFeatures(string url, byte[] applicationData, UInt32[] features, UInt32 featuresSize, UInt32 durationDays);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_CheckIn(string url, UInt32 featureId, byte[] applicationData);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_TestBitService(string url, string sn, UInt32 featureId, byte[] applicationData);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_SetCustomInfo(UInt32 infoId, byte[] infoData, UInt32 infoDataSize);
        [DllImport(BitAnswerDllName)]
        private static extern int Bit_SetAppVersion(UInt32 version);
        #endregion

        #region API
        /// <summary>
        /// login on BitAnswerServer
        /// </summary>
        /// <param name="url">BitAnswerServer URL</param>
        /// <param name="sn">license unique identify</param>
        /// <param name="mode">login mode. if true, no commit mem_info to server. no count login times. Usually, must be false.</param>
        /// <returns>error status</returns>
        public int Login(string url, string sn, int mode)
        {
            // The handle is written through ref. Calling again replaces the stored handle, so the
            // earlier one is no longer reachable from this instance for Logout.
            return Bit_Login(url, sn, applicationData, ref handle, mode);
        }

        /// <summary>
        /// login on BitAnswerServer
        /// </summary>
        /// <param name="url">address of BitAnswerServer</param>
        /// <param name="sn">sn</param>
        /// <param name="featureId">feature valued with which to login</param>
        /// <param name="xmlScope">login feature's value</param>
        /// <param name="mode">login mode</param>
        /// <returns></returns>
        public int LoginEx(string url, string sn, uint featureId, string xmlScope, int mode)
        {
            // Writes the same handle field that Login uses.
            return Bit_LoginEx(url, sn, featureId, xmlScope, applicationData, ref handle, mode);
        }

        /// <summary>
        /// logout and release resource
        /// </summary>
        /// <returns>error status</returns>
        public int Logout()
        {
            // The handle field keeps its value after this call, so later feature calls still pass
            // it.
            return Bit_Logout(handle);
        }

        /// <summary>
        /// Conversion demo
        /// </summary>
        public int ConvertFeature(UInt32 featureId, UInt32 para1, UInt32 para2, UInt32 para3, UInt32 para4, ref UInt32 result)
        {
            return Bit_ConvertFeature(handle, featureId, para1, para2, para3, para4, ref result);
        }

        /// <summary>
        /// read a feature value
        /// </summary>
        /// <param name="featureId">featureId</param>
        /// <param name="featureValue">feature value</param>
        /// <returns>error status</returns>
        public int ReadFeature(UInt32 featureId, ref UInt32 featureValue)
        {
            return Bit_ReadFeature(handle, featureId, ref featureValue);
        }

        /// <summary>
        /// write a feature value
        /// </summary>
        /// <param name="featureId">feature Id</param>
        /// <param name="featureValue">feature value</param>
        /// <returns>error status</returns>
        public int WriteFeature(UInt32 featureId, UInt32 featureValue)
        {
            return Bit_WriteFeature(handle, featureId, featureValue);
        }

        /// <summary>
        /// encrypt data which is not more than 152 Bytes
        /// </summary>
        /// <param name="featureId">featureId</param>
        /// <param name="plainBuffer">plain text</param>
        /// <param name="cipherBuffer">cipher text</param>
        /// <returns>error status</returns>
        public int EncryptFeature(UInt32 featureId, byte[] plainBuffer, byte[] cipherBuffer)
        {
            return Bit_EncryptFeature(handle, featureId, plainBuffer, cipherBuffer, 0);
        }

        /// <summary>
        /// decrypt data which is not more than 152 Bytes
        /// </summary>
        /// <param name="featureId">featureId</param>
        /// <param name="cipherBuffer">cipher text</param>
        /// <param name="plainBuffer">plain text</param>
        /// <returns>error status</returns>
        public int DecryptFeature(UInt32 featureId, byte[] cipherBuffer, byte[] plainBuffer)
        {
            return Bit_DecryptFeature(handle, featureId, cipherBuffer, plainBuffer, 0);
        }

        /// <summary>
        /// query a concurrent user feature capacity
        /// </summary>
        /// <param name="featureId">featureId</param>
        /// <param name="capacity">capacity</param>
        /// <returns>error status</returns>
        public int QueryFeature(UInt32 featureId, ref UInt32 capacity)
        {
            return Bit_QueryFeature(handle, featureId, ref capacity);
        }

        /// <summary>
        /// release a concurrent user feature
        /// </summary>
        /// <param name="featureId">featureId</param>
        /// <param name="capacity">capacity</param>
        /// <returns>error status</returns>
        public int ReleaseFeature(UInt32 featureId, ref UInt32 capacity)
        {
            return Bit_ReleaseFeature(handle, featureId, ref capacity);
        }

        /// <summary>
        /// get information of a feature
        /// </summary>
        /// <param name="featureId">featureId</param>
        /// <param name="featureInfo">feature information</param>
        /// <returns>error status</returns>
        public int GetFeatureInfo(uint featureId, ref FEATURE_INFO featureInfo)
        {
            return Bit_GetFeatureInfo(handle, featureId, ref featureInfo);
        }

        /// <summary>
        /// get number of data item
        /// </summary>
        /// <param name="number">number of data item</param>
        /// <returns>error status</returns>
        public int GetDataItemNum(ref uint number)
        {
            return Bit_GetDataItemNum(handle, ref number);
        }

        /// <summary>
        /// Get i-th data item name.
        /// </summary>
        /// <param name="index">index started by 0</param>
        /// <param name="name">name.</param>
        /// <param name="nameLen">length of name.</param>
        /// <returns>error status</returns>
        public int GetDataItemName(uint index, byte[] name, ref uint nameLen)
        {
            nameLen = 100;
            // nameLen is overwritten with 100 before the call, so the caller's value is ignored
            // and name must hold at least 100 bytes. On return nameLen holds what the native call
            // wrote back.
            return Bit_GetDataItemName(handle, index, name, ref nameLen);
        }

        /// <summary>
        /// Get data item according to expanded item name.
        /// </summary>
        /// <param name="dataItemName">name of data item</param>
        /// <param name="dataItemValue">value of data item</param>
        /// <param name="dataItemValueLen">value length of data item</param>
        /// <returns>error status</returns>
        public int GetDataItem(string dataItemName, byte[] dataItemValue, ref uint dataItemValueLen)
        {
            dataItemValueLen = 255;
            // dataItemValueLen is forced to 255 before the call. dataItemValue must therefore have
            // room for 255 bytes whatever length the caller passed.
            return Bit_GetDataItem(handle, dataItemName, dataItemValue, ref dataItemValueLen);
        }

        /// <summary>
        /// Set a data item
        /// </summary>
        /// <param name="dataItemName">name of data item. Max length is 128.</param>
        /// <param name="dataItemValue">value of data item. Max length is 255.</param>
        /// <returns>error status</returns>
        public int SetDataItem(string dataItemName, byte[] dataItemValue)
        {
            // The length comes from the array itself. A null dataItemValue throws
            // NullReferenceException before the native call.
            return Bit_SetDataItem(handle, dataItemName, dataItemValue, (uint)dataItemValue.Length);
        }

        /// <summary>
        /// Remove a data item
        /// </summary>
        /// <param name="dataItemName">name of data item</param>
        /// <returns>error status</returns>
        public int RemoveDataItem(string dataItemName)
        {
            return Bit_RemoveDataItem(handle, dataItemName);
        }

        /// <summary>
        /// Get session information from BitAnswerX86
        /// </summary>
        /// <param name="type">type of session info to get</param>
        /// <param name="sessionInfo">session information</param>
        /// <param name="sessionInfoLen">length of session info</param>
        /// <returns>error status</returns>
        public int GetSessionInfo(SessionType type, byte[] sessionInfo, ref uint sessionInfoLen)
        {
            sessionInfoLen = 255;
            // sessionInfoLen is forced to 255 before the call, so sessionInfo must hold at least
            // 255 bytes.
            return Bit_GetSessionInfo(handle, (uint)type, sessionInfo, ref sessionInfoLen);
        }

        /// <summary>
        /// Update local files and login information.
        /// It must be called after Login() with mode = 0
        /// </summary>
        /// <param name="url">URL of BitAnswerServer or null</param>
        /// <param name="sn">sn of current login</param>
        /// <returns>error code</returns>
        public int UpdateOnline(string url, string sn)
        {
            // Like the other calls that take applicationData but no handle, this wrapper does not
            // require a prior Login on the instance.
            return Bit_UpdateOnline(url, sn, applicationData);
        }

        /// <summary>
        /// Request offline update information.
        /// It must be called once again within a minute.
        /// </summary>
        /// <param name="sn">license serial number</param>
        /// <param name="bindingType">binking type</param>
        /// <param name="requestInfo">request information, user must know how to upload this infommation.</param>
        /// <param name="requestInfoSize">length of request information</param>
        /// <returns>error code</returns>
        public int GetRequestInfo(string sn, uint bindingType, byte[] requestInfo, ref uint requestInfoSize)
        {
            // Unlike the getters above, the size is passed through unchanged. The caller sets the
            // buffer's capacity in requestInfoSize and reads the written length back from it.
            return Bit_GetRequestInfo(sn, applicationData, bindingType, requestInfo, ref requestInfoSize);
        }

        /// <summary>
        /// Get update information from BRS server.
        /// </summary>
        /// <param name="url">URL of BRS server</param>
        /// <param name="sn">sn of request</param>
        /// <param name="requestInfo">request info recieved from GetRequestInfo()</param>
        /// <param name="updateInfo">result update information, user must know how to recieve the result.</param>
        /// <param name="updateInfoSize">length of update information</param>
        /// <returns>error code</returns>
        public int GetUpdateInfo(string url, string sn, string requestInfo, byte[] updateInfo, ref uint updateInfoSize)
        {
            // updateInfoSize is in/out. The caller supplies the capacity of updateInfo and gets
            // the written length back.
            return Bit_GetUpdateInfo(url, sn, applicationData, requestInfo, updateInfo, ref updateInfoSize);
        }

        /// <summary>
        /// Apply the update information.
        /// user should receive the result.
        /// </summary>
        /// <param name="updateInfo">update information received from BRS server.</param>
        /// <param name="receiptInfo">receiptInfo.</param>
        /// <param name="receiptInfoSize">receiptInfoSize.</param>
        /// <returns>error code</returns>
        public int ApplyUpdateInfo(string updateInfo, byte[] receiptInfo, ref uint receiptInfoSize)
        {
            // receiptInfoSize is in/out, like the other size arguments that are passed through
            // unchanged.
            return Bit_ApplyUpdateInfo(applicationData, updateInfo, receiptInfo, ref receiptInfoSize);
        }

        /// <summary>
        /// Set the root path of license related information.
        /// If set, related information will be read from path.
        /// </summary>
        /// <param name="path">path can be ".", means to do same as not setting at all. <br/>
        /// Can also be like "D://My_dir", etc.</param>
        /// <returns>error code</returns>
        public int SetRootPath(string path)
        {
            return Bit_SetRootPath(path);
        }

        /// <summary>
        /// Get product file path
        /// </summary>
        /// <param name="productPath">product file path</param>
        /// <param name="productPathSize">size of product file path</param>
        /// <returns>error code</returns>
        public int GetProductPath(byte[] productPath, UInt32 productPathSize)
        {
            // productPathSize goes through as given, so it must not exceed productPath.Length.
            return Bit_GetProductPath(applicationData, productPath, productPathSize);
        }

        /// <summary>
        /// Revoke a license.
        /// 1. revoke the limit of number of login.
        /// 2. convert volatile features into persistent ones.
        /// 3. reset counters for both increasing and decreasing.
        /// 4. reset time counter.
        /// 5. delete cache files except that of features those don't revoke.
        /// </summary>
        /// <param name="url">bit answer server URL</param>
        /// <param name="sn">SN of license</param>
        /// <param name="revocationInfo">revocation information</param>
        /// <param name="revocationInfoSize">length of revocation information</param>
        /// <returns>error code</returns>
        public int Revoke(string url, string sn, byte[] revocationInfo, ref uint revocationInfoSize)
        {
            // revocationInfoSize is in/out. The caller supplies the capacity and gets the written
            // length back.
            return Bit_Revoke(url, sn, applicationData, revocationInfo, ref revocationInfoSize);
        }

        /// <summary>
        /// Get license information.
        /// </summary>
        /// <param name="sn"></param>
        /// <param name="type"></param>
        /// <param name="info"></param>
        /// <param name="infoSize"></param>
        /// <returns></returns>
        public int GetInfo(string sn, uint type, byte[] info, ref uint infoSize)
        {
            // infoSize is in/out. The caller supplies the capacity of info and gets the written
            // length back.
            return Bit_GetInfo(sn, applicationData, type, info, ref infoSize);
        }

        /// <summary>
        /// Set the proxy information
        /// </summary>
        /// <param name="hostName">host name or IP address of proxy</param>
        /// <param name="port">port</param>
        /// <param name="userId">User id without '\'
        /// <br/>注意，为NULL时应该按照是否需要认证来录入，为NULL表示不认证
        /// </param>
        /// <param name="password">password</param>
        /// <returns>error code</returns>
        public int SetProxy(string hostName, uint port, string userId, string password)
        {
            return Bit_SetProxy(applicationData, hostName, port, userId, password);
        }

        /// <summary>
        /// Set local server information.
        /// use the API before login(). Once invoked, Bit_SetProxy() will not affect brs.
        /// </summary>
        /// <param name="host">host name or IP address of proxy</param>
        /// <param name="port">port of brs.</param>
        /// <param name="timeoutSeconds">timeout for GE returning.It recommend setting not too large.</param>
        /// <returns>error code</returns>
        public int SetLocalServer(string host, uint port, uint timeoutSeconds)
        {
            return Bit_SetLocalServer(applicationData, host, port, timeoutSeconds);
        }

        /// <summary>
        /// Remove local sn.
        /// 需要注意，如果当前被登录，将得不到正确的移除效果，因此必须避免登录状态下移除本地SN.
        /// </summary>
        /// <param name="sn">license SN</param>
        /// <returns>error code</returns>
        public int RemoveSn(string sn)
        {
            return Bit_RemoveSn(sn, applicationData);
        }

        /// <summary>
        /// Get Bit version
        /// </summary>
        /// <param name="version">version. For example V3.20 => 0x0320</param>
        /// <returns>error code</returns>
        public int GetVersion(ref uint version)
        {
            // Uses no handle or applicationData, so it can run before any login.
            return Bit_GetVersion(ref version);
        }

        /// <summary>
        /// 签出一个SN的设备
        /// </summary>
        /// <param name="url">授权码服务器URL</param>
        /// <param name="featureId">需要被签出的设备ID</param>
        /// <param name="durationDays">请求签出的天数</param>
        /// <returns>状态码</returns>
        public int CheckOutSn(string url, uint featureId, uint durationDays)
        {
            return Bit_CheckOutSn(url, featureId, applicationData, durationDays);
        }

        /// <summary>
        /// 签出多个设备
        /// </summary>
        /// <param name="url">授权码服务器URL</param>
        /// <param name="featureIds">ID数组</param>
        /// <param name="durationDays">请求签出的天数</param>
        /// <returns>状态码</returns>
        public int CheckOutFeatures(string url, uint[] featureIds, uint durationDays)
        {
            // The copy is one slot longer than the input, and the length sent includes the
            // terminator. Example: {5, 7} becomes {5, 7, 0} with size 3. A null featureIds throws
            // ArgumentNullException from Count() before any native call.
            uint[] ids = new uint[featureIds.Count() + 1];
            for (int i = 0; i < featureIds.Count(); ++i)
            {
                ids[i] = featureIds[i];
            }
            ids[featureIds.Count()] = 0;    //要求用0做为结尾
            return Bit_CheckOutFeatures(url, applicationData, ids, (uint)ids.Count(), durationDays);
        }

        /// <summary>
        /// 签回SN的设备
        /// </summary>
        /// <param name="url">授权码服务器URL</param>
        /// <param name="featureId">需要被签出的设备ID</param>
        /// <returns>状态码</returns>
        public int CheckIn(string url, uint featureId)
        {
            return Bit_CheckIn(url, featureId, applicationData);
        }

        /// <summary>
        /// 测试授权服务器的连通性
        /// </summary>
        /// <param name="url">授权码服务器URL</param>
        /// <param name="sn">sn号</param>
        /// <param name="featureId">用于测试服务器的feature。其具有很少的天数</param>
        /// <returns></returns>
        public int TestBitService(string url, string sn, uint featureId)
        {
            return Bit_TestBitService(url, sn, featureId, applicationData);
        }

        /// <summary>
        /// Set custom information of current application
        /// </summary>
        /// <param name="infoId">information Id to set.</param>
        /// <param name="infoData">information data to set.</param>
        /// <returns>error code</returns>
        public int SetCustomInfo(UInt32 infoId, byte[] infoData)
        {
            // The size sent is the array length. A null infoData throws ArgumentNullException from
            // Count().
            return Bit_SetCustomInfo(infoId, infoData, (UInt32)infoData.Count());
        }

        /// <summary>
        /// Set the version of current application
        /// </summary>
        /// <param name="version">version to set</param>
        /// <returns>error code</returns>
        public int SetAppVersion(uint version)
        {
            return Bit_SetAppVersion(version);
        }
        #endregion
    }
}
