/*
 * Helpers for viewing and exporting solids. Show places a solid in the model as a DirectShape,
 * GetAllPlanarFaces lists its planar faces, and Download saves it as a free-form family file.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class SolidMethds
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Show(this Solid solid, Document doc)
    {
        // Show opens and commits its own transaction, so it cannot be called while another
        // transaction is open on doc.
        using (Transaction trans = new Transaction(doc))
        {
            trans.Start("化solid.s");
            try
            {
                // If creating or shaping the DirectShape throws, the exception is dropped and the
                // commit still runs.
                DirectShape showSthere = DirectShape.CreateElement(doc, new ElementId(BuiltInCategory.OST_Mass));
                showSthere.SetShape(new[] { solid });
            }
            catch
            {
            }

            trans.Commit();
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static List<PlanarFace> GetAllPlanarFaces(this Solid solid)
    {
        return solid.Faces.Cast<Face>().Where(f => f is PlanarFace).Cast<PlanarFace>().ToList();
    }

    /// <summary>
    ///     Solid（求体）下载：万能转换工具！使用自由形式构建Solid，如, CurveLoop，Edge，Face ，Solid全部可以抽取，意味着你可以对其修改和下载
    /// </summary>
    /// <param name="solid"></param>
    /// <param name="app"></param>
    /// <param name="pathFolderWithoutSlash"></param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void Download(this Solid solid, Application app,
        string pathFolderWithoutSlash = @"C:\temp")
    {
        // A new family document is created from a fixed template path, so that template file has
        // to exist on the machine.
        Document doc = app.NewFamilyDocument(@"C:\ProgramData\Autodesk\RVT 2016\Family Templates\Chinese\公制常规模型.rft");
        using (Transaction trans = new Transaction(doc))
        {
            trans.Start("化自由公制常规模型");
            FreeFormElement ff = FreeFormElement.Create(doc, solid);
            trans.Commit();

            // The file name carries the current local time to the second, and an existing file
            // with that name is overwritten.
            var filePath = string.Format(pathFolderWithoutSlash + @"\出体_{0:yyyyMMdd_HH_mm_ss}.rfa",
                DateTime.Now);
            var saveAsOptions = new SaveAsOptions
            {
                OverwriteExistingFile = true
            };
            doc.SaveAs(filePath, saveAsOptions);
        }
    }
}
