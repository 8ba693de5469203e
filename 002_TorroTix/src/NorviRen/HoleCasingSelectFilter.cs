/*
 * Supports picking and comparing hole and casing elements in Revit. A selection filter accepts
 * only elements whose extensible-storage entries match the category and type held in the static
 * RebarHoleCasingCommand.m_findElement, so that field must be set before picking starts. Alongside
 * it are a holder that groups a hole, casing, MEP element and host with their transforms, two
 * comparers that treat near or same-id items as equal, and an external event handler that selects
 * one element by id.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using BRIRODOR.DAC;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows;
using Color = System.Drawing.Color;
using CommonWay;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.DB.ExtensibleStorage;

namespace NorviRen
{
    public class HoleCasingSelectFilter : ISelectionFilter
    {
        public bool AllowElement(Element elem)
        {
            // The static field is read on every call, so the filter follows whatever was last
            // assigned there.
            var fabHolder = RebarHoleCasingCommand.m_findElement;
            if (fabHolder.CATEGORY == null || fabHolder.mType == null)
            {
                return false;
            }
            // For example, CATEGORY " Sleeve " and mType "a1" give the expected family key
            // "SLEEVE_A1".
            var id = fabHolder.CATEGORY.Trim().ToUpper() + "_" + fabHolder.mType.Trim().ToUpper();
            var guid = new Guid(GlobalParameters.FABHOLDER_S_KEY_FAMILY_UUID_KEY);
            Schema schemaCategory = Schema.Lookup(guid);
            var guidType = new Guid(GlobalParameters.FABHOLDER_TYPE_S_KEY_UUID_KEY);
            Schema schemaType = Schema.Lookup(guidType);
            Entity entity = elem.GetEntity(schemaCategory);
            Entity entity2 = elem.GetEntity(schemaType);
            // Both entities must be valid. The family entry is compared with the trimmed,
            // uppercased key, but the type entry is compared with mType exactly as stored,
            // untrimmed and in its own case.
            return entity.IsValid() && entity.Get<string>(GlobalParameters.FABHOLDER_S_KEY_FAMILY_UUID_KEY) == id &&
                entity2.IsValid() && entity2.Get<string>(GlobalParameters.FABHOLDER_TYPE_S_KEY_UUID_KEY) == fabHolder.mType;
        }

        public bool AllowReference(Reference reference, XYZ position)
        {
            // Rejecting every reference limits picking to whole elements.
            return false;
        }
    }
    public class HoleInfor
    {
        public Element holeInstance { get; set; }
        public Element casingInstance { get; set; }
        public Element mepEle { get; set; }
        public Element host { get; set; }
        public HostType hostType { get; set; }
        public HostType hostTypeForHole { get; set; }
        public Transform mepTransform { get; set; }
        public Transform hostTransform { get; set; }
        public HoleInfor(Element holeInstance, Element casingInstance, Element mepEle, Transform mepTransform, Element host, HostType hostType, HostType hostTypeForHole, Transform hostTransform)
        {
            this.holeInstance = holeInstance;
            this.casingInstance = casingInstance;
            this.mepEle = mepEle;
            this.host = host;
            this.hostType = hostType;
            this.hostTypeForHole = hostTypeForHole;
            this.mepTransform = mepTransform;
            this.hostTransform = hostTransform;
        }

        /// <summary>
        /// The MEP element, host, host types and transforms are left at their defaults (null for
        /// the reference types).
        /// </summary>
        public HoleInfor(Element holeInstance, Element casingInstance)
        {
            this.holeInstance = holeInstance;
            this.casingInstance = casingInstance;
        }
    }
    public class XYZEqcompare : IEqualityComparer<XYZ>
    {
        public bool Equals(XYZ x, XYZ y)
        {
            bool b = false;
            // Points within 0.001 internal units count as equal; a null on either side, even two
            // nulls, counts as unequal.
            if (x != null && y != null && x.DistanceTo(y) <= 0.001)
            {
                b = true;
            }
            return b;
        }
        public int GetHashCode(XYZ obj)
        {
            // Tolerance equality is not transitive, so only a constant hash stays consistent with Equals.
            return 0;
        }
    }
    public class SelectElement : IExternalEventHandler
    {
        /// <summary>
        /// Must be assigned before the external event is raised, since Execute reads it then.
        /// </summary>
        public int elementId { get; set; }

        public void Execute(UIApplication app)
        {
            var selection = app.ActiveUIDocument.Selection;
            try
            {
                // Any exception thrown while setting the selection is swallowed, so the caller
                // never sees an error.
                selection.SetElementIds(new List<ElementId> { new ElementId(elementId) });
            }
            catch (Exception e)
            {
            }
        }
        public string GetName()
        {
            return "document select";
        }
    }
    class ElementCompare : IEqualityComparer<Element>
    {
        public bool Equals(Element x, Element y)
        {
            var result = false;
            // Ids must match. If both elements also resolve a HostID host, those hosts must match
            // too, while a missing host on either side leaves them equal.
            if (null != x && null != y && x.Id.IntegerValue == y.Id.IntegerValue)
            {
                result = true;
                var host = BRIRODOR.DAC.ModulData.InstanceData(GlobalParameters.HostID, x);
                var host1 = BRIRODOR.DAC.ModulData.InstanceData(GlobalParameters.HostID, y);
                if (host != null && host1 != null && host.Id.IntegerValue != host1.Id.IntegerValue)
                {
                    result = false;
                }
            }
            return result;
        }
        public int GetHashCode(Element obj)
        {
            // Hashing only the id stays consistent with Equals, because elements that compare
            // equal always share an id.
            return obj.Id.IntegerValue.GetHashCode();
        }
    }
}
