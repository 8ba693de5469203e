/*
 * Guides the user through picking a DWG import and its layers in Revit, then reads blocks from the
 * chosen block layers and opens FormFoundationCreate on them. Each pick button calls PickInRevit,
 * which queues a callback through ModalLessEventWrap. That callback picks the DWG or a layer and
 * writes it into one text box, and the DWG id is kept in textBox_Layer.Tag. OK queues SelectLayer,
 * which fills m_blockList; CreateModel then wraps it through ModelParas in a FoundationModel for
 * the creation dialog.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using BriroDorRevitDWG;
using MellaLia;
using CalreRen;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace TorroTix
{
    public partial class FormFoundation : CalreRen.BRIRODORBaseForm
    {
        /// <summary>
        /// Set through ActiveDoc or the UIApplication constructor; every later element lookup uses
        /// it.
        /// </summary>
        Document m_doc = null;

        /// <summary>
        /// Created on first use and set to null when the form closes, so the next action creates a
        /// fresh wrapper.
        /// </summary>
        ModalLessEventWrap m_modelLessEvent;

        /// <summary>
        /// Read inside the queued pick callback rather than captured, so the callback fills the box
        /// for the value current when it executes.
        /// </summary>
        int m_buttonClickIndex = -1;

        /// <summary>
        /// Set only by a pick with index 1; every later layer pick reads layers from this DWG.
        /// </summary>
        ImportInstance m_dwgInst;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button button_ClearLayer;
        private System.Windows.Forms.Label label_Layer;
        private System.Windows.Forms.TextBox textBox_Layer;
        private System.Windows.Forms.Label label_LineTagLayer;
        private System.Windows.Forms.TextBox textBox_LineTagLayer;
        private System.Windows.Forms.Button button_SelLineTagLayer;
        private System.Windows.Forms.Label label_TextLayer;
        private System.Windows.Forms.TextBox textBox_TextLayer;
        private System.Windows.Forms.Button button_SelTextLayer;
        private System.Windows.Forms.Label label_BoxLayer;
        private System.Windows.Forms.TextBox textBox_BoxLayer;
        private System.Windows.Forms.Button button_SelBoxLayer;
        private System.Windows.Forms.Label label_BoxLineTagLayer;
        private System.Windows.Forms.TextBox textBox_BoxLineTagLayer;
        private System.Windows.Forms.Button button_SelBoxLineTagLayer;
        private System.Windows.Forms.Button button_Cancel;
        private System.Windows.Forms.Button button_OK;
        private System.Windows.Forms.Label label_BoxTextTagLayer;
        private System.Windows.Forms.TextBox textBox_BoxTextTagLayer;
        private System.Windows.Forms.Button button_SelBoxText;
        private System.Windows.Forms.RadioButton radioButton_Line;
        private System.Windows.Forms.RadioButton radioButton_Block;
        private System.Windows.Forms.Panel panel_ZH;
        private System.Windows.Forms.GroupBox groupBox_Single;
        private System.Windows.Forms.GroupBox groupBox_Box;
        public System.Windows.Forms.Button button_SelLayer;

        public Document ActiveDoc
        {
            set
            {
                m_doc = value;
            }
        }

        /// <summary>
        /// Reads the document's active view on each access.
        /// </summary>
        public Autodesk.Revit.DB.View ActiveView
        {
            get
            {
                return m_doc.ActiveView;
            }
        }

        public ModalLessEventWrap ModalLessEventWrap
        {
            set
            {
                m_modelLessEvent = value;
            }
        }

        public ImportInstance DwgInstance
        {
            get
            {
                return m_dwgInst;
            }
        }

        //不显示的线标签
        private List<string> m_HideLayers = null;

        /// <summary>
        /// 待读入的平面标签为线标签
        /// </summary>
        public List<string> HideLayers
        {
            get
            {
                return m_HideLayers;
            }
        }

        private Autodesk.Revit.DB.View m_activeView;

        //SelectLayer 读到的块
        private List<CADBlockInfo> m_blockList = null;


        /// <summary>
        /// 设置类型：0-区间里程定桩 1-跨线桥定桩
        /// </summary>
        private int m_nType;
        /// <summary>
        /// Write-only; value 0 gives the form its title at load, and the value is passed on to
        /// FormFoundationCreate.
        /// </summary>
        public int nType
        {
            set
            {
                m_nType = value;
            }
        }

        /// <summary>
        /// Each read builds a new object. In block mode it is a FoundationModel with the block list
        /// SelectLayer read last (empty before), hide false and no hidden layers; in line mode it is
        /// null.
        /// </summary>
        public object ModelParas
        {
            get
            {
                object modelParas = null;

                if (radioButton_Block.Checked)
                {
                    List<CADBlockInfo> blockList= m_blockList ?? new List<CADBlockInfo>();
                    bool hide = false;

                    List<string> hideLayers=null;
                    modelParas= new FoundationModel(m_doc, blockList,hide, hideLayers);
                }

               return modelParas;
            }
        }


        public FormFoundation() : base()
        {

            InitializeComponent();
        }

        /// <summary>
        /// Takes the document from the active UI document. nType values -1 to -3 also rename the
        /// form; any other value leaves Name unchanged.
        /// </summary>
        public FormFoundation(UIApplication uiapp, int nType) : this()
        {
            m_doc = uiapp.ActiveUIDocument.Document;
            m_nType = nType;
            // 各基础命令按窗体名关闭已打开的窗体。
            switch (nType)
            {
                case -1: Name = "构造柱、框架柱一次结果"; break;
                case -2: Name = "条形基础配筋一次结果"; break;
                case -3: Name = "独立基础配筋一次结果"; break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// 生成定桩
        /// </summary>
        public void SelectLayer( UIApplication uiapp )
        {
            // Requires textBox_Layer.Tag to hold the DWG element id as a string, which the OK
            // handler checks before queuing this method. An empty block-layer box does nothing and
            // opens no dialog.
            string str1 = textBox_BoxLayer.Text;

            ImportInstance ptdwg = m_doc.GetElement(new ElementId(Convert.ToInt64(textBox_Layer.Tag))) as ImportInstance;
            Reference pRef = new Reference(ptdwg);

            // Default total length, kept when no block supplies a size.
            int allLen = 10;
            string[]vs = new string[] { "","","","","",""};
            
            if (str1.Length > 0)
            {
                List<CADBlockInfo> blockList = null;
                
                string blockName = null;

                blockList = new List<CADBlockInfo>();               

                    // Block layers are stored in one box, separated by ';'.
                    string[] vs1= str1.Split(';');

                foreach (string s1 in vs1)
                {
                    string outstr=null;
                    string[] vs2 = DwgXmlParser.GetBlockXmlByLayer(m_doc, ptdwg.GetTypeId(), s1, ref outstr);
                    if(vs2.Length>0)
                    {
                        foreach(string v in vs2)
                        {
                            // SelectNewBlock is called repeatedly until it returns an empty
                            // string, and each result is parsed as a batch of blocks.
                            string blocksXml = DwgInfo.SelectNewBlock(pRef);

                            while (String.IsNullOrEmpty(blocksXml) == false)
                            {
                                if (blockList != null)
                                {
                                    DwgXmlParser m_DwgXmlParser = new DwgXmlParser(blocksXml);

                                    List<DwgVar> newBlock = m_DwgXmlParser.GetBlock();
                                    
                                    foreach (DwgVar dwgVar in newBlock)
                                    {
                                        blockName = dwgVar.BlockName;
                                        if (blockName.Length > 0)
                                        {
                                            // In block mode, every named block overwrites allLen
                                            // and vs, so the values of the last block read are the
                                            // ones kept.
                                            if (!this.radioButton_Line.Checked)
                                            {
                                                allLen = dwgVar.Size.Value.AllLen;
                                                // The block values fill vs in reverse: BlockValue1
                                                // goes to vs[5] and BlockValue5 goes to vs[1].
                                                vs[5] = dwgVar.Size.Value.BlockValue1;
                                                vs[4] = dwgVar.Size.Value.BlockValue2;
                                                vs[3] = dwgVar.Size.Value.BlockValue3;
                                                vs[2] = dwgVar.Size.Value.BlockValue4;
                                                vs[1] = dwgVar.Size.Value.BlockValue5;
                                                if (dwgVar.Size.Value.BlockLineValue != null)
                                                {
                                                    // The first line value is scaled by 1000 and written
                                                    // with no decimals; for example, 0.35 becomes "350".
                                                    vs[0] = (dwgVar.Size.Value.BlockLineValue[0] * 1000).ToString("f0", CultureInfo.CurrentCulture);
                                                }
                                            }
                                            else
                                            {
                                                // In line mode, one entry is added per named block,
                                                // with the layer used as both layer and name.
                                                blockList.Add(new CADBlockInfo(s1, ptdwg.Id.ToString(), s1, blockName));
                                            }
                                        }
                                    }
                                }

                                blocksXml = DwgInfo.SelectNewBlock(pRef);
                            }
                            // Once a block name has been found, the remaining entries returned for
                            // this layer are skipped.
                            if (blockName != null)
                            {
                                break;
                            }
                        }
                    }
                }

                if (this.radioButton_Line.Checked == false)
                {
                    // In block mode the collected list is replaced by a single entry that carries
                    // the last block's name and sizes.
                    blockList = new List<CADBlockInfo>();
                    blockList.Add(new CADBlockInfo("", ptdwg.Id.ToString(), "", blockName, allLen, vs[0], vs[1], vs[2], vs[3], vs[4], vs[5]));
                }

                m_blockList = blockList;
                // The list is stored before CreateModel because ModelParas reads m_blockList.
                CreateModel(uiapp);
            }
            
        }

        /// <summary>
        /// 生成
        /// </summary>
        private void CreateModel(UIApplication uiapp)
        {
            // ModelParas builds a new object on each read. In line mode it yields null, so the
            // creation dialog opens without a Model.
            object modelParas= ModelParas;

            FoundationModel mFCModel = modelParas as FoundationModel;

            // 基础生成：读出块图层上的基础，选标高和族，并在基础表中确认基础。
            using (FormFoundationCreate frm = new FormFoundationCreate(m_doc, m_nType) { ZHIsBlock = radioButton_Block.Checked })
            {
                if (mFCModel != null)
                {
                    mFCModel.ZHIsBlock = radioButton_Block.Checked;
                    // Foundations are read from the same ';'-separated block layers that
                    // SelectLayer walked.
                    mFCModel.ReadFoundations(new List<string>(textBox_BoxLayer.Text.Split(';')));
                    frm.Model = mFCModel;
                }
                // Shown modally, and disposed by the using block once it closes.
                frm.ShowDialog();
            }
        }

        #region 辅助函数

        private void FormCT_Load(object sender, EventArgs e)
        {
            // The block-related panel is usable only in block mode.
            panel_ZH.Enabled = radioButton_Block.Checked;
            if (m_nType == 0)
            {
                this.Text = "井坑基础建";
            }
            
        }

        private void radioButton_Line_CheckedChanged(object sender, EventArgs e)
        {
            // Keeps the panel state in step with the mode radio buttons.
            panel_ZH.Enabled = radioButton_Block.Checked;
        }

        private void FormCT_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Drops the wrapper so no queued callback keeps using a closed form through it.
            this.m_modelLessEvent = null;
        }


        /// <summary>
        /// 创建基础或套筒
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_OK_Click(object sender, EventArgs e)
        {
            // A null Tag means no DWG has been picked yet through index 1.
            if (textBox_Layer.Tag == null)
            {
                MessageBox.Show("请先选择基础图层！", Text);
                return;
            }
            if (m_modelLessEvent == null)
            {
                m_modelLessEvent = new ModalLessEventWrap();
            }
            // SelectLayer is queued, and DialogResult is set right after without waiting for it to
            // run.
            m_modelLessEvent.ExecuteStandBy(SelectLayer);

            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// 退出处理，退出事件处理函数
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_Cancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }


        /// <summary>
        /// 选择定桩图层事件处理函数
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_SelCTLayer_Click(object sender, EventArgs e)
        {
            // Index 1 first picks the DWG, then its layer.
            PickInRevit(1);
        }

        /// <summary>
        /// 选择定桩线标签层事件事件处理函数
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_SelCTLineTagLayer_Click(object sender, EventArgs e)
        {
            // Index 2 targets the line-tag layer box.
            PickInRevit(2);
        }

        /// <summary>
        /// 选择定桩文字标签层事件事件处理函数
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_SelCTTextLayer_Click(object sender, EventArgs e)
        {
            // Index 3 targets the text layer box.
            PickInRevit(3);
        }

        /// <summary>
        /// 选择版高折线图块层
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_SelCTBoxLayer_Click(object sender, EventArgs e)
        {
            // Index 4 appends to the block-layer list instead of replacing it.
            PickInRevit(4);
        }

        /// <summary>
        /// 选择版高线标签层事件处理函数
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_SelCTBoxLineTagLayer_Click(object sender, EventArgs e)
        {
            // Index 5 targets the block line-tag box.
            PickInRevit(5);
        }

        /// <summary>
        /// 在 Revit 空闲时点选图纸上的一根线，把它的图层（CadLayerPick）写入按钮的图层框：1 基础图层（先点选图纸，
        /// 记入 textBox_Layer.Tag）；2 线标签层；3 文字标签层；4 块图层（以 ';' 接在已选的块图层之后）；5 块线标签层；
        /// 6 块文字标签层。按 Esc 取消不做改动。
        /// </summary>
        private void PickInRevit(int index)
        {
            // Stored so the queued callback knows which box to fill.
            m_buttonClickIndex = index;
            if (m_modelLessEvent == null)
            {
                m_modelLessEvent = new ModalLessEventWrap(this);
            }
            m_modelLessEvent.ExecuteStandBy(app =>
            {
                try
                {
                    UIDocument uidoc = app.ActiveUIDocument;
                    if (m_buttonClickIndex == 1)
                    {
                        // Only index 1 picks a new DWG; the other indexes reuse the one picked
                        // earlier.
                        m_dwgInst = CadLayerPick.PickDwg(uidoc);
                        textBox_Layer.Tag = m_dwgInst.Id.ToString();
                    }
                    // Layer picks without a DWG are refused with a message.
                    if (m_dwgInst == null)
                    {
                        MessageBox.Show("请先选择基础图层！", Text);
                        return;
                    }
                    // Indexes 1 to 6 map to array positions 0 to 5, so index 1 writes the picked
                    // layer into textBox_Layer.
                    TextBox box = new[] { textBox_Layer, textBox_LineTagLayer, textBox_TextLayer, textBox_BoxLayer, textBox_BoxLineTagLayer, textBox_BoxTextTagLayer }[m_buttonClickIndex - 1];
                    string layer = CadLayerPick.PickLayer(uidoc, m_dwgInst);
                    // Example for index 4: the box holds "A", and picking "B" gives "A;B"; picking
                    // "A" again leaves it unchanged.
                    if (m_buttonClickIndex != 4 || box.Text.Length == 0)
                    {
                        box.Text = layer;
                    }
                    else if (!box.Text.Split(';').Contains(layer))
                    {
                        box.Text += ";" + layer;
                    }
                }
                catch (Autodesk.Revit.Exceptions.OperationCanceledException)
                {
                }
            });
        }

        /// <summary>
        /// 清除图层选择
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_ClearLayer_Click(object sender, EventArgs e)
        {
            // Only the text is cleared; textBox_Layer.Tag and m_dwgInst keep the picked DWG, so OK
            // still passes its check.
            this.textBox_Layer.Text = "";       
            this.m_buttonClickIndex = 0;
        }



        /// <summary>
        /// 选择版高线标签层事件处理函数
        /// </summary>
        /// <param name="sender">对象</param>
        /// <param name="e">事件</param>
        private void button_SelBoxText_Click(object sender, EventArgs e)
        {
            // Index 6 targets the block text-tag box.
            PickInRevit(6);
        }

        #endregion
    }
}
