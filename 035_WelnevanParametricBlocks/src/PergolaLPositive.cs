/*
 * Pergola variant whose left connection face lies along the -x edge between corners 0 and 1 and
 * carries Depth. Its right face lies along the front edge y = 0 between corners 3 and 0 and
 * carries Width. Changes from this block or from a connected face are mapped onto Width, Depth and
 * the heights, and UpdateCheckedParametersImpl clamps the face values and pushes the results back
 * to both faces. CreateWireframe builds the same eight vertices as the negative variant and tags
 * edges 0–1 and 3–0 as connection edges. The two connection sides become hidden faces while
 * unconnected, and the vertical edge at corner 0 is hidden unless IsStandalone is true.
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
    public class PergolaLPositive : PergolaBlock
    {
        public PergolaLPositive(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Face 0 (left) faces -x and starts with Depth; face 1 (right) faces +y and starts
            // with Width. This order gives the indices that AfterFullDeserializationImpl and
            // CreateWireframe rely on.
            Face01 face00 = new Face01(0, new Vect2(-1, 0), ConnectionSide.PergolaLeft, this);
            face00.RidgeHeight = RidgeHeight;
            face00.EveHeight = EveHeight;
            face00.Width = Depth;
            AddConnectionFace(face00, new OffsetCalculator(LeftTrapezoidFaceOrigo));

            Face01 face01 = new Face01(1, new Vect2(0, 1), ConnectionSide.PergolaRight, this);
            face01.RidgeHeight = RidgeHeight;
            face01.EveHeight = EveHeight;
            face01.Width = Width;
            AddConnectionFace(face01, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        public override ParametricObject ShallowCopy()
        {
            PergolaLPositive copy = new PergolaLPositive(ViewContext);
            copy.ShallowSet(this);
            return copy;
        }

        public override Vect3 LeftTrapezoidFaceOrigo()
        {
            // Midpoint of the -x edge between corners 0 and 1; with Width 4000 and Depth 3500 that
            // is (-2000, -1750) before Transform.
            return Transform(new Vect3(((double)Width/-2), ((double)Depth/-2), 0));
        }

        public override Vect3 RightTrapezoidFaceOrigo()
        {
            // The block origin, which is the midpoint of the front edge between corners 3 and 0.
            return Transform(new Vect3(0, 0, 0));
        }


        /// <summary>
        /// The base call already sets Width. This override also sends the new width to the right
        /// face.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            // Depth and height changes already reach every face through the base.
            base.SetParameterImpl(param, value);
            switch (param)
            {
                case ObjectParameter.Width:
                    Width = (double)value;
                    // Only the right face, which carries Width, gets the new value through its
                    // Depth parameter.
                    foreach (ConnectionFace item in ConnectionFaces.Where(e => !IsLeftConnectionFace(e)))
                        item.UpdateParameters(ObjectParameter.Depth, (double)value);
                    break;
            }
        }

        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            // Faces that are not Face01 are ignored.
            Face01 face = pConnectionFace as Face01;
            if (face == null)
                return;

            // The mapping is the reverse of PergolaLNegative: the left face drives Depth and the
            // right face drives Width. Values are taken without limits.
            if (IsLeftConnectionFace(face))
                Depth = (double)face.Width;
            else
                Width = (double)face.Width;
            EveHeight = (double)face.EveHeight;
            RidgeHeight = (double)face.RidgeHeight;
            TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
            // Each face is synchronized with the changed one and then given its own length: Depth
            // for the left face, Width for the right.
            foreach (ConnectionFace item in ConnectionFaces)
            {
                item.SynchronizeParameters(face);
                item.UpdateParameters(ObjectParameter.Depth, IsLeftConnectionFace(item) ? (double)Depth : (double)Width);
            }
        }

        /// <summary>
        /// Returns null when no value needed clamping, otherwise this block. Both width limits
        /// return the current Depth, so with Depth 3500 a right face width of 3000 sets Width to
        /// 3500 and returns this.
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
            else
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

            // The eave is held between MinimumEveHeight and MaximumRidgeHeight and the ridge
            // between MinimumRidgeHeight and MaximumRidgeHeight; each is clamped on its own.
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
            // TotalHeight is derived from the ridge after clamping.
            TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
            if (result == null)
            {
                foreach (Face01 item in ConnectionFaces)
                {
                    item.SynchronizeParameters(originalFace);
                    item.UpdateParameters(ObjectParameter.Depth, IsLeftConnectionFace(item) ? Depth : Width);
                }
            }
            else
            {
                // When a value was clamped, each face is given the clamped length and both heights
                // after synchronizing, so it matches this block.
                foreach (ConnectionFace item in ConnectionFaces)
                {
                    item.SynchronizeParameters(originalFace);
                    if (IsLeftConnectionFace(item))
                    {
                        item.UpdateParameters(ObjectParameter.Depth, Depth);
                        item.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        item.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                    }
                    else
                    {
                        item.UpdateParameters(ObjectParameter.Depth, Width);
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

            // Ground corners 0 to 3 come in GenerateVerticesImpl order. Vertices 4 to 7 sit above
            // them, at RidgeHeight over corners 0 and 3 and at EveHeight over corners 1 and 2.
            foreach (Vect2 vert in mActVertices)
                allVerts.Add(wireframe.AddVertex(new Vect3(vert.x, vert.y, 0), null));

            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[0].x, mActVertices[0].y, RidgeHeight), null));
            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[1].x, mActVertices[1].y, EveHeight), null));
            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[2].x, mActVertices[2].y, EveHeight), null));
            allVerts.Add(wireframe.AddVertex(new Vect3(mActVertices[3].x, mActVertices[3].y, RidgeHeight), null));

            Connection connLeft = GetConnection(mConnectionFaces[0]);
            Connection connRight = GetConnection(mConnectionFaces[1]);

            // Edge 0–1 lies on the left connection face and edge 3–0 on the right. The far edges
            // 1–2 and 2–3 belong to no connection.
            AddEdge(allVerts[0], allVerts[1], ConnectionFaceEdgeType.GroundEdge, connLeft, wireframe);
            AddEdge(allVerts[1], allVerts[2], wireframe);
            AddEdge(allVerts[2], allVerts[3], wireframe);
            AddEdge(allVerts[3], allVerts[0], ConnectionFaceEdgeType.GroundEdge, connRight, wireframe);

            AddEdge(allVerts[4], allVerts[5], ConnectionFaceEdgeType.RoofEdge, connLeft, wireframe);
            AddEdge(allVerts[5], allVerts[6], wireframe);
            AddEdge(allVerts[6], allVerts[7], wireframe);
            AddEdge(allVerts[7], allVerts[4], ConnectionFaceEdgeType.RoofEdge, connRight, wireframe);

            // The vertical at corner 0, where both connection faces meet, is kept in a variable so
            // it can be hidden below; the other three verticals are wall edges.
            BuildingBlockWireframeEdge backEdge = AddEdge(allVerts[0], allVerts[4], ConnectionFaceEdgeType.BackEdge, connLeft, wireframe);
            AddEdge(allVerts[1], allVerts[5], ConnectionFaceEdgeType.WallEdge, connLeft, wireframe);
            AddEdge(allVerts[2], allVerts[6], ConnectionFaceEdgeType.WallEdge, connRight, wireframe);
            AddEdge(allVerts[3], allVerts[7], ConnectionFaceEdgeType.WallEdge, connRight, wireframe);

            // A standalone block shows this corner edge; otherwise the edge stays in the model but
            // is hidden.
            if (!IsStandalone)
            {
                wireframe.HideEdge(backEdge, true);
            }

            // The two far sides, the top and the bottom are always built.
            CreateFace(wireframe, allVerts, 2, 3, 7, 6);

            CreateFace(wireframe, allVerts, 1, 2, 6, 5);

            CreateFace(wireframe, allVerts, 5, 6, 7, 4);

            CreateFace(wireframe, allVerts, 3, 2, 1, 0);

            // A connection-side face is added, hidden, only while no block is attached to that
            // face.
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
                CreateHiddenFace(wireframe, allVerts, 0, 1, 5, 4);

            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateHiddenFace(wireframe, allVerts, 3, 0, 4, 7);

            wireframe.EndOperation(EndOperationTasks.DeleteOrphanVertices);
        }
    }
}
