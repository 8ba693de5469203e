/*
 * Collects, in the order added, the messages license checks report for one document.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace BRIRODOR.BaseImpl
{
    /// <summary>
    /// 授权检查对一个文档留下的提示。
    /// </summary>
    public class MessageSet
    {
        public MessageSet(Document doc)
        {
            Document = doc;
        }

        public Document Document { get; }

        /// <summary>
        /// Starts empty; repeated messages are kept.
        /// </summary>
        public List<string> Messages { get; } = new List<string>();

        public void Add(string message)
        {
            Messages.Add(message);
        }
    }
}
