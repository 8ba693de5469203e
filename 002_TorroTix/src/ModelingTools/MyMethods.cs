using Autodesk.Revit.DB;
using System.IO;
using System.Linq;

namespace ModelingTools
{
    /// <summary>
    /// 公共方法
    /// </summary>
    public static class MyMethods
    {
        /// <summary>
        /// 载入族: the family of that file; taken from the document when a family of the file's
        /// name is already loaded, else loaded in its own transaction. Null when the file cannot
        /// be loaded.
        /// </summary>
        public static Family LoadFamily(Document doc, string path)
        {
            string name = Path.GetFileNameWithoutExtension(path);
            Family family = new FilteredElementCollector(doc).OfClass(typeof(Family)).Cast<Family>().FirstOrDefault(f => f.Name == name);
            if (family != null) return family;
            using (Transaction t = new Transaction(doc, "载入族"))
            {
                t.Start();
                if (!doc.LoadFamily(path, out family))
                {
                    t.RollBack();
                    return null;
                }
                t.Commit();
            }
            return family;
        }
    }
}
