/*
 * Extension methods that build a reference string for a face or grid and parse it with
 * Reference.ParseFromStableRepresentation against the given document. Strings for linked elements
 * start with KEY.CA and then the hash codes of the link document and of the link instance id,
 * separated by KEY.ODD. A third slot holds the instance id hash or KEY.SUBSTRACT, followed by
 * KEY.BACKSLASH and the element's own stable representation inside the link document.
 */
using System;
using Autodesk.Revit.DB;

namespace CalreRen
{
    /// <summary>
    /// 获得引用
    /// </summary>
    public static class ReferenceHelper
    {
        public static Reference GetLinkRef(this PlanarFace face, FamilyInstance instance,
            RevitLinkInstance linkIns, Document doc)
        {
            // linkIns must have its link document loaded, because methods are called on the
            // result.
            var linkDoc = linkIns.GetLinkDocument();
            var insId = linkIns.Id;
            var refStr = KEY.CA + linkDoc.GetHashCode().ToString() + KEY.ODD
                + insId.GetHashCode().ToString() + KEY.ODD + instance.Id.GetHashCode().ToString() +
                KEY.BACKSLASH + face.Reference.ConvertToStableRepresentation(linkDoc);

            return Reference.ParseFromStableRepresentation(doc, refStr);
        }

        public static Reference GetLinkRef(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
        {
            var linkDoc = linkIns.GetLinkDocument();
            var insId = linkIns.Id;
            var refStr = KEY.CA + linkDoc.GetHashCode().ToString() + KEY.ODD
                + insId.GetHashCode().ToString() + KEY.ODD + KEY.SUBSTRACT +
                KEY.BACKSLASH + face.Reference.ConvertToStableRepresentation(linkDoc);

            return Reference.ParseFromStableRepresentation(doc, refStr);
        }

        public static Reference GetStairsLinkRef(this PlanarFace face, RevitLinkInstance linkIns, Document doc)
        {
            var linkDoc = linkIns.GetLinkDocument();
            var insId = linkIns.Id;
            // Splits the link-side representation on ':' and rebuilds it from parts 0 to 3 and
            // part 7, joined by KEY.STRAIGHT, so at least eight parts are needed. Part 6 is
            // appended when it parses as an integer, and part 5 otherwise. Example: with part 6
            // equal to 03, the tail is p7, then 3.
            var refStr = face.Reference.ConvertToStableRepresentation(linkDoc).Split(':');
            var refStr_2 =KEY.CA + linkDoc.GetHashCode().ToString() + KEY.ODD
                + insId.GetHashCode().ToString() + KEY.ODD + KEY.SUBSTRACT +
                KEY.BACKSLASH + refStr[0]+KEY.STRAIGHT+refStr[1] + KEY.STRAIGHT + refStr[2] + KEY.STRAIGHT + refStr[3] +
                KEY.STRAIGHT + refStr[7];

            int q;
            bool isOk=int.TryParse(refStr[6],out q);
            if (isOk)
            {
                refStr_2 = refStr_2 + KEY.STRAIGHT + q.ToString();
            }
            else
            {
                refStr_2 = refStr_2 + KEY.STRAIGHT + refStr[5];
            }

            return Reference.ParseFromStableRepresentation(doc, refStr_2);
        }

        public static Reference GetLinkRef(this Grid grid, RevitLinkInstance linkIns, Document doc)
        {
            var linkDoc = linkIns.GetLinkDocument();
            var insId = linkIns.Id;
            var refStr = KEY.CA + linkDoc.GetHashCode().ToString() + KEY.ODD
                + insId.GetHashCode().ToString() + KEY.ODD + KEY.SUBSTRACT +
                KEY.BACKSLASH + grid.Reference.ConvertToStableRepresentation(linkDoc);

            return Reference.ParseFromStableRepresentation(doc, refStr);
        }

        public static Reference GetRef(this PlanarFace face, FamilyInstance instance, Document doc)
        {
            // For an element of doc itself, the middle slot is the hash of its UniqueId string,
            // and the face representation is taken from doc.
            var insId = doc.GetElement(instance.Id).UniqueId;
            var refStr = KEY.CA +
            doc.GetHashCode().ToString() + KEY.ODD +
            insId.GetHashCode().ToString() + KEY.ODD +
            instance.Id.GetHashCode().ToString() +
              KEY.BACKSLASH +
            face.Reference.ConvertToStableRepresentation(doc);

            return Reference.ParseFromStableRepresentation(doc, refStr);
        }
    }
}
