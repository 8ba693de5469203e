/*
 * Handles transaction failures by returning the result fixed at construction in every case. Before
 * returning, it chooses the first listed resolution type as current for each failure message that
 * offers one.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;

namespace LorraVia
{
    public class FailuresPreprocessor : IFailuresPreprocessor
    {
        private FailureProcessingResult m_opt;
        public FailuresPreprocessor(FailureProcessingResult opt)
        {
            m_opt = opt;
        }
        public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
        {
            IList<FailureMessageAccessor> failures = failuresAccessor.GetFailureMessages();
            // An empty failure list returns at once with that same result.
            if (failures.Count == 0)
            {
                return m_opt;
            }

            foreach (FailureMessageAccessor failure in failures)
            {

                if (failure.HasResolutions())
                {
                    failure.SetCurrentResolutionType(failure.GetResolutionTypes()[0]);
                }
            }
            return m_opt;
        }
    }
}
