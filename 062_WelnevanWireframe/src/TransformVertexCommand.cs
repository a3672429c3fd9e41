/*
 * Applies a matrix to one vertex's coordinates as an undoable command. Undo applies the inverse
 * matrix to the current coordinates, and both directions invalidate the query executor of the
 * vertex's group.
 */
using Welnevan.Commands;
using Welnevan.Math.LinearAlgebra;

namespace Welnevan.Wireframe
{
    /// <summary>
    /// Command to transform (scale/change cordinates/move) vertex.
    /// </summary>
    public class TransformVertexCommand : WireframeCommand
    {
        protected WireframeVertex mVertex;
        protected Matrix4x4 mTransform;
        protected Matrix4x4 mInverseTransform;

        public TransformVertexCommand(WireframeVertex pVertex, Matrix4x4 pTransform)
            : base(pVertex.Model, true)
        {
            mVertex = pVertex;
            mTransform = pTransform;
            // The inverse is computed once here. For a translation by (1, 0, 0) it is a
            // translation by (-1, 0, 0), so undo moves the vertex back.
            mInverseTransform = Matrix4x4.Invert(mTransform);
        }

        protected override Command.Result ExecuteImpl()
        {
            base.ExecuteImpl();
            mVertex.Coords = mTransform.HomogeneTransform(mVertex.Coords);
            // The vertex coordinates changed, so the group's query executor is invalidated.
            mVertex.Group.QueryExecutor.Invalidate();
            return Success();
        }

        protected override void UnexecuteImpl()
        {
            base.UnexecuteImpl();
            mVertex.Coords = mInverseTransform.HomogeneTransform(mVertex.Coords);
            mVertex.Group.QueryExecutor.Invalidate();
        }
    }
}
