/*
 * Chooses between a Chinese and an English string by the current culture.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace EllaTor
{
    /// <summary>
    /// 显示样式
    /// </summary>
    internal class LangShow
    {
        static bool IsCN = true;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string C2RShow(string strChs, string strEng)
        {
            // Only LCID 2052 returns strChs; every other culture gets strEng.
            switch (Application.CurrentCulture.LCID)
            {
                case 2052:
                    return strChs;
                default:
                    return strEng;
            }
        }
    }
}
