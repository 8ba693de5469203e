/*
 * Handles Revit's failure-processing event: errors that offer a resolution are resolved, non-error
 * messages are rejected, and the pending transaction is then rolled back or allowed to commit.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using System.Collections.Generic;

namespace DordaVik
{
    public class HideWarning
    {
        private string m_TransactionName;

        public HideWarning(string transactionName)
        {
            m_TransactionName = transactionName;
        }

        /// <summary>
        /// Walks every failure message once. bRollBack turns true if any error has no resolution or
        /// has two or more, and that one error decides the outcome for the whole batch.
        /// </summary>
        public void OnFailuresProcessing(object sender, FailuresProcessingEventArgs e)
        {
            var failuresAccessor = e.GetFailuresAccessor();
            string transactionName = string.Empty;
            IList<FailureMessageAccessor> failures = failuresAccessor.GetFailureMessages();
            bool bRet = false;
            bool bRollBack = false;
            foreach (FailureMessageAccessor failure in failures)
            {
                FailureSeverity fSeverity = failure.GetSeverity();
                if (fSeverity == FailureSeverity.Error)
                {
                    if (failure.HasResolutions())
                    {
                        // For example, an error with one resolution is resolved and still allows
                        // the commit, while an error with two resolutions is resolved here but
                        // also forces the rollback below.
                        if (failure.GetNumberOfResolutions() >= 2)
                        {
                            bRollBack = true;
                        }
                        // 发现至少一个应该解析的故障。
                        // 在这里删除所有故障是可以接受的，但是通常不建议将所有故障都删除，例如在定制的警告对话框中向用户显示有关警告的详细信息的情况下。
                        // 因此，在这种用法下，逻辑将更加复杂。如有必要，您可以告诉revit重复此步骤，直到不再发现类型为error的故障为止。

                        // 解决故障问题
                        failuresAccessor.ResolveFailure(failure);
                        bRet = true;
                    }
                    else
                    {
                        // 不能在这里删除该故障，因为没有解析过这个故障。
                        bRollBack = true;
                    }
                }
                else
                {
                    //Warning Part
                    failuresAccessor.RejectFailure(failure);
                }
            }
            // This is checked after the loop so the decision covers all messages; otherwise
            // processing is told to proceed with the commit.
            if (bRollBack)
            {
                e.GetFailuresAccessor().RollBackPendingTransaction();
            }
            else
            {
                e.SetProcessingResult(FailureProcessingResult.ProceedWithCommit);
            }
        }
    }
}
