/*
 * Holds a stack of polygon filters and runs them as a chain: Apply turns the input into an array,
 * feeds each filter's output to the next filter, and returns the final array.
 */
using System.Collections.Generic;
using System.Linq;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools {
  public class GridPolygonFilterStack {
    private Stack<GridPolygonFilterDelegate> _filters = new Stack<GridPolygonFilterDelegate>();

    public void Push(GridPolygonFilterDelegate filter){
      _filters.Push( filter );
    }

    public void Pop(){
      _filters.Pop();
    }

    public void Clear(){
      _filters.Clear();
    }

    public IEnumerable<GridPolygon> Apply(XGridManagerTool tool, IEnumerable<GridPolygon> gridPolygons){
      var qResult = gridPolygons.ToArray();
      // Stack enumeration runs last pushed first, so the newest filter sees the raw input.
      foreach (var filter in _filters) {
        qResult = filter( tool, qResult ).ToArray();
      }
      return qResult;
    }

    public IEnumerable<GridPolygon> Apply(XGridManagerTool tool, GridPolygonGroup gpGroup){
      return Apply(tool, gpGroup.ActiveGridPolygons);
    }
  }
}
