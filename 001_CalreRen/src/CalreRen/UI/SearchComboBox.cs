using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace CalreRen.UI
{
    /// <summary>
    /// 搜索下拉框的附加属性，如 "selection"：要选中的项的文字
    /// </summary>
    public class SearchAttributes : Dictionary<string, string>
    {
    }

    /// <summary>
    /// 可搜索的下拉框：项的文字由绑定的列表生成，输入文字后离开时选中第一个包含该文字的项
    /// </summary>
    public class SearchComboBox : ComboBox
    {
        public SearchComboBox()
        {
            Attributes = new SearchAttributes();
        }

        public SearchAttributes Attributes { get; set; }

        /// <summary>
        /// 用列表填充下拉项，项的顺序与列表相同，文字由 text 给出
        /// </summary>
        public void BindItemList<T, TText>(IEnumerable<T> list, Func<T, TText> text)
        {
            Items.Clear();
            foreach (T item in list)
            {
                Items.Add(Convert.ToString(text(item)));
            }
        }

        /// <summary>
        /// 选中文字等于 selection 的项；没有时选择不变
        /// </summary>
        public void SetIndexFromAttribute(string selection)
        {
            int index = Items.Cast<object>().Select(Convert.ToString).ToList().IndexOf(selection);
            if (index != -1)
            {
                SelectedIndex = index;
            }
        }

        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            string typed = Text;
            if (SelectedIndex == -1 && !string.IsNullOrEmpty(typed))
            {
                int index = Items.Cast<object>().Select(Convert.ToString).ToList().FindIndex(a => a.Contains(typed));
                if (index != -1)
                {
                    SelectedIndex = index;
                }
            }
            base.OnValidating(e);
        }
    }
}
