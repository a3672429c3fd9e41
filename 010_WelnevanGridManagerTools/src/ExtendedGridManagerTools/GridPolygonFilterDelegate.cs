using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    /// <summary>
    /// Defines a filter for the polygons to be used in the select operation.
    /// </summary>
    public delegate IEnumerable<GridPolygon> GridPolygonFilterDelegate(XGridManagerTool tool, IEnumerable<GridPolygon> inputPolygons);
}
