/*
 * Window-shaping and tree-filling helpers for WinForms. Two methods give a form or control a
 * clipping Region: one is a plain rectangle, and the other has rounded corners built by the
 * private path helper. A TreeView extension lists Revit families and their types with preview
 * thumbnails held in one shared ImageList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using System.Drawing.Drawing2D;
using Rectangle = System.Drawing.Rectangle;
using System.Runtime.CompilerServices;

public static class MakeupFormUtils
    {
        /// <summary>
        /// 设置窗体范围
        /// </summary>
        /// <param name="width0">拆半前宽度</param>
        /// <param name="height0">拆半前高度</param>
        /// <param name="width1">拆半后宽度</param>
        /// <param name="height1">拆半后高度</param>
        /// <returns></returns>
	    [MethodImpl(MethodImplOptions.NoInlining)]
        public static Region SetWindowRegion(int width0, int height0, int width1, int height1)
        {
		    // Rectangle takes x, y, width, height, so the first pair places the region's top-left
		    // corner and the second pair sizes it. For example, (10, 10, 200, 100) covers (10,10)
		    // to (210,110).
		    GraphicsPath FormPath;
		    Rectangle rect = new Rectangle(width0, height0, width1, height1);
		    FormPath = new GraphicsPath();
		    FormPath.AddRectangle(rect);
		    return new Region(FormPath);
        }

        /// <summary>
        /// 这个方法适用于Winform中control的Resize方便，将控件变为圆角
        /// 区域变化，重新绘制控件，给出新形状的窗口。
        /// </summary>
        /// <remarks>
        /// 引用该方法后直接在控件的 SizeChanged 中调
        /// 用一下，或者在构造函数中InitializeComponent()
        /// 后调用就可以了。
        /// </remarks>
	    [MethodImpl(MethodImplOptions.NoInlining)]
        public static void MakeCtrlRound(this Control ctrl)
        {
		    GraphicsPath FormPath;
		    // The region is in the control's own coordinates, starting at (0,0), so it must be
		    // rebuilt after each resize to match the new size. The value 15 acts as a radius,
		    // giving 30 by 30 corner arcs.
		    Rectangle rect = new Rectangle(0, 0, ctrl.Width, ctrl.Height);
		    FormPath = GetRoundedRectPath(rect, 15);
		    ctrl.Region = new Region(FormPath);
        }

        /// <summary>
        /// 得到输定区域的圆角图片
        /// </summary>
        /// <param name="rect">区域大小</param>
        /// <param name="diameter">角半径</param>
        /// <returns></returns>
	    [MethodImpl(MethodImplOptions.NoInlining)]
        private static GraphicsPath GetRoundedRectPath(Rectangle rect, int diameter)
        {
		    GraphicsPath path = new GraphicsPath();

		    // Each side of the arc box is twice the given value. The box moves clockwise by
		    // shifting X, then Y, then X back, and GraphicsPath joins each arc to the next with a
		    // straight edge. For a 100 by 50 rect and 15, the boxes sit at (0,0), (70,0), (70,20)
		    // and (0,20).
		    Rectangle arc = new Rectangle(rect.X, rect.Y, diameter * 2, diameter * 2);
		    path.AddArc(arc, 180, 90);//左上
		    arc.X = rect.Right - (diameter * 2);
		    path.AddArc(arc, 270, 90);//右上
		    arc.Y = rect.Bottom - (diameter * 2);
		    path.AddArc(arc, 360, 90);//右下
		    arc.X = rect.X;
		    path.AddArc(arc, 90, 90);//左下
		    path.CloseFigure();
		    return path;
        }

        /// <summary>
        /// 按族样式将族的类型树形显示
        /// </summary>
        /// <param name="tv">待设置的树形</param>
        /// <param name="familys">族</param>
	    [MethodImpl(MethodImplOptions.NoInlining)]
        public static void FillTreeViewByFamily(this TreeView tv, IEnumerable<Family> familys)
        {
		    var imageSize = new Size(36, 36);

		    var imageList = new ImageList
		    {
		        ColorDepth = ColorDepth.Depth32Bit,
		        ImageSize = imageSize
		    };



		    tv.ImageList = imageList;
		    tv.Nodes.Clear();
		    // ToList forces every preview to render here, before any node is built. A preview that
		    // throws leaves its image null.
		    var familySymbols = familys.Select(a => new
		    {
		        Family = a,
		        Symbols = a.GetFamilySymbolIds().Select(b =>
		            {
		                var symbol = a.Document.GetElement(b) as FamilySymbol;

		                Image img = null;

		                try
		                {
		                    img = symbol.GetPreviewImage(imageSize);
		                }
		                catch (Exception e)
		                {
		                }


		                return new { FamilySymbol = symbol, Image = img };
		            }
		        ).ToList()
		    }).ToList();

		    foreach (var familyItem in familySymbols)
		    {
		        Family family = familyItem.Family;
		        var item2 = familyItem.Symbols;

		        // A family with no symbols, or whose first symbol has no preview, is left out of
		        // the tree entirely.
		        Image imgFamily = item2.FirstOrDefault()?.Image;

		        if (imgFamily == null)
		        {
		            continue;
		        }

		        imageList.Images.Add(imgFamily);

		        // ImageIndex points at the image just added, so each node gets its own picture.
		        // The family node uses its first symbol's preview, which is added again for that
		        // symbol's node. Family nodes carry the Document in Tag, and symbol nodes carry
		        // the FamilySymbol.
		        var nodeFamily = new TreeNode(family.Name)
		        {
		            Name = family.Name,
		            Tag = item2[0].FamilySymbol.Document,
		            ImageIndex = imageList.Images.Count - 1
		        };

		        tv.Nodes.Add(nodeFamily);

		        foreach (var tuple in item2)
		        {
		            var symbol = tuple.FamilySymbol;

		            Image img = tuple.Image;

		            if (img == null)
		            {
		                continue;
		            }

		            imageList.Images.Add(img);

		            var nodeSymbol = new TreeNode(symbol.Name)
		            {
		                Tag = symbol,
		                Name = symbol.Name,
		                ImageIndex = imageList.Images.Count - 1
		            };

		            nodeFamily.Nodes.Add(nodeSymbol);
		        }
		    }
        }
    }
