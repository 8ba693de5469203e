using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace MiviRel
{
    /// <summary>
    /// 选择穿越的管线: pipes, ducts, cable trays and conduits of this model.
    /// </summary>
    public partial class CTFilter
    {
        public bool AllowElement(Element elem)
        {
            return elem is MEPCurve;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    /// <summary>
    /// 选择开洞的主体: walls, floors and structural framing of this model.
    /// </summary>
    public partial class CTFilter1
    {
        public bool AllowElement(Element elem)
        {
            return elem is Wall || elem is Floor || (elem.Category != null && elem.Category.Id.IntegerValue == (int)BuiltInCategory.OST_StructuralFraming);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            return false;
        }
    }

    /// <summary>
    /// 选择链接模型中的管线: the link instance given (any link when none is), and in it the MEP curves.
    /// </summary>
    public partial class CTFilter2
    {
        public bool AllowElement(Element elem)
        {
            return elem is RevitLinkInstance && (LinkInstance == null || elem.Id == LinkInstance.Id);
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            Document linkDocument = LinkInstance?.GetLinkDocument();
            return linkDocument != null && linkDocument.GetElement(reference.LinkedElementId) is MEPCurve;
        }
    }

    /// <summary>
    /// 选择链接模型中的主体: in linkDoc, the walls, floors and structural framing.
    /// </summary>
    public partial class CTFilter3
    {
        public bool AllowElement(Element elem)
        {
            return elem is RevitLinkInstance;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            Element elem = linkDoc?.GetElement(reference.LinkedElementId);
            return elem != null && new CTFilter1().AllowElement(elem);
        }
    }
}
