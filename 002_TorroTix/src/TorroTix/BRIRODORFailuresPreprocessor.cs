using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;
using MessageBox = System.Windows.Forms.MessageBox;

namespace TorroTix
{
    /// <summary> 
    /// 自定义失败处理：删除指定的警示信息；没有错误类警示时删除全部警告类警示。
    /// </summary> 
    public class BRIRODORFailuresPreprocessor : IFailuresPreprocessor
    {
        //存放警示的ID列表 
        List<ElementId> m_WarningIds;

        //构造函数 
        public BRIRODORFailuresPreprocessor()
        {
            // Nothing in this class adds to this list. GetWarningIds hands out this same list, not
            // a copy.
            m_WarningIds = new List<ElementId>();
        }

        //获取警示ID列表 
        public List<ElementId> GetWarningIds()
        {
            return m_WarningIds;
        }

        //过滤函数：由Failures模块自动调用   
        public FailureProcessingResult PreprocessFailures(FailuresAccessor
            failuresAccessor)
        {
            //取得警示信息列表 
            IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();
            // The whole list is scanned first, because the blanket warning rule below depends on
            // whether an error appears anywhere in it.
            bool bTip = false;
            foreach (FailureMessageAccessor item in failureMessages)
            {
                FailureSeverity eF = item.GetSeverity();
                if (eF == FailureSeverity.Error) //错误类警示 
                {
                    bTip = true;
                }
            }
            // The listed ids are always deleted. Any other warning is deleted only when no error
            // is present, and errors themselves stay.
            foreach (FailureMessageAccessor item in failureMessages)
            {
                // Failure types are matched by the hash code of their definition Guid, which is
                // compared against the values held in BRIRODORRvtSystem. The literal 130 is
                // compared in the same way.
                int ID = item.GetFailureDefinitionId().Guid.GetHashCode();
                FailureSeverity eF = item.GetSeverity();
                if (ID == BRIRODORRvtSystem.m_UnjoinFailID) //All elements failed to delete 
                {
                    failuresAccessor.DeleteWarning(item);
                }
                else if (ID == BRIRODORRvtSystem.m_PinnedID) //pinned element 
                {
                    failuresAccessor.DeleteWarning(item);
                }
                else if (ID == BRIRODORRvtSystem.m_CircularID) //dissconect child element 
                {
                    failuresAccessor.DeleteWarning(item);
                }
                else if (ID == BRIRODORRvtSystem.m_DeleteWarningID)
                {
                    failuresAccessor.DeleteWarning(item);
                }
                else if (ID == 130) //Some elements could not be joined  
                {
                    failuresAccessor.DeleteWarning(item);
                }
                else if (bTip == false && eF == FailureSeverity.Warning) //警示类错误
                {
                    failuresAccessor.DeleteWarning(item);
                }
            }
            // Continue is returned in every case.
            return FailureProcessingResult.Continue;
        }
    }
}
