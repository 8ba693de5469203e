/*
 * Failure preprocessor for a transaction. Built with no argument, it resolves each message that
 * has a resolution, then picks commit for warnings or rollback for errors. Built with an explicit
 * result, it skips every check and returns that result unchanged.
 */
using System.Collections.Generic;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace ModelingTools
{
    public class FailuresPreprocessor : IFailuresPreprocessor
    {
        FailureProcessingResult m_result;
        bool askResult;
        public FailuresPreprocessor()
        {
            m_result = FailureProcessingResult.Continue;
            askResult = false;
        }
        public FailuresPreprocessor(FailureProcessingResult result)
        {
            m_result = result;
            askResult = true;
        }
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failList = failuresAccessor.GetFailureMessages();
            if (!askResult)
            {
                if (failList.Count > 0)
                {
                    string msg = "事务提交或回滚时存储错误、警告，错误信息如下：";
                    int count = 0;
                    foreach (FailureMessageAccessor fail in failList)
                    {
                        // Severity is read from failuresAccessor, not from fail, so every
                        // iteration sees the same value; the branch taken on the last iteration
                        // decides m_result.
                        FailureSeverity type = failuresAccessor.GetSeverity();
                        bool isRaise = false;
                        if (fail.HasResolutions())
                        {
                            isRaise = true;
                            // Messages without a resolution are not resolved here and are left to
                            // the severity-based result.
                            failuresAccessor.ResolveFailure(fail);
                        }
                        switch (type)
                        {
                            case FailureSeverity.Warning:
                                m_result = FailureProcessingResult.ProceedWithCommit;
                                // count counts every message, so only warnings among the first ten
                                // messages are appended, while error descriptions are always
                                // appended.
                                if (count < 10)
                                    msg += $"\n警告描述:{fail.GetDescriptionText()}.";
                                break;
                            case FailureSeverity.Error:
                                msg += $"\n错误描述:{fail.GetDescriptionText()}.";
                                m_result = FailureProcessingResult.ProceedWithRollBack;
                                break;
                        }
                        count++;
                    }
                    // With twelve messages, count ends at 12 and the total of 12 is appended after
                    // the listed descriptions.
                    if (count > 10) msg += $"等共{count}个错信息";
                }
            }
            return m_result;
        }
    }
}
