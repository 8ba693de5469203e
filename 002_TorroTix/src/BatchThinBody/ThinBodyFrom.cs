/*
 * A WinForms dialog run inside Revit that lists .rvt models as checkable tree nodes and passes the
 * checked model paths to an external event for processing. On load it scans the constructor's
 * folder, looks for "_Backup_" copies beside and below each model's folder, unchecks tree nodes
 * whose text matches a backup it found, and restores three option boxes from text files; on close
 * it writes those boxes back. The folder button fills the tree with one root per model and a size
 * child under each. The start button writes a record file, copies the tooltips of checked roots
 * into data.AllFileName and raises data.externalEvent. A static flag makes a second instance skip
 * its setup, and FormLocationClass places the form near the active view.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using CalreRen.WinFormUtility;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Color = System.Drawing.Color;
using Form = System.Windows.Forms.Form;
using TextBox = System.Windows.Forms.TextBox;

namespace BatchThinBody
{
    public class ThinBodyFrom : Form
    {
        /// <summary>
        /// Shared by every instance. It is set once a form finishes setup and cleared only in
        /// ThinBodyFrom_FormClosed, so while it is true a new instance skips InitializeComponent.
        /// </summary>
        private static bool isOpen;
        private UIDocument uiDoc;
        /// <summary>
        /// Assigned by code outside this form. button2_Click writes AllFileName into it and raises
        /// its externalEvent, so it must be set before the start button is used.
        /// </summary>
        public ThinbodyData data;
        private UIApplication uiApp;
        /// <summary>
        /// Root folder passed to the constructor; Form1_Load scans it recursively.
        /// </summary>
        private string files;
        /// <summary>
        /// File names without the ".rvt" suffix, in the same order as FileStr when Form1_Load
        /// builds them.
        /// </summary>
        private List<string> fstr;
        private List<bool> before;
        public bool contine;
        /// <summary>
        /// Holds the backup-file nodes FindFile creates during Form1_Load, or one model node per
        /// file after button4_Click.
        /// </summary>
        private List<TreeNode> TreeNodelist;
        /// <summary>
        /// Full .rvt paths appended by director. Both Form1_Load and button4_Click replace it with
        /// a new list before scanning.
        /// </summary>
        private List<string> FileStr;

        public ThinBodyFrom(UIDocument uidoc, UIApplication uiapp, string file)
        {
            // The FormClosed handler is attached inside InitializeComponent, so this early Close
            // runs without it and isOpen stays true.
            if (ThinBodyFrom.isOpen)
            {
                this.Close();
            }
            else
            {
                this.InitializeComponent();
                // This call must follow InitializeComponent, because the designer sets
                // StartPosition to CenterScreen and FormLocation switches it to Manual.
                FormLocationClass.FormLocation(uidoc, this);
                ThinBodyFrom.isOpen = true;
                this.uiDoc = uidoc;
                this.uiApp = uiapp;
                this.files = file;
            }
        }

        /// <summary>
        /// One of this tool's own settings files; null when it is missing (a first run on this
        /// machine), which SetBool reads as unchecked and the 02.txt test as set.
        /// </summary>
        private static string ReadSetting(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>
        /// Only text that bool.TryParse accepts, such as "True" or " false " (any case, surrounding
        /// whitespace allowed), sets the box to that value. Null, empty or any other text unchecks
        /// it.
        /// </summary>
        private void SetBool(string setting, CheckBox checkBox)
        {
            if (bool.TryParse(setting, out bool isChecked))
            {
                checkBox.Checked = isChecked;
            }
            else
            {
                checkBox.Checked = false;
            }
        }

        /// <summary>
        /// Order matters: gather files, match backup lists, prune the tree, then restore the
        /// options. A settings file that is missing leaves its box unchecked.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            List<List<string>> tree = new List<List<string>>();
            this.contine = true;
            TreeNodeCollection nodes = this.treeView1.Nodes;
            this.TreeNodelist = new List<TreeNode>();
            this.FileStr = new List<string>();
            this.fstr = new List<string>();
            // director appends to FileStr, which was reset just above, so each load starts from an
            // empty list.
            this.director(this.files);
            foreach (FileInfo fileInfo in from c in this.FileStr
                                          select new FileInfo(c))
            {
                // director keeps only paths whose extension is exactly ".rvt", so cutting four
                // characters leaves the bare name: "Tower.rvt" becomes "Tower".
                string item = fileInfo.Name.Substring(0, fileInfo.Name.Length - 4);
                this.fstr.Add(item);
            }
            foreach (string str in this.fstr)
            {
                List<string> entryList = new List<string>();
                // GetStr receives the bare name, not the full path. tree[k] therefore lines up
                // with fstr[k] and FileStr[k].
                this.GetStr(str, entryList);
                tree.Add(entryList);
            }
            // entryList matched against itself already scores count hits. So i equals count only when
            // no other list shares an entry with it. Lists of fewer than two entries are excluded,
            // so a file with no backup never reaches entryList[count - 1].
            foreach (List<string> entryList in tree)
            {
                // Example: tree holds ["a","b"] and ["c"]. For the first list, its own two entries
                // give i = 2 = count, so it passes. If the second list also held "b", i would be 3
                // and the first list would be skipped.
                int i = 0;
                int count = entryList.Count;
                foreach (List<string> comparedList in tree)
                {
                    foreach (string entry in comparedList)
                    {
                        if (entryList.Contains(entry))
                        {
                            i++;
                        }
                    }
                }
                if (i == count && count > 1)
                {
                    // The last path segment of the last entry is removed from this model's own file
                    // path to get the folder passed to FindFile. Replace removes every occurrence
                    // of that text, not only the trailing one.
                    string[] segments = entryList[count - 1].Split(new char[]
                    {
                        '\\'
                    });
                    // tree.IndexOf finds this exact list object, because List compares its items
                    // by reference. That gives the index this list shares with FileStr and fstr.
                    this.FindFile(this.FileStr[tree.IndexOf(entryList)].Replace(segments[segments.Length - 1], ""), this.fstr[tree.IndexOf(entryList)]);
                }
            }
            // Distinct uses TreeNode's default equality, which compares references, so two
            // separate nodes with equal text both stay.
            this.TreeNodelist = this.TreeNodelist.Distinct<TreeNode>().ToList<TreeNode>();
            // Removes from fstr each name whose GetStr result holds an entry with the same last
            // segment. Form1_Load does not read fstr after this.
            this.AddDataToTreeView(this.fstr);
            // The call also consumes TreeNodelist: each match is removed from the list, so only
            // entries that matched no node are left in it.
            this.BothTreeNode(this.TreeNodelist, this.treeView1.Nodes);
            this.SetBool(ReadSetting("D:\\Veltrano_PublicData\\Revit\\BatchThinBody\\Unused_Geometry.txt"), this.unused);
            this.SetBool(ReadSetting("D:\\Veltrano_PublicData\\Revit\\BatchThinBody\\linkdwg.txt"), this.linkdwg);
            this.SetBool(ReadSetting("D:\\Veltrano_PublicData\\Revit\\BatchThinBody\\Importdwg.txt"), this.Importdwg);
        }

        /// <summary>
        /// Depth-first walk that appends to FileStr every file whose extension is exactly ".rvt".
        /// The == test is case-sensitive, so "A.RVT" is skipped. A folder that cannot be listed
        /// throws out of the whole walk.
        /// </summary>
        public void director(string dirs)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(dirs);
            FileSystemInfo[] fileSystemInfos = directoryInfo.GetFileSystemInfos();
            int j;
            // j only carries i forward, so the loop steps by one and visits each entry once.
            for (int i = 0; i < fileSystemInfos.Length; i = j + 1)
            {
                if (fileSystemInfos[i] is DirectoryInfo)
                {
                    this.director(fileSystemInfos[i].FullName);
                }
                else
                {
                    if (Path.GetExtension(fileSystemInfos[i].FullName) == ".rvt")
                    {
                        this.FileStr.Add(fileSystemInfos[i].FullName);
                    }
                }
                j = i;
            }
        }

        /// <summary>
        /// cutNum is not read. Each call adds one step and stops at Maximum, so extra calls leave
        /// the bar full.
        /// </summary>
        public void Increment(string cutNum)
        {
            if (this.progressBar1.Value < this.progressBar1.Maximum)
            {
                ProgressBar progressBar = this.progressBar1;
                int value = progressBar.Value;
                progressBar.Value = value + 1;
            }
        }

        /// <summary>
        /// The sum is capped at a fixed 100, not at Maximum. Example: Value 95 with d = 10 sets
        /// 100. The result must still fall within the bar's Minimum and Maximum, because the
        /// ProgressBar.Value setter throws ArgumentOutOfRangeException outside that range.
        /// </summary>
        public void progressBarValue(int d)
        {
            if (this.progressBar1 != null)
            {
                int value = this.progressBar1.Value + d;
                this.progressBar1.Value = ((value > 100) ? 100 : value);
            }
        }

        /// <summary>
        /// Pre-order walk over the nodes. Each node takes the first entry of tre with the same
        /// Text, is unchecked, and that entry is removed. One entry therefore unchecks at most one
        /// node, while repeated entries can uncheck several nodes with the same name.
        /// </summary>
        private void BothTreeNode(List<TreeNode> tre, TreeNodeCollection nodes)
        {
            foreach (TreeNode treeNode in nodes)
            {
                for (int i = 0; i < tre.Count; i++)
                {
                    if (treeNode.Text == tre[i].Text)
                    {
                        treeNode.Checked = false;
                        // Breaking right after RemoveAt keeps the index valid. The removal is seen
                        // by the caller, because tre is the caller's own list.
                        tre.RemoveAt(i);
                        break;
                    }
                }
                if (treeNode.Nodes.Count > 0)
                {
                    this.BothTreeNode(tre, treeNode.Nodes);
                }
            }
        }

        /// <summary>
        /// When IsDir returns true (the path lacks the Directory attribute), this looks in the
        /// parent folder for "&lt;name&gt;_Backup_*_*.*" and adds the path once if any file
        /// matches. Otherwise it recurses into each subfolder, and a path with no subfolders adds
        /// nothing.
        /// </summary>
        private void GetStr(string str, List<string> sr)
        {
            if (this.IsDir(str))
            {
                DirectoryInfo parent = Directory.GetParent(str);
                // GetFileNameWithoutExtension drops only the last extension, so "Tower.rvt"
                // searches for names like "Tower_Backup_1_2.rvt".
                if (parent.GetFiles(Path.GetFileNameWithoutExtension(str) + "_Backup_*_*.*").Length != 0)
                {
                    sr.Add(str);
                }
            }
            else
            {
                if (Directory.GetDirectories(str).Count<string>() != 0)
                {
                    foreach (string subdirectory in Directory.GetDirectories(str))
                    {
                        this.GetStr(subdirectory, sr);
                    }
                }
            }
        }

        /// <summary>
        /// Searches exactly two levels below files: folders whose names pass the regex, then every
        /// subfolder of each, for files named "&lt;v&gt;_Backup_*_*.*". Files directly inside a
        /// matching folder, or deeper than the second level, are not collected. Each hit becomes a
        /// node titled with its name without extension, carrying its full path as tooltip.
        /// </summary>
        private void FindFile(string files, string v)
        {
            DirectoryInfo[] directories = new DirectoryInfo(files).GetDirectories();
            List<FileInfo> backupFiles = new List<FileInfo>();
            // Example: a folder named "01A-B_Detail" matches. A name with no underscore, or with a
            // colon or tab after the underscore, does not.
            Regex regex = new Regex("^\\d*[a-z A-Z]*\\d*-*[0-9a-zA-Z]*_[^\\s\\\\/:\\*\\?\\\"<>\\|](\\x20|[^\\s\\\\/:\\*\\?\\\"<>\\|])*$");
            for (int i = 0; i < directories.Length; i++)
            {
                // GetFileNameWithoutExtension cuts a folder name at its last dot, so "01_A.old" is
                // tested as "01_A".
                if (regex.IsMatch(Path.GetFileNameWithoutExtension(directories[i].Name)))
                {
                    DirectoryInfo[] subdirectories = new DirectoryInfo(directories[i].ToString()).GetDirectories();
                    for (int j = 0; j < subdirectories.Length; j++)
                    {
                        FileInfo[] matches = subdirectories[j].GetFiles(v + "_Backup_*_*.*");
                        foreach (FileInfo match in matches)
                        {
                            backupFiles.Add(match);
                        }
                    }
                }
            }
            foreach (FileInfo fileInfo in backupFiles)
            {
                this.TreeNodelist.Add(new TreeNode(Path.GetFileNameWithoutExtension(fileInfo.FullName))
                {
                    ToolTipText = fileInfo.FullName
                });
            }
        }

        /// <summary>
        /// Works in two passes. The first collects the key of each name whose GetStr entries
        /// include a path ending in that same key; the second removes those keys from strr.
        /// Removing only after the scan keeps i and strr.Count stable during the loop. List.Remove
        /// drops one equal item per call, so a key collected twice removes two copies.
        /// </summary>
        private void AddDataToTreeView(List<string> strr)
        {
            List<string> keysToRemove = new List<string>();
            for (int i = 0; i < strr.Count; i++)
            {
                List<string> entryList = new List<string>();
                int matchCount = 0;
                this.GetStr(strr[i], entryList);
                foreach (string entry in entryList)
                {
                    // An entry counts only when its own last segment, found by GetFileName, equals
                    // the StrKeys result for the same name.
                    if (Path.GetFileName(entry) == this.StrKeys(strr, i))
                    {
                        matchCount++;
                    }
                }
                if (matchCount > 0)
                {
                    keysToRemove.Add(this.StrKeys(strr, i));
                }
            }
            for (int i = 0; i < keysToRemove.Count; i++)
            {
                strr.Remove(keysToRemove[i]);
            }
        }

        /// <summary>
        /// Example: "D:\\m\\Tower" gives "Tower", while "Tower", which has no backslash, gives "".
        /// </summary>
        private string StrKeys(List<string> strr, int i)
        {
            int lastBackslash = strr[i].LastIndexOf("\\");
            string result;
            if (lastBackslash == -1)
            {
                result = "";
            }
            else
            {
                result = strr[i].Substring(lastBackslash + 1);
            }
            return result;
        }

        private void ReadDataToTreeView(string files, string u)
        {
            DirectoryInfo directoryInfo = new DirectoryInfo(files);
            bool exists = directoryInfo.Exists;
            if (exists)
            {
                foreach (string name in directoryInfo.GetFileSystemInfos().Select(p => p.Name))
                {
                    string filePath = name + "\\" + u;
                    string text3 = u;
                    string text4 = name;
                    if (filePath != null)
                    {
                        if (File.Exists(filePath))
                        {
                            // fields[5] needs at least six ':'-separated fields, or it throws
                            // IndexOutOfRangeException.
                            string[] fields = File.ReadAllText(filePath).Split(new char[]
                            {
                                ':'
                            });
                            text4 = fields[5];
                            text3 = fields[0];
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns every leaf folder (one with no subfolders) under path, or path itself when it
        /// has none. Example: a with subfolders b and c, where c holds d, gives [a\\b, a\\c\\d].
        /// </summary>
        public List<string> getDirectory(string path)
        {
            List<string> result;
            try
            {
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                if (directoryInfo.GetDirectories().Length == 0)
                {
                    List<string> pathOnly = new List<string>();
                    pathOnly.Add(path);
                    result = pathOnly;
                }
                else
                {
                    List<string> leafFolders = new List<string>();
                    DirectoryInfo[] directories = directoryInfo.GetDirectories();
                    int index = 0;
                    while (index < directories.Length)
                    {
                        leafFolders.AddRange(this.getDirectory(directories[index].FullName));
                        index++;
                    }
                    result = leafFolders;
                }
            }
            catch (Exception)
            {
                // GetDirectories is called once more here. An empty result gives [path], a
                // non-empty one gives an empty list, and a second failure propagates to the
                // caller. A child failure that reaches this catch therefore drops the results for
                // this whole folder.
                List<string> fallback = new List<string>();
                DirectoryInfo directoryInfo = new DirectoryInfo(path);
                if (directoryInfo.GetDirectories().Length == 0)
                {
                    fallback.Add(path);
                    result = fallback;
                }
                else
                {
                    result = fallback;
                }
            }
            return result;
        }

        /// <summary>
        /// True when the path's attributes do not include Directory, so an existing file gives true
        /// and a folder gives false. The test looks for the flag's name in the enum's text.
        /// </summary>
        public bool IsDir(string filepath)
        {
            FileInfo fileInfo = new FileInfo(filepath);
            bool result;
            if (fileInfo.Attributes.ToString().IndexOf("Directory") >= 0)
            {
                result = false;
            }
            else
            {
                result = true;
            }
            return result;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            this.listBox.HorizontalScrollbar = true;
            this.GetVersionInfo(this.uiApp.Application);
        }

        public void GetVersionInfo(Autodesk.Revit.ApplicationServices.Application app)
        {
            string message = "当前Revit版本信息：\n";
            // A VersionBuild containing "RTM" adds a fixed line. Any other build string is
            // appended after the label with no separator.
            if (app.VersionBuild.Contains("RTM"))
            {
                message += "RVT版本--修复已打开文件\n";
            }
            else
            {
                string label = "RVT版本";
                message += label + app.VersionBuild;
            }
            new TaskDialog("Veltrano Note")
            {
                MainContent = message
            }.Show();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // The relative path resolves against the process's current folder. Only an existing
            // but empty 02.txt stops the run.
            if (ReadSetting("localaxispath\\02.txt") == "")
            {
                new TaskDialog("Revit")
                {
                    MainContent = "请编辑\"几何体判断参数值\"来判断几何体是否已经被细化！"
                }.Show();
            }
            else
            {
                if (this.listBox.Items.Count != this.progressBar1.Maximum)
                {
                    this.listBox.Items.Clear();
                    this.progressBar1.Value = 0;
                    this.progressBar1.Maximum = this.listBox.Items.Count;
                }
                // This clear runs every time, so after this handler the list shows only the start
                // message.
                this.listBox.Items.Clear();
                this.listBox.Items.Add("准备开始批量细化，程序自动开始");
                string contents = "处理的文件数量：" + "||" + "使用的实例方法薄化：" + "||";
                string fileName = "D:\\Veltrano_PublicData\\Revit\\BatchThinBody\\record.txt";
                // CreateDirectory does nothing if the folder exists. WriteAllText then replaces
                // any earlier record with this header line.
                Directory.CreateDirectory("D:\\Veltrano_PublicData\\Revit\\BatchThinBody");
                File.WriteAllText(fileName, contents);
                // 勾选的文件交给外部事件逐个细化
                this.data.AllFileName = this.treeView1.Nodes.Cast<TreeNode>().Where(n => n.Checked).Select(n => n.ToolTipText).ToList();
                // Only root nodes are read, so the size children are never sent. Raise only queues
                // the request for Revit to run later, so this handler returns before any file is
                // processed.
                this.data.externalEvent.Raise();
            }
        }

        private void button4_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
            if (folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                string folder = folderBrowserDialog.SelectedPath.ToString();
                this.TreeNodelist = new List<TreeNode>();
                this.FileStr = new List<string>();
                // Nodes.Add below appends, so roots from an earlier pick and the designer's
                // placeholder root stay in the tree.
                this.director(folder);
                string[] segments = folder.Split(new char[]
                {
                    '\\'
                });
                for (int i = 0; i < this.FileStr.Count; i++)
                {
                    GetFileSizeHelp getFileSizeHelp = new GetFileSizeHelp();
                    // One root per .rvt file, titled with its bare name, with a single child
                    // holding size text from GetFileSizeHelp. The tooltip keeps the full path that
                    // button2_Click later sends.
                    TreeNode treeNode = new TreeNode(Path.GetFileNameWithoutExtension(this.FileStr[i]), new TreeNode[]
                    {
                        new TreeNode(getFileSizeHelp.FileSizeConvertToString(getFileSizeHelp.GetFileSize(this.FileStr[i])))
                    });
                    treeNode.ToolTipText = this.FileStr[i];
                    this.TreeNodelist.Add(treeNode);
                }
                foreach (object obj in this.TreeNodelist.ToList<TreeNode>())
                {
                    TreeNode item = (TreeNode)obj;
                    this.treeView1.Nodes.Add(item);
                }
                // The start button, off until now, works on the listed files.
                this.button2.Enabled = true;
            }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
        }

        private void backgroundWorker1_DoWork(object sender, DoWorkEventArgs e)
        {
            List<TreeNode> nodes = (List<TreeNode>)e.Argument;
            this.progressBar1.Maximum = nodes.Count;
        }

        private void treeView1_MouseClick(object sender, MouseEventArgs e)
        {
            // Each root's state is copied to its direct children only. SetCheckBox does not
            // descend further, so deeper nodes keep their own state.
            List<bool> checkedStates = new List<bool>();
            foreach (object obj in this.treeView1.Nodes)
            {
                TreeNode node = (TreeNode)obj;
                checkedStates.Add(node.Checked);
                this.SetCheckBox(node.Nodes, node.Checked);
            }
            List<TreeNode> checkedNodes = new List<TreeNode>();
            int rootIndex = 0;
            foreach (object obj in this.treeView1.Nodes)
            {
                TreeNode treeNode = (TreeNode)obj;
                // Recolors only while the list box count differs from the bar's Maximum. Checked
                // roots get RGB 243,178,11 and unchecked ones get 212,160,23.
                if (this.listBox.Items.Count != this.progressBar1.Maximum)
                {
                    treeNode.BackColor = (treeNode.Checked ? Color.FromArgb(243, 178, 11) : Color.FromArgb(212, 160, 23));
                }
                // checkedStates[rootIndex] holds this root's checked state from above. So a checked root still in
                // the darker shade becomes unchecked and takes the lighter shade.
                if (treeNode.Checked && treeNode.BackColor == Color.FromArgb(212, 160, 23))
                {
                    treeNode.Checked = !checkedStates[rootIndex];
                    treeNode.BackColor = Color.FromArgb(243, 178, 11);
                }
                if (treeNode.Checked)
                {
                    checkedNodes.Add(treeNode);
                }
                rootIndex++;
            }
            foreach (object obj in this.treeView1.Nodes)
            {
                TreeNode treeNode = (TreeNode)obj;
                // rootIndex equals the root count here, so the recolor runs whenever the tree has roots.
                if (rootIndex != 0)
                {
                    treeNode.BackColor = (treeNode.Checked ? Color.FromArgb(243, 178, 11) : Color.FromArgb(212, 160, 23));
                }
            }
            this.treeView1.Update();
        }

        private void SetCheckBox(TreeNodeCollection nodes, bool isChecked)
        {
            foreach (object obj in nodes)
            {
                TreeNode treeNode = (TreeNode)obj;
                treeNode.Checked = isChecked;
            }
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        private void button1_Click_1(object sender, EventArgs e)
        {
        }

        private void button3_Click(object sender, EventArgs e)
        {
            // TaskDialog.Show blocks until the dialog is dismissed, so the form closes only
            // afterwards. Close then raises FormClosed, which saves the three options.
            TaskDialog taskDialog = new TaskDialog("Veltrano Note");
            taskDialog.MainContent = "即将退出批量细化大样工具，请耐心等待";
            taskDialog.Show();
            this.Close();
        }

        private void ThinBodyFrom_FormClosed(object sender, FormClosedEventArgs e)
        {
            // bool.ToString writes "True" or "False", which SetBool parses on the next load. The
            // folder is made on the first run.
            Directory.CreateDirectory("D:\\Veltrano_PublicData\\Revit\\BatchThinBody");
            File.WriteAllText("D:\\Veltrano_PublicData\\Revit\\BatchThinBody\\Unused_Geometry.txt", this.unused.Checked.ToString());
            File.WriteAllText("D:\\Veltrano_PublicData\\Revit\\BatchThinBody\\Importdwg.txt", this.Importdwg.Checked.ToString());
            File.WriteAllText("D:\\Veltrano_PublicData\\Revit\\BatchThinBody\\linkdwg.txt", this.linkdwg.Checked.ToString());
            // Cleared last, after the settings are written, so the next constructor runs its full
            // setup.
            ThinBodyFrom.isOpen = false;
        }

        protected override void Dispose(bool disposing)
        {
            // components is created in InitializeComponent, so an instance whose constructor
            // skipped setup has it null, and only base cleanup runs.
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要修改
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TreeNode treeNode1 = new System.Windows.Forms.TreeNode("节点0", new TreeNode[] {
            new TreeNode("子节点0")});
            this.groupBox1 = new CalreRen.UI.GroupBoxRound();
            this.unused = new System.Windows.Forms.CheckBox();
            this.linkdwg = new System.Windows.Forms.CheckBox();
            this.Importdwg = new System.Windows.Forms.CheckBox();
            this.listBox = new System.Windows.Forms.ListBox();
            this.button2 = new System.Windows.Forms.Button();
            this.button1 = new System.Windows.Forms.Button();
            this.button3 = new System.Windows.Forms.Button();
            this.button4 = new System.Windows.Forms.Button();
            this.groupBox2 = new CalreRen.UI.GroupBoxRound();
            this.label1 = new System.Windows.Forms.Label();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            this.groupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox1.Br = System.Drawing.Color.White;
            this.groupBox1.BRadius = 10;
            this.groupBox1.BW = 1F;
            this.groupBox1.Controls.Add(this.unused);
            this.groupBox1.Controls.Add(this.linkdwg);
            this.groupBox1.Controls.Add(this.Importdwg);
            this.groupBox1.Controls.Add(this.listBox);
            this.groupBox1.Controls.Add(this.button2);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.button3);
            this.groupBox1.Controls.Add(this.button4);
            this.groupBox1.ForeColor = System.Drawing.Color.Black;
            this.groupBox1.Location = new System.Drawing.Point(4, -3);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(460, 458);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            // 
            // unused
            // 
            this.unused.AutoSize = true;
            this.unused.Location = new System.Drawing.Point(4, 254);
            this.unused.Name = "unused";
            this.unused.Size = new System.Drawing.Size(102, 16);
            this.unused.TabIndex = 29;
            this.unused.Text = "去除闲置几何图元";
            this.unused.UseVisualStyleBackColor = true;
            this.unused.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // linkdwg
            // 
            this.linkdwg.AutoSize = true;
            this.linkdwg.Location = new System.Drawing.Point(5, 299);
            this.linkdwg.Name = "linkdwg";
            this.linkdwg.Size = new System.Drawing.Size(72, 16);
            this.linkdwg.TabIndex = 28;
            this.linkdwg.Text = "链接CAD";
            this.linkdwg.UseVisualStyleBackColor = true;
            // 
            // Importdwg
            // 
            this.Importdwg.AutoSize = true;
            this.Importdwg.Location = new System.Drawing.Point(5, 276);
            this.Importdwg.Name = "Importdwg";
            this.Importdwg.Size = new System.Drawing.Size(72, 16);
            this.Importdwg.TabIndex = 27;
            this.Importdwg.Text = "导入CAD";
            this.Importdwg.UseVisualStyleBackColor = true;
            // 
            // listBox
            // 
            this.listBox.BackColor = System.Drawing.Color.White;
            this.listBox.FormattingEnabled = true;
            this.listBox.HorizontalScrollbar = true;
            this.listBox.ItemHeight = 12;
            this.listBox.Location = new System.Drawing.Point(7, 12);
            this.listBox.Name = "listBox";
            this.listBox.Size = new System.Drawing.Size(421, 208);
            this.listBox.TabIndex = 5;
            // 
            // button2
            // 
            this.button2.BackColor = System.Drawing.Color.White;
            this.button2.BackgroundImage = global::BatchThinBody.Properties.Resources.startplay_idle;
            this.button2.Enabled = false;
            this.button2.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button2.ForeColor = System.Drawing.SystemColors.Control;
            this.button2.Location = new System.Drawing.Point(175, 222);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(75, 30);
            this.button2.TabIndex = 16;
            this.button2.UseVisualStyleBackColor = false;
            this.button2.Click += new System.EventHandler(this.button2_Click);
            // 
            // button1
            // 
            this.button1.BackColor = System.Drawing.Color.White;
            this.button1.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button1.Image = global::BatchThinBody.Properties.Resources.info;
            this.button1.Location = new System.Drawing.Point(7, 222);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(50, 30);
            this.button1.TabIndex = 14;
            this.button1.UseVisualStyleBackColor = false;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // button3
            // 
            this.button3.BackColor = System.Drawing.Color.White;
            this.button3.BackgroundImage = global::BatchThinBody.Properties.Resources.clear;
            this.button3.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button3.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button3.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button3.ForeColor = System.Drawing.SystemColors.Control;
            this.button3.Location = new System.Drawing.Point(256, 222);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(75, 30);
            this.button3.TabIndex = 17;
            this.button3.UseVisualStyleBackColor = false;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // button4
            // 
            this.button4.BackColor = System.Drawing.Color.White;
            this.button4.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.button4.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
            this.button4.FlatAppearance.MouseOverBackColor = System.Drawing.Color.White;
            this.button4.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.button4.Image = global::BatchThinBody.Properties.Resources._10;
            this.button4.Location = new System.Drawing.Point(375, 366);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(53, 30);
            this.button4.TabIndex = 26;
            this.button4.UseVisualStyleBackColor = false;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.BackColor = System.Drawing.SystemColors.Control;
            this.groupBox2.Br = System.Drawing.Color.White;
            this.groupBox2.BRadius = 10;
            this.groupBox2.BW = 1F;
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.textBox1);
            this.groupBox2.Controls.Add(this.progressBar1);
            this.groupBox2.Controls.Add(this.treeView1);
            this.groupBox2.ForeColor = System.Drawing.Color.Black;
            this.groupBox2.Location = new System.Drawing.Point(4, 452);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(460, 510);
            this.groupBox2.TabIndex = 4;
            this.groupBox2.TabStop = false;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 19);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(157, 12);
            this.label1.TabIndex = 34;
            this.label1.Text = "正在处理族：（请耐心等待！）";
            // 
            // textBox1
            // 
            this.textBox1.BackColor = System.Drawing.Color.Black;
            this.textBox1.ForeColor = System.Drawing.Color.White;
            this.textBox1.Location = new System.Drawing.Point(7, 223);
            this.textBox1.Multiline = true;
            this.textBox1.Name = "textBox1";
            this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.textBox1.Size = new System.Drawing.Size(421, 208);
            this.textBox1.TabIndex = 31;
            // 
            // progressBar1
            // 
            this.progressBar1.BackColor = System.Drawing.Color.White;
            this.progressBar1.Location = new System.Drawing.Point(9, 434);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(419, 23);
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.progressBar1.TabIndex = 8;
            // 
            // treeView1
            // 
            this.treeView1.BackColor = System.Drawing.Color.White;
            this.treeView1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeView1.CheckBoxes = true;
            this.treeView1.FullRowSelect = true;
            this.treeView1.ImageIndex = 1;
            this.treeView1.Location = new System.Drawing.Point(5, 34);
            this.treeView1.Name = "treeView1";
            treeNode1.BackColor = System.Drawing.Color.Firebrick;
            treeNode1.Name = "节点0";
            treeNode1.Text = "节点0";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            treeNode1});
            this.treeView1.SelectedImageIndex = 0;
            this.treeView1.ShowNodeToolTips = true;
            this.treeView1.ShowRootLines = false;
            this.treeView1.Size = new System.Drawing.Size(421, 397);
            this.treeView1.TabIndex = 2;
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.MouseClick += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseClick);
            // 
            // ThinBodyFrom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(464, 964);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ThinBodyFrom";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Veltrano_批量细化大样";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ThinBodyFrom_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// These controls are public, so code holding the form can write to them directly, for
        /// example the list box, the text box and the progress bar.
        /// </summary>
        public CalreRen.UI.GroupBoxRound groupBox1;
        public ListBox listBox;
        private IContainer components;
        public Button button2;
        public Button button1;
        public Button button3;
        public CalreRen.UI.GroupBoxRound groupBox2;
        public TextBox textBox1;
        public ProgressBar progressBar1;
        public TreeView treeView1;
        public Button button4;
        public CheckBox unused;
        public CheckBox linkdwg;
        public CheckBox Importdwg;
        private Label label1;
    }
    /// <summary>
    /// Places a form 20 pixels right of and 10 below the top-left corner of the open view whose
    /// name equals the active view's name. When several open views share that name, the first one
    /// wins.
    /// </summary>
    internal class FormLocationClass
    {
        public static void FormLocation(UIDocument uiDoc, Form form)
        {
            Document doc = uiDoc.Document;
            if (doc != null)
            {
                // ActiveView must be non-null here, and the view is matched by name, not by id.
                string docActiveViewname = uiDoc.ActiveView.Name;
                IList<UIView> openUIViews = uiDoc.GetOpenUIViews();
                UIView uiview = (from view in openUIViews
                                 let eleview = doc.GetElement(view.ViewId)
                                 where eleview.Name.Equals(docActiveViewname)
                                 select view).FirstOrDefault();
                if (uiview != null)
                {
                    Autodesk.Revit.DB.Rectangle rectangle = uiview.GetWindowRectangle();
                    int x = rectangle.Left;
                    int y = rectangle.Top;
                    // Every process named "revit", in any case, that has a main window sets the
                    // same position, so the loop only requires one such process to exist. If there
                    // is none, the form's position is left unchanged.
                    foreach (Process process in Process.GetProcesses())
                    {
                        if (process.ProcessName.ToLower() == "revit")
                        {
                            IntPtr mainWindowHandle = process.MainWindowHandle;
                            if (mainWindowHandle.ToInt32() != 0)
                            {
                                // Manual is required, or a StartPosition such as CenterScreen
                                // would override Left and Top when the form is shown.
                                form.StartPosition = FormStartPosition.Manual;
                                form.Left = x + 20;
                                form.Top = y + 10;
                            }
                        }
                    }
                }
            }
        }
    }
}
