/*
 * Selection filter for Revit picking. AllowElement accepts every element outside the import
 * category, and inside it accepts only import instances. AllowElement also stores the element's
 * document. AllowReference depends on that stored document, so it needs AllowElement to have run
 * first. It then accepts a reference only when the import instance can resolve it to a geometry
 * object.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using System.Data.Common;

namespace MellaLia
{
	public class TextFilter : ISelectionFilter
	{
		private Document m_doc;

		public bool AllowElement(Element element)
		{
			m_doc = element.Document;
			if (element.Category.Id.IntegerValue != (int)BuiltInCategory.OST_ImportObjectStyles)
			{
				return true;
			}
			ImportInstance importInst = element as ImportInstance;

			if (importInst == null)
			{
				return false;
			}
			return true;
		}

		public bool AllowReference(Reference refer, XYZ point)
		{
			// m_doc is only assigned in AllowElement; the reference is looked up in that stored
			// document.
			ImportInstance importinst = m_doc.GetElement(refer.ElementId) as ImportInstance;

			if (importinst == null)
			{
				return false;
			}

			// A reference that the instance cannot map to geometry is rejected even though its
			// element passed.
			GeometryObject obj = importinst.GetGeometryObjectFromReference(refer);

			if (obj == null)
			{
				return false;
			}
			return true;
		}
	}
}
