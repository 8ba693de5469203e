// A stand-in for Revit's API, written for this project's callers: command attributes and API exceptions.
using System;

namespace Autodesk.Revit.Attributes
{
    public enum TransactionMode { Automatic, Manual, ReadOnly }
    public enum RegenerationOption { Automatic, Manual }
    public enum JournalingMode { UsingCommandData, NoCommandData }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode) { Mode = mode; }
        public TransactionMode Mode { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option) { Option = option; }
        public RegenerationOption Option { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public partial class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode) { Mode = mode; }
        public JournalingMode Mode { get; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public partial class ApplicationException : System.ApplicationException
    {
        public ApplicationException(string message) : base(message) { }
    }

    public partial class OperationCanceledException : ApplicationException
    {
        public OperationCanceledException(string message) : base(message) { }
    }

    public partial class InvalidOperationException : ApplicationException
    {
        public InvalidOperationException(string message) : base(message) { }
    }

    public partial class ModificationOutsideTransactionException : InvalidOperationException
    {
        public ModificationOutsideTransactionException(string message) : base(message) { }
    }

    public partial class ArgumentException : ApplicationException
    {
        public ArgumentException(string message) : base(message) { }
    }

    public partial class ArgumentsInconsistentException : ArgumentException
    {
        public ArgumentsInconsistentException(string message) : base(message) { }
    }
}
