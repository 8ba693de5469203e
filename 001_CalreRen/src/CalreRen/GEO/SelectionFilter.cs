/*
 * Adapts two optional delegates to Revit's ISelectionFilter for picking. One delegate judges
 * elements, and the other judges references at a picked point.
 */
using System;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI.Selection;

namespace CalreRen.GEO;

public class SelectionFilter : ISelectionFilter
{
    private readonly Func<Element, bool> m_eleFunc;
    private readonly Func<Reference, XYZ, bool> m_refAndXyzFunc;

    /// <summary>
    ///     过滤器
    /// </summary>
    /// <param name="eleFunc">允许单个构件的方法</param>
    /// <param name="refAndXyzFunc">允许在这个点的构件</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public SelectionFilter(Func<Element, bool> eleFunc, Func<Reference, XYZ, bool> refAndXyzFunc)
    {
        m_eleFunc = eleFunc;
        m_refAndXyzFunc = refAndXyzFunc;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool AllowElement(Element elem)
    {
        // With no delegate given, AllowElement returns false, so nothing can be picked.
        // AllowReference behaves the same way.
        return m_eleFunc?.Invoke(elem) ?? false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public bool AllowReference(Reference reference, XYZ position)
    {
        return m_refAndXyzFunc?.Invoke(reference, position) ?? false;
    }
}
