/*
 * External event handler holding a settable UIApplication action and a privately set name.
 */
using System;
using Autodesk.Revit.UI;

namespace MellaLia
{
    public partial class CreateExternalEvent : IExternalEventHandler
    {
        public string Name { get; private set; }
        public Action<UIApplication> ExecuteAction { get; set; }
    }
}
