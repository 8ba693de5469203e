/*
 * Extension methods on UIApplication. They prompt the user to pick several elements in the active
 * document and find the UIView that shows the active graphical view. PickElements goes through
 * PickReferences, so a cancelled pick reaches the caller as null at both levels rather than as an
 * exception.
 */
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Microsoft.VisualBasic; // install-package Microsoft.VisualBasic
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using View = Autodesk.Revit.DB.View;
using System.Windows.Forms;
namespace BRIRODORRevit
{
    public static class UIApplicationExtend
    {
        private static bool ShowLengthAngle;
        private static Line _baseLine;

        /// <summary>
        /// Each picked reference is resolved with GetElement on the active document and added in
        /// pick order. A null from PickReferences, meaning the user cancelled, is passed on as
        /// null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static List<Element> PickElements(this UIApplication app, string strMessage, ISelectionFilter pSelFilter = null)//指定类型拾取多个模型物体
        {
            IList<Reference> references;
            references = app.PickReferences(strMessage, pSelFilter);
            bool hasReferences = references != null;
            if (hasReferences)
            {
                List<Element> elements = new List<Element>();
                using (IEnumerator<Reference> enumerator = references.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        Reference reference = enumerator.Current;
                        Element element = app.ActiveUIDocument.Document.GetElement(reference);
                        elements.Add(element);
                    }
                }
                return elements;
            }
            return null;
        }

        /// <summary>
        /// 拾取多个引用；取消时返回 null
        /// </summary>
        public static IList<Reference> PickReferences(this UIApplication app, string strMessage, ISelectionFilter pSelFilter = null)
        {
            try
            {
                // Cancelling the pick makes PickObjects throw OperationCanceledException, which is
                // turned into null below; any other exception still propagates to the caller.
                return app.ActiveUIDocument.Selection.PickObjects(ObjectType.Element, pSelFilter, strMessage);
            }
            catch (Autodesk.Revit.Exceptions.OperationCanceledException)
            {
                return null;
            }
        }

        /// <summary>
        /// 获取当前UIView
        /// </summary>
        /// <param name="uiapp"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UIView GetActiveUIView(this UIApplication uiapp)
        {
            // Walks the active document's open UI views and returns the first whose ViewId equals
            // the active graphical view's Id, or null if none matches.
            UIDocument uiDoc = uiapp.ActiveUIDocument;
            using (IEnumerator<UIView> enumerator = uiapp.ActiveUIDocument.GetOpenUIViews().GetEnumerator())
            {
                while (enumerator.MoveNext())
                {
                    UIView uiView = enumerator.Current;
                    bool isActive = uiView.ViewId == uiDoc.ActiveGraphicalView.Id;
                    if (isActive)
                    {
                        return uiView;
                    }
                }
            }
            return null;
        }
    }
}
