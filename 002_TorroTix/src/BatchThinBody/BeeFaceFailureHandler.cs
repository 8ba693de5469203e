namespace BatchThinBody
{
    using Autodesk.Revit.DB;
    using System.Runtime.CompilerServices;


    public partial class BeeFaceFailureHandler : IFailuresPreprocessor
    {
        /// <summary>
        /// Both auto-properties stay null until assigned.
        /// </summary>
        public string ErrorMessage { get; set; }
        public string ErrorSeverity { get; set; }
    }
}
