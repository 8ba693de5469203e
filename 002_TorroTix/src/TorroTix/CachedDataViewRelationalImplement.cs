using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using TorroTix;

namespace BRIRODORRevitDAC
{
    /// <summary>
    /// 缓存的数据表：程序集旁 BRIRODORData.xml（DataSet 格式）读入一次后留在内存中；没有该文件时各表为空。
    /// </summary>
    public class CachedDataViewRelationalImplement
    {
        private DataSet m_cache;

        public string DataFile => Path.Combine(Path.GetDirectoryName(typeof(CachedDataViewRelationalImplement).Assembly.Location), "BRIRODORData.xml");

        private DataTable GetTable(string name)
        {
            if (m_cache == null)
            {
                m_cache = new DataSet("BRIRODORData");
                if (File.Exists(DataFile))
                    m_cache.ReadXml(DataFile);
            }
            return m_cache.Tables.Contains(name) ? m_cache.Tables[name] : new DataTable(name);
        }

        /// <summary>
        /// 消防设计负荷表（表 PipeFireTable）：第 0 列为编号，其后每列为一项负荷值。
        /// </summary>
        public DataTable GetPipeFireTable()
        {
            return GetTable("PipeFireTable");
        }

        /// <summary>
        /// 每个图层一个管支吊架头。
        /// </summary>
        public List<PipeFireModel> GetPipeFireHeadId(List<string> layers)
        {
            List<PipeFireModel> models = new List<PipeFireModel>();
            foreach (string layer in layers)
            {
                models.Add(new PipeFireModel());
            }
            return models;
        }
    }
}
