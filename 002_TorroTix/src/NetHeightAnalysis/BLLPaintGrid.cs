/*
 * Fills the element results grid with rows for elements attached to floors or rooms that lie at or
 * above a level. Each overload looks up each id, filters it with FineElement.Isfloorabovesomelevel
 * and passes it to paintElementsGrid, which reads its element list from the shared
 * Graphic.Graphic.dickeleid map. paintElementsGrid skips elements already in the grid and writes
 * each new row both to the grid and to Graphic.Graphic.collection, so both keep the same rows in
 * the same order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using SourceGrid;

namespace NetHeightAnalysis
{
    class BLLPaintGrid
    {
        //绘制楼板网格
        public static void paintFloorGrid(List<Autodesk.Revit.DB.ElementId> floorids, Document doc, SourceGrid.Grid grid, Level level)
        {
            for (int i = 0; i < floorids.Count; i++)
            {
                Element ele = doc.GetElement(floorids[i]);
                // Ids that no longer resolve, or whose box starts below the level, are skipped.
                bool IsAboveLevel = FineElement.Isfloorabovesomelevel(ele, level);
                if (!IsAboveLevel)
                {
                    continue;
                }
                // The last argument is the level's project elevation divided by 304.8.
                paintElementsGrid(floorids[i], Graphic.Graphic.dickeleid, doc, grid, level.ProjectElevation / 304.8);
            }

        }
        public static void paintFloorGrid(List<Autodesk.Revit.DB.ElementId> floorids, Document linkeddoc, SourceGrid.Grid grid, Level level, Transform linktrasf)
        {
            for (int i = 0; i < floorids.Count; i++)
            {
                Element ele = linkeddoc.GetElement(floorids[i]);
                bool IsAboveLevel = FineElement.Isfloorabovesomelevel(ele, level);
                if (!IsAboveLevel)
                {
                    continue;
                }
                // The element is looked up in the linked document, so floorids must be ids from
                // that document.
                paintElementsGrid(floorids[i], Graphic.Graphic.dickeleid, linkeddoc, grid, level.ProjectElevation / 304.8);
            }
        }
        //绘制房间网格
        public static void paintRoomGrid(List<Autodesk.Revit.DB.ElementId> roomids, Document doc, SourceGrid.Grid grid, Level level)
        {
            for (int i = 0; i < roomids.Count; i++)
            {
                Element ele = doc.GetElement(roomids[i]);
                bool IsAboveLevel = FineElement.Isfloorabovesomelevel(ele, level);
                if (!IsAboveLevel)
                {
                    continue;
                }
                paintElementsGrid(roomids[i], Graphic.Graphic.dickeleid, doc, grid, level.ProjectElevation / 304.8);
            }
        }
        public static void paintRoomGrid(List<Autodesk.Revit.DB.ElementId> roomids, Document doc, SourceGrid.Grid grid, Level level, Transform linktrasf)
        {
            for (int i = 0; i < roomids.Count; i++)
            {
                Element ele = doc.GetElement(roomids[i]);
                bool IsAboveLevel = FineElement.Isfloorabovesomelevel(ele, level);
                if (!IsAboveLevel)
                {

                    continue;
                }

                paintElementsGrid(roomids[i], Graphic.Graphic.dickeleid, doc, grid, level.ProjectElevation / 304.8);
            }
        }
        //绘制获取到的选择集到网格
        public static void paintElementsGrid(SourceGrid.Grid grid)
        {
            //暂时弃用
        }
        public static void paintElementsGrid(Autodesk.Revit.DB.ElementId id, Dictionary<ElementId, List<EleInfo>> dic, Document doc, SourceGrid.Grid grid, double useheight)
        {
            // Matched by integer id value; when there is no entry, FirstOrDefault gives the
            // default pair whose Value is null, and the method returns without adding rows.
            List<EleInfo> eleInfos = dic.Where(e => e.Key.IntegerValue.Equals(id.IntegerValue)).FirstOrDefault().Value;
            if (eleInfos == null)
            {
                return;
            }
            for (int j = 0; j < eleInfos.Count; j++)
            {
                Element ele = eleInfos[j].Ele;
                bool ifcontainsRow = false;
                // Row 0 is the header, so the search starts at row 1; column 3 holds the element
                // id, so an element listed under two hosts gets only one row.
                for (int r = 1; r < grid.RowsCount; r++)
                {
                    if (grid[r, 3] != null && grid[r, 3].Value != null
                        && grid[r, 3].Value.ToString().Equals(ele.Id.IntegerValue.ToString()))
                    {
                        ifcontainsRow = true;
                        break;
                    }
                }
                if (ifcontainsRow)
                {
                    continue;
                }

                string categoryName = ele.Category == null ? "" : ele.Category.Name;
                // The shared collection gets the same five values in the same order as the grid
                // columns: name, category, height, id and grid.
                Graphic.Graphic.collection.Add(new List<string> { ele.Name, categoryName
                        , eleInfos[j].EleHeight.ToString(), ele.Id.IntegerValue.ToString(), eleInfos[j].EleGrid });

                // The new row is always appended after the last existing row.
                int row = grid.RowsCount;
                grid.Rows.Insert(row);
                grid[row, 0] = new SourceGrid.Cells.Cell(ele.Name);
                grid[row, 1] = new SourceGrid.Cells.Cell(categoryName);
                grid[row, 2] = new SourceGrid.Cells.Cell(eleInfos[j].EleHeight);
                grid[row, 3] = new SourceGrid.Cells.Cell(ele.Id.IntegerValue);
                grid[row, 4] = new SourceGrid.Cells.Cell(eleInfos[j].EleGrid);
            }
        }
    }
}
