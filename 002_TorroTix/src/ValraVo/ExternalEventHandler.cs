/*
 * Runs the alignment commands inside Revit's external-event context. Execute reads the shared
 * AlignClass status and chooses a path. Form-button types go to AlignSelection, which works on the
 * current selection. Anchor types pick a moving element, either from the first stored id
 * (door/window or floor/ceiling text) or from a user pick, and move it. When there is no such
 * element, the status's align class moves its own elements instead. For Distance, the value comes
 * from a FormDistance dialog.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using ValraVo;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.Creation;
using System.Diagnostics;
using Autodesk.Revit.DB.Structure;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;

namespace ValraVo
{
    /// <summary>
    /// Runs the alignment through an ExternalEvent so it executes inside a valid Revit API context.
    /// The form's align, distribute and untangle buttons act on the current selection with the form's
    /// UIData; the anchor alignments take their input from the shared AlignClass status. The status is
    /// cleared at the end.
    /// </summary>
    public class ExternalEventHandler : IExternalEventHandler
    {
        /// <summary>
        /// Set only on the anchor path of Execute, from the status's alignType; AlignSelection
        /// reads the type into a local instead.
        /// </summary>
        AlignType alignType;
        /// <summary>
        /// Passed to the align class in AlignSelection; its IsSelectElement flag decides whether
        /// the user must pick a reference element first.
        /// </summary>
        internal UIData uimlData { get; set; }
        public ExternalEventHandler(UIData uimlData)
        {
            this.uimlData = uimlData;
        }
        /// <summary>
        /// Builds a UIData whose UiApp is the static UIData.App, so the handler can be created
        /// without arguments.
        /// </summary>
        public ExternalEventHandler() : this(new UIData { UiApp = UIData.App })
        {
        }

        /// <summary>
        /// Revit calls this when the ExternalEvent is raised, so document changes here run in a
        /// valid API context.
        /// </summary>
        public void Execute(UIApplication app)
        {
            //窗体的对齐、分布与打散：对当前选中的元件
            if (AlignClass.GetStatus().alignType < AlignType.Horizontal)
            {
                // Relies on enum order: every AlignType declared before Horizontal is treated as a
                // form button and handled by AlignSelection.
                AlignSelection(app);
                return;
            }
            // Ids the caller stored in the status; the door/window and floor/ceiling text paths
            // read index 0, so the list must not be empty there.
            List<ElementId> elementIds = AlignClass.GetStatus().elementids;
            Element moveElement = null;
            double distance = 0;
            double angle = 0;
            Align alignclass;
            bool isChildFirst;
            bool isDoorWindow;
            bool isFloorCeilText;
            bool isAllign;
          
            // Snapshots the status fields once, so the rest of the method works from these locals
            // rather than rereading the status.
            alignType =AlignClass.GetStatus().alignType;
            alignclass= AlignClass.GetStatus().GetAlignClass();
            isDoorWindow = AlignClass.GetStatus().isDoorWindow;
            isChildFirst = AlignClass.GetStatus().isChildFirst;
            isFloorCeilText = AlignClass.GetStatus().isFloorCeilText;
            isAllign = AlignClass.GetStatus().isAligned;

            //有设置提取参数时
            if (isDoorWindow|| isFloorCeilText)
            {
                AlignClass.GetStatus().DeleteParameters();
                if (isDoorWindow || isFloorCeilText)
                {
                    // 如果是窗户或门    moveElement或主线 单选 跳过用户选择步骤
                    moveElement = app.ActiveUIDocument.Document.GetElement(elementIds[0]);
                    // Records the element at index 0 before it may be replaced by its child
                    // element, so originalId keeps the host's id.
                    AlignClass.GetStatus().originalId = moveElement.Id;
                    if (isDoorWindow && isChildFirst)
                    {
                        //如果是符合的窗门 且设置为中线优先时 执行选择窗门里的内嵌族或其他symbol类型
                        moveElement = DoorWindowClass.GetChildElement(moveElement.Id, app.ActiveUIDocument.Document);
                    }

                    // 是否为天花板文字相关元件
                    if (isFloorCeilText)
                    {
                        // Drops the moving element's id so only the remaining ids reach
                        // GetProjResult; for example [A, B, C] becomes [B, C].
                        ArrayOperation<ElementId>.RemoveAt(ref elementIds, 0);
                        XYZ xYZ = new XYZ();

                        // A failure anywhere in the text handling is only written to Debug output;
                        // Execute then continues to the move and the Clear.
                        try
                        {
                            // The point starts at the origin. It takes the text element's
                            // LocationPoint when there is one. Otherwise it takes the family
                            // instance's bounding-box maximum flattened to z = 0; if neither
                            // applies, it stays at the origin.
                            if (app.ActiveUIDocument.Document.GetElement(FloorCeilingClass.TextId).Location is LocationPoint locationPoint)
                            {
                                xYZ = locationPoint.Point;
                            }
                            else
                            {
                                //获取选择对象的中点坐标
                                if (app.ActiveUIDocument.Document.GetElement(FloorCeilingClass.TextId) is FamilyInstance familyInstance)
                                {
                                    ////获取族文件实例右上角的坐标
                                    BoundingBoxXYZ bounding = familyInstance.get_BoundingBox(app.ActiveUIDocument.ActiveView);
                                    XYZ XYZ = bounding.Max;
                                    xYZ = new XYZ(XYZ.X, XYZ.Y, 0);
                                }
                            }
                            // The 'as' cast passes null when the text element is not a TextNote.
                            XYZDisCom d = FloorCeilingClass.GetProjResult(app.ActiveUIDocument.Document.GetElement(FloorCeilingClass.TextId) as TextNote, elementIds, app.ActiveUIDocument.Document);
                            AlignClass.GetStatus().MovePoints.Add(xYZ);
                            switch (alignType)
                            {
                                case AlignType.Horizontal:
                                    break;
                                case AlignType.Vertical:
                                    break;
                                // Only Distance queues the text id and its projection vector for
                                // moving; Horizontal and Vertical add nothing here.
                                case AlignType.Distance:
                                    AlignClass.GetStatus().moveElementIds.Add(FloorCeilingClass.TextId);
                                    AlignClass.GetStatus().MoveVectors.Add(d.XYZ);
                                    break;
                            }
                        }
                        catch (Exception e)
                        {
                            Debug.WriteLine(e.Message);
                        }
                    }
                }

            }
            else
            {
                // With isAllign set, no pick happens and moveElement stays null, so the move falls
                // to the align-class branch below.
                if (!isAllign)
                {
                    SelectMoveElement selectMove = new SelectMoveElement(app, alignType, isDoorWindow, alignclass);  
                    selectMove.MakshiftSelect();
                    UIDocument uidoc = app.ActiveUIDocument;
                    // Mode 1 asks the user to pick one of the stored elements; mode 2 leaves
                    // moveElement null, so the whole set is moved later.
                    switch (selectMove.SelectMode)
                    {
                        case 1:
                            //单选模式下 选择用户相应元件
                            try
                            {
                                moveElement = GetUserSelectElement(uidoc, elementIds);
                            }
                            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                            {
                                // Pressing Esc during the pick throws this exception; the status
                                // is cleared and nothing is moved.
                                AlignClass.GetStatus().Clear();
                                return;
                            }
                            break;
                        case 2:
                            break;
                    }
                    if (moveElement != null)
                    {
                        AlignClass.GetStatus().originalId = moveElement.Id;
                    }
                }
            }

            // Both Horizontal and Vertical read MovePoints[0] and [1], so the status must already
            // hold at least two points.
            if (moveElement != null)
            {
                switch (alignType)
                {
                    case AlignType.Horizontal:
                        moveElement.MoveElementHorizontal(AlignClass.GetStatus().MovePoints[0], AlignClass.GetStatus().MovePoints[1], alignclass);
                        break;
                    case AlignType.Vertical:
                        moveElement.MoveElementVertical(AlignClass.GetStatus().MovePoints[0], AlignClass.GetStatus().MovePoints[1], alignclass);
                        break;
                    case AlignType.Distance:
                        if (!isAllign)
                        {
                            // The dialog opens at the active view's top-left corner. Only an OK
                            // result applies the distance; cancelling leaves the model unchanged.
                            FormDistance formDistance = new FormDistance();
                            FormLocationClass.FormLocation(app.ActiveUIDocument, formDistance);
                            if (formDistance.ShowDialog() == DialogResult.OK)
                            {
                                distance = formDistance.Distance;
                                // Assimilate merges the transactions started inside the group into
                                // one undo entry.
                                using (TransactionGroup transactionGroup = new TransactionGroup(app.ActiveUIDocument.Document))
                                {
                                    transactionGroup.Start("锚點對齊");
                                    moveElement.MoveElementDistance(distance, alignclass);
                                    transactionGroup.Assimilate();
                                }
                            }
                        }
                        break;
                }
            }
            else
            {
                // With no single moving element, the status's align class moves its own set of
                // elements between the stored points.
                switch (alignType)
                {
                    case AlignType.Horizontal:

                        using (TransactionGroup transactionGroup = new TransactionGroup(app.ActiveUIDocument.Document))
                        {
                            transactionGroup.Start("锚點对齐");
                            alignclass.MoveElementHorizontal(AlignClass.GetStatus().MovePoints[0], AlignClass.GetStatus().MovePoints[1]);
                            transactionGroup.Assimilate();
                        }
                        break;
                    case AlignType.Vertical:
                        using (TransactionGroup transactionGroup = new TransactionGroup(app.ActiveUIDocument.Document))
                        {
                            transactionGroup.Start("锚點对齐");
                            alignclass.MoveElementVertical(AlignClass.GetStatus().MovePoints[0], AlignClass.GetStatus().MovePoints[1]);
                            transactionGroup.Assimilate();
                        }
                        break;
                    case AlignType.Distance:
                        if (!isAllign)
                        {
                            FormDistance formDistance = new FormDistance();
                            FormLocationClass.FormLocation(app.ActiveUIDocument, formDistance);
                            if (formDistance.ShowDialog() == DialogResult.OK)
                            {
                                Debug.WriteLine("OK");
                                distance = formDistance.Distance;
                                using (TransactionGroup transactionGroup = new TransactionGroup(app.ActiveUIDocument.Document))
                                {
                                    transactionGroup.Start("锚點对齐");
                                    alignclass.MoveElementDistance(distance);
                                    transactionGroup.Assimilate();
                                }
                            }
                        }
                        break;
                }
            }
            // Resets the shared status so the next raised event starts from fresh input.
            AlignClass.GetStatus().Clear();
        }

        /// <summary>
        /// The name Revit reports for this external event handler.
        /// </summary>
        public string GetName()
        {
            return "Align";
        }

        /// <summary>
        /// 窗体按钮的对齐：勾选"选择移动的元件"时，对齐按钮先点选参照元件（不动），其他元件对齐到它并偏移
        /// </summary>
        private void AlignSelection(UIApplication app)
        {
            AlignType type = AlignClass.GetStatus().alignType;
            // Copies the current selection ids into a new list and stores it in the status before
            // aligning.
            List<ElementId> elementIds = new List<ElementId>(app.ActiveUIDocument.Selection.GetElementIds());
            AlignClass.GetStatus().elementids = elementIds;
            Element reference;
            try
            {
                // A reference element is picked only when IsSelectElement is set and the type is
                // at or before Right in the enum; otherwise null is passed on.
                reference = uimlData.IsSelectElement && type <= AlignType.Right ? GetUserSelectElement(app.ActiveUIDocument, elementIds) : null;
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                AlignClass.GetStatus().Clear();
                return;
            }
            using (TransactionGroup transactionGroup = new TransactionGroup(app.ActiveUIDocument.Document))
            {
                transactionGroup.Start("对齐");
                // The align class receives the type, the optional reference and the form data, and
                // aligns the selected elements inside one group.
                AlignClass.GetStatus().GetAlignClass().AlignSelection(type, reference, uimlData);
                transactionGroup.Assimilate();
            }
            AlignClass.GetStatus().Clear();
        }

        /// <summary>
        /// Lets the user pick one element, limited by SelectFilter to the given ids. If the pick is
        /// a group in the category named by the literal below, the result becomes that group's last
        /// member.
        /// </summary>
        private Element GetUserSelectElement(UIDocument uidoc,List<ElementId> elementIds)
        {
            Element element=null;
            Reference reference = uidoc.Selection.PickObject(ObjectType.Element, new SelectFilter(elementIds));
            string oldId = "";

            ISelectionFilter iSelectionFilter = new SelectFilter(elementIds);
            // SelectFilter.AllowReference returns true for every reference, so element is always
            // set from the pick here.
            if (iSelectionFilter.AllowReference(reference, reference.GlobalPoint))
            {
                element = uidoc.Document.GetElement(reference);
            }
            // Checks Category for null before reading Name, because some elements have no
            // category.
            if (element.Category!=null&& element.Category.Name.Equals("导线组"))
            {
                foreach (ElementId item in ((Group)element).GetMemberIds())
                {
                    Debug.WriteLine(item.ToString());
                    // Reassigned for each member, so the returned element is the last member
                    // whatever its type; for members [wall, line], the line is returned.
                    element = uidoc.Document.GetElement(item);
                    if (element is Wall || element is CeilingAndFloor)
                    {
                        // Called for each wall or CeilingAndFloor member, with the member's id as
                        // text.
                        element.Location.FocusMoveElements(element.Id.ToString());
                        oldId = element.Id.ToString();
                    }
                }
            }
            return element;
        }

    }
}
