/*
 * Exposes an object selection tool's selection handlers: all of them, the active one, and separate
 * enumerations for single and multi selection.
 */
using System.Collections.Generic;

namespace Welnevan.VisualModeler3.Utils
{
    public interface IHandlerSource
    {
        #region Properties

        IEnumerable<ObjectSelectionTool.SelectionHandler> AllHandlers { get; }
        ObjectSelectionTool.SelectionHandler ActiveSelectionHandler { get; }

        #endregion

        #region Methods

        IEnumerable<ObjectSelectionTool.SelectionHandler> EnumerateSingleSelectionHandlers();
        IEnumerable<ObjectSelectionTool.SelectionHandler> EnumerateMultiSelectionHandlers();

        #endregion
    }
}
