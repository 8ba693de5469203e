using System;
using System.Runtime.InteropServices;

namespace Com.BitAnswer.Library
{
    /// <summary>
    /// BitAnswer licensing calls; every call returns a status code (see StatusCode).
    /// </summary>
    public interface BitAnswerInterface
    {
        int Login(string url, string sn, int mode);
        int LoginEx(string url, string sn, uint featureId, string xmlScope, int mode);
        int Logout();
        int ConvertFeature(UInt32 featureId, UInt32 para1, UInt32 para2, UInt32 para3, UInt32 para4, ref UInt32 result);
        int ReadFeature(UInt32 featureId, ref UInt32 featureValue);
        int WriteFeature(UInt32 featureId, UInt32 featureValue);
        int EncryptFeature(UInt32 featureId, byte[] plainBuffer, byte[] cipherBuffer);
        int DecryptFeature(UInt32 featureId, byte[] cipherBuffer, byte[] plainBuffer);
        int QueryFeature(UInt32 featureId, ref UInt32 capacity);
        int ReleaseFeature(UInt32 featureId, ref UInt32 capacity);
        int GetFeatureInfo(uint featureId, ref FEATURE_INFO featureInfo);
        int GetDataItemNum(ref uint number);
        int GetDataItemName(uint index, byte[] name, ref uint nameLen);
        int GetDataItem(string dataItemName, byte[] dataItemValue, ref uint dataItemValueLen);
        int SetDataItem(string dataItemName, byte[] dataItemValue);
        int RemoveDataItem(string dataItemName);
        int GetSessionInfo(SessionType type, byte[] sessionInfo, ref uint sessionInfoLen);
        int UpdateOnline(string url, string sn);
        int GetRequestInfo(string sn, uint bindingType, byte[] requestInfo, ref uint requestInfoSize);
        int GetUpdateInfo(string url, string sn, string requestInfo, byte[] updateInfo, ref uint updateInfoSize);
        int ApplyUpdateInfo(string updateInfo, byte[] receiptInfo, ref uint receiptInfoSize);
        int SetRootPath(string path);
        int GetProductPath(byte[] productPath, UInt32 productPathSize);
        int Revoke(string url, string sn, byte[] revocationInfo, ref uint revocationInfoSize);
        int GetInfo(string sn, uint type, byte[] info, ref uint infoSize);
        int SetProxy(string hostName, uint port, string userId, string password);
        int SetLocalServer(string host, uint port, uint timeoutSeconds);
        int RemoveSn(string sn);
        int GetVersion(ref uint version);
        int CheckOutSn(string url, uint featureId, uint durationDays);
        int CheckOutFeatures(string url, uint[] featureIds, uint durationDays);
        int CheckIn(string url, uint featureId);
        int TestBitService(string url, string sn, uint featureId);
        int SetCustomInfo(UInt32 infoId, byte[] infoData);
        int SetAppVersion(uint version);
    }

    /// <summary>
    /// Feature information filled by Bit_GetFeatureInfo.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct FEATURE_INFO
    {
        public UInt32 featureId;
        public UInt32 type;
        public UInt32 expirationTime;
        public UInt32 users;
    }

    /// <summary>
    /// Kind of session information asked from GetSessionInfo.
    /// </summary>
    public enum SessionType : uint
    {
    }

    /// <summary>
    /// Status codes of the BitAnswer calls; a code not listed prints as its number.
    /// </summary>
    public enum StatusCode
    {
        BIT_SUCCESS = 0
    }
}
