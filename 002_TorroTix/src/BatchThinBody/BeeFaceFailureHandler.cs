/*
 * Acts as a transaction's failure preprocessor. Revit passes in the pending failures, and warnings
 * are removed so the commit can go on, while the first non-warning failure makes the transaction
 * roll back.
 */
namespace BatchThinBody
{
    using Autodesk.Revit.DB;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.CompilerServices;


    public partial class BeeFaceFailureHandler : IFailuresPreprocessor
    {
        /// <summary>
        /// Overwritten for every failure examined, so after a call it holds the last one seen. That
        /// is the rolling-back failure when there was one; with no failures it keeps its prior
        /// value.
        /// </summary>
        public string ErrorMessage { get; set; }
        public string ErrorSeverity { get; set; }

        /// <summary>
        /// Deletes warnings and records the message and severity of each failure; an error rolls
        /// the transaction back.
        /// </summary>
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();
            // Enumerates a copy, so deleting warnings does not change the sequence being walked.
            foreach (FailureMessageAccessor failureMessageAccessor in failureMessages.ToList())
            {
                ErrorMessage = failureMessageAccessor.GetDescriptionText();
                FailureSeverity failureSeverity = failureMessageAccessor.GetSeverity();
                ErrorSeverity = failureSeverity.ToString();
                if (failureSeverity == FailureSeverity.Warning)
                {
                    failuresAccessor.DeleteWarning(failureMessageAccessor);
                }
                else
                {
                    return FailureProcessingResult.ProceedWithRollBack;
                }
            }
            return FailureProcessingResult.Continue;
        }
    }
}
