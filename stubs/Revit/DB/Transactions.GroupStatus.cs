// A stand-in for Revit's API, written for this project's callers: a transaction group's status.
namespace Autodesk.Revit.DB
{
    public partial class TransactionGroup
    {
        public TransactionStatus GetStatus() => Status;
    }
}
