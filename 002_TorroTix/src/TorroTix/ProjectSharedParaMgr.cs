/*
 * Copies parameter values from a level onto elements. Each public Set method first reads handle
 * data through BaseMethod.GetHandleData. It goes on only if that call reports a start and returns
 * text, and the text parses to a JSON object with a DEGS entry. Elements without a category are
 * skipped too. The NT method copies one annotation value from the level. The GPS and DQ methods
 * each copy three values, taken from a matching level in a loaded link model, else from the level
 * itself. Private helpers locate a shared parameter file and build a list of duct, pipe, cable
 * tray and similar categories.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;  // 须添加引用
using Autodesk.Revit.DB;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using BRIRODORConstructionModel.Method.Tools;
using RevitAddInUtility;

namespace TorroTix
{
    public class ProjectSharedParaMgr
    {
        private string m_strSharedParaFile;
        private Dictionary<string, Definition> m_defNameMaptoDef;
        private Autodesk.Revit.DB.Document m_doc;
        private Level m_Level;//新添加属性
        //构造函数
        public ProjectSharedParaMgr(Level level)
        {
            // The null-conditional lets a null level be passed without throwing here, leaving
            // m_doc null as well.
            m_doc = level?.Document;
            m_Level = level;
        }

        //设置公共共享参数
        public void SetNTSharedParameters(Element ele)
        {
            bool begin;
            // Parsing happens only after both checks pass. The cast expects the text to be a JSON
            // object, and an object without a DEGS key ends the call before the element is
            // touched.
            string str = BaseMethod.GetHandleData(out begin);
            if (str == null || begin==false)
            {
                return;
            }
            else
            {
               JObject  _JObject = (JObject)JsonConvert.DeserializeObject(str);
                if (_JObject["DEGS"]==null)
                {
                    return;
                }
            }
            if (ele.Category == null)
            {
                return;
            }

            //设置系统注释
            string strValue = m_Level.GetParaValue("NT_PROPERTY_SYSTEM_ANNOTATION");
            if (strValue != null)
            {
                ele.SetParaValue("NT_PROPERTY_SYSTEM_ANNOTATION", strValue);
            }
            else
            {
                string strSN = "NT_PROPERTY_SYSTEM_ANNOTATION";
                Category cat = ele.Category;
                List<Category> listCat = new List<Category>();


                listCat.Add(cat);
                m_doc.BeginTrans(ETransType.transMacro);
               
                m_doc.EndTrans();
                ele.SetParaValue("NT_PROPERTY_SYSTEM_ANNOTATION", strValue);
            }
        }

        //设置通用安装部位共享参数
        public void SetGPSSharedParameters(Element ele)
        {
            bool begin;
            string str = BaseMethod.GetHandleData(out begin);
            if (str == null || begin == false)
            {
                return;
            }
            else
            {
                JObject _JObject = (JObject)JsonConvert.DeserializeObject(str);
                if (_JObject["DEGS"] == null)
                {
                    return;
                }
            }
            if (ele.Category == null)
                return;

            // Each value is written under the same name it has on the level. When the lookup falls
            // back to the level and finds no value, an empty string is still written.
            string str1 = SearchLevelPararValue("Bui_ExternalPartCode", m_Level);
            ele.SetParaValue("Bui_ExternalPartCode", str1);

            string str2 = SearchLevelPararValue("Bui_ExtProjectBackage", m_Level);
            ele.SetParaValue("Bui_ExtProjectBackage", str2);

            string str3 = SearchLevelPararValue("Bui_ProjectBlock", m_Level);
            ele.SetParaValue("Bui_ProjectBlock", str3);

        }

        //设置通用分部分项共享参数
        public void SetDQSharedParameters(Element ele)
        {
            bool begin;
            string str = BaseMethod.GetHandleData(out begin);
            if (str == null || begin == false)
            {
                return;
            }
            else
            {
                JObject _JObject = (JObject)JsonConvert.DeserializeObject(str);
                if (_JObject["DEGS"] == null)
                {
                    return;
                }
            }
            if (ele.Category == null)
                return;

            // Same steps as SetGPSSharedParameters, using the _DQ parameter names.
            string str1 = SearchLevelPararValue("Bui_ExternalPartCode_DQ", m_Level);
            ele.SetParaValue("Bui_ExternalPartCode_DQ", str1);

            string str2 = SearchLevelPararValue("Bui_ExtProjectBackage_DQ", m_Level);
            ele.SetParaValue("Bui_ExtProjectBackage_DQ", str2);

            string str3 = SearchLevelPararValue("Bui_ProjectBlock_DQ", m_Level);
            ele.SetParaValue("Bui_ProjectBlock_DQ", str3);
        }


        //得到共享参数文件
        private string GetSharedParaFile()
        {
            // Lookup order: first the path the document reports, then that path with "2017"
            // replaced by "2016". Last comes a file with the first path's base name and a .txt
            // extension in a folder the user picks. An empty string means a cancelled dialog or no
            // file found.
            string strFile = DocumentUtils.GetSharedParameterFile(m_doc);

            if (File.Exists(strFile))
                return strFile;

            string strOtherFile =
                DocumentUtils.GetSharedParameterFile(m_doc).Replace("2017", "2016");

            if (File.Exists(strOtherFile))
                return strOtherFile;

            FolderBrowserDialog opendialog = new FolderBrowserDialog();

            opendialog.Description = "选择公共参数文件所在文件夹";
            DialogResult result = opendialog.ShowDialog();

            if (result != DialogResult.OK)
                return "";
            string name = Path.GetFileNameWithoutExtension(strFile);
            string str = Path.Combine(opendialog.SelectedPath, name + ".txt");

            if (!File.Exists(str))
            {
                System.Windows.MessageBox.Show("所选文件夹路径为空或公共参数文件不存在");
                return "";
            }
            else
            {
                return str;
            }
        }

        //设置MEP共享参数类别列表
        private List<Category> GetMEPSharedParaCatList(int nType)
        {
            var catType = DocumentUtils.CategoryTypeModel;

            List<Category> listCat = new List<Category>();

            // The predicate accepts the listed duct, pipe, fabrication, cable tray, conduit,
            // plumbing, electrical, mechanical and generic model categories, plus four tag
            // categories. It rejects every other category.
            Func<Category, bool> func = cat =>
                {
                    var ret = false;

                    switch (cat.BuiltInCategory)
                    {
                        //风管 
                        case BuiltInCategory.OST_DuctCurves:

                        //风管附件 
                        case BuiltInCategory.OST_DuctAccessory:

                        //风道末端
                        case BuiltInCategory.OST_DuctTerminal:

                        //预制支吊架 
                        case BuiltInCategory.OST_FabricationHangers:

                        //管件 
                        case BuiltInCategory.OST_DuctFitting:

                        //机械设备 
                        case BuiltInCategory.OST_MechanicalEquipment:

                        //系统设备(风机，冷水机) 
                        case BuiltInCategory.OST_MechanicalEquipmentSet:

                        //预制风管 
                        case BuiltInCategory.OST_FabricationDuctwork:

                        //管道 
                        case BuiltInCategory.OST_PipeCurves:

                        //管道隔热层 
                        case BuiltInCategory.OST_PipeInsulations:

                        //管道附件 
                        case BuiltInCategory.OST_PipeAccessory:

                        //预制吊杆 
                        case BuiltInCategory.OST_FabricationHangerRods:

                        //卫浴装置
                        case BuiltInCategory.OST_PlumbingFixtures:

                        //管件 
                        case BuiltInCategory.OST_PipeFitting:

                        //电缆桥架 
                        case BuiltInCategory.OST_CableTray:

                        //电缆桥架配件 
                        case BuiltInCategory.OST_CableTrayFitting:

                        //导管 
                        case BuiltInCategory.OST_Conduit:

                        //导管配件 
                        case BuiltInCategory.OST_ConduitFitting:

                        //电子设备  
                        case BuiltInCategory.OST_ElectricalEquipment:

                        //常规模型 
                        case BuiltInCategory.OST_GenericModel:
                        //机械设备标记
                        case BuiltInCategory.OST_MechanicalEquipmentTags:

                        //风管附件标签 
                        case BuiltInCategory.OST_DuctAccessoryTags:
                        //卫浴装置标记
                        case BuiltInCategory.OST_PlumbingFixtureTags:
                        //电路标记
                        case BuiltInCategory.OST_ElectricalCircuitTags:

                            ret = true;
                            break;
                    }
                    return ret;
                };

            // Entries are tested in order until the first built-in one. Earlier entries with a
            // non-null Cat are added when the predicate accepts them. The first built-in entry is
            // added only when nType is 2 and the predicate accepts it. The list is returned at
            // that point.
            foreach (var m in catType)
            {
                if(nType==2)
                {
                    if (m.bIsBulitIn == true && func(m.Cat))
                    {
                        listCat.Add(m.Cat);
                    }
                }


                if (m.bIsBulitIn == true)
                {
                    return listCat;
                }

                if (m.Cat == null)
                    continue;

                if (func(m.Cat))
                {
                    listCat.Add(m.Cat);
                }
            }

            return listCat;
        }

        //从链接模型中得到Level的参数值
        private string SearchLevelPararValue(string strParaName, Level level)
        {
            //1.从链接模型
            string strValue;

            //获取关联模型实体
            Document doc = this.m_doc;
            Autodesk.Revit.DB.View activeview = doc.ActiveView;

            // A link counts only if its type is loaded and, when there is an active view, it is
            // not hidden in that view.
            Func<RevitLinkInstance, bool> filterActive = r =>
            {
                if (!RevitLinkType.IsLoaded(doc, r.GetTypeId()))
                {
                    return false;
                }

                if (activeview != null)
                {
                    if (r.IsHidden(activeview))
                    {
                        return false;
                    }
                }

                return true;
            };

            var revitLink = new FilteredElementCollector(doc).OfClass(typeof(RevitLinkInstance)).Cast<RevitLinkInstance>();
            var linkDoc = revitLink.Where(filterActive).ToList();

            foreach (var m in linkDoc)
            {
                Document linkdoc = m.GetLinkDocument();

                if (linkdoc == null)
                {
                    continue;
                }

                // Levels are matched by name. A link is used only when exactly one level in it has
                // that name, and its value is returned even when null. Links are tried in
                // collector order, and the first match wins.
                Func<Element, bool> filter = e => e.Name.Equals(level.Name);
                var lst = DocumentUtils.GetElementsBy(linkdoc, filter, typeof(Level));

                if (lst.Count == 1)
                {
                    strValue = lst[0].GetParaValue(strParaName);
                    return strValue;
                }
            }

            // With no matching level in any link, the value comes from the given level; null there
            // becomes an empty string.
            strValue = level.GetParaValue(strParaName);

            if (strValue != null)
                return strValue;

            return "";
        }


    }
}
