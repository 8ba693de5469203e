/*
 * Runs a Revit command that fills the "BeamClear" parameter of structural framing, columns and
 * walls in the chosen documents, then reports the result and can export it to a spreadsheet.
 * Execute checks the license and picks documents and a calculation mode. It takes the mode from
 * labeled ModelText when one document is open, or otherwise from GetBeamClearHeightForm, and may
 * read user clear heights through GetUserSpecifiedClearHeights. GetAllNeedElements collects ids
 * per document, ContextInfo computes heights, and ChangeClearHeightOfBeams writes them inside a
 * transaction per document. Flags set along the way both steer later steps and choose the reasons
 * shown when isBreak stops the run.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Text.RegularExpressions;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;

namespace RenroNor
{
  /// <summary>
  /// Manual mode means the command opens and commits its own transactions, which every model change
  /// and dialog block below does explicitly.
  /// </summary>
  [TransactionAttribute(TransactionMode.Manual)]
  public class ComputeClearHeightOfBeams : IExternalCommand
  {
    /// <summary>
    /// Main function.
    /// </summary>
    /// <param name="commandData"></param>
    /// <param name="message"></param>
    /// <param name="elements"></param>
    /// <returns></returns>
    public Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements)
    {
      UIDocument uidoc = commandData.Application.ActiveUIDocument;
      Document doc = uidoc.Document;
      Autodesk.Revit.ApplicationServices.Application app = doc.Application;
      myFunctions m = new myFunctions();
      // The number of documents returned here decides between the single-document and
      // multi-document paths and whether documents are closed at the end.
      IList<Document> docs = m.getOpendDocuments(doc, true);
      IList<IList<Level>> documentsLevels = GetDocumentsLevels(docs);
      IList<Element> boxes = new FilteredElementCollector(doc).OfClass(typeof(View3D)).ToElements();
      View3D oldView = doc.ActiveView as View3D;
      DisplayStyle odldView2DStyle = default(DisplayStyle);
      View3D maa = default(View3D);
      int tt = 0;

      Document activeDocument = uidoc.Document;
      GetBeamClearHeightForm form = new GetBeamClearHeightForm();
      bool isSizeFlag = true;
      bool iselevationFlag = true;
      bool isBottomElevationFlag = true;
      // The license is checked before any transaction starts, so an invalid license returns Failed
      // without touching the model.
      License l = new License();
      if (!l.IsValid)
      {
        MessageBox.Show(l.brokenMessage, "Oops");
        return Result.Failed;
      }

      // isBreak stops all model work. The was* flags mostly add reasons to the final message, but
      // wasOpenedFlag also drives view cleanup, and wasFreeFlag and wasGetExcelFlag change how the
      // spreadsheet is handled.
      bool isBreak = false;
      bool wasOpenedFlag = false;
      bool wasFreeFlag = false;
      bool wasSelectedFlag = false;
      bool wasGetExcelFlag = false;
      bool wasClearFlag = false;
      bool wasNotCentreFlag = false;
      bool wasNoBeamFlag = false;
      // Maps each chosen document to the element ids whose clear height is written; it stays empty
      // when no document is chosen.
      Dictionary<Document, IList<ElementId>> needSolvedElementsIdsDic = new Dictionary<Document, IList<ElementId>>();
      List<ExcelInfo> userSpecifiedInfo = new List<ExcelInfo>();

      /// 获取字体类型，放在具体判断块的前面，避免程序死掉
      Transaction transaction = new Transaction(doc, "Set font type");
      // The font names picked here are applied later by setElementFontType. XY text always uses
      // Arial Narrow, and Z text uses Arial Narrow only when Revit runs as English_USA, otherwise
      // the Chinese font.
      transaction.Start();
      Autodesk.Revit.ApplicationServices.LanguageType langCheck = app.Language;
      string fontInXYDirectionName = "Arial Narrow"; // XY direction
      string fontInZDirectionName = ""; //Z direction
      if (langCheck.ToString() == "English_USA")
      {
        fontInZDirectionName = "Arial Narrow";
      }
      else
      {
        fontInZDirectionName = "黑体";
      }
      transaction.Commit();

      // With one document, labeled ModelText is searched first, and finding any of the three texts
      // skips the form and turns on all three calculation modes.
      if (docs.Count == 1)
      {
        Document d = docs.First();

        ModelText sizetMT;
        ModelText beamTopElevationMT;
        ModelText beamBottomElevationMT;

        GetModelText(app, d, form.FilePath, out sizetMT, out beamTopElevationMT, out beamBottomElevationMT);

        if (sizetMT != null || beamTopElevationMT != null || beamBottomElevationMT != null)
        {
          isSizeFlag = true;
          iselevationFlag = true;
          isBottomElevationFlag = true;
          wasOpenedFlag = true;
          ObservableCollection<BRIRODORDocument> selectedLinks = m.selectDocuments(uidoc, docs, wasOpenedFlag);
          // This reduces to "no size text but a bottom elevation text". For example, size null,
          // top null and bottom set gives true, while any size text gives false.
          wasFreeFlag = (sizetMT == null && beamTopElevationMT == null && beamBottomElevationMT != null) || (sizetMT == null && beamTopElevationMT != null && beamBottomElevationMT != null);

          // An empty document selection counts as a cancel and stops the run.
          if (selectedLinks.Count > 0) needSolvedElementsIdsDic = GetAllNeedElements(m.ToModelDocuments(selectedLinks));
          else isBreak = true;
        }
        else
        {
          // Without matching text the user may still go on through the form, and declining or
          // cancelling sets isBreak.
          if (MessageBox.Show(@"No model in term like NUM-{CH}-NUM or NUM-NUM. Would you like to Continue",
            "No Model", MessageBoxButtons.YesNo) == DialogResult.Yes)
          {
            if (form.ShowDialog() != DialogResult.Cancel)
            {
              isSizeFlag = form.isSize;
              iselevationFlag = form.isElevation;
              isBottomElevationFlag = form.isBottomElevation;
              wasOpenedFlag = true;
              ObservableCollection<BRIRODORDocument> selectedLinks = m.selectDocuments(uidoc, docs, wasOpenedFlag);
              if (selectedLinks.Count > 0) needSolvedElementsIdsDic = GetAllNeedElements(m.ToModelDocuments(selectedLinks));
              else isBreak = true;
            }
            else
            {
              isBreak = true;
            }
          }
          else
          {
            isBreak = true;
          }
        }
      }
      else if (docs.Count > 1)
      {
        // Several documents always go through the form. An OK result marks the documents as
        // opened, while any other non-cancel result selects the spreadsheet route through
        // wasGetExcelFlag.
        if (form.ShowDialog() != DialogResult.Cancel)
        {
          isSizeFlag = form.isSize;
          iselevationFlag = form.isElevation;
          isBottomElevationFlag = form.isBottomElevation;

          if (form.DialogResult == DialogResult.OK)
          {
            wasOpenedFlag = true;
          }
          else
          {
            wasGetExcelFlag = true;
          }

          ObservableCollection<BRIRODORDocument> selectedLinks = m.selectDocuments(uidoc, docs, wasOpenedFlag);
          if (selectedLinks.Count > 0)
          {// the open document conditions
            // The element ids are collected from the selected documents only, so unselected
            // documents are left unchanged.
            IList<Document> selectedDocs = m.ToModelDocuments(selectedLinks);
            // if there is no text data but have element ids.
            needSolvedElementsIdsDic = GetAllNeedElements(selectedDocs);
          }
          else
          {//close option or a file without any element ids.
            isBreak = true;
          }
        }
        else
        {
          isBreak = true;
        }
      }
      else // no docs
      {
        isBreak = true;
      }

      if (!isBreak)
      {
        // A negative height or a missing spreadsheet path only adds the wasClearFlag reason; it
        // does not stop the run by itself.
        if (form.FormHeight < 0 || form.ExcelPath == null || form.ExcelPath == "")
        {
          wasClearFlag = true;
        }

        if (wasGetExcelFlag)// run when there is no model index but opened the dialog
        {
          // The spreadsheet route reads form.FilePath. An empty result stops the run, and
          // otherwise all three modes stay on.
          string notExistingFlag = GetUserSpecifiedClearHeights(form.FilePath, out userSpecifiedInfo);
          if (notExistingFlag == "exist but empty" || notExistingFlag == "not exist")
          {
            wasNotCentreFlag = true;
          }

          if (userSpecifiedInfo.Count == 0)
          {
            isBreak = true;
          }
          isSizeFlag = true;
          iselevationFlag = true;
          isBottomElevationFlag = true;
        }
        else
        {
          // A height of zero or less means no spreadsheet input is read, so all three modes are
          // used and userSpecifiedInfo stays empty.
          if (form.FormHeight <= 0)
          {
            isSizeFlag = true;
            iselevationFlag = true;
            isBottomElevationFlag = true;
          }
          else
          {

            // The manual route reads form.ExcelPath, which is a different path from the one used
            // by the spreadsheet route above.
            string notExistingFlag = GetUserSpecifiedClearHeights(form.ExcelPath, out userSpecifiedInfo);

            // 不存在或为空判定为用户选择的根据模型计算方式
            if (notExistingFlag == "exist but empty" || notExistingFlag == "not exist")
            {
              // For a missing or empty sheet, wasNotCentreFlag is set only for a wasFreeFlag run
              // in automatic mode. For a sheet with rows, it is set whenever the form is not in
              // manual mode.
              if (wasFreeFlag && !form.isManual)
              {
                wasNotCentreFlag = true;
                userSpecifiedInfo.Clear();
              }

            }
            else
            {
              // 请求要自己设置
              if (!form.isManual)
              {
                wasNotCentreFlag = true;
              }
            }

            // Don't have input and find.
            if (userSpecifiedInfo.Count == 0)
            {
              wasClearFlag = true;
              if (needSolvedElementsIdsDic.Count() == 0)
              {
                wasNoBeamFlag = true;
                isBreak = true;
              }
            }
          }
        }
      }

      if (!isBreak)
      {


        //get all the families and their heights
        ContextInfo contextInfo = new ContextInfo(doc);
        // Heights are computed for every collected id across all documents and keyed by int, and
        // ChangeParametersValues_do looks them up for each element.
        Dictionary<int, double> familyHeightDic = contextInfo.ComputeClearHeight(needSolvedElementsIdsDic);

        IList<string> levelsMessage = new List<string>();
        Transaction trans, t;
        bool isTextFlag;
        string levelsMessageString;

        if (docs.Count == 1) // 一个文件按原方式执行吧计算记录后类
        {
          Document d = docs.First();
          trans = new Transaction(activeDocument, "Batch ChangeBeamClear");
          trans.Start();
          // Indexing with d needs d to be a key of the dictionary, which holds when the one open
          // document was selected; otherwise the indexer throws KeyNotFoundException.
          ChangeClearHeightOfBeams.ChangeParametersValues_do(d, needSolvedElementsIdsDic[d], familyHeightDic,
            "BeamClear",
            userSpecifiedInfo,
            isSizeFlag, iselevationFlag, isBottomElevationFlag, form.FormHeight, 
            out levelsMessage);
          trans.Commit();

          isTextFlag = true;
        }
        else // 多份文档的时候， 用户在doc1修改其他文档并保存
        {
          
          // Each document gets its own transaction, because a Revit transaction belongs to a
          // single document. levelsMessage keeps only the last document's output.
          Dictionary<Document, IList<ElementId>>.Enumerator docEnum = needSolvedElementsIdsDic.GetEnumerator();
          while (docEnum.MoveNext())
          {
            KeyValuePair<Document, IList<ElementId>> item = docEnum.Current;
            trans = new Transaction(item.Key, "Batch ChangeBeamClear");
            trans.Start();
            ChangeClearHeightOfBeams.ChangeParametersValues_do(item.Key, item.Value, familyHeightDic,
              "BeamClear",
              userSpecifiedInfo,
              isSizeFlag, iselevationFlag, isBottomElevationFlag, form.FormHeight, 
              out levelsMessage);
            trans.Commit();

            // 保证最后保存的是当前文件
            if (item.Key.Equals(doc))
            {
              activeDocument = doc;
            }

          }
          isTextFlag = false;
        }

        // Keys.First needs a non-empty dictionary, and every path that reaches this point had a
        // non-empty document selection. The first key in enumeration order decides which
        // completion branch runs.
        Document docForCheck = needSolvedElementsIdsDic.Keys.First();

        if (docForCheck.ActiveView != null && docForCheck.ActiveView.ViewType == ViewType.ThreeD)
        {
          levelsMessageString = " ";
  
          try
          {

            t = new Transaction(docForCheck);
            t.Start("Information"); // Transaction must be in a transaction before message sending, otherwise crash occurs   
            // The message names the mode. A positive form height reports beam height, bottom-only
            // or top-only flags report that elevation, and every other mix reports input
            // elevation.
            if(form.FormHeight <= 0)
            {
              if(isBottomElevationFlag == true
                && iselevationFlag == false)
              {
                TaskDialog taskDialog = new TaskDialog("Information");
                taskDialog.MainContent = "根结构梁高计算完成\n计算方式：梁底标高";
                taskDialog.Show();
              }
              else if(isBottomElevationFlag == false
                && iselevationFlag == true)
              {
                TaskDialog taskDialog = new TaskDialog("Information");
                taskDialog.MainContent = "根结构梁高计算完成\n计算方式：梁顶标高";
                taskDialog.Show();
              }
              else
              {
                TaskDialog taskDialog = new TaskDialog("Information");
                taskDialog.MainContent = "根结构梁高计算完成\n计算方式：输入标高";
                taskDialog.Show();
              }
            }
            else
            {
              TaskDialog td = new TaskDialog("Information");
              td.MainContent = "根结构梁高计算完成\n计算方式：梁高";
              td.Show();
            }

            t.Commit();

            t = new Transaction(doc, "ModifyThree1");
            t.Start();
            // Fonts are set on the active document in a separate transaction, using the names
            // chosen at the start.
            m.setElementFontType(doc, needSolvedElementsIdsDic, fontInXYDirectionName, fontInZDirectionName);
            // Regeneration and view deletion run only when activeDocument refers to the command's
            // document.
            if(activeDocument == doc)
            {
              doc.Regenerate();
              m.DeleteView(doc);
            }
            t.Commit();

            //启动发现布置的反馈选项
            if(App.dialog != null)
            {
              IList<BTSMessageBuilder> btsMessageBuilders = App.dialog.BTSBuilders;
              IList<BESMessageBuilder> besMessageBuilders = App.dialog.BESBuilders;

              if(btsMessageBuilders.Count() > 0 || besMessageBuilders.Count() > 0)
              {
                //启动反馈窗口
                FeedBackForm feedBackForm = new FeedBackForm(besMessageBuilders, btsMessageBuilders);
                feedBackForm.TopMost = true;
                feedBackForm.Show();

              }
              else
              {
                TaskDialog taskDialog = new TaskDialog("Information");
                taskDialog.MainContent = "暂无反馈消息";
                taskDialog.Show();
              }

              App.dialog = null;
            }
          }
          catch (Exception e)
          {
            // Any exception here returns Failed with its message and skips the view removal,
            // spreadsheet export and document closing below.
            message = e.Message;
            return Result.Failed;
          }
        }
        else
        {
          // When the first document's active view is not 3D, the message always reports the
          // bottom-elevation mode and only the fonts are set.
          t = new Transaction(doc);
          t.Start("Information"); // Transaction must be in a transaction before message sending, otherwise crash occurs   
          TaskDialog taskDialog = new TaskDialog("Information");
          taskDialog.MainContent = "根结构梁高计算完成\n计算方式：梁底标高";
          taskDialog.Show();
          t.Commit();

          t = new Transaction(doc, "ModifyThree1");
          t.Start();
          m.setElementFontType(doc, needSolvedElementsIdsDic, fontInXYDirectionName, fontInZDirectionName);
          t.Commit();

        }

        // Views are removed only when documents were marked as opened and the user did not ask to
        // keep working on properties.
        if (wasOpenedFlag && !form.isKeepWorkingOnProperties)
        {
          t = new Transaction(doc, "DeleteView");
          t.Start("Information");
          m.removeNotNeededViews(doc);
          t.Commit();
        }

        // The export runs only when both the backwards and manual options are set on the form.
        if (form.isBackwards && form.isManual) // 写入excel
        {

          List<string> errorBeamIds = new List<string>();

          // The keys of App.log.Di become the error id list, and their count is passed as the
          // offset to CreateExcel.
          if (App.log != null && App.log.Di.Count > 0)
          {
            Dictionary<int, Element>.Enumerator eenum = App.log.Di.GetEnumerator();
            while (eenum.MoveNext())
            {
              // log error ids
              errorBeamIds.Add(eenum.Current.Key.ToString());
            }
          }

          List<KeyValuePair<string, string>> infos = new List<KeyValuePair<string, string>>();

          infos = m.GetBeamParameters(needSolvedElementsIdsDic, "ID", "BeamClear", "Level name");
          //将参数写入EXCEL
          var offset = App.log != null ? App.log.Di.Count : 0;

          // The workbook is written under App.path in an Excel folder as ClearHeight.xlsx.
          m.CreateExcel(App.path + "\\Excel\\ClearHeight.xlsx", infos, offset, errorBeamIds);


          // 测试代码
          int badLog = App.log != null ? App.log.Di.Count : 0;
          // The written count is infos.Count minus the logged errors; for example, 10 parameter
          // rows with 2 logged errors prints 8.
          System.Console.WriteLine("错误：\t" + badLog + "\n正书的梁高个数：" + infos.Count + "\n写入excel：" + (infos.Count - offset));
        }
      }


      // finally try to close the hiden document.
      if (docs.Count > 1)//was opened
      {
        // The documents are closed only on the multi-document path, and the active document's path
        // is passed along with them.
        if (!form.isKeepWorkingOnProperties)
        {
          m.closeDocument(docs, doc.PathName);
        }
      }

      if (isBreak)
      {
        // 检查流程中断的原因，如果有空mta，中断前记录
        string messages = "";
        // Each set flag appends its own reason, so several reasons can stack in one message.
        if (wasFreeFlag)
        {
          messages += "Reason:\nOne file in the current workspace but under the condition of" +
            "\nG-ANNO-FILE-NUM-{CH}-NUM or G-ANNO-FILE-NUM-NUM, and you don't have enough index information in your excel index file" +
            "\nor you canceled the selection.";
        }

        if (wasOpenedFlag)
        {
          if (wasFreeFlag)
          {
            messages += "Or: Your don't have needed values, and you canceled the selection.";
          }
          else
          {
            messages += "Reason:Your don't have needed values, and you canceled the selection.";
          }
        }
        if (wasNoBeamFlag)
        {
          messages += "Reason: no valid elements in your current work space.";
        }
        if (wasClearFlag)
        {
          messages += "Reason:The form that we are using to fix the beam's head height," +
            "\nor the current index file, and you canceled the selection.";
        }
        if (wasSelectedFlag)
        {
          messages += "Reason:Your don't have enough index information in your excel index file, and you canceled the selection.";
        }

        TaskDialog taskDialog = new TaskDialog("Information");
        taskDialog.MainContent = messages;
        taskDialog.Show();

        return Result.Failed;

      }
      else
      {
        return Result.Succeeded;
      }
    }

    /// <summary>
    /// Extract the beam_base info from the text value.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="filePath"></param>
    /// <param name="sizetMT"></param>
    /// <param name="beamTopelEvation"></param>
    /// <param name="beambottomelevation"></param>
    /// <returns></returns>
    private void GetModelText(Autodesk.Revit.ApplicationServices.Application app, Document doc, string filePath, out ModelText sizetMT, out ModelText beamTopelEvation, out ModelText beambottomelevation)
    {
      // All outputs start as null, so callers see null for any text that was not found.
      sizetMT = null;
      beamTopelEvation = null;
      beambottomelevation = null;

      List<Element> texts = new FilteredElementCollector(doc)
        .OfClass(typeof(ModelText)).ToList();

      if (doc.ActiveView is View3D)
      {
        // Construct pattern
        String sizeRe = @" (\d+)[xX]\d{3,4} ?";
        // The patterns match, for example, "KL1 300x600 (2.950m)" as size text and "KL1 (2.950m)"
        // as elevation text. The optional " ?" can match empty, which lets the bottom pattern use
        // the space before the parenthesis.
        String topRe = @" \((-?\d+\.\d+)m\) ?";
        String botRe = @" \((-?\d+.\d+)m\) ?";

        String sizetElevationPattern = sizeRe + @"(?:" + topRe + @")?" + botRe;
        String elevationPattern = botRe + @"(?:" + topRe + @")?";

        // The loop stops at the first text matching either pattern, in collector order. A size
        // match leaves the top output null and an elevation match leaves the size output null, so
        // this branch sets at most one output.
        foreach (ModelText item in texts)
        {
          String mtStr = item.Text.Trim();
          if (Regex.IsMatch(mtStr, sizetElevationPattern))
          {
            sizetMT = item;

            if (beamTopelEvation != null)
            {
              beamTopelEvation = null;
            }

            break;

          }
          else if (Regex.IsMatch(mtStr, elevationPattern))
          {
            beamTopelEvation = item;
            if (sizetMT != null)
            {
              sizetMT = null;
            }
            break;


          }

        }
      }
      else // look for the ModelText in the section
      {

        // Extract the modelText in the current document
        bool isTempFlag = GetModelTextInDoc(app.Language, doc, out ModelText redMT, out ModelText greenMT);
        // Outside 3D views, the red text from the language-aware search becomes the size output
        // and the green text becomes the bottom-elevation output.
        if (isTempFlag)
        {
          sizetMT = redMT;
          beambottomelevation = greenMT;
        }
      }
    }

    /// <summary>
    /// Getting the beam's size and top elevation or bottom elevation modelText In Doc.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="size"></param>
    /// <param name="beamTopelEvation"></param>
    /// <param name="beambottomelevation"></param>
    /// <returns></returns>
    private bool GetModelTextInDoc(Document doc, out ModelText size, out ModelText beamTopelEvation, out ModelText beambottomelevation)
    {
      // The search runs in passes. The first text matching the size-and-elevation pattern returns
      // true at once with only size set; otherwise the first bottom-pattern match and then the
      // first top-pattern match are taken.
      bool isSizeTextFlag = false;
      bool isBottomElevationFlag = false;
      bool isToElevationFlag = false;


      size = null;
      beamTopelEvation = null;
      beambottomelevation = null;

      //the text for Section
      List<Element> texts = new FilteredElementCollector(doc)
        .OfClass(typeof(ModelText)).ToList();


      // patterns
      String sizeRe = @" (\d+)[xX]\d{3,4} ?";
      String topRe = @" \((-?\d+\.\d+)m\) ?";
      String botRe = @" \((-?\d+.\d+)m\) ?";

      String sizetElevationPattern = sizeRe + @"(?:" + topRe + @")?" + botRe;

      foreach (ModelText item in texts)
      {
        String mtString = item.Text.Trim();

        // For section view only
        if (Regex.IsMatch(mtString, sizetElevationPattern))
        {
          size = item;
          isSizeTextFlag = true;
          break;
        }

      }

      if (isSizeTextFlag)
      {
        return isSizeTextFlag;
      }

      foreach (ModelText item in texts)
      {
        String mtString = item.Text.Trim();

        // For section view only

        if (Regex.IsMatch(mtString, botRe))
        {
          beambottomelevation = item;
          isBottomElevationFlag = true;
          break;
        }

      }


      foreach (ModelText item in texts)
      {
        String mtString = item.Text.Trim();

        // For section view only
        if (Regex.IsMatch(mtString, topRe))
        {
          beamTopelEvation = item;
          isToElevationFlag = true;
          break;
        }
      }

      // The result is true when at least one of the outputs was found.
      if (isSizeTextFlag || isToElevationFlag || isBottomElevationFlag)
      {
        return true;
      }

      return false;

    }

    /// <summary>
    /// Geting all needed documents' level.
    /// </summary>
    /// <param name="docs"></param>
    /// <returns></returns>
    private IList<IList<Level>> GetDocumentsLevels(IList<Document> docs)
    {
      // The result holds one level list per document, in the same order as docs.
      myFunctions myFunctions = new myFunctions();
      IList<IList<Level>> documentsLevels = new List<IList<Level>>();
      IList<Level> levels = new List<Level>();

      foreach (var doc in docs)
      {
        levels = myFunctions.GetLevels(doc);
        documentsLevels.Add(levels);
      }
      return documentsLevels;
    }

    /// <summary>
    /// Extract the beam_base info from the text value with a language type.
    /// </summary>
    /// <param name="app"></param>
    /// <param name="doc"></param>
    /// <param name="filePath"></param>
    /// <param name="redMT"></param>
    /// <param name="greenMT"></param>
    /// <returns></returns>
    private void GetModelText(Autodesk.Revit.ApplicationServices.Application app, Document doc, string filePath, out ModelText redMT, out ModelText greenMT)
    {
      // Only views that are not 3D are searched, so in a 3D view both outputs stay null.
      redMT = null;
      greenMT = null;

      if (!(doc.ActiveView is View3D))
      {

        // Extract the modelText in the current document
        bool isTempFlag = GetModelTextInDoc(app.Language, doc, out ModelText red, out ModelText green);
        if (isTempFlag)
        {
          redMT = red;
          greenMT = green;
        }
      }
    }

    /// <summary>
    /// Getting the beam's bottom elevation and top elevation modelText In Doc.
    /// </summary>
    /// <param name="languageType"></param>
    /// <param name="doc"></param>
    /// <param name="redMT"></param>
    /// <param name="greenMT"></param>
    /// <returns></returns>
    private bool GetModelTextInDoc(LanguageType languageType, Document doc, out ModelText redMT, out ModelText greenMT)
    {
      // The red output is flagged as the bottom elevation and the green output as the top
      // elevation.
      redMT = null;
      greenMT = null;

      bool isToElevationFlag = false;
      bool isBottomElevationFlag = false;

      List<Element> texts = new FilteredElementCollector(doc)
        .OfClass(typeof(ModelText)).ToList();

      // Texts whose type font contains the current language's font are skipped, so only texts in
      // another font are considered.
      string font = "黑体"; // Chinese
      if (languageType.ToString() == "English_USA")
      {
        font = "Arial Narrow";
      }

      foreach (ModelText item in texts)
      {
        // Texts whose raw value starts with '(' are skipped before trimming, and blank texts after
        // trimming.
        if (item.Text[0] == '(')
        {
          continue;
        }
        String s = item.Text.Trim();
        if (s.Length == 0)
        {
          continue;
        }
        else
        {

          if (doc.GetElement(item.GetTypeId()).get_Parameter(BuiltInParameter.TEXT_FONT).AsString().IndexOf(font) != -1)
          {
            continue;
          }
          else
          {
            // A REDS type is taken only before any red or green text has been found. For example,
            // GRNL then REDS sets only green, while REDS then GRNL sets both.
            if (item.get_Parameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM).AsValueString().Contains("G-ANNO-FRMG-TEXT-REDS")
                && !isBottomElevationFlag && !isToElevationFlag)
            {
              redMT = item;
              isBottomElevationFlag = true;
              continue;
            }
            else if (item.get_Parameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM).AsValueString().Contains("G-ANNO-FRMG-TEXT-GRNL")
                     && !isToElevationFlag)
            {
              greenMT = item;
              isToElevationFlag = true;

              continue;
            }
            else
            {
              continue;
            }

          }
        }
      }
      // The result is true when either a red or a green text was found.
      return isBottomElevationFlag || isToElevationFlag ? true : false;
    }

    /// <summary>
    /// create a 3D view when no view3D is founded in the current model.
    /// </summary>
    /// <param name="doc"></param>
    /// <param name="active3DView"></param>
    /// <returns></returns>
    private View3D CreateView3D(Document doc, View3D active3DView)
    {
      // A new isometric view is created only when the document has a 3D view family type and no
      // view was passed in; otherwise the result is null. CreateIsometric needs an open
      // transaction.
      View3D newView3D = null;
      FilteredElementCollector col = new FilteredElementCollector(doc)
        .OfClass(typeof(ViewFamilyType));
      ViewFamilyType type = col.Cast<ViewFamilyType>().Where(view => view.ViewFamily == ViewFamily.ThreeDimensional).FirstOrDefault();
      if (type != null && active3DView == null)
      {
        newView3D = View3D.CreateIsometric(doc, type.Id);
      }
      return newView3D;
    }

    /// <summary>
    /// Reads the user's clear heights from the spreadsheet's first sheet: one row per element, columns ID, BCH (mm)
    /// and Level, the first row the header. Returns "not exist" for no file, "exist but empty" for no rows, else
    /// "exist".
    /// </summary>
    private string GetUserSpecifiedClearHeights(string filePath, out List<ExcelInfo> infos)
    {
      infos = new List<ExcelInfo>();
      if (string.IsNullOrEmpty(filePath) || !System.IO.File.Exists(filePath))
      {
        return "not exist";
      }
      using (OfficeOpenXml.ExcelPackage package = new OfficeOpenXml.ExcelPackage(new System.IO.FileInfo(filePath)))
      {
        OfficeOpenXml.ExcelWorksheet sheet = package.Workbook.Worksheets.FirstOrDefault();
        if (sheet != null && sheet.Dimension != null)
        {
          // Row 1 is the header. Rows with a blank ID cell are skipped, so rows 2 to 5 with row 4
          // blank give three entries. Cell Text returns the displayed, formatted value.
          for (int r = 2; r <= sheet.Dimension.End.Row; r++)
          {
            string id = sheet.Cells[r, 1].Text;
            if (id != "")
            {
              infos.Add(new ExcelInfo(id, sheet.Cells[r, 2].Text, sheet.Cells[r, 3].Text));
            }
          }
        }
      }
      return infos.Count == 0 ? "exist but empty" : "exist";
    }

    /// <summary>
    /// Getting all elements id for changing 
    /// </summary>
    /// <param name="docs"></param>
    /// <returns></returns>
    private Dictionary<Document, IList<ElementId>> GetAllNeedElements(IList<Document> docs)
    {
      // Each document gets one entry, and passing the same document twice would make Add throw
      // ArgumentException.
      Dictionary<Document, IList<ElementId>> result = new Dictionary<Document, IList<ElementId>>();
      foreach (var doc in docs)
      {
        FilteredElementCollector col = new FilteredElementCollector(doc);
        IList<ElementFilter> filters = new List<ElementFilter>();

        ElementCategoryFilter filter0 = new ElementCategoryFilter(BuiltInCategory.OST_StructuralFraming);
        ElementCategoryFilter filter1 = new ElementCategoryFilter(BuiltInCategory.OST_StructuralColumns);
        ElementCategoryFilter filter2 = new ElementCategoryFilter(BuiltInCategory.OST_Walls);

        ElementClassFilter filter3 = new ElementClassFilter(typeof(FamilyInstance));
        filters.Add(filter0);
        filters.Add(filter1);
        filters.Add(filter2);
        // The category filters are joined with OR, so an element in any one of the three
        // categories is included.
        LogicalOrFilter logicalOrFilter = new LogicalOrFilter(filters);
        IList<ElementId> ids = new List<ElementId>();
        ids = col.WherePasses(logicalOrFilter).ToElements().Select(elem => elem.Id).ToList();

        result.Add(doc, ids);
      }
      return result;
    }
  }
}
