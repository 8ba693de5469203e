/*
 * Collects the element ids behind every warning raised while a transaction commits and deletes
 * those warnings, while errors are left for Revit to handle as usual. Revit passes the
 * transaction's failures to PreprocessFailures. Each warning's failing element ids are merged into
 * one list without duplicates, and GetWarningIds returns that list. The list lives as long as the
 * instance, so reusing one preprocessor across transactions gathers ids from all of them.
 */
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MellaLia
{
    /// <summary>
    /// 自定义FailuresPreprocessor
    /// </summary>
    public class BRIRODORFailuresPreprocessor : IFailuresPreprocessor
    {
        /// <summary>
        /// Filled by PreprocessFailures and read through GetWarningIds. It is never cleared.
        /// </summary>
        private List<ElementId> m_WarningIds;

        public BRIRODORFailuresPreprocessor()
        {
            this.m_WarningIds = new List<ElementId>();
        }

        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> fmaList = failuresAccessor.GetFailureMessages();
            if (fmaList.Count == 0)
            {
                return FailureProcessingResult.Continue;
            }
            foreach (FailureMessageAccessor fma in fmaList)
            {
                FailureSeverity fs = fma.GetSeverity();
                if (fs == FailureSeverity.Warning)
                {
                    // 这边通过获取FailureSeverity发现其为warning而非error，这样就避免了删除我们不想删除的东西
                    // 我们感兴趣的warning的elementids添加到列表中
                    failuresAccessor.DeleteWarning(fma);
                    {
                        foreach (ElementId item in fma.GetFailingElementIds())
                        {
                            // The Contains check keeps each id once even when several warnings
                            // name the same element. It is a linear scan for each id.
                            if (!this.m_WarningIds.Contains(item))
                            {
                                this.m_WarningIds.Add(item);
                            }
                        }
                    }
                }
            }
            return FailureProcessingResult.Continue;
        }
        public List<ElementId> GetWarningIds()
        {
            // Returns the live list itself, so any later failures processed by this instance also
            // show up in the caller's reference.
            return this.m_WarningIds;
        }
    }
}
