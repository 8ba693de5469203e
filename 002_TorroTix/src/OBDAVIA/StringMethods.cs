/*
 * String helpers that convert text to and from runs of four-digit hexadecimal UTF-16 code units,
 * test whether text is a number, and search lists by substring.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace OBDAVIA
{
    internal static class StringMethods
    {
        /// <summary>
        /// string 转中文 
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        public static string Tochinese(this string str)
        {
            string strcn = "";
            for (int i = 0; i < str.Length; i = i + 4)
            {
                // Each group of four hex digits becomes one UTF-16 code unit, so "0041" gives 'A'.
                // A length not divisible by four makes Substring throw.
                uint temp = Convert.ToUInt32(str.Substring(i, 4), 16);
                string strtemp = ((char)temp).ToString();
                strcn += strtemp;
            }
            return strcn;
        }

        /// <summary>
        /// 是否是数字
        /// </summary>
        /// <param name="s"></param>
        /// <returns></returns>
        public static bool IsNumber(this string s)
        {
            return double.TryParse(s, out _);
        }

        /// <summary>
        /// 查找包含关系
        /// </summary>
        /// <param name="str"></param>
        /// <param name="strs"></param>
        /// <returns></returns>
        internal static bool InList(this string str, List<string> strs)
        {
            // Matches when any list entry contains str as a substring, not only when they are
            // equal. An empty str matches any non-empty list.
            var i = strs.FindIndex(s => s.Contains(str));
            return i != -1;
        }

        /// <summary>
        /// 将汉字转换成Unicode编码，以不可见方式存储
        /// </summary>
        /// <param name="value">原始名称</param>
        /// <returns></returns>
        internal static string ToUnicode(this string value)
        {
            char[] _char = value.ToCharArray();
            byte[] bytes = Encoding.Unicode.GetBytes(_char);
            StringBuilder str = new StringBuilder();
            for (int i = 0; i < bytes.Length; i += 2)
            {
                // Encoding.Unicode is little-endian, so the high byte is written first to put the
                // code unit in normal order. For example, 'A' encodes as 41 00, becomes "0041" and
                // is appended as "▁0041".
                string hexCharaters = bytes[i + 1].ToString("X2") + bytes[i].ToString("X2");
                // Conversion stops at the first NUL character.
                if (hexCharaters.Equals("0000"))
                {
                    break;
                }
                str.Append("▁");
                str.Append(hexCharaters);
            }
            return str.ToString();
        }
    }
}
