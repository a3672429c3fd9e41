/*
 * Models a rectangular building block, Width across and Depth long, with a gable roof whose ridge
 * runs front to back over the middle of the width. Two Face02 connection faces sit on the front
 * edge (local y 0) and the back edge (y −Depth). Their width, eave and ridge values are adopted or
 * clamped in UpdateParametersImpl and UpdateCheckedParametersImpl and pushed back to both faces.
 * GenerateVerticesImpl fixes a six-point plan order that CreateWireframe indexes directly, and
 * CreateWireframe leaves out the gable wall at any end whose face has a connected block.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Wireframe;
using Welnevan.Utils;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
    public class PB011 : BuildingBlock
    {
        /// <summary>
        /// Size across the faces, spanning x −Width/2 to Width/2.
        /// </summary>
        private double mWidth = 4000.0;
        /// <summary>
        /// Length between the two faces along −y; it is kept only on the block and is never sent to
        /// a face.
        /// </summary>
        private double mDepth = 3000.0;
        public double Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        public double Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
        {
            get { return false; }
        }

        /// <summary>
        /// Face 0 points along +y on the front edge and face 1 along −y on the back edge, so both
        /// point outward. Each face starts with the block's current ridge, eave and width, and each
        /// is paired with its own origin calculator.
        /// </summary>
        public PB011(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            Face02 cface = new Face02(0, new Vect2(0, 1), ConnectionSide.Neutral, this);
            Face02 eface = new Face02(1, new Vect2(0, -1), ConnectionSide.Neutral, this);
            cface.RidgeHeight = RidgeHeight;
            cface.EveHeight = EveHeight;
            cface.Width = Width;
            eface.RidgeHeight = RidgeHeight;
            eface.EveHeight = EveHeight;
            eface.Width = Width;
            AddConnectionFace(cface, new OffsetCalculator(Shape02TopFaceOrigo));
            AddConnectionFace(eface, new OffsetCalculator(Shape02BottomFaceOrigo));
        }

        /// <summary>
        /// Clears the table, then re-pairs restored faces 0 and 1 with new front and back
        /// calculators; the index order must match the constructor's.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(Shape02TopFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(Shape02BottomFaceOrigo));

        }

        /// <summary>
        /// Attribute names must match those read in Deserialize; TotalHeight is not written.
        /// </summary>
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode node = base.Serialize(pDocument);

            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "depth", mDepth);
            XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);

            return node;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
        }

        /// <summary>
        /// Copies the four values from another PB011 into the fields; other types fail the cast,
        /// and the faces are left as they are.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            PB011 blk2 = (PB011)pObject;

            mWidth = blk2.mWidth;
            mDepth = blk2.mDepth;
            mRidgeHeight = blk2.mRidgeHeight;
            mEveHeight = blk2.mEveHeight;
        }

        public override ParametricObject ShallowCopy()
        {
            PB011 copy = new PB011(ViewContext);
            copy.ShallowSet(this);
            return copy;
        }

        public Vect3 Shape02TopFaceOrigo()
        {
            return this.Transform(Vect3.Zero);
        }

        /// <summary>
        /// World position of the back edge midpoint, local (0, −3000, 0) for the default Depth,
        /// where face 1 is anchored.
        /// </summary>
        public Vect3 Shape02BottomFaceOrigo()
        {
            return this.Transform(new Vect3(0, -Depth, 0));
        }

        /// <summary>
        /// Adopts the face's width and heights without bounds checks and mirrors the face into both
        /// faces; Depth stays as it is.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            Face02 face = pConnectionFace as Face02;
            if (face != null)
            {
                Width = face.Width;
                EveHeight = face.EveHeight;
                RidgeHeight = face.RidgeHeight;
                TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;

                foreach (Face02 fc in ConnectionFaces)
                {
                    fc.SynchronizeParameters(face);
                }
            }
        }

        /// <summary>
        /// Clamps the face's values into bounds and returns this block if any value was clamped,
        /// else null. The face width is checked against the Depth range, the parameter under which
        /// the block's width is sent to faces.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock reinsertionRequestingBlock = null;

            Face02 face = pConnectionFace as Face02;

            if (face != null)
            {
                if (face.Width > (double)this.GetMaxValue(ObjectParameter.Depth))
                {
                    this.Width = (double)this.GetMaxValue(ObjectParameter.Depth);
                    reinsertionRequestingBlock = this;
                }
                else if (face.Width < (double)this.GetMinValue(ObjectParameter.Depth))
                {
                    this.Width = (double)this.GetMinValue(ObjectParameter.Depth);
                    reinsertionRequestingBlock = this;
                }
                else
                    this.Width = face.Width;

                // Capping the ridge first makes GetMaxValue(EveHeight), which subtracts
                // RidgeEveMinimumDifference from RidgeHeight, bound the eave against the incoming
                // ridge. An incoming ridge of 5000 with a difference of 500 caps the eave at 4500
                // or the configured maximum, whichever is lower.
                this.RidgeHeight = System.Math.Min(face.RidgeHeight, (double)this.GetMaxValue(ObjectParameter.RidgeHeight));
                if (face.EveHeight > (double)this.GetMaxValue(ObjectParameter.EveHeight))
                {
                    this.EveHeight = (double)this.GetMaxValue(ObjectParameter.EveHeight);
                    reinsertionRequestingBlock = this;
                }
                else if (face.EveHeight < (double)this.GetMinValue(ObjectParameter.EveHeight))
                {
                    this.EveHeight = (double)this.GetMinValue(ObjectParameter.EveHeight);
                    reinsertionRequestingBlock = this;
                }
                else
                    this.EveHeight = face.EveHeight;

                // Checked after the eave because its minimum is EveHeight plus
                // RidgeEveMinimumDifference, using the eave just set.
                if (face.RidgeHeight > (double)this.GetMaxValue(ObjectParameter.RidgeHeight))
                {
                    this.RidgeHeight = (double)this.GetMaxValue(ObjectParameter.RidgeHeight);
                    reinsertionRequestingBlock = this;
                }
                else if (face.RidgeHeight < (double)this.GetMinValue(ObjectParameter.RidgeHeight))
                {
                    this.RidgeHeight = (double)this.GetMinValue(ObjectParameter.RidgeHeight);
                    reinsertionRequestingBlock = this;
                }
                else
                    this.RidgeHeight = face.RidgeHeight;

                this.TotalHeight = this.RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;

                // With no clamp, both faces mirror the incoming face; once clamped, both faces
                // receive the adjusted values, with the width sent under ObjectParameter.Depth.
                if (reinsertionRequestingBlock == null)
                {
                    foreach (ConnectionFace fc in this.ConnectionFaces)
                    {
                        fc.SynchronizeParameters(face);

                    }


                }
                else
                {
                    foreach (ConnectionFace fc in this.ConnectionFaces)
                    {
                        fc.UpdateParameters(ObjectParameter.Depth, this.Width);
                        fc.UpdateParameters(ObjectParameter.EveHeight, this.EveHeight);
                        fc.UpdateParameters(ObjectParameter.RidgeHeight, this.RidgeHeight);

                    }

                }


            }


            return reinsertionRequestingBlock;
        }

        /// <summary>
        /// Depth and Width have separate configured ranges, and any parameter not listed gets null.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;

                case ObjectParameter.EveHeight:
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;

                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight,
                        EveHeight + BuildingBlock.RidgeEveMinimumDifference);
            }
            return null;
        }

        /// <summary>
        /// The eave maximum shrinks with the current ridge, while the ridge minimum in GetMinValue
        /// grows with the current eave, so each bound follows the other value's present state.
        /// </summary>
        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;

                case ObjectParameter.EveHeight:
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight,
                        RidgeHeight - BuildingBlock.RidgeEveMinimumDifference);

                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
            }
            return null;
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return this.mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
                default:
                    return base.GetParameter(paramType);
            }
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> retDict = new Dictionary<ObjectParameter, object>();

            retDict.Add(ObjectParameter.Depth, this.Depth);
            retDict.Add(ObjectParameter.Width, this.Width);
            retDict.Add(ObjectParameter.RidgeHeight, this.RidgeHeight);
            retDict.Add(ObjectParameter.EveHeight, this.EveHeight);
            retDict.Add(ObjectParameter.TotalHeight, this.TotalHeight);


            return retDict;
        }

        /// <summary>
        /// The casts need a boxed double. Depth changes only the field, the heights go to both
        /// faces under their own parameter, and Width reaches the faces as ObjectParameter.Depth.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {

                case ObjectParameter.Depth:
                    this.Depth = (double)value;

                    break;
                case ObjectParameter.RidgeHeight:
                    this.RidgeHeight = (double)value;
                    this.TotalHeight = this.RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                    foreach (ConnectionFace fc in this.ConnectionFaces)
                    {
                        fc.UpdateParameters(param, (double)value);
                    }
                    break;

                case ObjectParameter.EveHeight:
                    this.EveHeight = (double)value;
                    foreach (ConnectionFace fc in this.ConnectionFaces)
                    {
                        fc.UpdateParameters(param, (double)value);
                    }

                    break;

                case ObjectParameter.Width:

                    this.Width = (double)value;

                    foreach (ConnectionFace fc in this.ConnectionFaces)
                    {
                        fc.UpdateParameters(ObjectParameter.Depth, (double)value);
                    }

                    break;


            }
        }

        /// <summary>
        /// The order is fixed as front-left, back-left, back-middle, back-right, front-right,
        /// front-middle, all in world space. CreateWireframe raises indices 2 and 5 to the ridge
        /// and refers to every index by number.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            this.mActVertices = new List<Vect2>();
            this.mActVertices.Add(this.Transform(new Vect2(-Width / 2, 0)));//outer top, left
            this.mActVertices.Add(this.Transform(new Vect2(-Width / 2, -Depth)));//outer bottom left
            this.mActVertices.Add(this.Transform(new Vect2(0, -Depth)));//middle bottom
            this.mActVertices.Add(this.Transform(new Vect2(Width / 2, -Depth)));//outer bottom right
            this.mActVertices.Add(this.Transform(new Vect2(Width / 2, 0)));//outer top, right
            this.mActVertices.Add(this.Transform(new Vect2(0, 0)));//middle top
        }

        /// <summary>
        /// Adds ground vertices 0–5 and raised vertices 6–11, where 8 and 11 sit at RidgeHeight
        /// over the back and front middles and the rest at EveHeight. Ground vertices 2 and 5 only
        /// place the ridge ends and get no edges. Everything runs in one wireframe operation that
        /// is committed at the end.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> vertices = new List<WireframeVertex>();

            wireframe.BeginOperation(group);

            this.EnsureVerticesGenerated();

            WireframeVertex vertex;

            foreach (Vect2 vtx in this.mActVertices)
            {
                vertex = wireframe.AddVertex(new Vect3(vtx, 0), null);
                vertices.Add(vertex);
            }

            for (int i = 0; i < this.mActVertices.Count; i++)
            {
                if (i == 2 || i == 5)
                    vertex = wireframe.AddVertex(new Vect3(this.mActVertices[i].x, this.mActVertices[i].y, this.RidgeHeight), null);
                else
                    vertex = wireframe.AddVertex(new Vect3(this.mActVertices[i].x, this.mActVertices[i].y, this.EveHeight), null);

                vertices.Add(vertex);
            }

            Connection connection = this.GetConnection(this.mConnectionFaces[0]);
            Connection connection2 = this.GetConnection(this.mConnectionFaces[1]);

            // On the ground ring, sides 0–1 and 3–4 are plain, 1–3 is the back ground edge on face
            // 1's connection, and 4–0 is the front one on face 0's.
            this.AddEdge(vertices[0], vertices[1], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            this.AddEdge(vertices[1], vertices[3], ConnectionFaceEdgeType.GroundEdge, connection2, wireframe);
            this.AddEdge(vertices[3], vertices[4], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            this.AddEdge(vertices[4], vertices[0], ConnectionFaceEdgeType.GroundEdge, connection, wireframe);

            // At eave level, 6–7 and 9–10 are the side eaves, while 7–8–9 and 10–11–6 are the
            // gable roof lines on the back and front connections.
            this.AddEdge(vertices[6], vertices[7], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            this.AddEdge(vertices[7], vertices[8], ConnectionFaceEdgeType.RoofEdge, connection2, wireframe);
            this.AddEdge(vertices[8], vertices[9], ConnectionFaceEdgeType.RoofEdge, connection2, wireframe);
            this.AddEdge(vertices[9], vertices[10], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            this.AddEdge(vertices[10], vertices[11], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);
            this.AddEdge(vertices[11], vertices[6], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);

            // Each corner post takes the connection of the end it stands on; 8–11 is the ridge.
            this.AddEdge(vertices[0], vertices[6], ConnectionFaceEdgeType.WallEdge, connection, wireframe);
            this.AddEdge(vertices[1], vertices[7], ConnectionFaceEdgeType.WallEdge, connection2, wireframe);
            this.AddEdge(vertices[3], vertices[9], ConnectionFaceEdgeType.WallEdge, connection2, wireframe);
            this.AddEdge(vertices[4], vertices[10], ConnectionFaceEdgeType.WallEdge, connection, wireframe);
            this.AddEdge(vertices[8], vertices[11], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            // The faces are the left wall, the back gable, the right wall, the front gable, the
            // two roof slopes meeting on 8–11, and the floor 4, 3, 1, 0.
            this.CreateFace(wireframe, vertices, new int[] { 0, 1, 7, 6 });

            // A gable wall is built only when no block is connected to that face, so a joined end
            // stays open.
            if (this.mConnectionFaces[1].ConnectedBuildingBlock == null)
                this.CreateFace(wireframe, vertices, new int[] { 1, 3, 9, 8, 7 });

            this.CreateFace(wireframe, vertices, new int[] { 3, 4, 10, 9 });

            if (this.mConnectionFaces[0].ConnectedBuildingBlock == null)
                this.CreateFace(wireframe, vertices, new int[] { 4, 0, 6, 11, 10 });

            this.CreateFace(wireframe, vertices, new int[] { 6, 7, 8, 11 });
            this.CreateFace(wireframe, vertices, new int[] { 9, 10, 11, 8 });
            this.CreateFace(wireframe, vertices, new int[] { 4, 3, 1, 0 });


            wireframe.EndOperation(EndOperationTasks.Commit);
        }

        /// <summary>
        /// Width runs along the back edge offset by −Spacing in y, and Depth along the left side
        /// offset by −Spacing in x. The eave height stands at the back-right corner and the ridge
        /// height at the front middle.
        /// </summary>
        public override void CreateDimensions()
        {

            this.mDimensions.Clear();

            Vect2 start = Transform(new Vect2(-Width / 2, -Depth));
            Vect2 end = Transform(new Vect2(Width / 2, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0))
                , ObjectParameter.Width, this, false, false));


            start = Transform(new Vect2(-(Width / 2), 0));
            end = Transform(new Vect2(-(Width / 2), -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(-(ParametricObjectDimension.Spacing), 0, 0.0))
                , ObjectParameter.Depth, this, false, false));


            start = Transform(new Vect2((Width / 2), -(Depth)));
            end = start;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0.0, -(ParametricObjectDimension.Spacing), 0.0))
                    , ObjectParameter.EveHeight, this, false, false));


            start = Transform(new Vect2(0, 0));
            end = start;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0.0))
                    , ObjectParameter.RidgeHeight, this, false, false));

        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB011;
        }



    }
}
