/*
 * Revit external command that creates one wall along each grid the user picks. It checks the
 * active view, lets the user pick grids, and shows InsertWallForm owned by the host process's main
 * window. It then takes the wall type and base offset from the form's static fields. The base
 * level comes from the view or is the lowest level, the top constraint is the next higher level,
 * and all walls are made in one transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI.Selection;
using BRIRODOR.GuiTools;
using BRIRODOR.Tools;
using BRIRODOR.DataQuery;

/// <summary>
/// Manual transaction mode, so the command opens its own Transaction further down.
/// </summary>
[Transaction(TransactionMode.Manual)]
[Regeneration(RegenerationOption.Manual)]
public class cmd405 : IExternalCommand
{
  #region IExternalCommand 成员
  public Autodesk.Revit.UI.Result Execute(Autodesk.Revit.UI.ExternalCommandData commandData, ref string messages, Autodesk.Revit.DB.ElementSet elements)
  {
    try
    {
      UIApplication app = commandData.Application;
      UIDocument uidoc = app.ActiveUIDocument;
      Document document = uidoc.Document;
      View VIEW = document.ActiveView;

      // Together the two view checks admit only FloorPlan, CeilingPlan and ThreeD. An Elevation,
      // for instance, passes the first test and is stopped by the second.
      if ((VIEW.ViewType != ViewType.FloorPlan) && (VIEW.ViewType != ViewType.CeilingPlan) && (VIEW.ViewType != ViewType.Walkthrough)
          && (VIEW.ViewType != ViewType.Elevation) && (VIEW.ViewType != ViewType.Section) && (VIEW.ViewType != ViewType.ThreeD))
      {
        ErrorSameBox.ErrorBRIRODOR("你需要创建新的3D视图");
        return Autodesk.Revit.UI.Result.Cancelled;
      }
      //检查视图类型
      if ((VIEW.ViewType != ViewType.FloorPlan) && (VIEW.ViewType != ViewType.EngineeringPlan) && (VIEW.ViewType != ViewType.CeilingPlan) && (VIEW.ViewType != ViewType.DraftingView) && (VIEW.ViewType != ViewType.ThreeD))
      {
        ErrorSameBox.ErrorBRIRODOR("此工具仅在平面视图中工作");
        return Autodesk.Revit.UI.Result.Cancelled;
      }

      Selection selection = uidoc.Selection;

      GridFilter GridFilter = new GridFilter();
      // Pressing Esc during picking throws OperationCanceledException, which the handler below
      // turns into Cancelled. Picked elements that are not Grid are dropped.
      var curveElements = selection.PickObjects(Autodesk.Revit.UI.Selection.ObjectType.Element, GridFilter, "选择轴网");
      List<Grid> grids = new List<Grid>();
      for (int i = 0; i < curveElements.Count; ++i)
      {
        var refer = curveElements[i];
        var element = document.GetElement(refer);
        Grid grid = element as Grid;
        if (grid != null)
        {
          grids.Add(grid);
        }
      }
      if (grids.Count <= 0)
      {
        System.Windows.MessageBox.Show("请选择轴网");
        return Result.Cancelled;
      }

      {//定位Form
        Process currentProcess = Process.GetCurrentProcess();
        IntPtr handler = currentProcess.MainWindowHandle;

        InsertWallForm IWF = new InsertWallForm(grids);

        IWF.ShowDialog(new OTWindowHandle(handler));

        // The form's result flag is read after the modal dialog closes. False cancels before any
        // model change.
        if (!IWF.mDlgResult)
          return Autodesk.Revit.UI.Result.Cancelled;
      }

      //墙的底部标高及顶部标高
      Level level = VIEW.GenLevel;
      List<Level> levels = new FilteredElementCollector(document).OfClass(typeof(Level)).Cast<Level>().ToList();
      levels.Sort(new LevelComparer());
      // A view without a generating level, such as a 3D view, falls back to the lowest level by
      // elevation.
      if (level == null && levels.Count > 0)
      {
        level = levels[0];
      }
      if (level == null) return Result.Cancelled;
      Level topLevel = null;
      // Levels are sorted ascending, so this takes the nearest strictly higher level. With levels
      // at 0, 4 and 8 and a base at 4, the top is 8. A base at 8 leaves topLevel null, and the top
      // constraint stays as Wall.Create set it.
      foreach (Level itemLevel in levels)
      {
        if (itemLevel.ProjectElevation > level.ProjectElevation)
        {
          topLevel = itemLevel;
          break;
        }
      }

      //沿轴网生成墙
      List<Curve> passAllWall = new List<Curve>();
      foreach (Grid grid in grids)
      {
        passAllWall.Add(grid.Curve);
      }

      using (Transaction t = new Transaction(document, "ddd"))
      {
        t.Start();
        FailureHandlingOptions failureOptions = t.GetFailureHandlingOptions();
        // The preprocessor is attached before any wall is created, so it sees the failures this
        // transaction raises.
        failureOptions.SetFailuresPreprocessor(new CreateWallByGridFailurePreproccessor());
        t.SetFailureHandlingOptions(failureOptions);

        foreach (Curve line in passAllWall)
        {
          Wall wall = Wall.Create(document, line, level.Id, false);
          if (InsertWallForm.mWallType != null)
          {
            wall.WallType = InsertWallForm.mWallType;
          }
          if (topLevel != null)
          {
            wall.get_Parameter(BuiltInParameter.WALL_HEIGHT_TYPE).Set(topLevel.Id);
          }
          // The base offset is always set from the form, even when no top level was found.
          wall.get_Parameter(BuiltInParameter.WALL_BASE_OFFSET).Set(InsertWallForm.offsetZ);
        }
        t.Commit();
      }

      return Autodesk.Revit.UI.Result.Succeeded;
    }
    catch (Autodesk.Revit.Exceptions.OperationCanceledException)
    {
      return Autodesk.Revit.UI.Result.Cancelled;
    }
    catch (Exception e)
    {
      ErrorSameBox.ErrorBRIRODOR(e.Message + e.StackTrace + "+");
      return Autodesk.Revit.UI.Result.Cancelled;
    }
  }
  #endregion
}
