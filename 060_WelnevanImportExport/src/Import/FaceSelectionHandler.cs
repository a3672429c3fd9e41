/*
 * Selection handler whose CanSelect accepts every node, whatever the multiselection or lasso mode.
 */
using static Welnevan.VisualModeler3.Utils.ObjectSelectionTool;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ImportExport.Import
{
  public class FaceSelectionHandler
    : SelectionHandler
  {
    protected override bool CanSelect(VisualNode node, bool multiselection, bool isLasso)
    {
      return true;
    }
  }
}
