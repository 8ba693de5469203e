using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace CalreRen
{
    /// <summary>
    /// 带图片的提示：先画标题和文字，下面画图片
    /// </summary>
    public class ImageToolTip
    {
        private readonly ToolTip toolTip = new ToolTip { OwnerDraw = true, AutoPopDelay = 30000, InitialDelay = 300 };
        private readonly Dictionary<Control, Image> images = new Dictionary<Control, Image>();
        private readonly Dictionary<Control, string> titles = new Dictionary<Control, string>();

        public ImageToolTip()
        {
            toolTip.Popup += ToolTip_Popup;
            toolTip.Draw += ToolTip_Draw;
        }

        /// <summary>
        /// 提示文字与图片文件；图片文件不存在时只显示文字
        /// </summary>
        public void SetTooltipAndImage(Control control, string text, string imagePath)
        {
            Image image = File.Exists(imagePath) ? Image.FromFile(imagePath) : null;
            Set(control, text, null, image);
        }

        /// <summary>
        /// 按窗口句柄设置提示：标题、文字与图片（可为 null）；isWin2011UI 为 true 时用气球样式
        /// </summary>
        public void SetToolTip(IntPtr handle, string text, string title, bool isWin2011UI, Image image)
        {
            Control control = Control.FromHandle(handle);
            if (control == null)
            {
                return;
            }
            toolTip.IsBalloon = isWin2011UI;
            Set(control, text, title, image);
        }

        private void Set(Control control, string text, string title, Image image)
        {
            images[control] = image;
            titles[control] = title;
            toolTip.SetToolTip(control, text);
        }

        private string TitleOf(Control c)
        {
            string title;
            return titles.TryGetValue(c, out title) ? title : null;
        }

        private Image ImageOf(Control c)
        {
            Image image;
            return images.TryGetValue(c, out image) ? image : null;
        }

        private void ToolTip_Popup(object sender, PopupEventArgs e)
        {
            string text = toolTip.GetToolTip(e.AssociatedControl);
            string title = TitleOf(e.AssociatedControl);
            Size size = TextRenderer.MeasureText((string.IsNullOrEmpty(title) ? "" : title + "\n") + text, SystemFonts.DefaultFont);
            Image image = ImageOf(e.AssociatedControl);
            int width = Math.Max(size.Width, image == null ? 0 : image.Width) + 8;
            int height = size.Height + (image == null ? 0 : image.Height) + 8;
            e.ToolTipSize = new Size(width, height);
        }

        private void ToolTip_Draw(object sender, DrawToolTipEventArgs e)
        {
            e.DrawBackground();
            e.DrawBorder();
            string title = TitleOf(e.AssociatedControl);
            string text = (string.IsNullOrEmpty(title) ? "" : title + "\n") + e.ToolTipText;
            TextRenderer.DrawText(e.Graphics, text, SystemFonts.DefaultFont, new Point(4, 4), SystemColors.InfoText);
            Image image = ImageOf(e.AssociatedControl);
            if (image != null)
            {
                Size size = TextRenderer.MeasureText(text, SystemFonts.DefaultFont);
                e.Graphics.DrawImage(image, 4, size.Height + 4, image.Width, image.Height);
            }
        }
    }
}
