/*
 * Models a one-sided building block whose plan is a straight front edge closed behind by half of a
 * regular polygon. It is roofed by triangles that rise from the eaves to one apex above the edge's
 * midpoint. Its single Face02 connection face sits on the straight edge, and width, eave and ridge
 * height arrive from a connected face or from SetParameterImpl and are written back to that face.
 * GenerateVerticesImpl lays out the plan in world space in an order that CreateWireframe indexes
 * directly to build a ground ring, an eave ring and the apex.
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
    public class PB010 : BuildingBlock
    {
        /// <summary>
        /// Length of the straight edge; GenerateVerticesImpl uses half of it as the inscribed
        /// radius of the polygonal back, so the block reaches at least Width/2 behind the edge.
        /// </summary>
        private double mWidth = 3000.0;
        /// <summary>
        /// Segment count n: the back is n straight pieces joined at n−1 corners, giving n+2 plan
        /// vertices (7 for the default 5).
        /// </summary>
        private int mNoOfSegments = 5;

        public double Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        public int NoOfSegments
        {
            get { return mNoOfSegments; }
            set { mNoOfSegments = value; }
        }

        public readonly int segmentsMinVal = 5;
        public readonly int segmentsMaxVal = 7;

        /// <summary>
        /// Face 0 sits at the local origin with direction (0,1), pointing away from the polygonal
        /// back, which lies at negative y. The initializer copies the current ridge, eave and width
        /// so face and block start equal, and Shape02FaceOrigo supplies the face's position.
        /// </summary>
        public PB010(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            Face02 cface = new Face02(0, new Vect2(0, 1), ConnectionSide.Neutral, this) { RidgeHeight = RidgeHeight, EveHeight = EveHeight, Width = Width };
            AddConnectionFace(cface, new OffsetCalculator(Shape02FaceOrigo));
        }

        /// <summary>
        /// Clears the offset table first, then pairs the restored face 0 with a new origin
        /// calculator bound to this instance.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(Shape02FaceOrigo));


        }

        /// <summary>
        /// Attribute names must match those read in Deserialize; TotalHeight is not written.
        /// </summary>
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode node = base.Serialize(pDocument);

            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(node, "noOfSegments", mNoOfSegments);

            return node;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mNoOfSegments = XmlHelper.GetIntAttribute(pNode, "noOfSegments");
        }

        /// <summary>
        /// Copies the four values from another PB010 straight into the fields; other types fail the
        /// cast, and the connection faces are left as they are.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            PB010 blk2 = (PB010)pObject;

            mWidth = blk2.mWidth;
            mRidgeHeight = blk2.mRidgeHeight;
            mEveHeight = blk2.mEveHeight;
            mNoOfSegments = blk2.mNoOfSegments;
        }

        public override ParametricObject ShallowCopy()
        {
            PB010 copy = new PB010(ViewContext);
            copy.ShallowSet(this);
            return copy;
        }

        /// <summary>
        /// World position of the local origin, the straight edge's midpoint, where face 0 is
        /// anchored.
        /// </summary>
        public Vect3 Shape02FaceOrigo()
        {
            return this.Transform(Vect3.Zero);
        }

        /// <summary>
        /// Adopts the face's width and heights without bounds checks, derives TotalHeight as ridge
        /// plus the global offset, and mirrors the face into every connection face. A face that is
        /// not a Face02 is ignored.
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
        /// Clamps the face's width, eave and ridge into this block's bounds and returns this block
        /// if any value was clamped, otherwise null. For example, with a configured maximum width
        /// of 8000 and a face width of 9000, Width becomes 8000 and the block is returned.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock reinsertionRequestingBlock = null;

            Face02 face = pConnectionFace as Face02;

            if (face != null)
            {
                if (face.Width > (double)this.GetMaxValue(ObjectParameter.Width))
                    {
                        this.Width = (double)this.GetMaxValue(ObjectParameter.Width);
                        reinsertionRequestingBlock = this;
                    }
                    else if (face.Width < (double)this.GetMinValue(ObjectParameter.Width))
                    {
                        this.Width = (double)this.GetMinValue(ObjectParameter.Width);
                        reinsertionRequestingBlock = this;
                    }
                    else
                        this.Width = face.Width;

                    // Runs before the eave check because GetMaxValue(EveHeight) is RidgeHeight
                    // minus RidgeEveMinimumDifference, so the eave is bounded against the ridge as
                    // it stands after this call.
                    this.RaiseRidgeTowards(face.RidgeHeight);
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

                    // The ridge is checked last because its minimum is EveHeight plus
                    // RidgeEveMinimumDifference, using the eave just set; an eave of 2500 with a
                    // difference of 500 gives a ridge minimum of at least 3000.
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

                // Without clamping, every face mirrors the incoming face; after clamping, the
                // faces get the adjusted values instead, with the width sent under
                // ObjectParameter.Depth.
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
        /// RidgeHeight and TotalHeight share one lower bound, SegmentsNo returns a boxed int, and
        /// any parameter not listed gets null.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;

                case ObjectParameter.EveHeight:
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;

                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight,
                        EveHeight + BuildingBlock.RidgeEveMinimumDifference);
                case ObjectParameter.SegmentsNo:
                    return this.segmentsMinVal;
            }
            return null;
        }

        /// <summary>
        /// The eave maximum is the smaller of the configured maximum and RidgeHeight minus
        /// RidgeEveMinimumDifference, so eave and ridge bounds depend on each other's current
        /// values.
        /// </summary>
        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;

                case ObjectParameter.EveHeight:
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight,
                        RidgeHeight - BuildingBlock.RidgeEveMinimumDifference);

                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;

                case ObjectParameter.SegmentsNo:
                    return segmentsMaxVal;
            }
            return null;
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.SegmentsNo:
                    return mNoOfSegments;
                default:
                    return base.GetParameter(paramType);
            }
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> retDict = new Dictionary<ObjectParameter, object>();

            retDict.Add(ObjectParameter.Width, this.Width);
            retDict.Add(ObjectParameter.RidgeHeight, this.RidgeHeight);
            retDict.Add(ObjectParameter.EveHeight, this.EveHeight);
            retDict.Add(ObjectParameter.SegmentsNo, this.NoOfSegments);
            retDict.Add(ObjectParameter.TotalHeight, this.TotalHeight);


            return retDict;
        }

        /// <summary>
        /// The unboxing casts need a boxed double, or a boxed int for SegmentsNo; other boxed types
        /// throw InvalidCastException. Width reaches the faces as ObjectParameter.Depth, the
        /// segment count changes only the field, and unlisted parameters are ignored.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {

                case ObjectParameter.Width:
                    this.Width = (double)value;
                    foreach (ConnectionFace fc in this.ConnectionFaces)
                    {
                        fc.UpdateParameters(ObjectParameter.Depth, (double)value);
                    }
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

                case ObjectParameter.SegmentsNo:
                    this.NoOfSegments = (int)value;

                    break;
            }
        }

        /// <summary>
        /// Builds the plan as the edge midpoint, the left end, the n−1 corners from left to right,
        /// then the right end. With Width 3000 and n 5, rdx is 1500 and the step is π/4. The
        /// corners sit at 157.5°, 112.5°, 67.5° and 22.5°, at distance 1500 / cos 22.5° ≈ 1623.6,
        /// with y negated so they lie behind the edge.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>();
            double angularDtsp, pmdistance, currentangle;

            double rdx = this.mWidth / 2;
            angularDtsp = System.Math.PI / (this.mNoOfSegments - 1);
            // Starting half a step below π puts both ends on edge midpoints of a regular
            // 2(n−1)-gon; n must be above 1 for the step's division.
            currentangle = System.Math.PI - angularDtsp / 2;
            // Dividing by cos(step/2) keeps the edge midpoints on the circle of radius rdx, so
            // every straight piece is tangent to it.
            pmdistance = rdx / System.Math.Cos(angularDtsp / 2);


            this.mActVertices.Add(this.Transform(new Vect2(0, 0)));
            this.mActVertices.Add(this.Transform(new Vect2(-rdx, 0)));


            for (int i = 1; i < this.mNoOfSegments; i++)
            {
                this.mActVertices.Add(Transform(new Vect2(pmdistance * System.Math.Cos(currentangle), -pmdistance * System.Math.Sin(currentangle))));
                currentangle -= angularDtsp;
            }

            this.mActVertices.Add(this.Transform(new Vect2(rdx, 0)));
        }

        /// <summary>
        /// Adds a ground ring at z 0 and a raised ring in which index 0 becomes the apex at
        /// RidgeHeight and every other vertex sits at EveHeight, all in one committed wireframe
        /// operation. Ground vertex i is vertices[i] and its raised copy is vertices[i + L]; for n
        /// 5, L is 7, the apex is vertices[7] and the right eave end is vertices[13].
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> vertices = new List<WireframeVertex>();
            List<WireframeVertex> roofEdgeStack = new List<WireframeVertex>();

            wireframe.BeginOperation(group);

            this.EnsureVerticesGenerated();

            WireframeVertex vertex;

            int ltotalcount = this.mActVertices.Count;

            foreach (Vect2 vtx in this.mActVertices)
            {
                vertex = wireframe.AddVertex(new Vect3(vtx.x, vtx.y, 0), null);
                vertices.Add(vertex);
            }


            for (int i = 0; i < this.mActVertices.Count; i++)
            {
                if (i == 0)
                    vertex = wireframe.AddVertex(new Vect3(this.mActVertices[i].x, this.mActVertices[i].y, this.RidgeHeight), null);
                else
                {
                    vertex = wireframe.AddVertex(new Vect3(this.mActVertices[i].x, this.mActVertices[i].y, this.EveHeight), null);
                    // roofEdgeStack collects ground vertices 1 to L−1, so the face built from it
                    // at the end is the floor outline.
                    roofEdgeStack.Add(vertices[i]);
                }
                vertices.Add(vertex);
            }

            Connection connection = this.GetConnection(this.mConnectionFaces[0]);



            this.AddEdge(vertices[1], vertices[ltotalcount - 1], ConnectionFaceEdgeType.GroundEdge, connection, wireframe);
            this.AddEdge(vertices[1], vertices[ltotalcount + 1], ConnectionFaceEdgeType.WallEdge, connection, wireframe);
            this.AddEdge(vertices[ltotalcount - 1], vertices[ltotalcount * 2 - 1], ConnectionFaceEdgeType.WallEdge, connection, wireframe);

            this.AddEdge(vertices[ltotalcount + 1], vertices[ltotalcount], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);
            this.AddEdge(vertices[2 * ltotalcount - 1], vertices[ltotalcount], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);

            // For each back piece, adds its ground and eave edges. From i 2 onward it also adds
            // the corner's vertical edge and its edge to the apex; vertex 1 got these above, and
            // L−1 is never reached as i.
            for (int i = 1; i < ltotalcount - 1; i++)
            {
                this.AddEdge(vertices[i], vertices[i + 1], wireframe);
                this.AddEdge(vertices[i + ltotalcount], vertices[i + ltotalcount + 1], wireframe);

                if (i > 1)
                {

                    AddEdge(vertices[i], vertices[i + ltotalcount], wireframe);
                    AddEdge(vertices[ltotalcount], vertices[i + ltotalcount], wireframe);
                }

            }

            for (int i = 1; i < ltotalcount - 1; i++)
            {
                this.CreateFace(wireframe, vertices, new int[] { i, i + 1, i + ltotalcount + 1, i + ltotalcount });

                this.CreateFace(wireframe, vertices, new int[] { i + ltotalcount, i + ltotalcount + 1, ltotalcount });
            }

            roofEdgeStack.Reverse();

            wireframe.AddFace(roofEdgeStack, null);


            wireframe.EndOperation(EndOperationTasks.Commit);
        }

        /// <summary>
        /// Places the width dimension along y = −Width/2, the lowest point of the inscribed circle,
        /// the eave height at that line's right end, and the ridge height at the straight edge's
        /// right end.
        /// </summary>
        public override void CreateDimensions()
        {
            this.mDimensions.Clear();

            Vect2 start = Transform(new Vect2(-(Width / 2), -(Width / 2)));
            Vect2 end = Transform(new Vect2(Width / 2, -(Width / 2)));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, 0), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0))
                , ObjectParameter.Width, this, false, false));


            start = Transform(new Vect2(Width / 2, -(Width / 2)));
            end = start;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, EveHeight), TransformOrientation(new Vect3(0, 0, 0))
                    , ObjectParameter.EveHeight, this, false, false));


            start = Transform(new Vect2((Width / 2), 0));
            end = start;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, RidgeHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0))
                    , ObjectParameter.RidgeHeight, this, false, false));


        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB010;
        }

    }

}
