using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;

namespace RenroNor
{
    /// <summary>
    /// What a clear-height run leaves for the command: the feedback messages, the elements whose value could not be
    /// written, and the add-in's folder.
    /// </summary>
    public static class App
    {
        public static FeedBackMessages dialog;

        public static ErrorLog log;

        public static string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
    }

    /// <summary>
    /// The feedback of a run: beams below the limit height, and beams whose clear height could not be found.
    /// </summary>
    public class FeedBackMessages
    {
        public IList<BTSMessageBuilder> BTSBuilders = new List<BTSMessageBuilder>();
        public IList<BESMessageBuilder> BESBuilders = new List<BESMessageBuilder>();
    }

    /// <summary>
    /// The elements whose clear-height parameter could not be written, by id.
    /// </summary>
    public class ErrorLog
    {
        public Dictionary<int, Element> Di = new Dictionary<int, Element>();
    }

    /// <summary>
    /// A beam whose clear height is below the limit height.
    /// </summary>
    public class BTSMessageBuilder
    {
        public BTSMessageBuilder(ElementId id, string message)
        {
            Id = id;
            Message = message;
        }

        public ElementId Id { get; }
        public string Message { get; }
        public override string ToString() => Id + "  " + Message;
    }

    /// <summary>
    /// A beam whose clear height could not be found.
    /// </summary>
    public class BESMessageBuilder
    {
        public BESMessageBuilder(ElementId id, string message)
        {
            Id = id;
            Message = message;
        }

        public ElementId Id { get; }
        public string Message { get; }
        public override string ToString() => Id + "  " + Message;
    }
}
