/*
 * Widens the drop-down list each time it opens so the longest item text fits, measuring each
 * item's ToString() with the control's font on a graphics surface created from the control.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZenneTix
{
    public class BrirodorComboBox : ComboBox
    {
        protected override void OnDropDown(EventArgs e)
        {
            base.OnDropDown(e);
            AdjustComboBoxDropDownListWidth();
        }

        private void AdjustComboBoxDropDownListWidth()
        {
            using (var g = base.CreateGraphics())
            {
                var font = this.Font;
                // The scroll bar allowance is used only when the item count is below
                // MaximumSize.Height, otherwise it is 0.
                int vertScrollBarWidth =
                    (this.Items.Count < base.MaximumSize.Height)
                        ? SystemInformation.VerticalScrollBarWidth : 0;

                // Starting from the current DropDownWidth means the list is never set narrower
                // than before.
                int width = this.DropDownWidth + vertScrollBarWidth;
                foreach (var s in this.Items)
                {
                    var str = s.ToString();

                    // For example, text measuring 120.6 px with a 17 px scroll bar gives 137.
                    var newWidth = (int)g.MeasureString(str, font).Width
                                   + vertScrollBarWidth;
                    if (width < newWidth)
                    {
                        width = newWidth;
                    }
                }

                this.DropDownWidth = width;
            }
        }
    }
}
