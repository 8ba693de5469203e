/*
 * Wraps a callback as a Revit external event. The constructor registers this handler through
 * ExternalEvent.Create and stores the delegate. apply raises the event, and Revit later calls
 * Execute with the UIApplication, which runs the delegate if one was given and discards any
 * exception it throws.
 */
using System;
using Autodesk.Revit.UI;

namespace SlopePipe
{
    public class ExecuteEvent : IExternalEventHandler
    {
        public delegate void FuncHandler(UIApplication uiApp);
        private string guid;
        private ExternalEvent eventHandler;
        private FuncHandler func = null;

        public ExecuteEvent(FuncHandler func)
        {
            this.guid = Guid.NewGuid().ToString();
            this.eventHandler = ExternalEvent.Create(this);
            this.func = func;
        }

        public void Execute(UIApplication app)
        {
            try
            {
                if (func != null)
                    func(app);
            }
            catch(Exception e)
            {

            }
        }
        public void apply()
        {
            if (eventHandler != null)
            {
                eventHandler.Raise();
            }
        }

        public string GetName()
        {
            return "ExternalEventSamples";
        }
    }
}
