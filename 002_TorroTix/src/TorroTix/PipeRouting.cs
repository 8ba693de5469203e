/*
 * Declares a plain public-field record for a segment, giving its shape, BH, position, width,
 * height, diameter and rotation. It also declares a class holding a Revit document and a linked
 * DWG helper.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System.Windows.Forms;
namespace TorroTix
{
    public class LiGuanSegment
    {
        public string Shape;
        public string BH;
        public XYZ Position;
        public double Width;
        public double Height;
        public double Diameter;
        public double Rotation;
    }

    public class LiGuanModel
    {
        private Document m_doc = null;
        private LinkedDwgHelper m_linkdwgHelper = null;
    }
}
