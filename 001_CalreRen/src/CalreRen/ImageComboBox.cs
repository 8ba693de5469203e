/*
 * Draws combo box entries by hand. An entry that is an ItemEx shows its image scaled to 16×16 at
 * the left, with its text beside it. Any other entry gets an outlined 16×16 box and text prefixed
 * with a tab. A selected entry in the drop-down list gets a gray-to-white vertical gradient and
 * blue text, while other entries, and the entry shown in the edit area, use the back and fore
 * colours from the event. WinForms calls OnDrawItem only when DrawMode is an owner-draw mode.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace CalreRen
{
    public class ImageComboBox : ComboBox
    {
        // ImageComboBox.ItemEx 绘制
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            // A negative index occurs when there is no item to draw, such as an empty edit area,
            // so only the background is painted.
            if (e.Index < 0)
            {
                e.DrawBackground();
                return;
            }
            var itemEx = Items[e.Index] as ImageComboBox.ItemEx;
            Image img = (itemEx != null) ? itemEx.Image : null;
            Rectangle rect = e.Bounds;
            // The gradient brush's rectangle is offset by the control's Location, so the gradient
            // is laid out in coordinates shifted from the item bounds it fills.
            Rectangle rectAttach = new Rectangle(Location.X + rect.X, Location.Y + rect.Y, rect.Width, rect.Height);
            string text = string.Empty;
            if (img != null)
                text = Items[e.Index].ToString();
            else
                text = "\t" + Items[e.Index].ToString();
            // 创建 StringFormat 对象来设置文本的缩进
            StringFormat format = new StringFormat(StringFormatFlags.LineLimit)
            {
                Trimming = StringTrimming.EllipsisCharacter
            };
            // 判断当前项是否被选中
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            // 判断编辑框中的项是否被选中，因为当 ImageCombox 的 DrawMode 属性为 OwnerDrawVariable 时
            // 每个 ImageComboBoxItem 都会被绘制两次，一次为在 DropDownList 中，一次为在编辑框中。
            bool isCombox = !((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit);
            // 创建一个渐变刷子
            using (var lgBrush = new LinearGradientBrush(rectAttach, Color.Gray, Color.White, LinearGradientMode.Vertical))
            {
                Rectangle imgRect = new Rectangle(rect.X + 2, rect.Y + 1, 16, 16);
                Pen p = new Pen(Color.Gray);
                // Without an image, the reserved width is the 16 px box: for bounds at X = 0, the
                // text starts at X = 19 and is 19 px narrower than the item.
                int imgWidth = img != null ? img.Width : imgRect.Width;
                Rectangle textRect = new Rectangle( rect.X + imgWidth + 3, rect.Y, rect.Width - imgWidth - 3, rect.Height);
                // 如果当前项被选中且不是编辑框中的项，那么背景刷子与背景笔刷使用渐变画刷
                if (selected && isCombox)
                {
                    e.Graphics.FillRectangle(lgBrush, rect);
                    e.Graphics.DrawRectangle(p, imgRect);
                    e.Graphics.FillRectangle(lgBrush, imgRect);
                    e.Graphics.DrawString(text, Font, Brushes.Blue, textRect, format);
                }
                // 否则使用颜色画刷
                else
                {
                    // The unselected background spans DropDownWidth rather than the item's own
                    // width.
                    Rectangle backRect = new Rectangle(rect.X, rect.Y, DropDownWidth, rect.Height);
                    SolidBrush sb = new SolidBrush(e.BackColor);
                    e.Graphics.FillRectangle(sb, backRect);
                    e.Graphics.DrawRectangle(p, imgRect);
                    e.Graphics.FillRectangle(new SolidBrush(e.BackColor), imgRect);
                    e.Graphics.DrawString(text, Font, new SolidBrush(e.ForeColor), textRect, format);
                }
                // 绘制图片
                if (img != null)
                    e.Graphics.DrawImage(img, rect.X + 1, rect.Y + 1, 16, 16);
            }
        }

        public class ItemEx
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public ItemEx(string text, Image img)
            {
                Text = text;
                Image = img;
            }

            // 项的文本
            public string Text { get; set; }

            // 指定名称的图片
            public Image Image { get; set; }

            /// <summary>
            /// Both the combo box's item text and the text drawn by OnDrawItem come from this
            /// ToString, so it returns Text.
            /// </summary>
            [MethodImpl(MethodImplOptions.NoInlining)]
            public override string ToString()
            {
                string text = this.Text;
                return text;
            }
        }
    }
}
