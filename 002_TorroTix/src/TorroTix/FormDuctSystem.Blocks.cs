using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using MellaLia;
using TorroTix.Common;

namespace TorroTix
{
    public partial class FormDuctSystem
    {
        /// <summary>
        /// 按运行类型打开其页：0 设备、1 风管、2 风口，3 风阀与 4 附件在附件页。
        /// </summary>
        private void FormDuctSystem_Load(object sender, EventArgs e)
        {
            tabControl_Main.SelectedIndex = Math.Min(RunType, 3);
        }

        /// <summary>
        /// 当前块页（设备、风口、附件）的块名框、构件参数面板与外部事件；风管页的面板为 null。
        /// </summary>
        private TextBox BlockTab(out BlockGenElementControl control, out ModalLessEventWrap modelLessEvent)
        {
            TabPage page = tabControl_Main.SelectedTab;
            control = page == tabPage_SheBei ? m_SheBeiControl : page == tabPage_FenKou ? m_FengKouControl : page == tabPage_FuJian ? m_FuJianControl : null;
            // Any page other than 设备 or 风口, the duct page included, gets the 附件 event and block
            // box; only the panel is null there.
            modelLessEvent = page == tabPage_SheBei ? m_SheBeimodelLessEvent : page == tabPage_FenKou ? m_FengKoumodelLessEvent : m_FuJianmodelLessEvent;
            return page == tabPage_SheBei ? textBox_SheBeiBlock : page == tabPage_FenKou ? textBox_FenKouBlock : textBox_FuJianBlock;
        }

        /// <summary>
        /// 在 Revit 空闲时点选图纸上块所在图层的一根线：块名框显示该图层的块名，其块记在框的 Tag 中。按 Esc 取消不做任何事。
        /// </summary>
        private void button_Block_Click(object sender, EventArgs e)
        {
            BlockGenElementControl control;
            ModalLessEventWrap modelLessEvent;
            TextBox box = BlockTab(out control, out modelLessEvent);
            modelLessEvent.ExecuteStandBy(app =>
            {
                try
                {
                    ImportInstance dwgInst = null;
                    string layer = CadLayerPick.PickLayer(app.ActiveUIDocument, ref dwgInst);
                    // One DWG instance is shared by all pages, so a pick on any page replaces the
                    // one every later generation uses.
                    m_dwgInst = dwgInst;
                    List<CADBlockInfo> blocks = CadLayerPick.LayerBlocks(m_doc, m_dwgInst, layer);
                    box.Tag = blocks;
                    // Distinct trims only the shown names; the Tag keeps every block, duplicates
                    // included.
                    box.Text = string.Join(",", blocks.Select(p => p.m_BlockName).Distinct());
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                }
            });
        }

        /// <summary>
        /// 在 Revit 空闲时，把当前页所选的块替换为该页面板所选标高上的族类型，进度框显示生成的个数。
        /// </summary>
        private void button_GenRevitModel_Click(object sender, EventArgs e)
        {
            BlockGenElementControl control;
            ModalLessEventWrap modelLessEvent;
            TextBox box = BlockTab(out control, out modelLessEvent);
            List<CADBlockInfo> blocks = box.Tag as List<CADBlockInfo>;
            // A missing Tag means no layer has been picked on this page yet.
            if (control == null || blocks == null || blocks.Count == 0 || m_dwgInst == null)
            {
                textBox_ProgressInfo.Text = "没有图元生成，请检查参数设置";
                return;
            }
            modelLessEvent.ExecuteStandBy(app =>
            {
                Level level;
                FamilySymbol fs;
                List<InstanceParameter> paras = control.GetInstanceParameter(out level, out fs);
                if (level == null || fs == null)
                {
                    textBox_ProgressInfo.Text = "没有图元生成，请检查参数设置";
                    return;
                }
                // The page index and tab text are read when Revit runs the callback, not at click
                // time.
                DuctSystem ductSystem = new DuctSystem(new LinkedDwgHelper(m_doc, m_dwgInst), tabControl_Main.SelectedIndex, paras);
                // Both lists come from the same blocks in the same order, so the layer and block
                // name at each index belong to one block.
                int count = ductSystem.ReplaceBlockFromCadintoRevit(blocks.Select(p => p.m_LayerName).ToList(), blocks.Select(p => p.m_BlockName).ToList(), level, fs);
                textBox_ProgressInfo.Text = "已生成" + count + "个" + tabControl_Main.SelectedTab.Text;
            });
        }

        private void btn_Close_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormDuctSystem_FormClosed(object sender, FormClosedEventArgs e)
        {
            foreach (ModalLessEventWrap modelLessEvent in new[] { m_SheBeimodelLessEvent, m_FengKoumodelLessEvent, m_FuJianmodelLessEvent })
            {
                // Events not created for this form instance are null and skipped.
                if (modelLessEvent != null)
                {
                    modelLessEvent.Dispose();
                }
            }
        }
    }
}
