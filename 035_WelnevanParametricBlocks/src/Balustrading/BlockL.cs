/*
 * Models an L-shaped balustrade block whose two legs, LeftWidth and RightWidth, are the only sizes
 * and are bound to two connection faces. Width changes come in through the faces
 * (UpdateParametersImpl, UpdateCheckedParametersImpl) or through SetParameterImpl, and
 * SetParameterImpl writes the new value back to the matching face so both sides stay in step. In
 * the block's local frame the inner corner is at the origin, the left face lies on x = 0 and the
 * right face lies on y = 0. GenerateVerticesImpl caches the outer polyline (0,-L), (R,-L), (R,0)
 * in mCalculatedVertices. The rail wireframe, slab contour and dimension code read that cache
 * after calling EnsureVerticesGenerated.
 */
using System;
using System.Collections.Generic;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// Represents an L-shaped block with one right angle.
    /// </summary>
    public class BlockL : BalustradingBlock
    {
        #region Fields
        // Back references for consistency management.
        [RefAttribute]
        private BalustradingConnectionFace _leftTrapezoidFace;
        /// <summary>
        /// Right-hand face, registered second, so after deserialization it is expected at
        /// mConnectionFaces[1].
        /// </summary>
        [RefAttribute]
        private BalustradingConnectionFace _rightTrapezoidFace;

        /// <summary>
        /// Length of the leg along local x. The private setter does no clamping; range checks
        /// happen only in UpdateCheckedParametersImpl.
        /// </summary>
        private double mRightWidth = 1500;
        public double RightWidth
        {
            get { return mRightWidth; }
            private set
            {
                mRightWidth = value;
            }
        }

        /// <summary>
        /// Length of the leg along local y, measured downward from the inner corner to y =
        /// -LeftWidth.
        /// </summary>
        private double mLeftWidth = 1500;
     
public double LeftWidth
        {
            get { return mLeftWidth; }
            private set
            {
                mLeftWidth = value;
            }
        }

        /// <summary>
        /// Inclusive clamp limits that GetMinValue and GetMaxValue return for the two width
        /// parameters.
        /// </summary>
        public readonly double rightWidthMinVal = 300; //world units (mm)        
        public readonly double rightWidthMaxVal = 10000; //world units (mm)        
        public readonly double leftWidthMinVal = 300; //world units (mm)        
        public readonly double leftWidthMaxVal = 10000; //world units (mm)  
        #endregion Fields

        #region Constructors
        // Default c'tor (always required).
        public BlockL(IViewContext pViewContext = null) : base(pViewContext)
        {
            // The left face looks along -x and starts with the default 1500 width. It is added
            // first, which fixes its position in mConnectionFaces.
            _leftTrapezoidFace = new BalustradingConnectionFace(0, new Vect2(-1, 0), ConnectionSide.Neutral, this); _leftTrapezoidFace.Width = LeftWidth;
            AddConnectionFace(_leftTrapezoidFace, new OffsetCalculator(LeftTrapezoidFaceOrigo));

            // The right face looks along +y, at right angles to the left face.
            _rightTrapezoidFace = new BalustradingConnectionFace(0, new Vect2(0, 1), ConnectionSide.Neutral, this); _rightTrapezoidFace.Width = RightWidth;
            AddConnectionFace(_rightTrapezoidFace, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }
        #endregion Constructors

        /// <summary>
        /// Rebinds the offset delegates to this instance. It looks faces up by index, so it depends
        /// on the left face being stored at index 0 and the right face at index 1, the same order
        /// the constructor adds them.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            // Clearing first makes sure each face ends up with exactly one calculator, even if
            // base deserialization already filled the collection.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// Midpoint of the left edge: x = 0, y from -LeftWidth to 0. With LeftWidth 1500 the local
        /// point is (0,-750), which is then moved into world space.
        /// </summary>
        private Vect3 LeftTrapezoidFaceOrigo() { return Transform(new Vect3(0, -LeftWidth / 2, 0)); }
        /// <summary>
        /// Midpoint of the right edge: y = 0, x from 0 to RightWidth.
        /// </summary>
        private Vect3 RightTrapezoidFaceOrigo() { return Transform(new Vect3(RightWidth / 2, 0, 0)); }

        #region IParametricObject methods
        /// <summary>
        /// Copies the widths and RailPosition straight into the fields, not through
        /// SetParameterImpl, so no connection face is notified. The cast throws if pObject is not a
        /// BlockL.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            BlockL o = (BlockL)pObject;

            mRightWidth = o.mRightWidth;
            mLeftWidth = o.mLeftWidth;
            RailPosition = o.RailPosition;
        }

        /// <summary>
        /// The copy gets fresh connection faces from the constructor and takes the parameter values
        /// from this block.
        /// </summary>
        public override ParametricObject ShallowCopy()
        {
            BlockL o = new BlockL(ViewContext);
            o.ShallowSet(this);
            return o;
        }
        #endregion

        #region BalustradingBlock methods     
        /// <summary>
        /// Accepts the face's width without a range check. Any balustrading face other than the
        /// left one is treated as the right one.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace) 
        {
            BalustradingConnectionFace face = pConnectionFace as BalustradingConnectionFace;
            if (face == null) return;
            if (face == _leftTrapezoidFace) LeftWidth = face.Width;
            else RightWidth = face.Width;
        }

        /// <summary>
        /// Clamps the incoming face width to the limits. Example: a left width of 12000 becomes
        /// 10000 and a width of 150 becomes 300. In both cases the clamped value is pushed back to
        /// the face and the method returns this, to signal that the block changed the value. A
        /// width already in range is taken as it is, and the method returns null.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock retVal = null;
            BalustradingConnectionFace face = (BalustradingConnectionFace)pConnectionFace;
            // A null face leaves both widths alone and returns null.
            if (face == null) return retVal;

            if (face == _leftTrapezoidFace)
            {
                if (face.Width > (double)GetMaxValue(ObjectParameter.Left_Width))
                {
                    LeftWidth = (double)GetMaxValue(ObjectParameter.Left_Width);
                    retVal = this;
                }
                else if (face.Width < (double)GetMinValue(ObjectParameter.Left_Width))
                {
                    LeftWidth = (double)GetMinValue(ObjectParameter.Left_Width);
                    retVal = this;
                }
                else { LeftWidth = face.Width; }
                // Only a clamped value is written back, so a face whose width is already valid is
                // not updated again.
                if (retVal != null) face.UpdateParameters(ObjectParameter.Left_Width, LeftWidth);
            }
            else
            {
                if (face.Width > (double)GetMaxValue(ObjectParameter.Right_Width))
                {
                    RightWidth = (double)GetMaxValue(ObjectParameter.Right_Width);
                    retVal = this;
                }
                else if (face.Width < (double)GetMinValue(ObjectParameter.Right_Width))
                {
                    RightWidth = (double)GetMinValue(ObjectParameter.Right_Width);
                    retVal = this;
                }
                else { RightWidth = face.Width; }
                if (retVal != null) face.UpdateParameters(ObjectParameter.Right_Width, RightWidth);
            }

            return retVal;
        }

        /// <summary>
        /// Only the two widths have limits. Asking for RailPosition or any other parameter throws.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Left_Width:
                    return leftWidthMinVal;
                case ObjectParameter.Right_Width:
                    return rightWidthMinVal;
                default:
                    throw new Exception("BlockL has no such parameter.");
            }
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Left_Width:
                    return leftWidthMaxVal;
                case ObjectParameter.Right_Width:
                    return rightWidthMaxVal;
                default:
                    throw new Exception("BlockL has no such parameter.");
            }
        }

        /// <summary>
        /// Returns the backing fields directly; the values are boxed doubles, or the rail position
        /// enum.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Right_Width:
                    return mRightWidth;
                case ObjectParameter.Left_Width:
                    return mLeftWidth;
                case ObjectParameter.RailPosition:
                    return RailPosition;
                default:
                    throw new Exception("BlockL has no such parameter.");
            }
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> retVal = new Dictionary<ObjectParameter, object>();
            retVal.Add(ObjectParameter.Right_Width, RightWidth);
            retVal.Add(ObjectParameter.Left_Width, LeftWidth);
            retVal.Add(ObjectParameter.RailPosition, RailPosition);
            return retVal;
        }

        /// <summary>
        /// Writes the value without checking the range, then passes it to the matching face so the
        /// neighbour sees the same width. Parameters not listed here are ignored silently.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.Right_Width:
                    RightWidth = (double)value;
                    _rightTrapezoidFace.UpdateParameters(param, (double)value);
                    break;
                case ObjectParameter.Left_Width:
                    LeftWidth = (double)value;
                    _leftTrapezoidFace.UpdateParameters(param, (double)value);
                    break;
                case ObjectParameter.RailPosition:
                    RailPosition = (RailPositionType)value;
                    break;
            }
        }

        /// <summary>
        /// Outer corner path: from the left leg's far end, to the outer corner, to the right leg's
        /// far end. Together they make the two outer edges, of lengths RightWidth and LeftWidth.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mCalculatedVertices = new List<Vect3>();
            mCalculatedVertices.Add(Transform(new Vect3(0, -LeftWidth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(RightWidth, -LeftWidth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(RightWidth, 0, 0)));
        }

        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            base.CreateWireframe(wireframe, group);

            wireframe.BeginOperation(group);

            CreateWireframeForSingleRail(wireframe);

            wireframe.EndOperation(EndOperationTasks.Invalidate);
        }

        /// <summary>
        /// Builds a rail panel along the outer edges. Vertices 0–2 sit at height GlobalD1 and 3–5
        /// at GlobalBalustradingHeight. The vertical offset is added after Transform, so it always
        /// runs along world z.
        /// </summary>
        private void CreateWireframeForSingleRail(BuildingBlockWireframeModel wireframe)
        {
            EnsureVerticesGenerated();
            List<Vect3> points = mCalculatedVertices;
            List<WireframeVertex> vertices = new List<WireframeVertex>();
            foreach (Vect3 p in points) vertices.Add(wireframe.AddVertex(p + new Vect3(0, 0, GlobalD1), null));
            foreach (Vect3 p in points) vertices.Add(wireframe.AddVertex(p + new Vect3(0, 0, GlobalBalustradingHeight), null));

            // Horizontal edges at the lower and upper levels, then the three vertical posts, then
            // one quad for each leg.
            AddEdge(vertices[0], vertices[1], wireframe);
            AddEdge(vertices[1], vertices[2], wireframe);
            AddEdge(vertices[3], vertices[4], wireframe);
            AddEdge(vertices[4], vertices[5], wireframe);

            AddEdge(vertices[0], vertices[3], wireframe);
            AddEdge(vertices[1], vertices[4], wireframe);
            AddEdge(vertices[2], vertices[5], wireframe);

            CreateFace(wireframe, vertices, new int[] { 0, 1, 4, 3 });
            CreateFace(wireframe, vertices, new int[] { 1, 2, 5, 4 });
        }

        /// <summary>
        /// Builds a rectangular slab of RightWidth by LeftWidth, covering the full bounding box of
        /// both legs, including the inner corner (0,0). Vertices 0–3 are on the bottom face,
        /// GlobalSlabThickness below vertices 4–7, which lie on the block plane.
        /// </summary>
        protected internal override void CreateSlabBody(WireframeGroup group)
        {
            BuildingBlockWireframeModel wireframe = (BuildingBlockWireframeModel)group.Wireframe;
            wireframe.BeginOperation(group);

            EnsureVerticesGenerated();
            List<WireframeVertex> vertices = new List<WireframeVertex>();

            vertices.Add(wireframe.AddVertex(Transform(new Vect3(0, -LeftWidth, 0)) + new Vect3(0, 0, -GlobalSlabThickness), null));
            vertices.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, -LeftWidth, 0)) + new Vect3(0, 0, -GlobalSlabThickness), null));
            vertices.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, 0, 0)) + new Vect3(0, 0, -GlobalSlabThickness), null));
            vertices.Add(wireframe.AddVertex(Transform(new Vect3(0, 0, 0)) + new Vect3(0, 0, -GlobalSlabThickness), null));

            vertices.Add(wireframe.AddVertex(Transform(new Vect3(0, -LeftWidth, 0)), null));
            vertices.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, -LeftWidth, 0)), null));
            vertices.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, 0, 0)), null));
            vertices.Add(wireframe.AddVertex(Transform(new Vect3(0, 0, 0)), null));

            AddEdge(vertices[0], vertices[1], wireframe);
            AddEdge(vertices[1], vertices[2], wireframe);
            AddEdge(vertices[2], vertices[3], wireframe);
            AddEdge(vertices[3], vertices[0], wireframe);

            AddEdge(vertices[4], vertices[5], wireframe);
            AddEdge(vertices[5], vertices[6], wireframe);
            AddEdge(vertices[6], vertices[7], wireframe);
            AddEdge(vertices[7], vertices[4], wireframe);

            AddEdge(vertices[0], vertices[4], wireframe);
            AddEdge(vertices[1], vertices[5], wireframe);
            AddEdge(vertices[2], vertices[6], wireframe);
            AddEdge(vertices[3], vertices[7], wireframe);

            // The bottom face lists its vertices in the reverse order of the top face, so the two
            // faces are wound in opposite directions. The four side quads each join a bottom edge
            // to the top edge above it.
            CreateFace(wireframe, vertices, new int[] { 3, 2, 1, 0 });
            CreateFace(wireframe, vertices, new int[] { 4, 5, 6, 7 });
            CreateFace(wireframe, vertices, new int[] { 0, 1, 5, 4 });
            CreateFace(wireframe, vertices, new int[] { 1, 2, 6, 5 });
            CreateFace(wireframe, vertices, new int[] { 2, 3, 7, 6 });
            CreateFace(wireframe, vertices, new int[] { 3, 0, 4, 7 });

            // Besides invalidating, the flags ask the wireframe to fill in face centroids, normals
            // and extents for the slab body.
            wireframe.EndOperation(EndOperationTasks.Invalidate
                                 | EndOperationTasks.SetCentroidsOnFaces
                                 | EndOperationTasks.SetNormalsOnFaces
                                 | EndOperationTasks.SetMaxDimension
                                 | EndOperationTasks.SetMinMax);
        }

        /// <summary>
        /// Adds contour edges only for rail settings other than none or left. Each edge is tagged
        /// with this block so the edge can be traced back to it.
        /// </summary>
        protected internal override void CreateSlabContour(WireframeGroup group)
        {
            EnsureVerticesGenerated();

            if (NoRail || RailOnLeft) return;

            List<Vect3> points = mCalculatedVertices;
            List<WireframeVertex> vertices = new List<WireframeVertex>();

            foreach (Vect3 p in points) { vertices.Add(group.Wireframe.AddVertex(p, null)); }
            // Joins consecutive cached vertices: two edges along the outer corner.
            for (int i = 0; i < vertices.Count - 1; i++)
            {
                WireframeEdge e = AddEdge(vertices[i], vertices[i + 1], (BuildingBlockWireframeModel)group.Wireframe);
                e.Data[BalustradingRefNames.BlockReference] = this;
            }

            // For a double rail the inner side is closed as well, from the left leg's end, through
            // the inner corner (0,0), to the right leg's end.
            if (DoubleRail)
            {
                WireframeVertex vertex = group.Wireframe.AddVertex(Transform(Vect3.Zero), null);
                WireframeEdge edge1 = group.Wireframe.AddEdge(mCalculatedVertices[0], vertex.Coords);
                WireframeEdge edge2 = group.Wireframe.AddEdge(vertex.Coords, mCalculatedVertices[2]);
                edge1.Data[BalustradingRefNames.BlockReference] = this;
                edge2.Data[BalustradingRefNames.BlockReference] = this;
            }
        }

        /// <summary>
        /// Rebuilds both dimensions on the outer edges. The RightWidth dimension is offset along -y
        /// and the LeftWidth dimension along +x, both by ParametricObjectDimension.Spacing, so the
        /// labels sit outside the block.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(0, -LeftWidth, 0)), Transform(new Vect3(RightWidth, -LeftWidth, 0)), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Right_Width, this));
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(RightWidth, 0, 0)), Transform(new Vect3(RightWidth, -LeftWidth, 0)), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Left_Width, this));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.BlockL;
        }
        #endregion
    }
}
