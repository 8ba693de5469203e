/*
 * Static pass-through to the TalteNix.BRIRODORCommon1.BRIRODORCommon service client for license,
 * trial, account and version queries. Each method builds a new client, forwards its arguments and
 * returns the answer unchanged, and the class keeps no state between calls. Every exception is
 * swallowed and replaced with a fallback: false for checks, null for strings, the local clock for
 * time and -1 for trial days. As a result, callers cannot tell a failed call from a negative
 * answer. Two of the checks also show a message box when the service says no.
 */
using System;
using UMOP.common;
using UMOP;
using System.Windows;

namespace KMAPPMaster
{
    /// <summary>
    /// WebServices的包装类
    /// </summary>
    class WebServiceWrap
    {
        /// <summary>
        /// 验证加密狗的可用性
        /// </summary>
        /// <param name="sn">加密狗SN</param>
        /// <param name="hd">加密狗序列号</param>
        /// <param name="ac">加密狗授权码</param>
        /// <param name="pswd">加密狗解密密码</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsACUsed(string sn, string hd, string ac, string pswd)
        {
            // Building the client is inside the try, so a failure to construct it also yields
            // false.
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                return brirodor.IsACUsed(sn, hd, ac, pswd);
            }
            catch (System.Exception ex)
            {
                // A thrown exception gives the same false as a failed check.
                return false;
            }
        }
        /// <summary>
        /// 获取当前服务器时间
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static DateTime GetCurrentTime()
        {
            // Same pattern as the other calls, but the fallback is a time value rather than false
            // or null.
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                return brirodor.GetCurrentTime();
            }
            catch (System.Exception ex)
            {
                // Falls back to this machine's local time, with nothing telling the caller that
                // the server was not reached.
                return DateTime.Now;
            }
        }
        /// <summary>
        /// Forwards the phone number, password and hdid unchanged and returns the service's answer,
        /// or false on any error.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool LoggedInCloud(string cellphone, string psw, string hdid)
        {
            bool res = false;
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                res = brirodor.LoggedInCloud(cellphone, psw, hdid);
                return res;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Same pattern and the same three arguments as LoggedInCloud.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool HasSpecialGrace(string cellphone, string psw, string hdid)
        {
            bool res = false;
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                res = brirodor.HasSpecialGrace(cellphone, psw, hdid);
                return res;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// 查找管理员设置的免费时段标记
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool IsFreeTimeSlot()
        {
            bool res = false;
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                string versionhd = System.Security.Principal.WindowsIdentity.GetCurrent().Name + "#" + CalreRen.Instance.NonCommunicationCode;
                res = brirodor.IsFreeTimeSlot(versionhd.Split(new char[] { '#' })[1]);
                return res;
            }
            catch (System.Exception ex)
            {
                // Any error counts as no free slot.
                return false;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool DoesTrialExist()
        {
            bool res = false;
            try
            {
                // Built the same way as in IsFreeTimeSlot.
                string versionhd = System.Security.Principal.WindowsIdentity.GetCurrent().Name + "#" + CalreRen.Instance.NonCommunicationCode;
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                // In DogMode the account-name part (element 0) is sent with true. Otherwise the
                // code part (element 1) is sent with false, and Revit_Core.USER.AppVersion goes
                // along in both cases.
                if (CalreRen.Instance.DogMode)
                    res = brirodor.DoesTrialExist(versionhd.Split(new char[] { '#' })[0], true, Revit_Core.USER.AppVersion);
                else
                    res = brirodor.DoesTrialExist(versionhd.Split(new char[] { '#' })[1], false, Revit_Core.USER.AppVersion);
                // The message appears only when the service answers false. An exception returns
                // false without any message.
                if (!res)
                {
                    MessageBox.Show("试用不存在或已过期，请购买软件再联系我们！");
                }
                return res;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// 验证加密狗的可用性
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool DoesLicValid(string sn, string id, bool isDog)
        {
            bool res = false;
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                int countX = 0;
                res = brirodor.DoesLicValid(sn, id, isDog, out countX);
                // As in DoesTrialExist, the message is shown only for a false answer from the
                // service, not when the call throws.
                if (!res)
                {
                    MessageBox.Show("授权不存在或已过期，请检查证件正确性或升级软件后再联系我们！");
                }
                return res;
            }
            catch (System.Exception ex)
            {
                return false;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetPromption()
        {
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                return brirodor.GetPromption();
            }
            catch (System.Exception ex)
            {
                // Null signals failure, so callers must check for it before using the text.
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetShopLink()
        {
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                return brirodor.GetShopLink();
            }
            catch (System.Exception ex)
            {
                // Null on any error, as in GetPromption.
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetVersionReleaseDate(string versionT)
        {
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                // versionT is passed to the service as given, and any error returns null.
                return brirodor.GetVersionReleaseDate(versionT);
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetHighestVersion(DateTime dtStart, int upYears)
        {
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                // dtStart and upYears go to the service as given, and any error returns null.
                return brirodor.GetHighestVersion(dtStart, upYears);
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetUpgradeContact()
        {
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                return brirodor.GetUpgradeContact();
            }
            catch (System.Exception ex)
            {
                return null;
            }
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static int GetNewVerTrialDays(string sn, string requestCode, string kmVersion, int isZhengban)
        {
            // -1 is the failure value, so a service that itself answers -1 looks the same as an
            // error.
            int res = -1;
            try
            {
                TalteNix.BRIRODORCommon1.BRIRODORCommon brirodor = new TalteNix.BRIRODORCommon1.BRIRODORCommon();
                // isZhengban is passed on as an int, exactly as received.
                res = brirodor.GetNewVerTrialDays(sn, requestCode, kmVersion, isZhengban);

                return res;
            }
            catch (System.Exception ex)
            {
                return res;
            }
        }
    }
}
