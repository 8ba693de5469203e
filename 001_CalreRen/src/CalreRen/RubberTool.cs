/*
 * Maps points and lengths between Revit view coordinates and pixel positions in a view window. It
 * does this by linear interpolation between the two corners from GetZoomCorners and the rectangle
 * from GetWindowRectangle. FindActiveUIView looks up the UIView of the active view, which the
 * converters take as a parameter. When the active view's runtime type name is ViewSection, point
 * conversions pass through GetViewCoordFromModelCoord or GetModelCoordFromViewCoord. Length
 * conversions scale a vector's X and Y with no corner offset and negate Y, because pixel rows grow
 * downward. Every method is static and the class keeps no state.
 */
using System;
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Drawing;
using Point = System.Drawing.Point;
using Rectangle = Autodesk.Revit.DB.Rectangle;

namespace CalreRen
{
    class RubberTool
    {
        #region For UIView
        /// <summary>
        /// Walks the open UI views and takes the first whose ViewId equals the active view's Id. On
        /// no match it returns false and leaves uiView as the caller passed it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool FindActiveUIView(UIDocument UiDoc, ref UIView uiView)
        {
            IList<UIView> selectedview = UiDoc.GetOpenUIViews();

            foreach (UIView uv in selectedview)
            {
                if (uv.ViewId == UiDoc.ActiveView.Id)
                {
                    uiView = uv;
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region For XYZ
        #region Doesn't work well
        /// <summary>
        /// Treats the window's Right and Bottom as its width and height, so it assumes the window
        /// origin is at 0,0. Example: corners (0,0) and (100,50), Right 1000, Bottom 500, point
        /// (25,10) gives x = 25/100*1000 = 250 and y = 10/50*500 = 100, returned as (250, 400).
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point ConvertRevitPt2ScreenPtBACK(Document doc, UIView view, XYZ ptRevit)
        {
            Rectangle screenRV = view.GetWindowRectangle();
            IList<XYZ> CornersViewXOY = view.GetZoomCorners();
            double widthV = CornersViewXOY[1].X - CornersViewXOY[0].X;
            double heightV = CornersViewXOY[1].Y - CornersViewXOY[0].Y;

            // The view kind is decided by comparing the type name string. Any other view type uses
            // ptRevit unchanged as a view-plane point.
            bool isSectionViewB = doc.ActiveView.GetType().Name == "ViewSection";
            XYZ ptRevitTaken;
            if (isSectionViewB)
                ptRevitTaken = view.GetViewCoordFromModelCoord(ptRevit);
            else
                ptRevitTaken = ptRevit;

            double xOffsite, yOffsite;
            xOffsite = ptRevitTaken.X - CornersViewXOY[0].X;
            yOffsite = ptRevitTaken.Y - CornersViewXOY[0].Y;
            double xSPt, ySPt;
            xSPt = xOffsite / widthV * screenRV.Right;
            ySPt = yOffsite / heightV * screenRV.Bottom;

            // Subtracting from Bottom flips Y so that a model point higher up lands on a smaller
            // pixel row.
            return new Point((int)xSPt, screenRV.Bottom - (int)ySPt);
        }
        /// <summary>
        /// Inverse of the mapping above with the same origin-at-zero assumption. Z is always 0 and
        /// no section handling is done.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static XYZ ConvertScreenPt2RevitPtBACK(Document doc, UIView view, Point ptScreen)
        {
            Rectangle screenRV = view.GetWindowRectangle();
            IList<XYZ> CornersViewXOY = view.GetZoomCorners();
            double widthV = CornersViewXOY[1].X - CornersViewXOY[0].X;
            double heightV = CornersViewXOY[1].Y - CornersViewXOY[0].Y;

            double xRvt, yRvt;
            xRvt = (double)ptScreen.X / screenRV.Right * widthV + CornersViewXOY[0].X;
            yRvt = (double)(screenRV.Bottom - ptScreen.Y) / screenRV.Bottom * heightV + CornersViewXOY[0].Y;

            return new XYZ(xRvt, yRvt, 0);
        }
        /// <summary>
        /// Converts a model vector, not a point, so no corner is subtracted. Example: with width
        /// 100 and Right 1000, an X of 10 becomes 100 pixels.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point ConvertRevitLenToScreenLenBACK(Document doc, UIView view, XYZ ptRevit)
        {
            Rectangle screenRV = view.GetWindowRectangle();
            IList<XYZ> CornersViewXOY = view.GetZoomCorners();
            double widthV = CornersViewXOY[1].X - CornersViewXOY[0].X;
            double heightV = CornersViewXOY[1].Y - CornersViewXOY[0].Y;

            double xOffsite, yOffsite;
            xOffsite = ptRevit.X;
            yOffsite = ptRevit.Y;
            double xSPt, ySPt;
            xSPt = xOffsite / widthV * screenRV.Right;
            ySPt = yOffsite / heightV * screenRV.Bottom;

            // Y is negated because an upward model length is an upward, that is negative, pixel
            // move.
            return new Point((int)xSPt, -(int)ySPt);
        }
        /// <summary>
        /// Same point mapping as the first converter, with the section transform applied first.
        /// hRatio holds the horizontal fraction and wRatio the vertical one, despite their names.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point ConvertRevitPt2ScreenPt(Document doc, UIView view, XYZ ptRevit)
        {
            bool isSectionViewB = doc.ActiveView.GetType().Name == "ViewSection";
            XYZ ptRevitTaken;
            if (isSectionViewB)
                ptRevitTaken = view.GetViewCoordFromModelCoord(ptRevit);
            else
                ptRevitTaken = ptRevit;

            // Get the zoom corners of uiview
            Rectangle screenRV = view.GetWindowRectangle();
            IList<XYZ> CornersViewXOY = view.GetZoomCorners();
            double heightV = CornersViewXOY[1].Y - CornersViewXOY[0].Y;

            double XOffsite = ptRevitTaken.X - CornersViewXOY[0].X;
            double YOffsite = ptRevitTaken.Y - CornersViewXOY[0].Y;
            double hRatio, wRatio;
            hRatio = XOffsite / (CornersViewXOY[1].X - CornersViewXOY[0].X);
            wRatio = YOffsite / heightV;
            double XSPt, YSPt;
            XSPt = hRatio * screenRV.Right;
            YSPt = wRatio * screenRV.Bottom;
            // The cast to int truncates toward zero, so fractional pixels are dropped rather than
            // rounded.
            Point ptScreen = new Point((int)XSPt, (int)(screenRV.Bottom - YSPt));

            return ptScreen;
        }
        /// <summary>
        /// Overload that also reports scale, the model units per pixel along Y.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point ConvertRevitPt2ScreenPt(Document doc, UIView view, XYZ ptRevit, out double scale)
        {
            bool isSectionViewB = doc.ActiveView.GetType().Name == "ViewSection";
            XYZ ptRevitTaken;
            if (isSectionViewB)
                ptRevitTaken = view.GetViewCoordFromModelCoord(ptRevit);
            else
                ptRevitTaken = ptRevit;

            // Get the zoom corners of uiview
            Rectangle screenRV = view.GetWindowRectangle();
            IList<XYZ> CornersViewXOY = view.GetZoomCorners();
            double heightV = CornersViewXOY[1].Y - CornersViewXOY[0].Y;
            // Example: a zoom height of 50 over a Bottom of 500 gives a scale of 0.1 units per
            // pixel. A window with Bottom 0 gives infinity or NaN.
            scale = heightV / screenRV.Bottom;

            double XOffsite = ptRevitTaken.X - CornersViewXOY[0].X;
            double YOffsite = ptRevitTaken.Y - CornersViewXOY[0].Y;
            double hRatio, wRatio;
            hRatio = XOffsite / (CornersViewXOY[1].X - CornersViewXOY[0].X);
            wRatio = YOffsite / heightV;
            double XSPt, YSPt;
            XSPt = hRatio * screenRV.Right;
            YSPt = wRatio * screenRV.Bottom;
            Point ptScreen = new Point((int)XSPt, (int)(screenRV.Bottom - YSPt));

            return ptScreen;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static XYZ ConvertScreenPt2RevitPt(Document doc, UIView view, Point ptScreen)
        {
            // In section views the pixel values go directly to GetModelCoordFromViewCoord as view
            // coordinates, with no window scaling.
            bool isSection = doc.ActiveView.GetType().Name == "ViewSection";     // if uiview is not current view, it always go to false. To settle it this way only
            if (isSection == true)
            {
                ElementId vsId = doc.ActiveView.get_Parameter(BuiltInParameter.VIEW_NAME).AsElementId();
                XYZ ptRevitMiddle = view.GetModelCoordFromViewCoord(new XYZ(ptScreen.X, ptScreen.Y, 0));
                return ptRevitMiddle;
            }

            Rectangle screenRV = view.GetWindowRectangle();
            IList<XYZ> CornersViewXOY = view.GetZoomCorners();
            // Unlike the other converters, this one honours the window's Left and Top offsets.
            try
            {
                double widthV = CornersViewXOY[1].X - CornersViewXOY[0].X;
                double heightV = CornersViewXOY[1].Y - CornersViewXOY[0].Y;

                double xRvt, yRvt;
                // X is measured from the window's Left edge and scaled by its width. Y is flipped
                // against Bottom so that pixel rows count downward, and scaled by its height.
                xRvt = (double)(ptScreen.X - screenRV.Left) / (screenRV.Right - screenRV.Left) * widthV + CornersViewXOY[0].X;
                yRvt = (double)(screenRV.Bottom - 0 - ptScreen.Y) / (screenRV.Bottom - screenRV.Top) * heightV + CornersViewXOY[0].Y;

                // Example: Left 100, Right 1100, Top 0, Bottom 500, corners (0,0)-(100,50), pixel
                // (600,100) gives x = 500/1000*100 = 50 and y = 400/500*50 = 40.
                return new XYZ(xRvt, yRvt, 0);
            }
            catch (Exception x)
            {
                // Any exception yields the origin, which callers cannot tell apart from a real
                // point at (0,0,0).
                return new XYZ(0, 0, 0);
            }
        }
        /// <summary>
        /// Moves the point through the active view's crop box transform, then through
        /// GetModelCoordFromViewCoord. No window rectangle or zoom corners are involved.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static XYZ ConvertXOYPtToCurrentScreen(Document doc, UIView view, XYZ ptXOY)
        {
            Transform tranWCSPt = doc.ActiveView.CropBox.Transform;
            XYZ ptCropPt = tranWCSPt.OfPoint(ptXOY);
            XYZ ptScreenPt = view.GetModelCoordFromViewCoord(ptCropPt);

            return ptScreenPt;
        }
        /// <summary>
        /// Pixel length of a model vector. Unlike the length converter above, it applies no section
        /// transform: both branches below assign ptRevit, so the view kind does not change the
        /// result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Point ConvertRevitLenToScreenLen(Document doc, UIView view, XYZ ptRevit)
        {
            bool isSection = doc.ActiveView.GetType().Name == "ViewSection";
            XYZ ptVolumn;
            if (isSection)
                ptVolumn = ptRevit;
            else
                ptVolumn = ptRevit;

            // Get the zoom corners of uiview
            Rectangle screenRV = view.GetWindowRectangle();
            IList<XYZ> CornersViewXOY = view.GetZoomCorners();
            double widthV = CornersViewXOY[1].X - CornersViewXOY[0].X;
            double heightV = CornersViewXOY[1].Y - CornersViewXOY[0].Y;

            double XOffsite, YOffsite;
            XOffsite = ptVolumn.X;
            YOffsite = ptVolumn.Y;
            double XRatio = (XOffsite / widthV);
            double YRatio = (YOffsite / heightV);
            double XSPt, YSPt;
            XSPt = XRatio * screenRV.Right;
            YSPt = YRatio * screenRV.Bottom;

            // Truncation happens before negation, so a Y of 2.7 pixels becomes -2.
            return new Point((int)XSPt, -(int)YSPt);
        }
        #endregion
        #endregion
    }
}
