// A stand-in for Revit's API, written for this project's callers: a transaction group's status (issue 23).
namespace Autodesk.Revit.DB
{
    public partial class TransactionGroup
    {
        public TransactionStatus GetStatus() => Status;
    }
}
