/*
 * A straight balustrade block of Width by Depth, with a Neutral connection face at each end; both
 * faces carry the same Depth. Depth coming in through a face is clamped against the limits in
 * BuildingBlockConfiguration.Instance and then sent to every face so both ends agree. Width is set
 * only through SetParameterImpl and never touches the faces. The geometry has two parallel walls
 * along the back edge (y = -Depth) and the front edge (y = 0), a slab box over the full footprint,
 * a slab contour edge along the front, and two dimension lines. The offset-calculator delegates
 * are bound again by face index after deserialization.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Wireframe;
using System;
using System.Collections.Generic;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class DoubleBlockStraight : BalustradingBlock
    {
        /// <summary>
        /// Length along local X, centred on the origin, 4000 by default.
        /// </summary>
        double mWidth = 4000;
        public double Width
        {
            get { return mWidth; }
            private set { mWidth = value; }
        }

        /// <summary>
        /// Extent along local -Y from 0, 1500 by default. Both faces mirror this value in their
        /// Width.
        /// </summary>
        double mDepth = 1500;
        public double Depth
        {
            get { return mDepth; }
            private set { mDepth = value; }
        }

        /// <summary>
        /// The faces have normals (-1, 0) and (1, 0) and start with Depth as their width. They sit
        /// at index 0 and index 1 in that order, which AfterFullDeserializationImpl relies on.
        /// </summary>
        public DoubleBlockStraight(IViewContext pViewContext = null) : base(pViewContext)
        {
            BalustradingConnectionFace leftConnectionFace = new BalustradingConnectionFace(0, new Vect2(-1, 0), ConnectionSide.Neutral, this);
            leftConnectionFace.Width = Depth;
            AddConnectionFace(leftConnectionFace, new OffsetCalculator(LeftTrapezoidFaceOrigo));

            BalustradingConnectionFace rightConnectionFace = new BalustradingConnectionFace(0, new Vect2(1, 0), ConnectionSide.Neutral, this);
            rightConnectionFace.Width = Depth;
            AddConnectionFace(rightConnectionFace, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// Binds the face at index 0 to the left origin and the face at index 1 to the right
        /// origin, matching the constructor order.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// Midpoint of the left end. For example, Width 4000 and Depth 1500 give local (-2000,
        /// -750, 0).
        /// </summary>
        private Vect3 LeftTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(-Width / 2, -Depth / 2, 0));
        }

        /// <summary>
        /// Midpoint of the right end. With the same sizes this gives local (2000, -750, 0).
        /// </summary>
        private Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(Width / 2, -Depth / 2, 0));
        }

        /// <summary>
        /// Copies Width and Depth after the base copy. The cast throws for any other type.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            DoubleBlockStraight e = ((DoubleBlockStraight)(pObject));
            mWidth = e.mWidth;
            mDepth = e.mDepth;
        }

        /// <summary>
        /// A new block with the same view context that then takes this block's values.
        /// </summary>
        public override ParametricObject ShallowCopy()
        {
            DoubleBlockStraight p = new DoubleBlockStraight(base.ViewContext);
            p.ShallowSet(this);
            return p;
        }

        /// <summary>
        /// Takes Depth from the face without a range check. It then synchronizes every face, the
        /// source included, against that face so the other end follows.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            BalustradingConnectionFace s = (pConnectionFace) as BalustradingConnectionFace;
            if ((s != null))
            {
                Depth = s.Width;

                foreach (ConnectionFace cf in ConnectionFaces)
                    cf.SynchronizeParameters(s);
            }
        }

        /// <summary>
        /// Clamps the face width into the configured Depth range. It returns this only if clamping
        /// happened. Unlike the L block, it pushes the resulting Depth to every face in all cases.
        /// For example, a width above MaximumDepth becomes MaximumDepth, both faces receive it, and
        /// this is returned.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock s = null;
            BalustradingConnectionFace conn = (BalustradingConnectionFace)pConnectionFace;
            if (conn != null)
            {
                if ((conn.Width > ((double)(GetMaxValue(ObjectParameter.Depth)))))
                {
                    Depth = ((double)(GetMaxValue(ObjectParameter.Depth)));
                    s = this;
                }
                else if ((conn.Width < ((double)(GetMinValue(ObjectParameter.Depth)))))
                {
                    Depth = ((double)(GetMinValue(ObjectParameter.Depth)));
                    s = this;
                }
                else
                    Depth = conn.Width;

                foreach (ConnectionFace cf in ConnectionFaces)
                    cf.UpdateParameters(ObjectParameter.Depth, Depth);
            }
            return s;
        }

        /// <summary>
        /// The limits come from the shared configuration singleton, so all blocks of this type use
        /// the same range. Only Depth and Width are supported.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;
                default:
                    throw new Exception("BlockStraight has no such parameter.");
            }
        }

        /// <summary>
        /// Upper limits from the same configuration, for the same two parameters.
        /// </summary>
        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                default:
                    throw new Exception("BlockStraight has no such parameter.");
            }
        }

        /// <summary>
        /// Reads the backing fields directly and throws for any parameter other than Width and
        /// Depth.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
                default:
                    throw new Exception("BlockU has no such parameter.");
            }
        }

        /// <summary>
        /// Builds a new dictionary on every call, holding Width and Depth.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> d = new Dictionary<ObjectParameter, object>();
            d.Add(ObjectParameter.Width, Width);
            d.Add(ObjectParameter.Depth, Depth);
            return d;
        }

        /// <summary>
        /// No clamping is applied here. Width only stores the value, while Depth is also forwarded
        /// to every face. Other parameters are ignored, and the value must be a boxed double.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.Width:
                    Width = ((double)(value));
                    return;
                case ObjectParameter.Depth:
                    Depth = ((double)(value));
                    foreach (ConnectionFace cf in ConnectionFaces)
                        cf.UpdateParameters(param, ((double)(value)));
                    return;
            }
        }

        /// <summary>
        /// Holds only the two back corners, at y = -Depth. With the defaults these are (-2000,
        /// -1500) and (2000, -1500). The front corners are found later by adding an offset.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mCalculatedVertices = new List<Vect3>();
            mCalculatedVertices.Add(Transform(new Vect3(-Width / 2, -Depth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(Width / 2, -Depth, 0)));
        }

        /// <summary>
        /// Indices 0-3 form the back wall, with the lower corners at GlobalD1 and the upper corners
        /// at GlobalBalustradingHeight. Indices 4-7 form the front wall.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            base.CreateWireframe(wireframe, group);
            wireframe.BeginOperation(group);
            EnsureVerticesGenerated();

            List<WireframeVertex> v = new List<WireframeVertex>();
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, GlobalBalustradingHeight)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, GlobalBalustradingHeight)));

            // TransformOrientation only rotates, so this works as an offset from a transformed
            // back corner to the front edge at y = 0.
            Vect3 transformedVect = TransformOrientation(new Vect3(0, Depth, 0));

            // The front corners are taken in the order 1 then 0, so the winding of the front wall
            // is mirrored relative to the back wall.
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + transformedVect + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + transformedVect + new Vect3(0, 0, GlobalD1)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + transformedVect + new Vect3(0, 0, GlobalBalustradingHeight)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + transformedVect + new Vect3(0, 0, GlobalBalustradingHeight)));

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

            wireframe.EndOperation(EndOperationTasks.CreateFaces);
        }

        /// <summary>
        /// Adds one edge along the front line y = 0, running from +Width/2 to -Width/2. The edge is
        /// tagged with this block under BlockReference.
        /// </summary>
        protected internal override void CreateSlabContour(WireframeGroup group)
        {
            base.CreateSlabContour(group);
            WireframeVertex servingVertex = group.Wireframe.AddVertex(Transform(new Vect3(Width / 2, 0, 0)));
            WireframeVertex meetingVertex = group.Wireframe.AddVertex(Transform(new Vect3(-Width / 2, 0, 0)));
            WireframeEdge contourEdge = group.Wireframe.AddEdge(servingVertex, meetingVertex);
            contourEdge.Data[BalustradingRefNames.BlockReference] = this;
        }

        /// <summary>
        /// The same box layout as the wireframe: indices 0-3 are the bottom ring lowered by
        /// GlobalSlabThickness and 4-7 the top ring at the block plane. Each face is tagged as
        /// Bottom, Top or Side.
        /// </summary>
        protected internal override void CreateSlabBody(WireframeGroup group)
        {
            BuildingBlockWireframeModel wireframe = (BuildingBlockWireframeModel)group.Wireframe;
            wireframe.BeginOperation(group);
            EnsureVerticesGenerated();

            List<WireframeVertex> v = new List<WireframeVertex>();
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + TransformOrientation(new Vect3(0, Depth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + TransformOrientation(new Vect3(0, Depth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0]));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1]));
            v.Add(wireframe.AddVertex(mCalculatedVertices[1] + TransformOrientation(new Vect3(0, Depth, 0))));
            v.Add(wireframe.AddVertex(mCalculatedVertices[0] + TransformOrientation(new Vect3(0, Depth, 0))));

            AddEdge(v[0], v[1], wireframe);
            AddEdge(v[1], v[2], wireframe);
            AddEdge(v[2], v[3], wireframe);
            AddEdge(v[3], v[0], wireframe);

            AddEdge(v[4], v[5], wireframe);
            AddEdge(v[5], v[6], wireframe);
            AddEdge(v[6], v[7], wireframe);
            AddEdge(v[7], v[4], wireframe);

            AddEdge(v[0], v[4], wireframe);
            AddEdge(v[1], v[5], wireframe);
            AddEdge(v[2], v[6], wireframe);
            AddEdge(v[3], v[7], wireframe);

            // The bottom is listed in the reverse order of the top, so its winding runs the
            // opposite way.
            CreateSlabFace(wireframe, v, SlabFaceTypes.Bottom, 3, 2, 1, 0);
            CreateSlabFace(wireframe, v, SlabFaceTypes.Top, 4, 5, 6, 7);
            CreateSlabFace(wireframe, v, SlabFaceTypes.Side, 0, 1, 5, 4);
            CreateSlabFace(wireframe, v, SlabFaceTypes.Side, 1, 2, 6, 5);
            CreateSlabFace(wireframe, v, SlabFaceTypes.Side, 2, 3, 7, 6);
            CreateSlabFace(wireframe, v, SlabFaceTypes.Side, 3, 0, 4, 7);

            wireframe.EndOperation(EndOperationTasks.CreateFaces | EndOperationTasks.CreateBody);
        }

        /// <summary>
        /// Clears the dimensions first. The back edge is labelled Width and offset by Spacing
        /// toward -Y. The edge at x = Width/2 is labelled Depth and offset toward +X.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(-Width / 2, -Depth, 0)), Transform(new Vect3(Width / 2, -Depth, 0)), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Width, this));
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(Width / 2, 0, 0)), Transform(new Vect3(Width / 2, -Depth, 0)), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Depth, this));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.TestBlock;
        }
    }
}
