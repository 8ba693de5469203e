/*
 * Handles Revit failures raised while a transaction commits by deleting warnings, applying the
 * default resolution to errors that have one, and reporting whether any error was left.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace EllaTor
{
    /// <summary>
    /// 错误处理
    /// </summary>
    public class FailuresPreprocessor : IFailuresPreprocessor
    {
        /// <summary>
        /// 错误处理程序
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public FailureProcessingResult PreprocessFailures(Autodesk.Revit.DB.FailuresAccessor failuresAccessor)
        {
            try
            {
                IList<FailureMessageAccessor> fmas = failuresAccessor.GetFailureMessages();
                bool hasError = false;
                FailureProcessingResult processingResult;

                foreach (FailureMessageAccessor fma in fmas)
                {
                    // Warnings are removed outright, so they are not shown for this transaction.
                    if (fma.GetSeverity() == FailureSeverity.Warning)
                    {
                        failuresAccessor.DeleteWarning(fma);
                    }
                    else
                    {
                        if (fma.HasResolutions())
                            failuresAccessor.ResolveFailure(fma);
                        else
                            hasError = true;
                    }
                }

                // One error without a resolution is enough for Continue; with only warnings and
                // resolvable errors the commit proceeds. For example, two warnings and one
                // unresolvable error give Continue.
                processingResult = hasError ? FailureProcessingResult.Continue
                    : FailureProcessingResult.ProceedWithCommit;
                return processingResult;
            }
            catch (Exception ex)
            {
                Common.CatchAction(ex);
                return default;
            }
        }
    }
}
