/*
 * Implements Revit's IFailuresPreprocessor. Warnings are deleted so they never reach the user, an
 * error forces a rollback, and otherwise the transaction goes ahead to commit. The decision is
 * kept in a field, so it also persists between calls on the same instance.
 */
using System.Collections.Generic;
using Autodesk.Revit.DB;

namespace FaceGenElement
{
    public class FailuresPreprocessor : IFailuresPreprocessor
    {
        /// <summary>
        /// Starts from ProceedWithCommit. askResult records which constructor was used.
        /// </summary>
        public FailuresPreprocessor()
        {
            this.m_result = FailureProcessingResult.ProceedWithCommit;
            this.askResult = false;
        }

        /// <summary>
        /// The given result is what gets returned when a transaction reports no failure messages.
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
                // With no messages, the stored result is returned unchanged.
                if (failureMessages.Count != 0)
                {
                    bool hasError = false;
                    foreach (FailureMessageAccessor failureMessageAccessor in failureMessages)
                    {
                        FailureSeverity severity = failureMessageAccessor.GetSeverity();
                        // Once an error has been seen in this pass, later warnings still get
                        // deleted but no longer reset the result. For example, both [Error,
                        // Warning] and [Warning, Error] end in ProceedWithRollBack.
                        if (severity == FailureSeverity.Warning)
                        {
                            failuresAccessor.DeleteWarning(failureMessageAccessor);
                            if (!hasError)
                            {
                                this.m_result = FailureProcessingResult.ProceedWithCommit;
                            }
                            continue;
                        }
                        if (severity == FailureSeverity.Error)
                        {
                            hasError = true;
                            this.m_result = FailureProcessingResult.ProceedWithRollBack;
                            continue;
                        }
                        // A None-severity message sets Continue whatever came before it in the
                        // loop.
                        if (severity == FailureSeverity.None)
                        {
                            this.m_result = FailureProcessingResult.Continue;
                        }
                    }
                }
            }
            catch
            {
                // If reading failures throws, a stored Continue becomes a rollback; any other
                // stored result is returned as it is.
                if (this.m_result == FailureProcessingResult.Continue)
                {
                    this.m_result = FailureProcessingResult.ProceedWithRollBack;
                }
            }
            return this.m_result;
        }

        /// <summary>
        /// Holds the result between calls; it is written only inside PreprocessFailures and the
        /// constructors.
        /// </summary>
        private FailureProcessingResult m_result;

        private bool askResult;
    }
}
