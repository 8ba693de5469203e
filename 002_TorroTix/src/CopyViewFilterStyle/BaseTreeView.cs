/*
 * Draws tree node text itself with settable text, selection and hover colors, and expands or
 * collapses a node when the left mouse button is released over it. OnDrawNode is raised only when
 * DrawMode is set to an owner-draw mode, and this class does not set it. The color properties are
 * plain auto-properties and stay Color.Empty until set.
 */
using System;
using System.Windows.Forms;
using System.Drawing;



namespace CopyViewFilterStyle
{
    /// <summary>
    /// Summary description for BaseTreeView.
    /// </summary>
    public class BaseTreeView : TreeView
    {
        /// <summary>
        /// Holds the node's Checked value from just before a check change is applied; OnBeforeCheck
        /// is the only place that sets it.
        /// </summary>
        bool isC = false;

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// TreeView背景色
        /// </summary>
        public Color TreeBackColor
        {
            get;
            set;
        }

        /// <summary>
        /// 鼠标移动时背景色
        /// </summary>
        public Color TreeHoverColor
        {
            get;
            set;
        }

        /// <summary>
        /// 选中后颜色
        /// </summary>
        public Color TreeSelectColor
        {
            get;
            set;
        }

        /// <summary>
        /// 字体色
        /// </summary>
        public Color TreeTextColor
        {
            get;
            set;
        }

        public BaseTreeView()
        {
            InitializeComponent();
        }
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            try
            {
                // Nodes with no text are left to the control's default renderer.
                if (string.IsNullOrEmpty(e.Node.Text))
                {
                    e.DrawDefault = true;
                    return;
                }
              
                bool isSelect = (e.State & TreeNodeStates.Selected) != 0;
                bool isHover = (e.State & TreeNodeStates.Hot) != 0;
                // The box is sized from the character count, not from measured text: each
                // character gets one font height of width, plus 5. With 4 characters and a
                // 12-pixel font the box is 53 by 14.
                var bounds = new Rectangle(e.Bounds.Location, new Size(e.Node.Text.Length * Font.Height + 5, Font.Height + 2));
                // The node's own BackColor is painted first, and the selection and hover fills are
                // drawn over it. Hover is painted last, so a node that is both selected and
                // hovered shows the hover color.
                e.Graphics.FillRectangle(new SolidBrush(e.Node.BackColor), bounds);
                e.Graphics.DrawString(e.Node.Text, Font, new SolidBrush(this.TreeTextColor), bounds);
                if (isSelect)
                {
                    e.Graphics.FillRectangle(new SolidBrush(TreeSelectColor), bounds);
                    e.Graphics.DrawString(e.Node.Text, Font, new SolidBrush(TreeTextColor), bounds);
                }
                else
                {
                    e.Graphics.DrawString(e.Node.Text, Font, new SolidBrush(TreeTextColor), bounds);
                }
                if (isHover)
                {
                    e.Graphics.FillRectangle(new SolidBrush(TreeHoverColor), bounds);
                    e.Graphics.DrawString(e.Node.Text, Font, new SolidBrush(TreeTextColor), bounds);
                }
             
            }
            catch (Exception ex)
            {
                // Any drawing error falls back to default drawing for that node.
                e.DrawDefault = true;
            }
        }
   
        protected override void OnBeforeCheck(TreeViewCancelEventArgs e)
        {
            // is "checked"
            isC = e.Node.Checked;
            base.OnBeforeCheck(e);
        }
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                TreeNode node = GetNodeAt(e.X, e.Y);
                if (node != null)
                {
                    // Toggle collapses an expanded node and expands a collapsed one; a release
                    // outside any node does nothing.
                    GetNodeAt(e.X, e.Y).Toggle();
                }
            }
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
        }

        #endregion
    }
}
