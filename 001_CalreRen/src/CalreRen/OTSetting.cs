/*
 * Keeps settings in two INI files, a local one beside the assembly and a shared one under its
 * parent folder, and copies WinForms control state to and from them. GetConfigFile must run first
 * because it fills the file paths the other calls use. Writes go to the shared file unless the
 * section is CompanyName. Reads consult the SharedParameterHeader dictionaries first, then the
 * shared file, then the local one. readControls and writeControls walk a control tree, using the
 * form name as the section and each control name, extended by item or node text, as the key.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CalreRen
{
    class OTSetting
    {
        #region 变量
        /// <summary>
        /// The local, shared and third paths are set only by GetConfigFile and stay null until it
        /// runs.
        /// </summary>
        public static string mConfigFilePath;
        public static string mConfigFilePathShare;
        public static string mConfigFileSecrete;
        static string promotionRecordFile;
        static string localMochineInfo;      
        #endregion

        #region 获取配置文件路径
        /// <summary>
        /// The local path comes from the assembly folder. The shared and third paths come from its
        /// parent folder, which GetParentpath returns with KEY.BACKSLASH appended. Only the shared
        /// path is returned.
        /// </summary>
        public static string GetConfigFile()
        {
            #region 获取程序地址
            var pathBRIRODORProgStr = PathHelper.GetCurrentPath();
            var pathParentStr = PathHelper.GetParentpath();

            mConfigFilePath = pathBRIRODORProgStr + ProgDllNames.信息配置文件;
            mConfigFilePathShare = pathParentStr + ProgDllNames.共享参数 + ProgDllNames.信息配置文件;
            OTSetting.mConfigFileSecrete = pathParentStr + ProgDllNames.软件加密配置文件;
            
            return mConfigFilePathShare;
            #endregion
        }
        #endregion

        #region ini格式文件写入/读取方法
        public static void Write(string lpAppName, string lpKeyName, string lpString)
        {
              // The CompanyName section is kept only in the local file; every other section goes
              // to the shared file, which Read also looks at before the local one.
              if (lpAppName == "CompanyName")
            {
                Write(lpAppName, lpKeyName, lpString, mConfigFilePath);
            }
            else
            {
                Write(lpAppName, lpKeyName, lpString, OTSetting.mConfigFilePathShare);
            }
        }

        /// <summary>
        /// WritePrivateProfileString creates the file, section and key as needed and replaces an
        /// existing value.
        /// </summary>
        public static void Write(string lpAppName, string lpKeyName, string lpString, string fielName)
        {
            IniAccess.WritePrivateProfileString(lpAppName, lpKeyName, lpString, fielName);
        }

        /// <summary>
        /// share picks the file directly and bypasses the CompanyName rule of the three-argument
        /// form.
        /// </summary>
        public static void Write(string lpAppName, string lpKeyName, string lpString, bool share)
        {
            if (share)
            {
                Write(lpAppName, lpKeyName, lpString, mConfigFilePathShare);
            }
            else
            {
                Write(lpAppName, lpKeyName, lpString, mConfigFilePath);
            }
        }

        /// <summary>
        /// nSize sets the buffer, so values longer than nSize - 1 characters come back cut. The
        /// dictionary key joins section and key with '_'. Example: section Form1 with key txtA
        /// gives Form1_txtA.
        /// </summary>
        public static string Read(string lpAppName, string lpKeyName, string lpDefault, int nSize)
        {
            StringBuilder sb = new StringBuilder(nSize);
            string propertyName = lpAppName+"_"+lpKeyName;
            if (lpAppName == "CompanyName")
            {
                IniAccess.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, sb, nSize, mConfigFilePath);
                return sb.ToString();
            }
            // In-memory values in SheredParameters, and then in CompareParameters, take precedence
            // over both files for the same section_key.
            if (SharedParameterHeader.SheredParameters.ContainsKey(propertyName))
            {
                return SharedParameterHeader.SheredParameters[propertyName];
            }
            if (SharedParameterHeader.CompareParameters.ContainsKey(propertyName))
            {
                return SharedParameterHeader.CompareParameters[propertyName];
            }
            else
            {
                // GetPrivateProfileString copies lpDefault when the key is missing. A non-empty
                // default therefore already gives a result here, and the local file is read only
                // when both the shared value and the default are empty.
                IniAccess.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, sb, nSize, mConfigFilePathShare);
                if (sb.ToString() != "")
                {
                    return sb.ToString();
                }
            }
            // This is the last fallback, the local file, which again returns lpDefault when the
            // key is absent.
            IniAccess.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, sb, nSize, mConfigFilePath);
            return sb.ToString();
        }

        /// <summary>
        /// Reads one value from the named file with no dictionary lookup or fallback.
        /// </summary>
        public static string Read(string lpAppName, string lpKeyName, string lpDefault, int nSize, string fileName)
        {
            StringBuilder sb = new StringBuilder(nSize);
            IniAccess.GetPrivateProfileString(lpAppName, lpKeyName, lpDefault, sb, nSize, fileName);
            return sb.ToString();
        }

        public static string Read(string lpAppName, string lpKeyName, string lpDefault, int nSize, bool share)
        {
            StringBuilder sb = new StringBuilder(nSize);
            // share picks the shared or local file directly, with no dictionary lookup or
            // fallback.
            if (share)
            {
                return Read(lpAppName, lpKeyName, lpDefault, nSize, mConfigFilePathShare);
            }
            else
            {
                return Read(lpAppName, lpKeyName, lpDefault, nSize, mConfigFilePath);
            }
        }
        #endregion

        #region 用户界面交互数据保存
        /// <summary>
        /// Prompt values are always written to and read from the shared file, whatever the section
        /// name.
        /// </summary>
        public static void WritePrompt(string lpAppName, string lpKeyName, string lpString)
        {
            Write(lpAppName, lpKeyName, lpString, mConfigFilePathShare);
        }

        public static string ReadPrompt(string lpAppName, string lpKeyName, string lpDefault, int nSize)
        {
            return Read(lpAppName, lpKeyName, lpDefault, nSize, mConfigFilePathShare);
        }
        #endregion

        #region 读取window控件
        /// <summary>
        /// Visits the direct children in order and recurses into each child that has controls of
        /// its own, so nested containers are covered, including controls already matched by a type
        /// check. Keys depend only on control names, so equally named controls in different
        /// containers share one entry.
        /// </summary>
        public static void readControls(Control uiform, string formName)
        {
            var controls = uiform.Controls;

            for (int i = 0; i < controls.Count; i++)
            {
                var uitem = controls[i];

                #region 读入TextBox信息
                if (uitem is TextBox)
                {
                    bool isNumeric = true;
                    var regex = new System.Text.RegularExpressions.Regex(@"^\d+$");
                    var text = (uitem as TextBox);
                    isNumeric = regex.IsMatch(text.Text.Trim());
                    // Multiline text is replaced by the stored value as is. Single-line text first
                    // has its full-width spaces turned into ASCII spaces; this matters only when
                    // nothing is stored, because the cleaned text is then the default.
                    if (text.Multiline)
                    {
                        text.Text = Read(formName, text.Name, text.Text, 100);
                    }
                    else
                    {
                        text.Text = text.Text.Replace("　", " ").Replace("　　", " ");
                        text.Text = Read(formName, text.Name, text.Text, 100);
                        // A Tag of Int limits the box to digits, and an empty or non-digit value
                        // becomes 0. Example: 42 stays, while 12a or -3 becomes 0.
                        if (text.Tag != null && Convert.ToString(text.Tag) == "Int")
                        {
                            isNumeric = text.Text != null && regex.IsMatch(text.Text);
                            if ((text.Text) == "" || isNumeric == false)
                            {
                                text.Text = "0";
                            }
                        }
                    } 
                }
                #endregion
                
                #region 读入combobox
                if (uitem is ComboBox)
                {
                    var text = (uitem as ComboBox);

                    // A DropDownList cannot take arbitrary Text, so only the editable styles
                    // receive the stored text here.
                    if (text.DropDownStyle != ComboBoxStyle.DropDownList)
                    {
                        text.Text = Read(formName, text.Name, text.Text, 100);
                    }

                    bool isNumeric;
                    int number;
                    string product;
                    bool isParameter;
                    // The Simple style stores SelectedIndex (see writeControls), so its text is
                    // parsed back as an index, and an index past the last item leaves the
                    // selection alone. Example: a stored 2 with three items selects the third
                    // item.
                    if (text.DropDownStyle == ComboBoxStyle.Simple)
                    {
                        isNumeric = int.TryParse(text.Text, out number);
                        if (isNumeric)
                        {
                            if (text.Items.Count >= number + 1)
                            {
                                text.SelectedIndex = number;
                            }
                        }
                        // A non-empty Tag must hold a boxed bool, which is cast and passed with
                        // the item text to BRIRODORUtility.SetProductType. When the text does not
                        // parse, TryParse leaves number at 0, so the first item is passed if the
                        // list has one.
                        if (text.Tag != null && Convert.ToString(text.Tag) != "")
                        {
                            if (number >= 0 && text.Items.Count >= number + 1)
                            {
                                product = text.Items[number] as string;
                                if (product != null || text.SelectedItem != null)
                                {
                                    isParameter = (bool)text.Tag;
                                    BRIRODORUtility.SetProductType(product, isParameter);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Selection changes when the stored value matches an item text, or else
                        // parses as an integer inside the item range. Otherwise the current
                        // selection stays.
                        product = Read(formName, text.Name, text.Text, 100);
                        // The index route applies only when no item has that exact text, so an
                        // item whose text is 2 wins over index 2.
                        isNumeric = int.TryParse(product, out number) && text.FindStringExact(product) < 0;
                        if (text.FindStringExact(product) >= 0)
                        {
                            text.SelectedIndex = text.FindStringExact(product);
                        }
                        if (isNumeric)
                        {
                            if (text.Items.Count >= number + 1)
                            {
                                text.SelectedIndex = number;
                            }
                        }
                    }
                }
                #endregion

                #region 读入RadioButton组件状态
                if (uitem is RadioButton)
                {
                    var text = (uitem as RadioButton);
                    // Boolean.Parse accepts True and False in any case, as writeControls writes
                    // them, and any other stored text throws FormatException. A missing key yields
                    // false.
                    text.Checked = Boolean.Parse(Read(formName, text.Name, "false", 100));
                }
                #endregion

                #region 读入采用到类型树状结构
                if (uitem is TreeView)
                {
                    var tv = (uitem as TreeView);
                    // CheckBoxes is switched on before the node states are applied.
                    tv.CheckBoxes = true;

                    foreach (TreeNode node in tv.Nodes)
                    {
                        readNodeChecked(formName, tv, node);
                    }
                }
                #endregion

                #region 读入CheckBox信息
                // The checked state is stored as True or False under the box's name and parsed the
                // same way as for RadioButton.
                if (uitem is CheckBox)
                {
                    var text = (uitem as CheckBox);
                    text.Checked = Boolean.Parse(Read(formName, text.Name, "false", 100));
                }
                #endregion

                #region 读入列表多选框
                if (uitem is CheckedListBox)
                {
                    var text = (uitem as CheckedListBox);

                    // Each item is keyed by list name and item text; see
                    // readCheckedListBoxItemChecked.
                    for (int j = 0; j < text.Items.Count; j++)
                    {
                        object chkListBoxItem = text.Items[j];
                        readCheckedListBoxItemChecked(formName, text, chkListBoxItem);
                    }
                }
                #endregion

                #region 递归循环读入控件要素
                if ( uitem != null && uitem.Controls != null )
                    if (uitem.Controls.Count > 0)
                    {
                        readControls(uitem, formName);
                    }
                #endregion
            }

        }
        #endregion

        #region 写入window控件
        /// <summary>
        /// Mirror of readControls with the same traversal and keys. Every value goes through the
        /// three-argument Write, so it lands in the shared file unless formName is CompanyName.
        /// </summary>
        public static void writeControls(Control uiform, string formName)
        {
            var controls = uiform.Controls;

            for (int i = 0; i < controls.Count ; i++)
            {
                var uitem = controls[i];

                #region 写入TextBox数据
                if (uitem is TextBox)
                {
                    var text = (uitem as TextBox);
                    Write(formName, text.Name, text.Text);
                }
                #endregion
                
                #region 写入combobox
                if (uitem is ComboBox)
                {
                    var text = (uitem as ComboBox);
                    // The Simple style saves the selected index, which is -1 when nothing is
                    // selected; the other styles save the visible text. readControls reads each
                    // form back the same way.
                    if (text.DropDownStyle == ComboBoxStyle.Simple)
                    {
                        Write(formName, text.Name, text.SelectedIndex.ToString());
                    }
                    else
                    {
                        Write(formName, text.Name, text.Text);
                    }
                }
                #endregion

                #region 写入RadioButton组件状态
                if (uitem is RadioButton)
                {
                    var text = (uitem as RadioButton);
                    Write(formName, text.Name, text.Checked.ToString());
                }
                #endregion

                #region 写入CheckBox数据
                if (uitem is CheckBox)
                {
                    var text = (uitem as CheckBox);
                    Write(formName, text.Name, text.Checked.ToString());
                }
                #endregion

                #region 采用类型数据写入
                if (uitem is TreeView)
                {
                    var tv = (uitem as TreeView);
                    tv.CheckBoxes = true;

                    foreach (TreeNode node in tv.Nodes)
                    {
                        writeNodeChecked(formName, tv, node);
                    }
                }
                #endregion

                #region 写入列表多选框
                if (uitem is CheckedListBox)
                {
                    var text = (uitem as CheckedListBox);

                    for (int j = 0; j < text.Items.Count; j++)
                    {
                        object chkListBoxItem = text.Items[j];
                        writeCheckedListBoxItemChecked(formName, text, chkListBoxItem);
                    }
                }
                #endregion

                #region 递归调用函数
                if (uitem != null && uitem.Controls != null)
                    if (uitem.Controls.Count > 0)
                    {
                        writeControls(uitem, formName);
                    }
                #endregion
            }

        }
        #endregion

        #region 列表多选框节点写入数据
        /// <summary>
        /// The key is the list name, '_' and the item text. IndexOf returns the first equal item,
        /// so duplicate item texts share one key and the state of the first of them.
        /// </summary>
        private static void writeCheckedListBoxItemChecked(string formName, CheckedListBox chkListBox, Object item)
        {
            int itemIndex = chkListBox.Items.IndexOf(item);
            bool isChecked = chkListBox.GetItemChecked(itemIndex);

            Write(formName, chkListBox.Name + "_" + item.ToString(), isChecked.ToString());
        }
        #endregion

        #region 列表多选框节点读出数据
        private static void readCheckedListBoxItemChecked(string formName, CheckedListBox chkListBox, Object item)
        {
            int itemIndex = chkListBox.Items.IndexOf(item);
            string value = Read(formName, chkListBox.Name + "_" + item.ToString(), "", 100);

            bool isChecked;

            // An empty value unchecks the item, and any other value goes through Boolean.Parse.
            if (value != null)
            {
                if (value == "")
                {
                    isChecked = false;
                }
                else
                {
                    isChecked = Boolean.Parse(value);
                }
                chkListBox.SetItemChecked(itemIndex, isChecked);
            }
        }
        #endregion

        #region 递归组件写入数据
        /// <summary>
        /// 递归组件写入数据
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="tv"></param>
        /// <param name="node"></param>
        private static void writeNodeChecked(string formName, TreeView tv, TreeNode node)
        {
            // The key is the tree name, '_' and node.Tag. Nodes with equal Tags share one entry,
            // and a null Tag leaves only the tree name and '_'. Children are written after their
            // parent, depth first.
            bool isNodeChecked = node.Checked;
            Write(formName, tv.Name + "_" + node.Tag, isNodeChecked.ToString());
            foreach (TreeNode childNode in node.Nodes)
            {
                writeNodeChecked(formName, tv, childNode);
            }
        }
        #endregion

        #region 递归读入组件数据
        /// <summary>
        /// 递归读入组件数据
        /// </summary>
        /// <param name="formName"></param>
        /// <param name="tv"></param>
        /// <param name="node"></param>
        private static void readNodeChecked(string formName, TreeView tv, TreeNode node)
        {
            bool isNodeChecked;
            // An absent key returns the empty default, which unchecks the node. Children are
            // handled after their parent, so every level is restored.
            string value = Read(formName, tv.Name + "_" + node.Tag, "", 100);
            if (value != null)
            {
                if (value == "")
                {
                    isNodeChecked = false;
                }
                else
                {
                    isNodeChecked = Boolean.Parse(value);
                }
                node.Checked = isNodeChecked;
            }
            else
            {
                node.Checked = false;
            }
            foreach (TreeNode childNode in node.Nodes)
            {
                readNodeChecked(formName, tv, childNode);
            }
        }
        #endregion

    }
}
