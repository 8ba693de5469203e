/*
 * Attaches a failures preprocessor to a transaction so that Revit failures with a resolution are
 * resolved automatically. SetTransaction and SetFamilyTransaction differ only in the preprocessor
 * they use. TileWarningSwallower walks every failure message, while TileFamilyWarningSwallower
 * acts on the first one only. Both methods also turn on clearing of failures after a rollback.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

public static class TransactionExtension
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetTransaction(this Transaction trans)
    {
        FailureHandlingOptions failOpt = trans.GetFailureHandlingOptions();
        IFailuresPreprocessor myPreProcessor = new TileWarningSwallower();

        failOpt.SetFailuresPreprocessor(myPreProcessor);
        failOpt.SetClearAfterRollback(true);
        trans.SetFailureHandlingOptions(failOpt);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static void SetFamilyTransaction(this Transaction trans)
    {
        FailureHandlingOptions failOpt = trans.GetFailureHandlingOptions();
        IFailuresPreprocessor myPreProcessor = new TileFamilyWarningSwallower();

        failOpt.SetFailuresPreprocessor(myPreProcessor);
        failOpt.SetClearAfterRollback(true);
        trans.SetFailureHandlingOptions(failOpt);
    }

    /// <summary>
    /// Every message that has a resolution gets the default resolution. Messages without one are
    /// left as they are, and processing continues.
    /// </summary>
    private class TileWarningSwallower : IFailuresPreprocessor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            //get all failure messages
            IList<FailureMessageAccessor> failList = failuresAccessor.GetFailureMessages();
            foreach (FailureMessageAccessor failure in failList)
            {
                FailureDefinitionId failureDefinitionId = failure.GetFailureDefinitionId();

                bool resolveable = failure.HasResolutions();

                if (resolveable)
                {
                    failure.SetCurrentResolutionType(FailureResolutionType.Default);
                    failuresAccessor.ResolveFailure(failure);
                }
            }

            return FailureProcessingResult.Continue;
        }
    }

    private class TileFamilyWarningSwallower : IFailuresPreprocessor
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            //get all failure messages
            IList<FailureMessageAccessor> failList = failuresAccessor.GetFailureMessages();
            // Only the first message is examined. If it can be resolved, the default resolution is
            // applied and ProceedWithCommit is returned. If not, Continue is returned at once and
            // later messages are not looked at.
            foreach (FailureMessageAccessor failure in failList)
            {
                FailureDefinitionId failureDefinitionId = failure.GetFailureDefinitionId();

                bool resolveable = failure.HasResolutions();
                if (resolveable)
                {
                    failure.SetCurrentResolutionType(FailureResolutionType.Default);
                    failuresAccessor.ResolveFailure(failure);
                    return FailureProcessingResult.ProceedWithCommit;
                }

                return FailureProcessingResult.Continue;
            }

            // Reached only when there are no failure messages.
            return FailureProcessingResult.Continue;
        }
    }
}
