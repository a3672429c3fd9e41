/*
 * A pergola block with four connection faces (left, right, front and back) that shares its size
 * and heights with attached blocks through those faces. The constructor builds each face from the
 * block's current heights and adds an offset calculator that places the face origin through
 * Transform. When a face changes, UpdateParametersImpl copies its values in directly, while
 * UpdateCheckedParametersImpl first clamps them to the min/max limits. Either way, the result is
 * pushed back out to every face. CreateWireframe draws an eight-vertex shell and leaves out the
 * walls where a neighbour is attached, and ConnectTo sets grid indices relative to the joined
 * block.
 */
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;
using Welnevan.Serialization;
using System.Windows;
using System.Xml.Serialization;
using System.Linq;


namespace Welnevan.ParametricBlocks
{
    public class PergolaMain : PergolaBlock
    {
        public PergolaMain(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Faces are numbered 0 to 3 as left, right, front, back, and CreateWireframe,
            // InitIndices and AfterFullDeserializationImpl read mConnectionFaces by those same
            // positions.
            Face01 lFaceLeft = new Face01(0, new Vect2(-1.0, 0), ConnectionSide.PergolaLeft, this);
            lFaceLeft.RidgeHeight = RidgeHeight;
            lFaceLeft.EveHeight = EveHeight;
            // Left and right faces span the block's depth, so their Width is the block's Depth.
            lFaceLeft.Width = Depth;
            base.AddConnectionFace(lFaceLeft, new OffsetCalculator(LeftTrapezoidFaceOrigo));

            Face01 lFaceRight = new Face01(1, new Vect2(1.0, 0), ConnectionSide.PergolaRight, this);
            lFaceRight.RidgeHeight = RidgeHeight;
            lFaceRight.EveHeight = EveHeight;
            lFaceRight.Width = Depth;
            base.AddConnectionFace(lFaceRight, new OffsetCalculator(RightTrapezoidFaceOrigo));

            Face01 lFaceFront = new Face01(2, new Vect2(0, -1.0), ConnectionSide.PergolaFront, this);
            lFaceFront.RidgeHeight = RidgeHeight;
            lFaceFront.EveHeight = EveHeight;
            // Front and back faces span the block's width instead.
            lFaceFront.Width = Width;
            base.AddConnectionFace(lFaceFront, new OffsetCalculator(FrontTrapezoidFaceOrigo));

            Face01 lFaceBack = new Face01(3, new Vect2(0, 1.0), ConnectionSide.PergolaBack, this);
            lFaceBack.RidgeHeight = RidgeHeight;
            lFaceBack.EveHeight = EveHeight;
            lFaceBack.Width = Width;
            base.AddConnectionFace(lFaceBack, new OffsetCalculator(BackTrapezoidFaceOrigo));
        }

        public override ParametricObject ShallowCopy()
        {
            // The constructor makes fresh faces for the copy, and ShallowSet then takes the
            // parameters from this block.
            PergolaMain copy = new PergolaMain(this.ViewContext);
            copy.ShallowSet(this);
            return copy;
        }                    

        public override Vect3 LeftTrapezoidFaceOrigo()
        {
            // Left face origin sits at the left edge halfway along the depth; for Width 4 and
            // Depth 3 the local point is (-2, -1.5, 0) before Transform.
            return Transform(new Vect3(-Width / 2, -Depth / 2, 0));
        }

        public override Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(Width / 2, -Depth / 2, 0));
        }

        public Vect3 BackTrapezoidFaceOrigo()
        {
            // The back edge lies on the local origin and the block extends toward negative y, so
            // the front face origin is at y = -Depth.
            return Transform(new Vect3(0, 0, 0));
        }

        public Vect3 FrontTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(0, -Depth, 0));
        }

        private bool IsFrontOrBackConnectionFace(ConnectionFace face)
        {
            // Decides whether a face's Width maps to the block's Width (front/back) or its Depth
            // (left/right).
            return face.ConnectionSide == ConnectionSide.PergolaFront || face.ConnectionSide == ConnectionSide.PergolaBack;     
        }

        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            // Values are taken from the face without limit checks, and a face that is not a Face01
            // leaves the block unchanged.
            Face01 lFace = pConnectionFace as Face01;
            if (lFace != null)
            {
                if(IsFrontOrBackConnectionFace(lFace))
                    Width = lFace.Width;
                else
                    Depth = lFace.Width;

                EveHeight = lFace.EveHeight;
                RidgeHeight = lFace.RidgeHeight;
                // TotalHeight is always the ridge height raised by the shared global height
                // offset.
                TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;

                // Each face is synchronised from the source face and then given the block
                // dimension it spans: Width for front and back, Depth for left and right.
                foreach (ConnectionFace lConFace in ConnectionFaces)
                {                   
                    lConFace.SynchronizeParameters(lFace);
                    lConFace.UpdateParameters(ObjectParameter.Depth, IsFrontOrBackConnectionFace(lConFace) ? Width : Depth);
                }
            }
        }

        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            // The base class handles the parameter first, and only Width and Depth need extra face
            // work here; value must be a boxed double or the casts throw.
            base.SetParameterImpl(param, value);

            switch (param)
            {
                case ObjectParameter.Width:
                    Width = (double)value;
                    // Only front and back faces span the width, so left and right faces are not
                    // touched.
                    foreach (ConnectionFace lConFace in ConnectionFaces.Where(e => IsFrontOrBackConnectionFace(e)))
                        lConFace.UpdateParameters(param, (double)value);
                    break;

                case ObjectParameter.Depth:
                    Depth = (double)value;
                    // Left and right faces get the new depth, while front and back faces are sent
                    // the current Width under the Depth parameter.
                    foreach (ConnectionFace lConFace in ConnectionFaces)
                    {
                        if (IsFrontOrBackConnectionFace(lConFace))
                            lConFace.UpdateParameters(ObjectParameter.Depth, Width);
                        else
                            lConFace.UpdateParameters(ObjectParameter.Depth, (double)value);
                    }
                    break;
            }
        }

        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            // Stays null unless some value had to be clamped; a non-null result tells the caller
            // this block altered the requested values.
            BuildingBlock buildingBlock = null;
            Face01 lFace = pConnectionFace as Face01;
            if(lFace != null)
            {
                bool lIsFrontOrBackConnectionFace = IsFrontOrBackConnectionFace(pConnectionFace);

                // The face width is checked against the Depth limits whatever the side, and the
                // clamped value goes to Width or Depth by side. Example: with a Depth maximum of
                // 6, a front face width of 7.5 gives Width = 6 and returns this block.
                if (lFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
                {
                    if(!lIsFrontOrBackConnectionFace)
                        Depth = (double)GetMaxValue(ObjectParameter.Depth);
                    else
                        Width = (double)GetMaxValue(ObjectParameter.Depth);

                    buildingBlock = this;
                }
                else if (lFace.Width < (double)GetMinValue(ObjectParameter.Depth))
                {
                    if (!lIsFrontOrBackConnectionFace)
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                    else
                        Width = (double)GetMinValue(ObjectParameter.Depth);

                    buildingBlock = this;
                }
                else
                {
                    if(!lIsFrontOrBackConnectionFace)
                        Depth = lFace.Width;
                    else
                        Width = lFace.Width;
                }

                // Eve and ridge heights are clamped independently of each other.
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

                // When nothing was clamped, the faces copy the source face as in
                // UpdateParametersImpl.
                if (buildingBlock == null)
                {
                    foreach (ConnectionFace lConFace in ConnectionFaces)
                    {
                        lConFace.SynchronizeParameters(lFace);
                        lConFace.UpdateParameters(ObjectParameter.Depth, IsFrontOrBackConnectionFace(lConFace) ? Width : Depth);
                    }
                }
                else
                {                   
                    // After clamping, the faces receive this block's limited values one by one
                    // rather than the source face's out-of-range ones.
                    foreach (ConnectionFace lConFace in ConnectionFaces)
                    {
                        lConFace.UpdateParameters(ObjectParameter.Depth, IsFrontOrBackConnectionFace(lConFace) ? Width : Depth);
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
            // The indexing below expects mActVertices to hold the four ground corners; these
            // become vertices 0 to 3 at z = 0.
            this.EnsureVerticesGenerated();
            List<WireframeVertex> lVertices = new List<WireframeVertex>();

            foreach (Vect2 lV in mActVertices)
                lVertices.Add(wireframe.AddVertex(new Vect3(lV.x, lV.y, 0), null));

            // Roof vertices 4 to 7 sit above ground vertices 0 to 3, with 4 and 7 at RidgeHeight
            // and 5 and 6 at EveHeight, so the roof slopes from the 0–3 edge down to the 1–2 edge.
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[0].x, mActVertices[0].y, RidgeHeight), null));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[1].x, mActVertices[1].y, EveHeight), null));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[2].x, mActVertices[2].y, EveHeight), null));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[3].x, mActVertices[3].y, RidgeHeight), null));

            Connection lConnectionLeft = GetConnection(mConnectionFaces[0]);
            Connection lConnectionRight = GetConnection(mConnectionFaces[1]);
            Connection lConnectionFront = GetConnection(mConnectionFaces[2]);
            Connection lConnectionBack = GetConnection(mConnectionFaces[3]);

            // Each edge is tagged with the connection of the face it borders: 0–1 left, 1–2 front,
            // 2–3 right and 3–0 back.
            AddEdge(lVertices[0], lVertices[1], ConnectionFaceEdgeType.GroundEdge, lConnectionLeft, wireframe);
            AddEdge(lVertices[1], lVertices[2], ConnectionFaceEdgeType.GroundEdge, lConnectionFront, wireframe);
            AddEdge(lVertices[2], lVertices[3], ConnectionFaceEdgeType.GroundEdge, lConnectionRight, wireframe);
            AddEdge(lVertices[3], lVertices[0], ConnectionFaceEdgeType.GroundEdge, lConnectionBack, wireframe);
            AddEdge(lVertices[4], lVertices[5], ConnectionFaceEdgeType.RoofEdge, lConnectionLeft, wireframe);
            AddEdge(lVertices[5], lVertices[6], ConnectionFaceEdgeType.RoofEdge, lConnectionFront, wireframe);
            AddEdge(lVertices[6], lVertices[7], ConnectionFaceEdgeType.RoofEdge, lConnectionRight, wireframe);
            AddEdge(lVertices[7], lVertices[4], ConnectionFaceEdgeType.RoofEdge, lConnectionBack, wireframe);
            // Vertical corner edges take the left or right connection, falling back to front or
            // back when that side has none.
            AddEdge(lVertices[0], lVertices[4], ConnectionFaceEdgeType.WallEdge, lConnectionLeft ?? lConnectionBack, wireframe);
            AddEdge(lVertices[1], lVertices[5], ConnectionFaceEdgeType.WallEdge, lConnectionLeft ?? lConnectionFront, wireframe);
            AddEdge(lVertices[2], lVertices[6], ConnectionFaceEdgeType.WallEdge, lConnectionRight ?? lConnectionFront, wireframe);
            AddEdge(lVertices[3], lVertices[7], ConnectionFaceEdgeType.WallEdge, lConnectionRight ?? lConnectionBack, wireframe);

            // A wall quad is drawn only when no block is attached to that face, so the walls
            // shared with neighbours are left out.
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
            {
                WireframeFace lFace = CreateFace(wireframe, lVertices, 0, 1, 5, 4);
            }

            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lVertices, 2, 3, 7, 6);

            if (mConnectionFaces[2].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lVertices, 1, 2, 6, 5);

            // Roof and ground quads are always drawn, with the ground listed in reverse order.
            CreateFace(wireframe, lVertices, 5, 6, 7, 4);
            CreateFace(wireframe, lVertices, 3, 2, 1, 0);

            if(mConnectionFaces[3].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lVertices, 3, 0, 4, 7);                    
            
            wireframe.EndOperation(EndOperationTasks.Commit | EndOperationTasks.Save);
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            // After the base class has finished deserialising, the front and back faces (positions
            // 2 and 3) are bound to their origin methods again.
            mOffsetCalculators.Add(mConnectionFaces[2], new OffsetCalculator(FrontTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[3], new OffsetCalculator(BackTrapezoidFaceOrigo));
        }

        public override void ConnectTo(BuildingBlock pBuildingBlock, Connection connection = null)
        {
            base.ConnectTo(pBuildingBlock, connection);

            // The cast throws if the joined block is not a PergolaBlock.
            InitIndices((PergolaBlock)pBuildingBlock);
        }

        private void InitIndices(PergolaBlock block)
        {
            Connection lConnectionLeft = GetConnection(mConnectionFaces[0]);
            Connection lConnectionRight = GetConnection(mConnectionFaces[1]);
            Connection lConnectionFront = GetConnection(mConnectionFaces[2]);
            Connection lConnectionBack = GetConnection(mConnectionFaces[3]);           

            // A connection whose other block is this one, when seen from the joined block, shows
            // which of our faces touches it. If it is our left face, we sit one step above in
            // VerticalIndex; for example, a block at 2 gives 3.
            if (lConnectionLeft != null && lConnectionLeft.AnotherBlock(block) == this)
                VerticalIndex = block.VerticalIndex + 1;
            else if (lConnectionRight != null && lConnectionRight.AnotherBlock(block) == this)
                VerticalIndex = block.VerticalIndex - 1;
            else
                VerticalIndex = block.VerticalIndex;

            // A front-face link puts this block one HorizontalIndex below the joined block and a
            // back-face link one above; otherwise the index is copied unchanged.
            if (lConnectionFront != null && lConnectionFront.AnotherBlock(block) == this)
                HorizontalIndex = block.HorizontalIndex - 1;
            else if (lConnectionBack != null && lConnectionBack.AnotherBlock(block) == this)
                HorizontalIndex = block.HorizontalIndex + 1;
            else
                HorizontalIndex = block.HorizontalIndex;
        }
    }
}
