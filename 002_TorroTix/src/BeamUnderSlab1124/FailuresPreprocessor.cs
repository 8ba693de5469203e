/*
 * Failure handler for a Revit transaction: deletes every warning and applies the default
 * resolution to each non-warning failure that has one, then answers ProceedWithCommit so Revit
 * rechecks before committing. Failures with no resolution are left as they are, and the answer
 * stays Continue when nothing was resolved.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using System.Security.AccessControl;

namespace BeamUnderSlab1124
{
    public class FailuresPreprocessor : IFailuresPreprocessor
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failureList = failuresAccessor.GetFailureMessages();

            bool hasEntries = false;
            FailureProcessingResult processingResult = FailureProcessingResult.Continue;

            foreach (FailureMessageAccessor item in failureList)
            {
                hasEntries = true;
                if (item.GetSeverity() == FailureSeverity.Warning)
                {
                    failuresAccessor.DeleteWarning(item);
                }
                else if (item.HasResolutions())
                {
                    failuresAccessor.ResolveFailure(item);
                    if (processingResult != FailureProcessingResult.ProceedWithCommit)
                    {
                        processingResult = FailureProcessingResult.ProceedWithCommit;
                    }
                }
            }
            // hasEntries never changes the outcome, since with no messages processingResult is
            // still Continue.
            if (hasEntries)
            {
                return processingResult;
            }
            return FailureProcessingResult.Continue;
        }
    }
}
