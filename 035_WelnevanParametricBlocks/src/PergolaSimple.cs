/*
 * A two-face pergola block that connects only on its left and right, so neighbours exchange its
 * Depth and heights but never its Width. Face updates either copy values directly or clamp them to
 * the min/max limits first, reporting any clamping by returning this block, and then pass the
 * values back to both faces. CreateWireframe builds the same eight-vertex shell as the four-sided
 * block. Its front and back edges carry no connection, the back vertical edges are hidden unless
 * the block is standalone, and the back quad is always created hidden.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Welnevan.Serialization;
using System.Windows;
using System.Xml.Serialization;


namespace Welnevan.ParametricBlocks
{
    public class PergolaSimple : PergolaBlock
    {
        public PergolaSimple(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // CreateWireframe reads these faces by position, 0 for left and 1 for right.
            Face01 lFaceLeft = new Face01(0, new Vect2(-1.0, 0), ConnectionSide.PergolaLeft, this);
            lFaceLeft.RidgeHeight = RidgeHeight;
            lFaceLeft.EveHeight = EveHeight;
            // Both faces span the block's depth, so each face Width starts as Depth.
            lFaceLeft.Width = Depth;
            base.AddConnectionFace(lFaceLeft, new OffsetCalculator(LeftTrapezoidFaceOrigo));

            Face01 lFaceRight = new Face01(1, new Vect2(1.0, 0), ConnectionSide.PergolaRight, this);
            lFaceRight.RidgeHeight = RidgeHeight;
            lFaceRight.EveHeight = EveHeight;
            lFaceRight.Width = Depth;
            base.AddConnectionFace(lFaceRight, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        public override ParametricObject ShallowCopy()
        {
            // The constructor rebuilds the two faces, and ShallowSet then copies the parameters.
            PergolaSimple copy = new PergolaSimple(this.ViewContext);
            copy.ShallowSet(this);
            return copy;
        }                    

        public override Vect3 LeftTrapezoidFaceOrigo()
        {
            // Face origins sit at the side edges halfway along the depth; for Width 4 and Depth 3
            // the left one is (-2, -1.5, 0) before Transform.
            return Transform(new Vect3(-Width / 2, -Depth / 2, 0));
        }

        public override Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(Width / 2, -Depth / 2, 0));
        }

        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            Face01 lFace = pConnectionFace as Face01;
            if (lFace != null)
            {
                // Both faces span the depth, so a face width always becomes Depth, without limit
                // checks; a face that is not a Face01 changes nothing.
                Depth = lFace.Width;
                EveHeight = lFace.EveHeight;
                RidgeHeight = lFace.RidgeHeight;
                // TotalHeight follows the ridge height plus the shared global height offset.
                TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;

                foreach (ConnectionFace lConFace in ConnectionFaces)
                {                   
                    lConFace.SynchronizeParameters(lFace);
                }
            }
        }

        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock buildingBlock = null;
            Face01 lFace = pConnectionFace as Face01;
            if (lFace != null)
            {
                // Each value is clamped separately. Example: with a Depth minimum of 2, a face
                // width of 1.5 sets Depth to 2 and marks this block as changed.
                if (lFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
                {
                    Depth = (double)GetMaxValue(ObjectParameter.Depth);
                    buildingBlock = this;
                }
                else if (lFace.Width < (double)GetMinValue(ObjectParameter.Depth))
                {
                    Depth = (double)GetMinValue(ObjectParameter.Depth);
                    buildingBlock = this;
                }
                else
                    Depth = lFace.Width;

                if (lFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                    buildingBlock = this;
                }
                else if (lFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                    buildingBlock = this;
                }
                else
                    EveHeight = lFace.EveHeight;

                if (lFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                    buildingBlock = this;
                }
                else if (lFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                    buildingBlock = this;
                }
                else
                    RidgeHeight = lFace.RidgeHeight;
                 
                TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;

                // With no clamping, both faces simply synchronise from the source face.
                if (buildingBlock == null)
                {
                    foreach (ConnectionFace lConFace in ConnectionFaces)
                    {
                        lConFace.SynchronizeParameters(lFace);
                    }
                }
                else
                {                   
                    // After clamping, both faces are given the limited values explicitly.
                    foreach (ConnectionFace lConFace in ConnectionFaces)
                    {
                        lConFace.UpdateParameters(ObjectParameter.Depth, Depth);
                        lConFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        lConFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                    }
                }
            }

            return buildingBlock;
        }

        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            wireframe.BeginOperation(group);
            // Ground vertices 0 to 3 come from mActVertices at z = 0, and vertices 4 to 7 lie
            // above them at ridge, eve, eve and ridge height.
            this.EnsureVerticesGenerated();
            List<WireframeVertex> lVertices = new List<WireframeVertex>();

            foreach (Vect2 lV in mActVertices)
                lVertices.Add(wireframe.AddVertex(new Vect3(lV.x, lV.y, 0), null));

            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[0].x, mActVertices[0].y, RidgeHeight), null));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[1].x, mActVertices[1].y, EveHeight), null));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[2].x, mActVertices[2].y, EveHeight), null));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[3].x, mActVertices[3].y, RidgeHeight), null));

            // Position 0 is the left face and position 1 the right face.
            Connection lConnection3 = GetConnection(mConnectionFaces[0]);
            Connection lConnection1 = GetConnection(mConnectionFaces[1]);
           
            AddEdge(lVertices[0], lVertices[1], ConnectionFaceEdgeType.GroundEdge, lConnection3, wireframe);
            // Front and back edges have no connecting face here, so they are added without an edge
            // type or connection.
            AddEdge(lVertices[1], lVertices[2], wireframe);
            AddEdge(lVertices[2], lVertices[3], ConnectionFaceEdgeType.GroundEdge, lConnection1, wireframe);
            AddEdge(lVertices[3], lVertices[0], wireframe);
            AddEdge(lVertices[4], lVertices[5], ConnectionFaceEdgeType.RoofEdge, lConnection3, wireframe);
            AddEdge(lVertices[5], lVertices[6], wireframe);
            AddEdge(lVertices[6], lVertices[7], ConnectionFaceEdgeType.RoofEdge, lConnection1, wireframe);
            AddEdge(lVertices[7], lVertices[4], wireframe);
            // The back vertical edges are kept so they can be hidden when this block is part of a
            // larger assembly.
            BuildingBlockWireframeEdge lBackEdgeLeft = AddEdge(lVertices[0], lVertices[4], ConnectionFaceEdgeType.BackEdge, lConnection3, wireframe);
            AddEdge(lVertices[1], lVertices[5], ConnectionFaceEdgeType.WallEdge, lConnection3, wireframe);
            AddEdge(lVertices[2], lVertices[6], ConnectionFaceEdgeType.WallEdge, lConnection1, wireframe);
            BuildingBlockWireframeEdge lBackEdgeRight = AddEdge(lVertices[3], lVertices[7], ConnectionFaceEdgeType.BackEdge, lConnection1, wireframe);

            if (!IsStandalone)
            {
                wireframe.HideEdge(lBackEdgeLeft, true);
                wireframe.HideEdge(lBackEdgeRight, true);
            }

            // Side walls are drawn only where no block is attached.
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
            {
                WireframeFace lFace = CreateFace(wireframe, lVertices, 0, 1, 5, 4);
            }

            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lVertices, 2, 3, 7, 6);

            // The front wall, roof and ground are always drawn, and the back quad exists only as a
            // hidden face.
            CreateFace(wireframe, lVertices, 1, 2, 6, 5);
            CreateFace(wireframe, lVertices, 5, 6, 7, 4);
            CreateFace(wireframe, lVertices, 3, 2, 1, 0);
            CreateHiddenFace(wireframe, lVertices, 3, 0, 4, 7);
            
            wireframe.EndOperation(EndOperationTasks.Commit | EndOperationTasks.Save);
        }
    }
}
