/*
 * Pergola variant whose left connection face lies along the far edge between corners 1 and 2,
 * faces -y and carries Width. Its right face lies along the +x edge between corners 2 and 3 and
 * carries Depth. Changes come either from this block's parameters or from a connected face, and
 * UpdateCheckedParametersImpl clamps the face values, stores them and pushes the results back to
 * both faces. CreateWireframe builds an eight-vertex box: ridge height over corners 0 and 3, eave
 * height over corners 1 and 2, and side faces only where no block is attached.
 */
#region initial usings

using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

#endregion initial usings

namespace Welnevan.ParametricBlocks
{
    public class PergolaLNegative : PergolaBlock
    {
        public PergolaLNegative(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Face 0 (left) faces -y and starts with Width; face 1 (right) faces +x and starts
            // with Depth. The add order gives the indices that AfterFullDeserializationImpl and
            // CreateWireframe use.
            Face01 face00 = new Face01(0, new Vect2(0, -1), ConnectionSide.PergolaLeft, this);
            face00.RidgeHeight = RidgeHeight;
            face00.EveHeight = EveHeight;
            face00.Width = Width;
            AddConnectionFace(face00, new OffsetCalculator(LeftTrapezoidFaceOrigo));

            Face01 face01 = new Face01(1, new Vect2(1, 0), ConnectionSide.PergolaRight, this);
            face01.RidgeHeight = RidgeHeight;
            face01.EveHeight = EveHeight;
            face01.Width = Depth;
            AddConnectionFace(face01, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        public override ParametricObject ShallowCopy()
        {
            PergolaLNegative copy = new PergolaLNegative(ViewContext);
            copy.ShallowSet(this);
            return copy;
        }

        public override Vect3 LeftTrapezoidFaceOrigo()
        {
            // Midpoint of the far edge between corners 1 and 2: x 0, y -Depth.
            return Transform(new Vect3(0, (-1) * Depth, 0));
        }

        public override Vect3 RightTrapezoidFaceOrigo()
        {
            // Midpoint of the +x edge between corners 2 and 3; with Width 4000 and Depth 3500 that
            // is (2000, -1750) before Transform.
            return Transform(new Vect3(Width / 2, (-1) * Depth / 2, 0));
        }

        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            // Only Face01 faces are handled; any other face type leaves the block unchanged.
            Face01 face = pConnectionFace as Face01;
            if (face == null)
                return;

            // The face's width goes to the size it carries: Width for the left face, Depth for the
            // right. Unlike UpdateCheckedParametersImpl, this applies no limits.
            if (IsLeftConnectionFace(face))
                Width = (double)face.Width;
            else
                Depth = (double)face.Width;
            EveHeight = (double)face.EveHeight;
            RidgeHeight = (double)face.RidgeHeight;
            TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
            // Every face is synchronized with the changed one and then given back its own length
            // through its Depth parameter: Width for the left face, Depth for the right.
            foreach (ConnectionFace item in ConnectionFaces)
            {
                item.SynchronizeParameters(face);
                item.UpdateParameters(ObjectParameter.Depth, IsLeftConnectionFace(item) ? (double)Width : (double)Depth);
            }
        }

        /// <summary>
        /// This sends the new width to the left face, which carries Width.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            // The base call already sets Width and sends Depth and height changes to all faces.
            base.SetParameterImpl(param, value);
            switch (param)
            {
                case ObjectParameter.Width:
                    Width = (double)value;
                    foreach (ConnectionFace item in ConnectionFaces.Where(e => IsLeftConnectionFace(e)))
                        item.UpdateParameters(ObjectParameter.Depth, (double)value);
                    break;
            }
        }

        /// <summary>
        /// Returns null when every incoming value lay within its limits, or this block when at
        /// least one value was clamped. The width limits both equal the current Depth, so with
        /// Depth 3500 a left face width of 4000 sets Width to 3500 and returns this.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            Face01 originalFace = pConnectionFace as Face01;
            if (originalFace == null)
            {
                return null;
            }
            BuildingBlock result = null;
            if (IsLeftConnectionFace(originalFace))
            {
                if (originalFace.Width > (double)GetMaxValue(ObjectParameter.Right_Width))
                {
                    Width = (double)GetMaxValue(ObjectParameter.Right_Width);
                    result = this;
                }
                else if (originalFace.Width < (double)GetMinValue(ObjectParameter.Right_Width))
                {
                    Width = (double)GetMinValue(ObjectParameter.Right_Width);
                    result = this;
                }
                else
                    Width = originalFace.Width;
            }
            else
            {
                if (originalFace.Width > (double)GetMaxValue(ObjectParameter.Left_Width))
                {
                    Depth = (double)GetMaxValue(ObjectParameter.Left_Width);
                    result = this;
                }
                else if (originalFace.Width < (double)GetMinValue(ObjectParameter.Left_Width))
                {
                    Depth = (double)GetMinValue(ObjectParameter.Left_Width);
                    result = this;
                }
                else
                    Depth = originalFace.Width;
            }

            // Each height is clamped on its own: the eave between MinimumEveHeight and
            // MaximumRidgeHeight, the ridge between MinimumRidgeHeight and MaximumRidgeHeight. The
            // two can therefore end up different.
            if (originalFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
            {
                EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                result = this;
            }
            else if (originalFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
            {
                EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                result = this;
            }
            else
                EveHeight = originalFace.EveHeight;

            if (originalFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
            {
                RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                result = this;
            }
            else if (originalFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
            {
                RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                result = this;
            }
            else
                RidgeHeight = originalFace.RidgeHeight;
            // TotalHeight follows the ridge after any clamping.
            TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
            if (result == null)
            {
                foreach (Face01 item in ConnectionFaces)
                {
                    item.SynchronizeParameters(originalFace);
                    item.UpdateParameters(ObjectParameter.Depth, IsLeftConnectionFace(item) ? Width : Depth);
                }
            }
            else
            {
                // When a value was clamped, each face is synchronized and then given the clamped
                // length and both clamped heights, so it matches this block.
                foreach (Face01 item in ConnectionFaces)
                {
                    item.SynchronizeParameters(originalFace);
                    if (IsLeftConnectionFace(item))
                    {
                        item.UpdateParameters(ObjectParameter.Depth, Width);
                        item.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        item.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                    }
                    else
                    {
                        item.UpdateParameters(ObjectParameter.Depth, Depth);
                        item.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        item.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                    }
                }
            }
            return result;
        }

        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            // Changes are grouped between BeginOperation and EndOperation, which runs the
            // DeleteOrphanVertices task.
            wireframe.BeginOperation(group);

            EnsureVerticesGenerated();

            List<WireframeVertex> allVerts = new List<WireframeVertex>();

            // Vertices 0 to 3 are the ground corners in GenerateVerticesImpl order. Vertices 4 to
            // 7 sit above them, at RidgeHeight over corners 0 and 3 and at EveHeight over corners
            // 1 and 2.
            foreach (Vect2 vert in mActVertices)
                allVerts.Add(wireframe.AddVertex(new Vect3(vert.x, vert.y, 0), null));

            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[0].x, mActVertices[0].y, RidgeHeight), null));
            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[1].x, mActVertices[1].y, EveHeight), null));
            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[2].x, mActVertices[2].y, EveHeight), null));
            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[3].x, mActVertices[3].y, RidgeHeight), null));

            // The connections of the left face (0) and right face (1) tag the edges that lie on
            // those faces.
            Connection connLeft = GetConnection(mConnectionFaces[0]);
            Connection connRight = GetConnection(mConnectionFaces[1]);
            
            AddEdge(allVerts[0], allVerts[1], wireframe);
            AddEdge(allVerts[1], allVerts[2], ConnectionFaceEdgeType.GroundEdge, connLeft, wireframe);
            AddEdge(allVerts[2], allVerts[3], ConnectionFaceEdgeType.GroundEdge, connRight, wireframe);
            AddEdge(allVerts[3], allVerts[0], wireframe);

            AddEdge(allVerts[4], allVerts[5], wireframe);
            AddEdge(allVerts[5], allVerts[6], ConnectionFaceEdgeType.RoofEdge, connLeft, wireframe);
            AddEdge(allVerts[6], allVerts[7], ConnectionFaceEdgeType.RoofEdge, connRight, wireframe);
            AddEdge(allVerts[7], allVerts[4], wireframe);

            // Only the vertical at corner 2, where the two connection faces meet, is visible; the
            // other three verticals are hidden.
            AddHiddenEdge(allVerts[0], allVerts[4], wireframe);
            AddHiddenEdge(allVerts[1], allVerts[5], ConnectionFaceEdgeType.BackEdge, connLeft, wireframe);
            AddEdge(allVerts[2], allVerts[6], ConnectionFaceEdgeType.WallEdge, connRight, wireframe);
            AddHiddenEdge(allVerts[3], allVerts[7], ConnectionFaceEdgeType.BackEdge, connRight, wireframe);

            // A side face is built only while no block is connected to it; the top and bottom
            // faces are always built.
            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateFace(wireframe, allVerts, 2, 3, 7, 6);

            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
                CreateFace(wireframe, allVerts, 1, 2, 6, 5);
            CreateFace(wireframe, allVerts, 5, 6, 7, 4);

            CreateFace(wireframe, allVerts, 3, 2, 1, 0);

            wireframe.EndOperation(EndOperationTasks.DeleteOrphanVertices);
        }
    }
}
