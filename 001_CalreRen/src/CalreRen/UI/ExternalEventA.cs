/*
 * Queues an action to run in Revit's API context. Raise stores the delegate and signals the event
 * that the constructor created, then Revit calls Execute, which runs the delegate and shows any
 * exception in a dialog.
 */
using System;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System.IO;


namespace CalreRen.UI
{
    public class ExternalEventA : IExternalEventHandler
    {
        ExternalEvent ExternalEvent;
        private Action<UIApplication> Action;
        public ExternalEventA()
        {
            ExternalEvent = ExternalEvent.Create(this);
        }
        public void Execute(UIApplication app)
        {
            try
            {
                if (Action != null)
                    Action(app);

            }
            catch (Exception ud)
            {
                CShow.EShow(ud);
            }
        }

        public void Raise(Action<UIApplication> a)
        {
            // This overwrites any pending delegate, so two Raise calls before Execute runs will
            // run only the second one.
            Action = a;
            ExternalEvent.Raise();
        }

        public string GetName()
        {
            return "ExternalEventApply";
        }
    }
}
