using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.VisualModeler3.Utils
{
    /// <summary>
    /// Manages this form of the Strategy pattern (by Gamma et al):
    /// "...how might a GraphicsTool place a graphic without hard-coding
    /// a constraint in the GUI Framework and stymying reuse ..."
    /// </summary>
    public interface ISelectionGroupManager
    {
        /// <summary>
        /// Get an <see cref="ISelectionGroup"/> object that represents the group
        /// of selectable objects to which the <paramref name="element"/> belongs.
        /// </summary>
        /// <param name="element">Any ProjectElement that is potentially selectable.</param>
        ISelectionGroup GetGroup(ProjectElement element);

        /// <summary>
        /// Does the previously-selected object (or group of types) regard the selection of
        /// the new group as extending that selection (e.g. to multiple or group)?
        /// </summary>
        /// <param name="previousGroups">Enumeration of Groups containing the objects that 
        ///     are already selected prior to adding the new selection.</param>
        /// <param name="currentGroup">The <see cref="ISelectionGroup"/> of the new selection.</param>
        bool CanExtendSelection(IEnumerable<ISelectionGroup> previousGroups,
                                ISelectionGroup currentGroup);
    }
}
