/*
 * BlockUp variant that copies its size fields on shallow copies and builds its own wireframe. The
 * wireframe is two parallel rectangles: one over the line between the first two calculated
 * vertices, and one offset from it by Depth. Each rectangle spans heights from GlobalD1 to
 * GlobalBalustradingHeight above that line. Its slab contour is a single edge tagged with the
 * block.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using System.Collections.Generic;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class DoubleBlockUp : BlockUp
    {

        public DoubleBlockUp(IViewContext pViewContext = null)
            : base(pViewContext)
        {
        }

         public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            // The cast throws if pObject is not a DoubleBlockUp; a DoubleBlockUpSlab passes.
            DoubleBlockUp doubleBlock = (DoubleBlockUp)pObject;
            mWidth = doubleBlock.mWidth;
            mDepth = doubleBlock.mDepth;
            Height = doubleBlock.Height;
        }

        public override ParametricObject ShallowCopy()
        {
            DoubleBlockUp newBlock = new DoubleBlockUp(base.ViewContext);
            newBlock.ShallowSet(this);

            return newBlock;
        }

        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            base.CreateWireframe(wireframe, group);
            wireframe.BeginOperation(group);
            // Fills mCalculatedVertices before indices 0 and 1 are read below.
            EnsureVerticesGenerated();

            Vect3 bottomOffset = new Vect3(0, 0, BalustradingBlock.GlobalD1);
            Vect3 topOffset = new Vect3(0, 0, BalustradingBlock.GlobalBalustradingHeight);

            // The order matters for the loops and faces. Indices 0–3 run bottom 0→1, up, then back
            // along the top. Indices 4–7 start on the vertex-1 side, so the offset rectangle winds
            // the opposite way.
            List<WireframeVertex> vertices = new List<WireframeVertex>();
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + bottomOffset));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + bottomOffset));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + topOffset));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + topOffset));

            // Depth is given along the block's local y axis and converted to model orientation by
            // TransformOrientation.
            Vect3 depthOffset = TransformOrientation(new Vect3(0, Depth, 0));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + depthOffset + bottomOffset));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + depthOffset + bottomOffset));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[0] + depthOffset + topOffset));
            vertices.Add(wireframe.AddVertex(mCalculatedVertices[1] + depthOffset + topOffset));

            // (i + 1) % 4 closes each loop: for i = 3 the edge runs from index 3 back to 0, and in
            // the second loop from 7 back to 4.
            for (int i = 0; i < 4; i++)
            {
                AddEdge(vertices[i], vertices[(i + 1) % 4], wireframe);
            }
            for (int i = 0; i < 4; i++)
            {
                AddEdge(vertices[4 + i], vertices[4 + (i + 1) % 4], wireframe);
            }

            CreateFace(wireframe, vertices, new int[] { 0, 1, 2, 3 });
            CreateFace(wireframe, vertices, new int[] { 4, 5, 6, 7 });

            wireframe.EndOperation(EndOperationTasks.UpdateFaces);
        }

        protected internal override void CreateSlabContour(WireframeGroup group)
        {
            // Adds one edge from the local corner (Width, 0, Height) down to the local origin,
            // with both points mapped by Transform.
            base.CreateSlabContour(group);

            WireframeVertex topVertex = group.Wireframe.AddVertex(Transform(new Vect3(Width, 0, Height)));
            WireframeVertex originVertex = group.Wireframe.AddVertex(Transform(new Vect3(0, 0, 0)));
            WireframeEdge edge = group.Wireframe.AddEdge(topVertex, originVertex);
            // Tagging the edge with the block under BlockReference lets code that holds the edge
            // reach the block that made it.
            edge.Data[BalustradingRefNames.BlockReference] = this;
        }
    }
}
