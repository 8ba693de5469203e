/*
 * Provides static helpers for four separate jobs: binding shared parameters to categories in a
 * Revit project or family, reading attribute text from fields of a type such as an enum, turning a
 * wildcard-like string into a regex pattern, and scaling an image to fit a box. The helpers do not
 * share state. The only link between them is that GetDescription(T) delegates to the string
 * overload. BindingSharedParameters temporarily swaps the application's shared parameter file for
 * an empty temporary one and restores the original on exit. It changes the document's binding map,
 * so callers need an open transaction.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using TorroTix;
using System.IO;
using System.Reflection;
using System.Windows.Media;

namespace TorroTix
{
    public static partial class CommFuncHelper
    {

        /// <summary>
        /// 绑定共享参数
        /// </summary>
        /// <param name="ts">事务</param>
        /// <param name="doc">族或项目</param>
        /// <param name="groupName">参数组</param>
        /// <param name="paras">参数-类别</param>
        /// <param name="catlist">类别</param>
        /// <param name="pGroup">用于族的参数分组，在族编辑器的类型参数</param>
        /// <param name="binstbind">类型绑定或实例绑定，默认是类型绑定</param>
        /// <param name="bdelExist">删除已有的，先创建临时共享参数的话，可以使用已有的绑定</param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static bool BindingSharedParameters(Transaction ts, Document doc, string groupName,
            Dictionary<string, ParameterType> paras, List<Category> catlist, BuiltInParameterGroup pGroup,
            bool binstbind = true, bool bdelExist = false)
        {
            bool bok = false;
            // Saved so the finally block can restore the user's shared parameter file on every
            // exit path, including the early returns that give false.
            string origSpf = doc.Application.SharedParametersFilename;
            try
            {
                BindingMap bm = doc.ParameterBindings;
                //自动保存设置,创建一个临时文件,用于设置
                Autodesk.Revit.ApplicationServices.Application app = doc.Application;
                // New definitions are written into this fixed-name temporary file, so the user's
                // own shared parameter file is not edited by this method.
                string temppath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sharedparameters.txt");
                using (System.IO.FileStream fs = System.IO.File.Create(temppath))
                {
                    // The file is closed straight away, leaving it empty. OpenSharedParameterFile
                    // later reads this empty file after the application is pointed at it.
                    fs.Close();
                    app.SharedParametersFilename = temppath;
                    //1.创建CategorySet 
                    CategorySet cs = app.Create.NewCategorySet();
                    DefinitionFile defintionFile = null;
                    ElementBinding binding;
                    Definition defini = null;
                    bool blrst = false;
                    //检查是否已存在
                    List<Definition> lsExistdef = new List<Definition>();

                    //在项目中做的判断 获取参数绑定的迭代器
                    //先在参数绑定中查找是否已存在相应参数
                    DefinitionBindingMapIterator tmpiter = bm.ForwardIterator();
                    // Collects each bound definition whose name exactly matches a requested key;
                    // the comparison is case-sensitive.
                    while (tmpiter.MoveNext())
                    {
                        foreach (var tpair in paras.Keys)
                        {
                            if (tmpiter.Key.Name == tpair)
                                lsExistdef.Add(tmpiter.Key);
                        }
                    }

                    // 然后在族中查找是否有该参数
                    if (doc.IsFamilyDocument == true)
                    {
                        // In a family document, parameters from FamilyManager are matched as well,
                        // so one name can appear more than once in lsExistdef. Only the first
                        // match per key is handled, because of the break further down.
                        foreach (var ptmp in paras.Keys)
                        {
                            foreach (var ptmp2 in doc.FamilyManager.GetParameters())
                            {
                                if (ptmp2.Definition.Name == ptmp)
                                    lsExistdef.Add(ptmp2.Definition);
                            }
                        }
                    }
                    foreach (var item in paras)
                    {
                        //检查是否已存在
                        bool isalready = false;
                        ElementBinding t1;
                        foreach (var _defi in lsExistdef)
                        {
                            if (item.Key == _defi.Name)
                            {
                                isalready = true;
                                t1 = bm.get_Item(_defi) as ElementBinding;   //已有的参数-类别绑定
                                // A name match with a different parameter type is replaced only
                                // when bdelExist is set: the old binding is removed and the key
                                // falls through to fresh creation. Without bdelExist, the existing
                                // definition is kept and only its categories are extended.
                                if (item.Value != _defi.ParameterType)
                                {
                                    //已有的参数类型与赋值的类型不一致
                                    if (bdelExist)
                                    {
                                        //1.删除已有参数绑定，
                                        bm.Remove(_defi);
                                        isalready = false;
                                        //2.跳出循环，使用新参数再次绑定
                                        break;
                                    }
                                }
                                // A definition with no binding in the map, such as one found only
                                // through FamilyManager, leaves isalready true, so the key is
                                // skipped and nothing is created for it.
                                if (t1 == null)
                                    break;
                                //存在相同的参数了
                                var cats = t1.Categories;
                                foreach (var citem in catlist)
                                {
                                    if (cats.Contains(citem))
                                        continue;//已包含该类别

                                    // Each missing category is added and the binding is committed
                                    // at once. ReInsert updates the entry, and Insert is the
                                    // fallback. blrst is not checked here, so a failed update does
                                    // not stop the method.
                                    cats.Insert(citem);
                                    blrst = bm.ReInsert(_defi, t1);
                                    if (!blrst)
                                        blrst = bm.Insert(_defi, t1);
                                }
                                break;
                            }
                        }
                        //判断参数是否已经存在，上面直接插入绑定，如果不存在，则添加参数之后再绑定
                        if (isalready)
                            continue;//已有直接绑定
                        //----------------------------------不存在的参数创建、绑定
                        if (binstbind) //判断是类型参数还是实例参数
                            binding = app.Create.NewInstanceBinding(catlist.ToCategorySet());
                        else
                            binding = app.Create.NewTypeBinding(catlist.ToCategorySet());

                        ExternalDefinitionCreationOptions op = new ExternalDefinitionCreationOptions(item.Key, item.Value);
                        // New parameters are hidden in the UI, and their values cannot be changed
                        // by the user.
                        op.Visible = false;
                        op.UserModifiable = false;
                        // Opens the temporary file set above. A null result returns false, and
                        // keys handled earlier in the loop stay bound.
                        defintionFile = app.OpenSharedParameterFile();

                        if (defintionFile == null)
                            return bok;

                        // The group is created on first use, so later keys in the same call reuse
                        // it.
                        var grp = defintionFile.Groups.get_Item(groupName);
                        if (grp == null)
                            grp = defintionFile.Groups.Create(groupName);
                        defini = grp.Definitions.Create(op);

                        // Only family documents pass pGroup as the parameter's group; for projects
                        // it is ignored.
                        if (doc.IsFamilyDocument == false)
                            blrst = bm.Insert(defini, binding);
                        else
                            blrst = bm.Insert(defini, binding, pGroup); //若是族需要指定参数的group
                        // If Insert fails, ReInsert is tried. The method returns false only when
                        // both fail.
                        if (blrst)
                            continue;
                        else
                            blrst = bm.ReInsert(defini, binding);//使用重新插入，来执行
                        if (!blrst)
                        {
                            return bok;
                        }
                    }
                    // Reached only after every key has been bound or skipped without a failed
                    // insert.
                    bok = true;
                }
            }
            finally
            {
                //删除窗口保存使用的临时文件
                doc.Application.SharedParametersFilename = origSpf;
                string fpath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "sharedparameters.txt");
                // Polls every 100 ms until IsFileLocked returns false, with no time limit, and
                // then deletes the temporary file.
                while (IsFileLocked(fpath))
                    System.Threading.Thread.Sleep(100);
                File.Delete(fpath);
            }
            return bok;
        }

        /// <summary>
        /// 设置 Description 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDescription<T>(this string memberName)
        {
            // Finds a field of T named memberName that has at least one attribute. For example,
            // for an enum field Red marked [Description("Red colour")],
            // "Red".GetDescription<Color>() returns "Red colour".
            var info = typeof(T).GetMember(memberName).Where(a => a.MemberType == MemberTypes.Field && a.CustomAttributes.Count() > 0).FirstOrDefault();
            if (info == null)
                return default;

            // Flattens the constructor arguments of every attribute on the field into strings and
            // returns the first one. If another attribute with arguments comes first, its text is
            // returned instead of the Description.
            var ds = info.CustomAttributes.SelectMany(b => b.ConstructorArguments.Select(c => c.Value.ToString())).ToList();

            if (ds != null && ds.Count > 0)
                return ds.FirstOrDefault();
            else
                return default;
        }

        /// <summary>
        ///  获取指定格式的 Description , 用于Combobox 绑定
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string GetDescription<T>(T member)
        {
            // Uses the value's ToString name. A combined flags value prints as "A, B", which names
            // no field, so the result is null.
            return member.ToString().GetDescription<T>();
        }

        /// <summary>
        /// 扩展方法：获取枚举类型的Description特性数组
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string[] GetDescriptions(this Enum e)
        {
            // Takes every public field of the enum type that has attributes. Each attribute
            // constructor argument becomes one entry, so array indices need not line up with enum
            // values.
            var info = e.GetType().GetMembers().Where(a => a.MemberType == MemberTypes.Field && a.CustomAttributes.Count() > 0).ToList();
            var ds = info.SelectMany(a => a.CustomAttributes.SelectMany(b => b.ConstructorArguments.Select(c => c.Value.ToString()))).ToList();

            // Returns null, not an empty array, when no attribute text is found.
            if (ds != null && ds.Count > 0)
                return ds.ToArray();
            else
                return null;
        }

        /// <summary>
        /// Create a matching regex pattern from the string passed in
        /// </summary>
        /// <param name="strText"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static string CreateRegPattern(string strText)
        {
            string strOut = strText;

            for (int intPntr = 0; intPntr < strOut.Length; intPntr++)
            {

                switch (strOut[intPntr])
                {
                    // Only these seven characters are escaped; others such as + or ? pass through
                    // unchanged.
                    case '.':
                    case '(':
                    case ')':
                    case '[':
                    case '$':
                    case '^':
                    case '|':
                        // Inserts a backslash before the character and steps over it. For example,
                        // "a.b" becomes "a\.b": intPntr moves from 1 to 2, and the loop increment
                        // then passes the dot.
                        strOut = $"{strOut.Substring(0, intPntr)}\\{strOut.Substring(intPntr, strOut.Length - intPntr)}";
                        intPntr++;
                        break;
                    case '*':
                        // A leading * has no preceding character and is left as it is.
                        if (intPntr == 0)
                            break;

                        char charWord = strOut[intPntr - 1];
                        bool isWord = (charWord >= '0' && charWord <= '9') ||
                                      (charWord >= 'A' && charWord <= 'Z') ||
                                      (charWord >= 'a' && charWord <= 'z');
                        // Puts a character class before the *, so "a*" becomes "a[\w]*" and "-*"
                        // becomes "-[^\w]*". The * then repeats the same kind of character as the
                        // one before it.
                        strOut = isWord
                                     ? $"{strOut.Substring(0, intPntr)}[\\w]{strOut.Substring(intPntr, strOut.Length - intPntr)}"
                                     : $"{strOut.Substring(0, intPntr)}[^\\w]{strOut.Substring(intPntr, strOut.Length - intPntr)}";
                        // Skips the inserted text: [\w] is 4 characters and [^\w] is 5. This
                        // leaves intPntr on the *, so the loop increment moves past it.
                        intPntr += isWord ? 4 : 5;
                        break;
                    default:
                        break;
                }
            }
            return strOut;
        }

        /// <summary>
        /// 按比例缩放图像ResizeImage
        /// </summary>
        /// <param name="imgToResize"></param>
        /// <param name="size"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static Image ResizeImage(Image imgToResize, Size size)
        {
            int sourceWidth = imgToResize.Width;
            int sourceHeight = imgToResize.Height;

            float nPercent = 0;
            float nPercentW = (float)size.Width / sourceWidth;
            float nPercentH = (float)size.Height / sourceHeight;

            // The smaller ratio keeps both sides within size and preserves the aspect ratio. For
            // example, 400x200 into 100x100 gives ratios 0.25 and 0.5, so 0.25 is used and the
            // result is 100x50.
            if (nPercentH < nPercentW)
                nPercent = nPercentH;
            else
                nPercent = nPercentW;

            // The int casts truncate, so a side can come out one pixel short.
            int destWidth = (int)(sourceWidth * nPercent);
            int destHeight = (int)(sourceHeight * nPercent);

            Bitmap b = new Bitmap(destWidth, destHeight);
            Graphics g = Graphics.FromImage(b);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

            g.DrawImage(imgToResize, 0, 0, destWidth, destHeight);
            g.Dispose();

            // The caller owns the returned Bitmap; imgToResize is not disposed.
            return b;
        }
    }
}
