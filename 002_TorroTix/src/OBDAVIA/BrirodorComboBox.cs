/*
 * A ComboBox that widens its drop-down list just before it opens, so the longest ColumnListItem
 * name fits.
 */
using System.Drawing;
using System.Windows.Forms;

namespace OBDAVIA
{
    public class BrirodorComboBox : ComboBox
    {
        protected override void OnDropDown(System.EventArgs e)
        {
            AdjustComboBoxDropDownListWidth();

            base.OnDropDown(e);
        }

        private void AdjustComboBoxDropDownListWidth()
        {
            Graphics g = CreateGraphics();
            Font font = Font;
            int maxWidth = 0;
            int tempWidth = 0;

            foreach (object obj in this.Items)
            {
                // This is an exact type match, so items of other types, including subclasses of
                // ColumnListItem, are not measured.
                if (ReferenceEquals(obj.GetType(), typeof(ColumnListItem)) == true)
                {
                    ColumnListItem listItem = (ColumnListItem)obj;

                    if (font != null)
                    {
                        // MeasureString returns a float width, which is cut down to whole pixels
                        // here.
                        tempWidth = (int)g.MeasureString(listItem.Name, font).Width;
                    }
                    else
                    {
                        tempWidth = (int)g.MeasureString(listItem.Name, Font).Width;
                    }

                    if (tempWidth > maxWidth)
                    {
                        maxWidth = tempWidth;
                    }
                }
            }

            // The width only grows. For example, names of 80 and 120 pixels against a width of 150
            // leave it at 150.
            if (maxWidth > DropDownWidth)
            {
                DropDownWidth = maxWidth;
            }
        }
    }
}
