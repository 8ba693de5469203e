using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZenneTix
{
    internal static class StringMethods
    {
        public static string Tochinese(this string str)//汉字转unicode编码
        {
            string result = null;
            foreach (char chr in str)
            {
                uint i = chr;
                string code = "\\u" + i.ToString("x4");
                result += code;
            }

            return result;

        }

        public static bool IsNumber(this string s)
        {
            return double.TryParse(s, out double d);
        }

        internal static bool InList(this string str, List<string> strs)
        {
            // True when any list item contains str as a substring, e.g. "ab" in ["cab"].
            return strs.Exists(s=>s.Contains(str));
        }

        internal static string ToUnicode(this string value)
        {
            //将字符串转换为字节数组
            byte[] bytes = Encoding.Unicode.GetBytes(value);

            //逐个字符转为16进制编码
            var builder = new StringBuilder();
            for (var index = 0; index < bytes.Length; index += 2)
            {
                builder.Append(@"\u");
                builder.Append(bytes[index + 1].ToString("x").PadLeft(2, '0') + bytes[index].ToString("x").PadLeft(2, '0'));
            }
            var uni = builder.ToString();
            var isAllChinese = uni.Contains(@"\u");
            // Any non-empty value yields N'0041'-style hex; only an empty value gives N''.
            return !isAllChinese ? $"N'{value}'" : $"N'{uni.Replace(@"\u", "")}'";
        }
    }
}
