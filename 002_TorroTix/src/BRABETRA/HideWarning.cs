/*
 * Handles Revit's FailuresProcessing event by checking the failure accessor's severity. At Warning
 * level each message is deleted and logged; at any other level each message is logged and the
 * transaction is rolled back instead of committed. The name passed to the constructor is used only
 * in the log, alongside the name the accessor reports.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI;
using CalreRen;

namespace BRABETRA
{
    public class HideWarning
    {
        private string m_TransactionName;
        public HideWarning(string transactionName)
        {
            m_TransactionName = transactionName;
        }
        public void OnFailuresProcessing(Object sender, FailuresProcessingEventArgs e)
        {
            BRIRODORRevitLog.WriteToLog(
                "?? HideWarning.OnFailuresProcessing: " +
                "transaction: " + m_TransactionName);

            FailuresAccessor fa = e.GetFailuresAccessor();

            string transactionName = fa.GetTransactionName();
            BRIRODORRevitLog.WriteToLog( "Transaction: " + transactionName );

            IList<FailureMessageAccessor> failures = fa.GetFailureMessages();
            // Starts true, so a pass with no messages, or with only deleted warnings, commits.
            bool success = true;

            foreach( FailureMessageAccessor failure in failures )
            {
                FailureDefinitionId id = failure.GetFailureDefinitionId();
                // Severity comes from the accessor rather than from the message, so every message
                // in this loop falls into the same case.
                FailureSeverity fseverity = fa.GetSeverity();
                string description = failure.GetDescriptionText();

                Debug.Print( "   {0}: {1}: {2}", id.Guid, fseverity,
                    description );
                switch( fseverity )
                {
                    case FailureSeverity.Warning:
                        fa.DeleteWarning(failure);
                        BRIRODORRevitLog.WriteToLog(
                            "   deleted failure message: " 
                            + description);
                        break;
                    default:
                        BRIRODORRevitLog.WriteToLog( 
                            "   failure message: " + description);
                        success = false;
                        break;
                }
            }
            // Commit keeps the transaction with its warnings removed; a rollback undoes the whole
            // transaction once any non-warning severity was seen.
            e.SetProcessingResult( success
              ? FailureProcessingResult.ProceedWithCommit
              : FailureProcessingResult.ProceedWithRollBack );
        }
    }
}
