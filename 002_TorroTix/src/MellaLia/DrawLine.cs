/*
 * Holds line-drawing state: a public list of created element ids, the UIApplication and a line;
 * the list starts null until assigned.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using Type = System.Type;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Creation;

namespace MellaLia
{
    public class DrawLine
    {
        //全局的，用来保存，在事务变化中捕获创建的集合信息，把它记为StarisLine
        public List<ElementId> createList;
        //UIApplication
        public UIApplication app { get; set; }

        //用户修改楼梯参照点
        public Line StairLine { get; set; }
    }
}
