/*
 * Holds one cell of a table read from a CAD drawing: its row and column, its row and column spans
 * and its text, with a copy method and a helper that pulls digits out of the text.
 */
using System;
using RevitAddInUtility;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace TorroTix
{
    public partial class CADCell
    {
        //单元格(行 列)
        public int RowIndex { get; set; }
        public int ColIndex { get; set; }

        //行列跨度
        public int RowSpan { get; set; }
        public int ColSpan { get; set; }

        //文字
        public String Text { get; set; }
        //克隆
        public CADCell Clone()
        {
            CADCell cell = new CADCell();

            cell.RowIndex = this.RowIndex;
            cell.ColIndex = this.ColIndex;

            cell.RowSpan = this.RowSpan;
            cell.ColSpan = this.ColSpan;

            cell.Text = this.Text;

            return cell;
        }
        //文本取内容
        public string GetDigits()
        {
            // Returns only the first unbroken run of digits: for "No.12a3" the loop starts at '1',
            // appends "12" and stops at 'a'. Null or digit-free text gives an empty string.
            string strText = this.Text;

            string strRet = "";
            if (strText == null)
                return strRet;

            bool bStartFlag = false;
            for (int i = 0; i < strText.Length; i++)
            {
                char c = strText[i];

                if (!bStartFlag && Char.IsDigit(c))
                {
                    bStartFlag = true;
                }

                if (!bStartFlag)
                    continue;

                if (!Char.IsDigit(c))
                    break;

                strRet = strRet + c;
            }

            return strRet;
        }
    }
}
