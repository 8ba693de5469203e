/*
 * Revit command that makes sure a spot dimension type exists under the copy name, next to the base
 * type named in the constants. It gathers every SpotDimensionType and notes whether the copy
 * already exists. It then has the user pick a point, which must lie on a spot dimension. The first
 * type whose name matches the base name decides the path. If that type has the
 * SPOT_ELEV_IND_ELEVATION parameter, the copy is fetched or duplicated and that parameter is set
 * to the suffix text; otherwise the picked dimension's type is duplicated when no copy exists.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AutoSpotDimensionAddin
{
    #region
    // Manual mode means Revit opens no transaction for the command, so each change below runs in a
    // Transaction the code starts and commits itself.
    [TransactionAttribute(TransactionMode.Manual)]
    #endregion
    public class CmdCopySpotDimensionType : IExternalCommand
    {
        private const string SpotDimensionTypeName = "三角形(相对)";
        /// <summary>
        /// The copy name is the base name followed by the suffix used in both branches below;
        /// lookups compare either name ignoring case.
        /// </summary>
        private const string SpotDimensionTypeCopyName = "三角形(相对)_降板";

        public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
        {
            UIApplication uiapp = commandData.Application;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Autodesk.Revit.ApplicationServices.Application app = uiapp.Application;
            Document doc = uidoc?.Document;
            // Without an active document the command ends as Succeeded, and nothing is picked or
            // changed.
            if (uidoc is null) return Result.Succeeded;
            if (doc is null) return Result.Succeeded;

            SpotDimensionType spotDimensionType = null;

            FilteredElementCollector col = new FilteredElementCollector(doc).OfClass(typeof(SpotDimensionType));
            List<SpotDimensionType> list = col.Cast<SpotDimensionType>().ToList();

            // Records, before the pick, whether the copy type already exists, so both branches
            // reuse it instead of duplicating a second type with that name.
            bool t = false;

            if (list.Count > 0)
            {
                spotDimensionType = list.FirstOrDefault((SpotDimensionType s) => s.Name.Equals(SpotDimensionTypeCopyName, StringComparison.OrdinalIgnoreCase));
                t = spotDimensionType != null;
            }
            Selection selection = uiapp.ActiveUIDocument.Selection;
            Reference reference = selection.PickObject(ObjectType.PointOnElement, null, "Pick a dimension node");
            // The as-cast gives null for any picked element that is not a spot dimension, which
            // ends the command as Cancelled.
            SpotDimension spotDimension = doc.GetElement(reference) as SpotDimension;
            bool flag = spotDimension is null;
            Result result;
            if (flag)
            {
                result = Result.Cancelled;
            }
            else
            {
                // Only the first type whose name matches the base name is used, since both inner
                // branches return.
                foreach (SpotDimensionType spotDimensionType2 in list)
                {
                    if (spotDimensionType2.Name.ToString().Equals(SpotDimensionTypeName, StringComparison.OrdinalIgnoreCase))
                    {
                        spotDimensionType = spotDimensionType2;
                        BuiltInParameter tSuffix = BuiltInParameter.SPOT_ELEV_IND_ELEVATION;
                        // Whether the base type carries this parameter decides the branch: with
                        // it, the copy gets its text set; without it, only a duplicate is made.
                        Parameter suffixParameter = spotDimensionType.get_Parameter(tSuffix);
                        if (suffixParameter != null)
                        {
                            using (Transaction setTransaction = new Transaction(doc, "SetSpotDimensionTypeSuffix"))
                            {
                                setTransaction.Start();
                                // The suffix goes on the copy type; a missing copy is the base type
                                // duplicated under the copy's name.
                                ElementType copyType = t ? list.First(s => s.Name.Equals(SpotDimensionTypeCopyName, StringComparison.OrdinalIgnoreCase)) : spotDimensionType.Duplicate(SpotDimensionTypeCopyName);
                                copyType.get_Parameter(tSuffix).Set("_降板");
                                setTransaction.Commit();
                            }
                            return Result.Succeeded;
                        }
                        else
                        {
                            Transaction transaction = new Transaction(doc, "CopySpotDimensionType");
                            try
                            {
                                transaction.Start();
                                if (t)
                                {
                                    // The copy already exists, so it is kept as it is.
                                    ElementType newType = list.First(s => s.Name.Equals(SpotDimensionTypeCopyName, StringComparison.OrdinalIgnoreCase));
                                }
                                else
                                {
                                    // Duplicates the picked dimension's own type, not the matched
                                    // base type, naming it after the matched name plus the suffix.
                                    ElementType newType = spotDimension.SpotDimensionType.Duplicate(spotDimensionType2.Name + "_降板");
                                }
                                // Success depends on Commit reporting Committed; any other status
                                // yields Cancelled without showing the element.
                                bool ok = transaction.Commit() == TransactionStatus.Committed;
                                if (ok)
                                {
                                    bool flag2 = true;
                                    uiapp.ActiveUIDocument.ShowElements(spotDimension);
                                    result = flag2 ? Result.Succeeded : Result.Cancelled;
                                }
                                else
                                {
                                    bool flag2 = false;
                                    result = flag2 ? Result.Succeeded : Result.Cancelled;
                                }
                            }
                            catch (Exception ex)
                            {
                                // Revit shows this text when the command returns Failed, and the
                                // rollback undoes any partial duplicate.
                                message = ex.ToString();
                                transaction.RollBack();
                                result = Result.Failed;
                            }
                            return result;
                        }
                    }
                }
                // Reached when no type name matches the base name.
                result = Result.Failed;
            }
            return result;
        }

    }
}
