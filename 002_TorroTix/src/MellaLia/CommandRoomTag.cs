/*
 * A Revit command that lets the user pick a point on text inside an imported drawing and reads the
 * layer that text lies on. Inside one transaction it passes the instance, the layer and the picked
 * point to TextModel to build room tags. Any message TextModel returns is shown after the commit.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;

namespace MellaLia
{
    /// <summary>
    /// 根据链接图纸中的文字生成房间标记：选择图纸中的一个房间文字，取其图层与选择点，
    /// 由TextModel为该图层的文字所在的房间生成标记
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    public class CommandRoomTag : IExternalCommand
    {
        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiApp = commandData.Application;
            UIDocument uidoc = uiApp.ActiveUIDocument;
            Document doc = uidoc.Document;
            Reference reference;
            try
            {
                // PointOnElement gives a reference carrying a GlobalPoint, which is later passed
                // on as the pick location. Pressing Esc throws OperationCanceledException, which
                // ends the command as Cancelled with no changes made.
                reference = uidoc.Selection.PickObject(ObjectType.PointOnElement, new TextFilter(), "选择图纸中的房间文字");
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return Result.Cancelled;
            }
            // The reference resolves to the import instance itself, and the picked text is then
            // looked up as a geometry object inside that instance.
            ImportInstance importInstance = (ImportInstance)doc.GetElement(reference);
            GeometryObject geometryObject = importInstance.GetGeometryObjectFromReference(reference);
            GraphicsStyle graphicsStyle = (GraphicsStyle)doc.GetElement(geometryObject.GraphicsStyleId);
            string layerName = graphicsStyle.GraphicsStyleCategory.Name;
            string strRet;
            using (Transaction transaction = new Transaction(doc, "生成房间标记"))
            {
                transaction.Start();
                new TextModel().CreateModel(uiApp, importInstance, layerName, reference.GlobalPoint, out strRet);
                transaction.Commit();
            }
            // The dialog appears only when TextModel left a message other than the empty string.
            if (strRet != "")
            {
                TaskDialog.Show("房间标记", strRet);
            }
            return Result.Succeeded;
        }
    }
}
