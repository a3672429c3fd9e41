/*
 * Applies a 3x3 transform to every net node and extern connection of a group, and applies the
 * precomputed inverse on undo. Prepare wraps both directions into one Command, which the base
 * class runs inside the group's operation bracket.
 */
using Welnevan.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using System.Linq;
using System;

namespace Welnevan.GridManager.Commands
{
    public class TransformGridPolygonGroupCommand : GridPolygonGroupCommand
    {
        private readonly Matrix3x3 _transform;

        private readonly Matrix3x3 _inverseTransform;

        public TransformGridPolygonGroupCommand(GridPolygonGroup gpg, Matrix3x3 transform) : base(gpg, true)
        {
            _transform = transform;
            _inverseTransform = transform.Inverse;
        }

        private void DoTransform(Matrix3x3 transform)
        {
            // Groups containing arc segments are rejected with an exception before anything has
            // been changed.
            if (_gpGroup.GetObjects(GMEntities.ArcSegments).Any())
            {
                throw new NotImplementedException("TransformGridPolygonGroupCommand is not yet implemented for arcs!");
            }

            _gpGroup.InvalidateViews();
            // Net components are removed before the nodes move. They are rebuilt and made
            // persistent afterwards, so they match the transformed nodes.
            _gpGroup.KillNetComponents();

            foreach (var node in _gpGroup.AllNetNodes)
            {
                node.Transform(ref transform);
            }

            _gpGroup.ResurrectNetComponents();
            foreach (var gp in _gpGroup)
            {
                foreach (var nc in gp.AllNetComponents)
                {
                    _gpGroup.MakePersistent(nc);
                }

                foreach (var ext in gp.ExternConnections)
                {
                    ext.Transform(ref transform);
                }
            }

            _gpGroup.ExecuteDefaultUpdate();

            // The accumulated transform is right-multiplied here, so an undo multiplies by the
            // inverse and returns it to its earlier value, up to rounding.
            _gpGroup.HiddenTransform *= transform;

            // A snapshot is taken only when a resource watcher exists.
            _gpGroup.ResourceWatcher?.MakeSnapshot();
        }

        protected override void Prepare()
        {
            base.Prepare();
            var cmd = new Command(
                execute: () => DoTransform(_transform),
                unexecute: () => DoTransform(_inverseTransform));

            Commands.Add(cmd);
        }
    }
}
