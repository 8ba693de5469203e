/*
 * Supplies a failure preprocessor that lets a transaction continue past warnings by deleting them,
 * and asks for a rollback in every other case.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.Attributes;
namespace CalreRen
{
	public class BRIRODORFailuresPreprocessor:IFailuresPreprocessor
	{
		#region Constructor

		[MethodImpl(MethodImplOptions.NoInlining)]
		public BRIRODORFailuresPreprocessor()
		{
		}
		#endregion // Constructor

		#region IFailuresPreprocessor Members
		/// <summary>
		/// Delete warnings so the transaction can continue.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public FailureProcessingResult PreprocessFailures(FailuresAccessor failuresAccessor)
		{
			//  collect the failures:

			IList<FailureMessageAccessor> failureMessages = failuresAccessor.GetFailureMessages();

			bool warningsResolved = false;

			foreach (FailureMessageAccessor fma in failureMessages)
			{
				// GetSeverity reads the accessor's overall severity, not that of fma, so every
				// pass of the loop makes the same decision.
				FailureSeverity severity = failuresAccessor.GetSeverity();
				if (severity == FailureSeverity.Warning)
				{
					failuresAccessor.DeleteAllWarnings();
					warningsResolved = true;
				}
			}

			// With no failure messages, or with a severity above warning, warningsResolved stays
			// false and the transaction rolls back.
			return warningsResolved ? FailureProcessingResult.Continue : FailureProcessingResult.ProceedWithRollBack;
		}
		#endregion // IFailuresPreprocessor Implementation
	}
}
