using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using OkCommand.Model;

namespace OkCommand.Services
{
    /// <summary>
    /// Keeps the list of Revit commands (id, name, shortcut, ribbon path) in an XML file beside the add-in.
    /// </summary>
    public class XmlIRevitCmdDataServices
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(List<RevitCommandInfo>));

        public string FilePath { get; } = Path.Combine(XS.BasePath, "RevitCommandInfos.xml");

        public List<RevitCommandInfo> GetData()
        {
            if (!File.Exists(FilePath))
            {
                return new List<RevitCommandInfo>();
            }
            using var stream = File.OpenRead(FilePath);
            return (List<RevitCommandInfo>)Serializer.Deserialize(stream);
        }

        public void SaveData(List<RevitCommandInfo> infos)
        {
            using var stream = File.Create(FilePath);
            Serializer.Serialize(stream, infos);
        }
    }

    /// <summary>
    /// Where the add-in's data files lie: the folder of NorviRen.dll.
    /// </summary>
    public static class XS
    {
        public static string BasePath => Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    }
}
