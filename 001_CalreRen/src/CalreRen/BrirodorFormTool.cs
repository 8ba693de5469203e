/*
 * Looks up an already open WinForms form by name.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CalreRen
{
    public static class BrirodorFormTool
    {
        /// <summary>
        /// 通过form的className查找已经打开的窗口
        /// </summary>
        /// <param name="formClassName"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Form FindAssignForm(string formClassName)
        {
            FormCollection formCollection = Application.OpenForms;
            foreach (Form frm in formCollection)
            {
                // Compares against each open form's Name property, not its type name, and ignores
                // case through ToLower. The first match is returned, or null if none matches.
                if (frm.Name.ToLower() == formClassName.ToLower())
                {
                    return frm;
                }
            }
            return null;
        }
    }
}
