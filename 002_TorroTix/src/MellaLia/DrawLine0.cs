/*
 * External event handler state: a created-element id list, winder options, a width flag, the
 * UIApplication and a stair line, all public; the list field starts null.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using System.Runtime.Remoting.Contexts;
using Autodesk.Revit.Attributes;

namespace MellaLia
{
    public partial class DrawLine0 : IExternalEventHandler
    {
        public List<ElementId> createList;

        public WinderOptions winder { get; set; }  //90°三跑出出来，边梯段的跑长

        #region 变楼梯
        public bool isWidth { get; set; }
        #endregion

        //Revit软件的应用程序接口，可以把这个东西 理解为你使用Revit软件的一个应用实例
        public UIApplication app { get; set; }

        //要修改的楼梯参照点
        public Line StairLine { get; set; }
    }
}
