/*
 * Builds Revit References by assembling stable representation strings and parsing them in the host
 * document with Reference.ParseFromStableRepresentation. It covers faces in linked models, a
 * link's grid, and a family-instance face. The link variants combine names and ids read from the
 * RevitLinkInstance, its type and its owner view with the face's own stable representation in the
 * link document.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using CalreRen.UI;

namespace CalreRen.GEO;

public static class ReferenceUtils
{
    /// <summary>
    ///     获取链接模型中构件面的ref
    /// </summary>
    /// <param name="face"></param>
    /// <param name="ele"></param>
    /// <param name="linkIns"></param>
    /// <param name="doc"></param>
    /// <returns></returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Reference GetLinkRef(this PlanarFace face, Element ele, RevitLinkInstance linkIns, Document doc)
    {
        Reference rRef = null;
        Document linkdoc = linkIns.GetLinkDocument();

        // Only elements whose category name contains "墙" get a reference. Any other element
        // returns null.
        if (ele.Category.Name.Contains("墙"))
        {
            string astrid = doc.GetElement(linkIns.TypeId).Name + "-" + doc.GetElement(linkIns.OwnerViewId).Name
                                                                 + ":" + linkdoc.Title + ":" +
                                                                 linkIns.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM)
                                                                     .AsString();

            // Only the first and last colon-separated pieces are kept, so "T-V:Title:P" gives
            // "T-V::P" however many colons the link title adds.
            string[] str = astrid.Split(':');
            string str1 = str[0] + "::" + str[str.Length - 1];
            string str2 = "来自于:<" + linkdoc.Title + ">:<" + ele.Category.Name + ">:ID" + ele.Id.ToString();
            string str3 = "<" + ele.Name + "-" + linkdoc.GetElement(ele.LevelId).Name + ">[" + str2 + "]";
            // The face's representation is taken in the link document and appended after the link
            // prefix, so the parsed reference addresses the face through the link.
            var stablerefkey = "RVTLINK" + ":" + str1 + ":" + str3 + ":" + face.Reference.ConvertToStableRepresentation(linkdoc);
            rRef = Reference.ParseFromStableRepresentation(doc, stablerefkey);
        }

        return rRef;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Reference GetLinkRefOfFaceInSystemFamily(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
    {
        Reference rRef = null;
        Document linkdoc = linkIns.GetLinkDocument();
        // The construction matches GetLinkRef but has no category check, and it uses the owner
        // view's name and id where GetLinkRef uses the element's.
        string astrid = doc.GetElement(linkIns.TypeId).Name + "-" + doc.GetElement(linkIns.OwnerViewId).Name
                                                             + ":" + linkdoc.Title + ":" +
                                                             linkIns.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM)
                                                                 .AsString();

        string[] str = astrid.Split(':');
        string str1 = str[0] + "::" + str[str.Length - 1];
        string str2 = "来自于:<" + linkdoc.Title + ">:<" + doc.GetElement(linkIns.OwnerViewId).Name + str[str.Length - 1] + ">:ID"
                      + linkIns.OwnerViewId;
        string str3 = "<" + doc.GetElement(linkIns.OwnerViewId).Name + ">[" + str2 + "]";
        var stablerefkey = "RVTLINK" + ":" + str1 + ":" + str3 + ":" + face.Reference.ConvertToStableRepresentation(linkdoc);
        rRef = Reference.ParseFromStableRepresentation(doc, stablerefkey);

        return rRef;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Reference GetStairsLinkRefOfFace(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
    {
        // Here the face's representation is read in the host document, and only its first two
        // colon-separated pieces are reused.
        var stref = face.Reference.ConvertToStableRepresentation(doc);
        string[] ss = stref.Split(':');
        string str = ss[0] + ":" + ss[1] + ":<" + doc.GetElement(linkIns.OwnerViewId).Name + ">:ID" +
                     linkIns.OwnerViewId + ":SESSION_PATH_NODE-0";
        string[] ss1 = str.Split(':');
        string oldstrid = linkIns.TypeId.IntegerValue + "-" + linkIns.OwnerViewId.IntegerValue + ":" + ss1[1] + ":"
                          + linkIns.LevelId.IntegerValue;
        // The intermediate string is split again, so ss1[2] is the bracketed view name and ss1[3]
        // is the ID piece. The trailing SESSION_PATH_NODE piece is not used.
        var stablerefkey = "RVTLINK:" + oldstrid + ":" + ss1[2] + ":" + ss1[3];
        return Reference.ParseFromStableRepresentation(doc, stablerefkey);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Reference GetLinkRefOfGrid(this Grid grid, RevitLinkInstance linkIns, Document doc)
    {
        string id = linkIns.Id.ToString();
        // The key is RVTLINK, the link instance id and the grid id, joined by colons.
        var stablerefkey = "RVTLINK" + ":" + id + ":" + grid.Id.IntegerValue;
        return Reference.ParseFromStableRepresentation(doc, stablerefkey);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Reference GetRefOfFamilyInstance(this PlanarFace face, Element ele, Document doc)
    {
        FamilyInstance fi = ele as FamilyInstance;
        // ele has to be a FamilyInstance. The bracketed text combines its name, its family
        // category, the Z of the face origin and its id.
        string str = ele.Name + ":" + fi.Symbol.Family.Category.Name + "-高度:" +
                     face.Origin.Z + "-ID:" +
                     fi.Id + ":开洞";
        string stablerefkey = ele.Id.IntegerValue + ":" + "0:INSTANCE:<" + str + ">:0:0:0";
        Reference rRef = Reference.ParseFromStableRepresentation(doc, stablerefkey);
        return rRef;
    }
}
