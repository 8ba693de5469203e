using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Autodesk.Revit.DB;

namespace CalreRen.ActiveDirectory.DAO
{
    /// <summary>
    /// Project settings read from Config\ProjectConfig.xml beside the add-in, one instance per
    /// document. Data5 holds named parameters: &lt;Data5&gt;&lt;Parm Name="..." Value="..." /&gt;&lt;/Data5&gt;.
    /// </summary>
    public class XMLConfiger0003
    {
        private static readonly Dictionary<Document, XMLConfiger0003> instances = new Dictionary<Document, XMLConfiger0003>();

        private readonly XDocument config;

        private XMLConfiger0003(string path)
        {
            config = File.Exists(path) ? XDocument.Load(path) : null;
        }

        public static string ConfigPath
        {
            get { return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Config", "ProjectConfig.xml"); }
        }

        public static XMLConfiger0003 GetInstance(Document doc)
        {
            XMLConfiger0003 instance;
            if (!instances.TryGetValue(doc, out instance))
            {
                instance = new XMLConfiger0003(ConfigPath);
                instances[doc] = instance;
            }
            return instance;
        }

        /// <summary>
        /// The value of the named parameter in Data5; an empty string when the file or the name is
        /// missing.
        /// </summary>
        public string GetParmByNameFromData5(string name)
        {
            if (config == null)
            {
                return "";
            }
            XElement parm = config.Descendants("Data5").Elements("Parm")
                .FirstOrDefault(e => (string)e.Attribute("Name") == name);
            return parm == null ? "" : ((string)parm.Attribute("Value") ?? "");
        }
    }
}
