/*
 * Models a straight balustrading run of a given width and depth, joined to its neighbours through
 * a left and a right connection face. Each face gets an offset calculator that points at the
 * middle of its end of the block, and these calculators are rebuilt after deserialization. Depth
 * changes, whether set directly or taken from a neighbour, are pushed to both faces.
 * GenerateVerticesImpl stores a two-point rail line at local y = -Depth, which the wireframe,
 * slab, contour and dimension code read after EnsureVerticesGenerated. When RailOnLeft the point
 * order is reversed, and GetXDirection later reads that order back to decide which way to shift
 * the rail line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// Block whose rail lies along one straight side; its geometry is fully described by Width,
    /// Depth and the base transform.
    /// </summary>
    public class BlockStraight : BalustradingBlock
    {
        public double Width
        {
            get { return mWidth; }
            private set { mWidth = value; }
        }
        public double Depth
        {
            get { return mDepth; }
            private set { mDepth = value; }
        }

        /// <summary>
        /// Defaults used until a parameter is set; field initializers run before the constructor
        /// body, so the constructor sees Depth = 1500.
        /// </summary>
        private double mWidth = 4000;
        private double mDepth = 1500;
        /// <summary>
        /// Limits reported by GetMinValue and GetMaxValue; UpdateCheckedParametersImpl clamps Depth
        /// to the depth pair.
        /// </summary>
        public readonly double widthMinVal = 300;
        public readonly double widthMaxVal = 10000;
        public readonly double depthMinVal = 300;
        public readonly double depthMaxVal = 10000;

        public BlockStraight(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Left face, facing local -x; its width starts equal to Depth so a neighbour joined
            // here takes this block's depth.
            BalustradingConnectionFace connectionFinite = new BalustradingConnectionFace(0, new Vect2(-1.0, 0.0),
                ConnectionSide.Neutral, this);
            connectionFinite.Width = Depth;
            // Passes the method, not a fixed point, so the result uses Width, Depth and the
            // transform in effect whenever it is called.
            this.AddConnectionFace(connectionFinite, new OffsetCalculator(LeftTrapezoidFaceOrigo));
            BalustradingConnectionFace connectionFinite2 = new BalustradingConnectionFace(0, new Vect2(1.0, 0.0), ConnectionSide.Neutral,
                this);
            connectionFinite2.Width = Depth;
            this.AddConnectionFace(connectionFinite2, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        protected override void AfterFullDeserializationImpl(Welnevan.Serialization.DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);
            // Relies on face 0 being the left face and face 1 the right one, the order the
            // constructor adds them in.
            this.mOffsetCalculators.Clear();
            mOffsetCalculators.Add(this.mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(this.mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        private Vect3 LeftTrapezoidFaceOrigo()
        {
            // Middle of the left end: with Width 4000 and Depth 1500 the local point is (-2000,
            // -750, 0) before Transform.
            return Transform(new Vect3(-Width / 2.0, -Depth / 2.0, 0.0));
        }

        private Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(Width / 2.0, -Depth / 2.0, 0.0));
        }

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            // Direct cast, so copying from any other block type throws.
            var blockStraight = (BlockStraight)pObject;
            mWidth = blockStraight.mWidth;
            mDepth = blockStraight.mDepth;

            RailPosition = blockStraight.RailPosition;
        }

        public override ParametricObject ShallowCopy()
        {
            // The constructor creates fresh connection faces for the copy, then ShallowSet copies
            // the size and rail position onto it.
            BlockStraight clonedStraightBlock = new BlockStraight(ViewContext);
            clonedStraightBlock.ShallowSet(this);
            return clonedStraightBlock;
        }

        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            // An as-cast, so a face that is not a balustrading face gives null and the update is
            // skipped.
            var parentConnectionFace = pConnectionFace as BalustradingConnectionFace; //(other dependent) block
            if (parentConnectionFace != null)
            {
                // Takes the neighbour's width as Depth without clamping, unlike
                // UpdateCheckedParametersImpl.
                Depth = parentConnectionFace.Width;
                foreach (ConnectionFace connectionFace in ConnectionFaces)
                {
                    connectionFace.SynchronizeParameters(parentConnectionFace);
                }
            }
        }

        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock adjacentBlock = null;
            // Direct cast: a face of another type throws here, and the null check only catches a
            // null argument.
            var borderFace = (BalustradingConnectionFace)pConnectionFace;
            if (borderFace != null)
            {
                // Clamps to the depth limits and returns this block only when clamping happened:
                // width 12000 gives Depth 10000, 200 gives 300, and 2000 is taken as is with null
                // returned.
                if (borderFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
                {
                    Depth = (double)GetMaxValue(ObjectParameter.Depth);
                    adjacentBlock = this;
                }
                else if (borderFace.Width < (double)GetMinValue(ObjectParameter.Depth))
                {
                    Depth = (double)GetMinValue(ObjectParameter.Depth);
                    adjacentBlock = this;
                }
                else Depth = borderFace.Width;
                // Sends the resulting Depth to both of this block's faces so they match the
                // clamped value.
                foreach (ConnectionFace connectionFace in ConnectionFaces)
                {
                    connectionFace.UpdateParameters(ObjectParameter.Depth, Depth);
                }
            }
            return adjacentBlock;
        }

        /// <summary>
        /// Returns boxed doubles, which callers unbox with a (double) cast; RailPosition throws
        /// here even though GetParameter supports it.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return depthMinVal;
                case ObjectParameter.Width:
                    return widthMinVal;
                default:
                    throw new Exception("BlockStraight has no such parameter.");
            }
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return depthMaxVal;
                case ObjectParameter.Width:
                    return widthMaxVal;
                default:
                    throw new Exception("BlockStraight has no such parameter.");
            }
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
                case ObjectParameter.RailPosition:
                    return RailPosition;
                default:
                    throw new Exception("BlockStraight has no such parameter.");
            }
        }

        /// <summary>
        /// Three entries, the same set GetParameter accepts.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            var param = new Dictionary<ObjectParameter, object>();
            param.Add(ObjectParameter.Width, Width);
            param.Add(ObjectParameter.Depth, Depth);
            param.Add(ObjectParameter.RailPosition, RailPosition);
            return param;
        }

        /// <summary>
        /// The (double) unbox needs a boxed double exactly; a boxed int throws. Parameters not
        /// listed are ignored silently.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.Width:
                    Width = (double)value;
                    break;
                case ObjectParameter.Depth:
                    Depth = (double)value;
                    // Only Depth is pushed to the faces, because face widths follow depth; a Width
                    // change leaves the faces untouched.
                    foreach (ConnectionFace connectionFace in ConnectionFaces)
                    {
                        connectionFace.UpdateParameters(param, (double)value);
                    }
                    break;
                case ObjectParameter.RailPosition:
                    RailPosition = (RailPositionType)value;
                    break;
            }
        }

        protected override void GenerateVerticesImpl()
        {
            // Two points on the rail line: with Width 4000 and Depth 1500 these are local (-2000,
            // -1500) and (2000, -1500).
            mCalculatedVertices = new List<Vect3>();
            mCalculatedVertices.Add(Transform(new Vect3(-Width / 2, -Depth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(Width / 2, -Depth, 0)));
            // For a left rail, index 0 becomes the right end; GetXDirection depends on this order.
            if (RailOnLeft) mCalculatedVertices.Reverse();
        }

        /// <summary>
        /// Create wireframe model of this <see cref="BalustradingBlock"/>
        /// </summary>
        /// <param name="wireframe">WireframeModel to hold this block (by added to a <see cref="WireframeGroup"/> </param>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            // The base class builds its part first, then this block adds its rail panels in its
            // own operation.
            base.CreateWireframe(wireframe, group);

            wireframe.BeginOperation(group);
            // A double rail gets two panels, one on each long side; a single rail gets one.
            if (DoubleRail) CreateWireframeForDoubleRail(wireframe);
            else CreateWireframeForSingleRail(wireframe);
            wireframe.EndOperation(EndOperationTasks.ModelChanged);
        }

        private void CreateWireframeForSingleRail(BuildingBlockWireframeModel wireframe)
        {
            EnsureVerticesGenerated();
            // get (correctly offseted) start- und endpoints for projection of the rail bar
            Vect3 start = RailOnLeft ? GetYOffsetedVertexForRailOnLeft(mCalculatedVertices[0]) : mCalculatedVertices[0];
            Vect3 end = RailOnLeft ? GetYOffsetedVertexForRailOnLeft(mCalculatedVertices[1]) : mCalculatedVertices[1];

            var v = new List<WireframeVertex>();
            // Corners go bottom-start, bottom-end, top-end, top-start, so the four edges below
            // close a loop in that order.
            v.Add(wireframe.AddVertex(start + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(end + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(end + new Vect3(0, 0, GlobalBalustradingHeight)));
            v.Add(wireframe.AddVertex(start + new Vect3(0, 0, GlobalBalustradingHeight)));

            //create edges
            AddEdge(v[0], v[1], wireframe);
            AddEdge(v[1], v[2], wireframe);
            AddEdge(v[2], v[3], wireframe);
            AddEdge(v[3], v[0], wireframe);

            CreateFace(wireframe, v, 0, 1, 2, 3);
        }

        private void CreateWireframeForDoubleRail(BuildingBlockWireframeModel wireframe)
        {
            EnsureVerticesGenerated();

            var v = new List<WireframeVertex>();
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, GlobalBalustradingHeight)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, GlobalBalustradingHeight)));

            //project to get correct front wireframe
            Vect3 deltaPos = TransformOrientation(new Vect3(0, Depth, 0));
            // The second panel lists its ends end-first, the opposite order to the first panel.
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + deltaPos + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + deltaPos + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + deltaPos + new Vect3(0, 0, GlobalBalustradingHeight)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + deltaPos + new Vect3(0, 0, GlobalBalustradingHeight)));

            //create edges
            AddEdge(v[0], v[1], wireframe);
            AddEdge(v[1], v[2], wireframe);
            AddEdge(v[2], v[3], wireframe);
            AddEdge(v[3], v[0], wireframe);
            AddEdge(v[4], v[5], wireframe);
            AddEdge(v[5], v[6], wireframe);
            AddEdge(v[6], v[7], wireframe);
            AddEdge(v[7], v[4], wireframe);

            CreateFace(wireframe, v, 0, 1, 2, 3);
            CreateFace(wireframe, v, 4, 5, 6, 7);
        }

        protected internal override void CreateSlabContour(WireframeGroup group)
        {
            EnsureVerticesGenerated();
            // A block without a rail adds nothing to the contour.
            if (NoRail) return;

            var wireframeVertices = new List<WireframeVertex>();
            foreach (var vertex in mCalculatedVertices)
            {
                Vect3 newVertex = RailOnLeft ? GetYOffsetedVertexForRailOnLeft(vertex) : vertex;
                wireframeVertices.Add(group.Wireframe.AddVertex(newVertex));
            }
            // Joins consecutive points, which gives one edge for the two rail points, and tags it
            // with this block.
            for (int i = 0; i < wireframeVertices.Count - 1; i++)
            {
                var edge = AddEdge(wireframeVertices[i], wireframeVertices[i + 1], (BuildingBlockWireframeModel)group.Wireframe);
                edge.Data[BalustradingRefNames.BlockReference] = this;
            }
            if (!DoubleRail) return;
            // A double rail also adds the back line at local y = 0, from right to left, tagged the
            // same way.
            var rightVertex = group.Wireframe.AddVertex(Transform(new Vect3(Width / 2, 0, 0)));
            var leftVertex = group.Wireframe.AddVertex(Transform(new Vect3(-Width / 2, 0, 0)));
            var lastEdge = group.Wireframe.AddEdge(rightVertex, leftVertex);
            lastEdge.Data[BalustradingRefNames.BlockReference] = this;
        }

        private Vect3 ReverseTransform(Vect3 v)
        {
            // Removes the Origo translation and undoes Rotation about Z, bringing a world point
            // back into local axes.
            return Vect3.Rotate(v - Origo, -Rotation, Vect3.UnitZ);
        }

        protected internal override void CreateSlabBody(WireframeGroup group)
        {
            var wf = (BuildingBlockWireframeModel)group.Wireframe;
            wf.BeginOperation(group);
            EnsureVerticesGenerated();
            #region wireframe

            var wireframeVertices = new List<WireframeVertex>();
            // Box over the block's footprint from the rail line to the back line: indices 0 to 3
            // form the ring at -GlobalSlabThickness and 4 to 7 the ring at zero height, so each
            // vertex i+4 lies directly above vertex i.
            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, -GlobalSlabThickness)));
            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, -GlobalSlabThickness)));
            //add vertices to build front overhang face
            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[1] + TransformOrientation(new Vect3(0, Depth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[0] + TransformOrientation(new Vect3(0, Depth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));

            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[0]));
            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[1]));
            //add vertices to build front overhang face
            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[1] + TransformOrientation(new Vect3(0, Depth, 0))));
            wireframeVertices.Add(wf.AddVertex(mCalculatedVertices[0] + TransformOrientation(new Vect3(0, Depth, 0))));

            AddEdge(wireframeVertices[0], wireframeVertices[1], wf);
            AddEdge(wireframeVertices[1], wireframeVertices[2], wf);
            AddEdge(wireframeVertices[2], wireframeVertices[3], wf);
            AddEdge(wireframeVertices[3], wireframeVertices[0], wf);

            AddEdge(wireframeVertices[4], wireframeVertices[5], wf);
            AddEdge(wireframeVertices[5], wireframeVertices[6], wf);
            AddEdge(wireframeVertices[6], wireframeVertices[7], wf);
            AddEdge(wireframeVertices[7], wireframeVertices[4], wf);

            // Vertical edges join each lower corner to the corner above it.
            AddEdge(wireframeVertices[0], wireframeVertices[4], wf);
            AddEdge(wireframeVertices[1], wireframeVertices[5], wf);
            AddEdge(wireframeVertices[2], wireframeVertices[6], wf);
            AddEdge(wireframeVertices[3], wireframeVertices[7], wf);

            // The bottom face lists its ring in reverse of the top face's order.
            CreateSlabFace(wf, wireframeVertices, SlabFaceTypes.Bottom, 3, 2, 1, 0);
            CreateSlabFace(wf, wireframeVertices, SlabFaceTypes.Top, 4, 5, 6, 7);
            CreateSlabFace(wf, wireframeVertices, SlabFaceTypes.Side, 0, 1, 5, 4);
            CreateSlabFace(wf, wireframeVertices, SlabFaceTypes.Side, 1, 2, 6, 5);
            CreateSlabFace(wf, wireframeVertices, SlabFaceTypes.Side, 2, 3, 7, 6);
            CreateSlabFace(wf, wireframeVertices, SlabFaceTypes.Side, 3, 0, 4, 7);

            wf.EndOperation(EndOperationTasks.PropertyChanged | EndOperationTasks.AppearanceChanged
                | EndOperationTasks.BoundsChanged | EndOperationTasks.ModelChanged | EndOperationTasks.NameChanged);
            #endregion
        }

        /// <summary>
        /// Creates two <see cref="ParametricObjectDimension"/> and adds them to <see cref="mDimensions"/>
        /// </summary>
        public override void CreateDimensions()
        {
            // Width is measured along the rail line and offset outward by Spacing in local -y;
            // depth is measured along the right end and offset by Spacing in local +x.
            mDimensions.Clear();
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(-Width / 2, -Depth, 0)),
            Transform(new Vect3(Width / 2, -Depth, 0)),
            TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
            ObjectParameter.Width, this));

            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(Width / 2, 0, 0)),
                Transform(new Vect3(Width / 2, -Depth, 0)),
                TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.Depth, this));
        }

        /// <summary>
        /// Returns the type of this object.
        /// </summary>
        /// <returns>Type of this object</returns>
        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.BlockStraight;
        }

        private Vect3 GetYOffsetedVertexForRailOnLeft(Vect3 vect)
        {
            // For a left rail the points are reversed, so x is +1 and Depth is added, which moves
            // y = -Depth to y = 0. For x = -1 the offset is subtracted, and any other value leaves
            // the point as it is.
            double xDirection = GetXDirection();
            Vect3 yVect = TransformOrientation(new Vect3(0, Depth, 0));
            // Approximate comparison absorbs floating-point error left by the rotation round trip.
            if (ApproximateComparer.Default.Equals(xDirection, -1.0))
                vect -= yVect;
            else if (ApproximateComparer.Default.Equals(xDirection, 1.0))
                vect += yVect;
            return vect;
        }

        /// <summary>
        /// Unit x of the first point minus the second, in local axes: normal order gives (-2000) -
        /// 2000, normalised to -1; reversed order gives +1.
        /// </summary>
        private double GetXDirection()
        {
            // reverse transform the starting vertices 
            Vect3 start = ReverseTransform(mCalculatedVertices[0]);
            Vect3 end = ReverseTransform(mCalculatedVertices[1]);
            // get the difference/direction
            Vect3 move = Vect3.Normalize(start - end);
            return move.x;
        }
    }
}
