// Replaces Angus Johnson's Clipper 6.x (namespace ClipperLib): the result tree of a clip (PolyTree, PolyNode: contour, open flag, children) and the intersection record that the project's sorter compares.
using System.Collections.Generic;

namespace ClipperLib
{
    public partial class PolyNode
    {
        public List<IntPoint> Contour { get; } = new List<IntPoint>();
        public List<PolyNode> Childs { get; } = new List<PolyNode>();
        public bool IsOpen { get; set; }
    }

    public partial class IntersectNode
    {
        public IntPoint Pt;
    }
}
