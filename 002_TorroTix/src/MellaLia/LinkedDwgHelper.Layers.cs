/*
 * Adds the Revit application, a list of chosen layer names, and lookups for the drawing's file
 * path and scale to a helper around an imported DWG instance. SelectLayer ignores names already in
 * the list, so each layer appears at most once, and UnSelectAll empties the list.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Collections.Generic;

namespace MellaLia
{
    public partial class LinkedDwgHelper
    {
        UIApplication m_uiApp;
        List<string> m_selectedLayers = new List<string>();//选中的图层

        public LinkedDwgHelper(UIApplication uiApp, ImportInstance linkedDwginst) : this(linkedDwginst)
        {
            this.m_uiApp = uiApp;
        }

        //取消选中全部图层
        public void UnSelectAll()
        {
            this.m_selectedLayers.Clear();
        }

        //选中一个图层
        public void SelectLayer(string layerName)
        {
            if (!this.m_selectedLayers.Contains(layerName))
            {
                this.m_selectedLayers.Add(layerName);
            }
        }

        //DWG图纸文件的路径
        public string GetDWGFile_Path()
        {
            // The external file reference is read from the instance's type id, and its absolute
            // path is turned into a user-visible path string.
            ExternalFileReference fileReference = ExternalFileUtils.GetExternalFileReference(this.m_doc, this.m_linkedDwginst.GetTypeId());
            return ModelPathUtils.ConvertModelPathToUserVisiblePath(fileReference.GetAbsolutePath());
        }

        //DWG图纸的比例：图纸坐标到模型坐标的缩放
        public double GetDWGFile_Scale()
        {
            // This multiplies drawing coordinates to give model coordinates.
            return this.m_dwgdeftogeoinst.Scale;
        }
    }
}
