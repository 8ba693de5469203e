using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace FaceGenElement
{
    public class FailuresPreprocessor : IFailuresPreprocessor
    {
        public FailuresPreprocessor()
        {
            this.m_result = FailureProcessingResult.ProceedWithCommit;
            this.askResult = false;
        }

        /// <summary>
        /// The given result is returned unchanged when there are no failure messages.
        /// </summary>
        public FailuresPreprocessor(FailureProcessingResult result)
        {
            this.m_result = result;
            this.askResult = true;
        }

        /// <summary>
        /// The result is overwritten for each message, except that a warning does not replace the
        /// rollback chosen for an earlier error.
        /// </summary>
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            try
            {
                IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();
                bool flag = failureMessages.Count != 0;
                if (flag)
                {
                    bool hasError = false;
                    foreach (FailureMessageAccessor failureMessageAccessor in failureMessages)
                    {
                        FailureSeverity severity = failureMessageAccessor.GetSeverity();
                        bool flag2 = severity == FailureSeverity.Warning;
                        if (flag2)
                        {
                            // Warnings are removed from the accessor so they do not block the
                            // commit.
                            failuresAccessor.DeleteWarning(failureMessageAccessor);
                            if (!hasError)
                            {
                                this.m_result = FailureProcessingResult.ProceedWithCommit;
                            }
                            continue;
                        }
                        bool flag3 = severity == FailureSeverity.Error;
                        if (flag3)
                        {
                            hasError = true;
                            this.m_result = FailureProcessingResult.ProceedWithRollBack;
                            continue;
                        }
                        bool flag4 = severity == FailureSeverity.None;
                        if (flag4)
                        {
                            this.m_result = FailureProcessingResult.Continue;
                        }
                    }
                }
            }
            catch
            {
                // A failure while the result is still Continue becomes a rollback. Any other
                // result already set is returned unchanged.
                bool flag6 = this.m_result == FailureProcessingResult.Continue;
                if (flag6)
                {
                    this.m_result = FailureProcessingResult.ProceedWithRollBack;
                }
            }
            return this.m_result;
        }

        private FailureProcessingResult m_result;

        private bool askResult;
    }
}
