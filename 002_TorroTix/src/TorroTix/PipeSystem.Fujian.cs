using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;
using InstanceParameter = MellaLia.InstanceParameter;

namespace TorroTix
{
    public partial class PipeSystem
    {
        /// <summary>
        /// 设计数据访问对象
        /// </summary>
        private object m_DataAccess;

        public PipeSystem(object dataAccess)
        {
            m_DataAccess = dataAccess;
        }

        /// <summary>
        /// 图纸中图层 layerNameList 上名为 blockNameList 的块替换为双头管支吊架附件：每个块的插入点处，
        /// 上端在 levelAbove 放一个 fsAbove，前端在 levelFront 放一个 fsFront，并赋各自的参数。
        /// 块由 DWG 读取器导出到图纸旁的 {图纸名}.fujian.xml（ITEM NAME="INSERT"，属性 BLOCKNAME、LAYER、POSITION="x,y"）。
        /// ErrWhenPlace 为放置失败的个数，ExistDouble 为该处已有同类型附件而跳过的个数。
        /// </summary>
        public void ReplaceBlockFromCadintoFujianRevit(UIApplication uiapp, List<string> layerNameList, List<string> blockNameList,
            Level levelAbove, FamilySymbol fsAbove, List<InstanceParameter> paraListAbove,
            Level levelFront, FamilySymbol fsFront, List<InstanceParameter> paraListFront,
            out int ErrWhenPlace, out int ExistDouble)
        {
            ErrWhenPlace = 0;
            ExistDouble = 0;
            Document doc = uiapp.ActiveUIDocument.Document;
            List<FamilyInstance> existList = new FilteredElementCollector(doc).OfClass(typeof(FamilyInstance)).Cast<FamilyInstance>().ToList();

            using (Transaction trans = new Transaction(doc, "BRIRODOR:管支吊架附件"))
            {
                trans.Start();
                foreach (ImportInstance dwgInst in new FilteredElementCollector(doc).OfClass(typeof(ImportInstance)).Cast<ImportInstance>().ToList())
                {
                    m_linkdwgHelper = new LinkedDwgHelper(doc, dwgInst);
                    foreach (XYZ pt in m_linkdwgHelper.GetBlockPoints(".fujian.xml", layerNameList, blockNameList))
                    {
                        foreach (var place in new[] { Tuple.Create(levelAbove, fsAbove, paraListAbove), Tuple.Create(levelFront, fsFront, paraListFront) })
                        {
                            XYZ location = new XYZ(pt.X, pt.Y, place.Item1.Elevation);
                            if (existList.Any(p => p.Symbol.Id == place.Item2.Id && p.Location is LocationPoint lp && lp.Point.IsAlmostEqualTo(location)))
                            {
                                ExistDouble++;
                                continue;
                            }
                            try
                            {
                                if (!place.Item2.IsActive)
                                {
                                    place.Item2.Activate();
                                }
                                FamilyInstance inst = doc.Create.NewFamilyInstance(location, place.Item2, place.Item1, StructuralType.NonStructural);
                                SetParameters(inst, place.Item3);
                            }
                            catch (Exception)
                            {
                                ErrWhenPlace++;
                            }
                        }
                    }
                }
                trans.Commit();
            }
        }

        /// <summary>
        /// 按参数名赋实例参数：数值、整数、文字或元素 Id。
        /// </summary>
        private void SetParameters(FamilyInstance inst, List<InstanceParameter> paraList)
        {
            foreach (InstanceParameter para in paraList)
            {
                Parameter p = inst.LookupParameter(para.RevitPara.Definition.Name);
                if (p == null || p.IsReadOnly)
                {
                    continue;
                }
                if (para.ParaValue is double d)
                {
                    p.Set(d);
                }
                else if (para.ParaValue is int i)
                {
                    p.Set(i);
                }
                else if (para.ParaValue is ElementId id)
                {
                    p.Set(id);
                }
                else if (para.ParaValue != null)
                {
                    p.Set(para.ParaValue.ToString());
                }
            }
        }
    }
}
