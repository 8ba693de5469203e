using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.Windows.Forms;
using Autodesk.Revit.UI.Selection;

namespace CalreRen
{
    public partial class WinAPIPenPaint : IDisposable
    {
        #region DrawText Method Flags

        /// <summary>
        /// DT_TOP and DT_LEFT are zero, the default alignment, so OR-ing them into a format changes
        /// nothing.
        /// </summary>
        public static uint DT_TOP = 0x00000000;
        public static uint DT_LEFT = 0x00000000;
        public static uint DT_CENTER = 0x00000001;
        public static uint DT_RIGHT = 0x00000002;
        public static uint DT_VCENTER = 0x00000004;
        public static uint DT_BOTTOM = 0x00000008;
        public static uint DT_WORDBREAK = 0x00000010;
        public static uint DT_SINGLELINE = 0x00000020;
        public static uint DT_EXPANDTABS = 0x00000040;
        public static uint DT_TABSTOP = 0x00000080;
        public static uint DT_NOCLIP = 0x00000100;
        public static uint DT_EXTERNALLEADING = 0x00000200;
        /// <summary>
        /// With this flag DrawText only measures: it widens or heightens the rectangle to fit the
        /// text and paints nothing.
        /// </summary>
        public static uint DT_CALCRECT = 0x00000400;
        public static uint DT_NOPREFIX = 0x00000800;
        public static uint DT_INTERNAL = 0x00001000;

        #endregion

        #region GDI

        #region Rop2 Draw Mode

        /// <summary>
        /// Drawing the same line twice in this mode inverts each pixel twice and restores the
        /// screen, so a preview can be erased by redrawing it without saving the background.
        /// </summary>
        public static int R2_NOT = 0x06;
        //R2_NOT	Pixel	(Screen)	Inverted screen color
        public static int R2_NOTXORPEN = 0x0A; //	Not (Pen XOR Pixel (Screen))	Inverted screen color,but if you draw again using the same object the original color reappears (The most useful mode for dragging xor outlines or icons over the screen),Last wins..

        #endregion

        #region Raster Opearation

        /// <summary>
        /// The BitBlt counterpart of the XOR idea: blitting the same source twice leaves the
        /// destination as it was.
        /// </summary>
        private static uint SRCINVERT = 0x00660046;// dest = source XOR dest

        #endregion

        // 动态显示图形，多段线
        public List<XYZ> RawXYZList = null;

        // 动态显示图形，多段线
        public List<Curve> mShape = null;
        // 文本显示列表
        private List<TextJig> mTexts = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeLeft = null;
        // 文本显示列表
        private List<TextJig> mTextsLeft = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeRight = null;
        // 文本显示列表
        private List<TextJig> mTextsRight = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeUp = null;
        // 文本显示列表
        private List<TextJig> mTextsUp = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeDown = null;
        // 文本显示列表
        private List<TextJig> mTextsDown = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeStart = null;
        // 文本显示列表
        private List<TextJig> mTextsStart = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeStartUp = null;
        // 文本显示列表
        private List<TextJig> mTextsStartUp = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeStartDown = null;
        // 文本显示列表
        private List<TextJig> mTextsStartDown = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeStartLeft = null;
        // 文本显示列表
        private List<TextJig> mTextsStartLeft = null;

        // 动态显示图形，多段线
        public List<Curve> mShapeStartRight = null;
        // 文本显示列表
        private List<TextJig> mTextsStartRight = null;

        // 是否自动橡皮筋动态显示
        public bool m_bRubber = false;

        // Revit Doc
        private Document doc;

        #region Raw mouse coordinate

        // 存储用户输入点的数组
        public List<Double> RawDoubleList = null;

        // 临时存储，用于Paint
        private List<XYZ> m_pointList = null;

        #endregion

        // 当前橡皮筋方向
        private String rubberDirection;


        // 橡皮筋终点的屏幕坐标
        private System.Drawing.Point m_ptActive;
        // 橡皮筋起点的坐标
        public System.Drawing.Point processStartPt;
        // 起点的坐标
        public XYZ processStartPtDouble;

        // integer 类型的 handle to DC
        private int hDc;
        // IntPtr 类型的 handle to DC
        private IntPtr ptrDC;
        // 当前视窗的句柄
        private IntPtr hWnd;

        /// <summary>
        /// Revit的View窗口对象，包含了屏幕的Rectangle区间
        /// </summary>
        private UIView mUIView;

        /// <summary>
        /// Flag: Has Dispose already been called?
        /// </summary>
        private bool disposed = false;
        private bool bPauseDraw = false;

        /// <summary>
        /// 换算的比例
        /// </summary>
        public double mScaleRevit2SCR;

        /// <summary>
        /// 标注线基点
        /// </summary>
        public List<XYZ> mDimBasePtList;
        /// <summary>
        /// 标注线当前基点
        /// </summary>
        public XYZ mDimBasePtInRvt;
        public System.Drawing.Point mDimBasePtInSCR;

        #endregion

        #region FontStyle

        private const int ANSI_CHARSET = 0;
        /// <summary>
        /// Character set 134 selects GB2312, so Chinese label text renders with the right glyphs.
        /// The zero constants below all mean "use the default".
        /// </summary>
        private const int GB2312_CHARSET = 134;
        private const int OUT_DEFAULT_PRECIS = 0;
        private const int CLIP_DEFAULT_PRECIS = 0;
        private const int DEFAULT_QUALITY = 0;
        private const int DEFAULT_PITCH = 0;

        #endregion

        #region win32 api

        [DllImport("coredll.dll")]
        public static extern IntPtr CreateFontIndirect(
           int nHeight,               // logical height of font
           int nWidth,               // logical average character width
           int nEscapement,               // angle of escapement
           int nOrientation,               // base-line orientation angle
           int fnWeight,               // font weight
           uint fdwItalic,               // italic attribute flag
           uint fdwUnderline,               // underline attribute flag
           uint fdwStrikeOut,               // strikeout attribute flag
           uint fdwCharSet,               // character set identifier
           uint fdwOutputPrecision,               // output precision
           uint fdwClipPrecision,               // clipping precision
           uint fdwQuality,               // output quality
           uint fdwPitchAndFamily,               // pitch and family
           string lpszFace
        );

        #region Device Context

        /// <summary>
        /// Every DC obtained here must be released with ReleaseDC on the same window handle. Window
        /// DCs are a shared resource, and unreleased ones leak.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern IntPtr ReleaseDC(IntPtr hwnd, IntPtr hdc);

        #endregion

        #region Pen

        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleDC(IntPtr hDC);  // device context handle

        /// <summary>
        /// Pass the window DC, not a fresh compatible DC, because a new memory DC holds a 1x1
        /// monochrome bitmap and would yield a monochrome bitmap.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr CreateCompatibleBitmap(
            IntPtr hDC,                  // device context handle
            int Width,                   // bitmap width
            int Heigth                   // bitmap height
        );

        /// <summary>
        /// Returns the object that was selected before. Select it back before deleting the new
        /// object, because DeleteObject fails on an object still selected into a DC.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern IntPtr SelectObject(
            IntPtr hDC,                  // device context handle
            IntPtr hObject               // handle of bitmap to select
        );

        [DllImport("gdi32.dll")]
        public static extern bool BitBlt(
            IntPtr hDCDest,              // handle of destination device context
            int XOriginDest,             // x-coordinate of upper-left corner of dest.rect.
            int YOriginDest,             // y-coordinate of upper-left corner of dest rect.
            int WidthDest,               // width of destination rectangle
            int HeightDest,              // height of destination rectangle
            IntPtr hDCSrc,               // handle of source device context
            int XOriginScr,              // x-coordinate of upper-left corner of src rect.
            int YOriginSrc,              // y-coordinate of upper-left corner of src rect.
            uint Rop                     // raster operation code
        );

        [DllImport("gdi32")]
        public static extern bool DeleteObject(
            IntPtr hObject
    );

        #endregion

        #region Pen

        /// <summary>
        /// Sets the current position that the next LineTo starts from. Coordinates are client
        /// pixels of the DC's window.
        /// </summary>
        [DllImport("gdi32")]
        static extern bool MoveToEx(IntPtr hDC, IntPtr x, IntPtr y, ref System.Drawing.Point lpPoint);

        /// <summary>
        /// Draws from the current position up to, but not including, the end pixel, then moves the
        /// current position there. Repeated calls therefore trace a polyline.
        /// </summary>
        [DllImport("gdi32")]
        static extern IntPtr LineTo(IntPtr hdc, IntPtr x, IntPtr y);

        #endregion

        #region Text

        /// <summary>
        /// nCount of -1 means the string is null-terminated and its length is computed.
        /// </summary>
        [DllImport("user32.dll")]
        public static extern int DrawText(
               IntPtr hdc,                    // handle to device context
               string lpStr,                  // points to string to draw
               int nCount,                    // string length, in characters
               ref Rect lpRect,               // points to struct with formatting dimensions
               uint wFormat                   // text-drawing flags
       );

        /// <summary>
        /// colorRef is a COLORREF in 0x00BBGGRR order, not ARGB. Returns the previous color.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern uint SetTextColor(IntPtr hDC, uint colorRef);

        #endregion

        #region Draw Mode

        /// <summary>
        /// Returns the previous ROP2 mode, or zero on failure, so the caller can restore the DC's
        /// mode.
        /// </summary>
        [DllImport("gdi32.dll")]
        private static extern IntPtr SetROP2(
            IntPtr hdc,                  // Handle of device context
            IntPtr fnDrawMode            // Selected drawing mode
    );

        #endregion

        #region Screen

        /// <summary>
        /// Converts in place. Cursor positions arrive in screen coordinates, while a DC from
        /// GetDC(hWnd) draws in client coordinates.
        /// </summary>
        [DllImport("User32.dll", CharSet = CharSet.Auto)]
        public static extern bool ScreenToClient(IntPtr hWnd, ref System.Drawing.Point pt);

        #endregion

        #region Gdi32.dll

        /// <summary>
        /// GM_ADVANCED (2) must be set before world transforms take effect.
        /// </summary>
        [DllImport("gdi32.dll")]
        public static extern int SetGraphicsMode(IntPtr hdc, int iMode);

        #endregion

        #endregion
    }
}
