using System;
using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;

namespace BRIRODORConstructionModel.Method.Tools
{
    /// <summary>
    /// 授权数据：加密锁（句柄）中为本机签发的功能数据（JSON）。
    /// 数据文件须经供应商密钥验证；此处既无签发的数据，也无供应商密钥，所以没有数据。
    /// </summary>
    public static class BaseMethod
    {
        /// <summary>
        /// 数据文件：%ProgramData%\BRIRODOR\License\HandleData.dat。begin 为 true 表示读到了已验证的数据。
        /// </summary>
        public static string GetHandleData(out bool begin)
        {
            begin = false;
            string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "BRIRODOR", "License", "HandleData.dat");
            if (!File.Exists(file) || !BRIRODORRevit.DllTool.VerifySignature(File.ReadAllBytes(file), "HandleData", Environment.MachineName))
            {
                return null;
            }
            begin = true;
            return File.ReadAllText(file);
        }
    }

    /// <summary>
    /// 事务的种类。
    /// </summary>
    public enum ETransType
    {
        transMacro
    }

    /// <summary>
    /// 参数与事务的扩展方法。
    /// </summary>
    public static class ElementExtension
    {
        private static readonly Dictionary<Document, Transaction> m_trans = new Dictionary<Document, Transaction>();

        /// <summary>
        /// 参数值的文字；没有该参数时为 null。
        /// </summary>
        public static string GetParaValue(this Element ele, string paraName)
        {
            Parameter para = ele.LookupParameter(paraName);
            if (para == null)
            {
                return null;
            }
            return para.StorageType == StorageType.String ? para.AsString() : para.AsValueString();
        }

        /// <summary>
        /// 设置文字参数；没有该参数或参数只读时为 false。
        /// </summary>
        public static bool SetParaValue(this Element ele, string paraName, string value)
        {
            Parameter para = ele.LookupParameter(paraName);
            if (para == null || para.IsReadOnly)
            {
                return false;
            }
            return para.Set(value);
        }

        /// <summary>
        /// 在文档上开始一个事务（EndTrans 提交）。
        /// </summary>
        public static void BeginTrans(this Document doc, ETransType type)
        {
            Transaction trans = new Transaction(doc, type.ToString());
            trans.Start();
            m_trans[doc] = trans;
        }

        /// <summary>
        /// 提交 BeginTrans 开始的事务。
        /// </summary>
        public static void EndTrans(this Document doc)
        {
            Transaction trans;
            if (m_trans.TryGetValue(doc, out trans))
            {
                m_trans.Remove(doc);
                trans.Commit();
                trans.Dispose();
            }
        }
    }
}
