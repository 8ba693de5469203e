// A stand-in for Revit's API, written for this project's callers: a category's line weights.
using System.Collections.Generic;

namespace Autodesk.Revit.DB
{
    public partial class Category
    {
        private readonly Dictionary<GraphicsStyleType, int> lineWeights = new Dictionary<GraphicsStyleType, int>();

        /// <summary>Sets the line weight of projection or cut lines.</summary>
        public void SetLineWeight(int lineWeight, GraphicsStyleType graphicsStyleType) => lineWeights[graphicsStyleType] = lineWeight;
    }
}
