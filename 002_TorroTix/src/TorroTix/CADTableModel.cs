/*
 * Holds the Revit document and SourceGrid grid given to its constructor in private fields.
 */
using Autodesk.Revit.DB;

namespace TorroTix
{
    public class CADTableModel
	{
		private Document m_doc;

		private SourceGrid.Grid m_grid;

		public CADTableModel(Document doc, SourceGrid.Grid grid)
		{
			this.m_doc = doc;
			this.m_grid = grid;
		}
	}
}
