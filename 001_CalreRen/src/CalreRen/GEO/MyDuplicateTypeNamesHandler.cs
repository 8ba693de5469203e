using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;

namespace CalreRen.GEO;

/// <summary>
/// Gives the same fixed action for every duplicate type name found. The event arguments are not
/// examined.
/// </summary>
public class MyDuplicateTypeNamesHandler : IDuplicateTypeNamesHandler
{
    private readonly DuplicateTypeAction m_Action;

    /// <summary>
    ///     Constructor accepting an action for the duplicate Type found
    /// </summary>
    /// <param name="myAction">The action to perform when duplicate Type found.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public MyDuplicateTypeNamesHandler(DuplicateTypeAction myAction)
    {
        m_Action = myAction;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public DuplicateTypeAction OnDuplicateTypeNamesFound(DuplicateTypeNamesHandlerArgs args)
    {
        return m_Action;
    }
}
