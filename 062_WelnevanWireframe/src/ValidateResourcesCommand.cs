/*
 * Wraps one validation run as an undoable command by snapshotting every element's resource
 * collection before and after the validator runs. The first execution records both snapshots.
 * Later executions reapply the after-state and undo reapplies the before-state, each time
 * assigning a Clone of the stored collection so the snapshot object itself is not handed to the
 * element.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Welnevan.Wireframe
{
    public class ValidateResourcesCommand : Command
    {
        #region fields

        private readonly IWireframeResourceValidator _validator;
        private readonly IWireframeElementSource _wireframe;

        private readonly Dictionary<WireframeElement, WireframeResourceCollection> _resourcesBefore
            = new Dictionary<WireframeElement, WireframeResourceCollection>();

        private readonly Dictionary<WireframeElement, WireframeResourceCollection> _resourcesAfter
            = new Dictionary<WireframeElement, WireframeResourceCollection>();

        #endregion

        #region ctor

        public ValidateResourcesCommand(
            IWireframeElementSource wireframe,
            IWireframeResourceValidator validator)
        {
            _wireframe = wireframe;
            _validator = validator;
        }

        #endregion

        #region Command

        /// <summary>
        /// Joins faces, edges and vertices with Union, which drops duplicates. The expression is
        /// evaluated again on every use, so each loop in FirstExecuteCore sees the wireframe's
        /// current element set.
        /// </summary>
        private IEnumerable<WireframeElement> AllElements =>
            _wireframe.AllFaces.Union<WireframeElement>(_wireframe.AllEdges).Union(_wireframe.Verts);

        protected override bool FirstExecuteCore()
        {
            foreach (var element in AllElements)
            {
                // The before-snapshot must be taken ahead of Validate, because Validate calls
                // SetValidResource on each element's collection.
                _resourcesBefore[element] = element.ResourceCollection.Clone();
            }

            _validator.Validate(_wireframe);

            foreach (var element in AllElements)
            {
                _resourcesAfter[element] = element.ResourceCollection.Clone();
            }

            return true;
        }

        protected override bool ExecuteCore()
        {
            foreach (var pair in _resourcesAfter)
            {
                pair.Key.ResourceCollection = pair.Value.Clone();
            }

            return true;
        }

        protected override void UnexecuteCore()
        {
            foreach (var pair in _resourcesBefore)
            {
                pair.Key.ResourceCollection = pair.Value.Clone();
            }
        }

        #endregion
    }
}
