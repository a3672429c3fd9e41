/*
 * Models a U-shaped balustrading block whose walls run along three sides of a Width by Depth
 * rectangle, with local y = 0 left open. Its constructor adds no connection faces, neighbour
 * updates have no effect, and UpdateCheckedParametersImpl always reports the block itself. Size
 * limits come from BuildingBlockConfiguration.Instance rather than from fields.
 * GenerateVerticesImpl builds four corner points that CreateWireframe extrudes into three wall
 * panels, and CreateDimensions marks the width and the left depth. GetLocalPolyline and
 * HasColumnAtIndex describe a finer outline and which of its points carry columns, and both depend
 * on the bottom connection type.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks.Balustrading
{
    /// <summary>
    /// A three-sided block with no connection faces of its own and no slab body.
    /// </summary>
    public class BlockU : BalustradingBlock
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
        /// Defaults used until SetParameterImpl or ShallowSet changes them.
        /// </summary>
        private double mWidth = 4000;
        private double mDepth = 1500;

        /// <summary>
        ///  Initializes this object with default values.
        /// </summary>
        public BlockU(IViewContext pViewContext = null)
            : base(pViewContext)
        {

        }

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            // Direct cast, so copying from another block type throws.
            var blockU = (BlockU)pObject;
            mWidth = blockU.mWidth;
            mDepth = blockU.mDepth;
        }

        public override ParametricObject ShallowCopy()
        {
            BlockU clonedUBlock = new BlockU(ViewContext);
            clonedUBlock.ShallowSet(this);
            return clonedUBlock;
        }

        /// <summary>
        /// Empty: a neighbour's face change does not alter this block.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
        }

        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            // Returns this unconditionally, whereas BlockStraight returns null when no clamping
            // was needed.
            return this;
        }

        /// <summary>
        /// Boxed values read from the shared configuration each time, so changes to the
        /// configuration show up here.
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
                    throw new Exception("BlockU has no such parameter.");
            }
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                default:
                    throw new Exception("BlockU has no such parameter.");
            }
        }

        /// <summary>
        /// Only Width and Depth are accepted; RailPosition throws.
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

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            var param = new Dictionary<ObjectParameter, object>();
            param.Add(ObjectParameter.Width, Width);
            param.Add(ObjectParameter.Depth, Depth);
            return param;
        }

        /// <summary>
        /// Unlisted parameters are ignored, and nothing is pushed to connection faces.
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
                    break;
            }

        }

        protected override void GenerateVerticesImpl()
        {
            // Corners in order back-left, front-left, front-right, back-right: with Width 4000 and
            // Depth 1500 these are local (-2000, 0), (-2000, -1500), (2000, -1500), (2000, 0).
            mCalculatedVertices = new List<Vect3>();
            mCalculatedVertices.Add(Transform(new Vect3(-Width / 2, 0, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(-Width / 2, -Depth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(Width / 2, -Depth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(Width / 2, 0, 0)));
        }


        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            wireframe.BeginOperation(group);
            EnsureVerticesGenerated();
            // Indices 0 to 3 are at floor level and 4 to 7 at GlobalBalustradingHeight, in the
            // same order, so vertex i+4 lies above vertex i.
            var vertexList = new List<WireframeVertex>();
            foreach (Vect3 vertex in mCalculatedVertices) vertexList.Add(wireframe.AddVertex(vertex));
            foreach (Vect3 vertex in mCalculatedVertices)
                vertexList.Add(wireframe.AddVertex(
                    vertex + new Vect3(0, 0, GlobalBalustradingHeight)));

            // No edge joins 3 back to 0, which keeps the back side open.
            AddEdge(vertexList[0], vertexList[1], wireframe);
            AddEdge(vertexList[1], vertexList[2], wireframe);
            AddEdge(vertexList[2], vertexList[3], wireframe);

            AddEdge(vertexList[4], vertexList[5], wireframe);
            AddEdge(vertexList[5], vertexList[6], wireframe);
            AddEdge(vertexList[6], vertexList[7], wireframe);

            AddEdge(vertexList[0], vertexList[4], wireframe);
            AddEdge(vertexList[1], vertexList[5], wireframe);
            AddEdge(vertexList[2], vertexList[6], wireframe);
            AddEdge(vertexList[3], vertexList[7], wireframe);

            // Left wall, right wall, then front wall.
            CreateFace(wireframe, vertexList, 0, 1, 5, 4);
            CreateFace(wireframe, vertexList, 2, 3, 7, 6);
            CreateFace(wireframe, vertexList, 1, 2, 6, 5);

            wireframe.EndOperation(EndOperationTasks.ModelChanged);
        }

        /// <summary>
        /// Empty: this block adds no slab geometry.
        /// </summary>
        protected internal override void CreateSlabBody(WireframeGroup group)
        {
        }

        /// <summary>
        /// Creates two <see cref="ParametricObjectDimension"/> and adds them to <see cref="mDimensions"/>
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();

            // Uses the Vect2 Transform overload and lifts the result to z = 0; the depth dimension
            // sits on the left end, offset by Spacing in local -x.
            Vect2 start = Transform(new Vect2(-Width / 2, -Depth));
            Vect2 end = Transform(new Vect2(Width / 2, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, 0),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.Width, this));

            start = Transform(new Vect2(-Width / 2, 0));
            end = Transform(new Vect2(-Width / 2, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(start, 0), new Vect3(end, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.Depth, this));
        }

        /// <summary>
        /// Returns local polyline of the balustrading U-block
        /// </summary>
        /// <returns>polyline</returns>
        private List<Vect2F> GetLocalPolyline()
        {
            // A top-slab connection gives six points: each side has an end, an overhang point and
            // a front corner. Any other connection gives ten points, adding points at
            // GlobalBalustradingCornerOffset on either side of each front corner.
            var polyline = new List<Vect2F>();
            if (BottomConnectionTypeTopSlab == CurrentBottomConnectionType)
            {
                polyline.Add((Vect2F)new Vect2(-Width / 2, 0));
                polyline.Add((Vect2F)new Vect2(-Width / 2, -GlobalBalustradingHandrailOverhang));
                polyline.Add((Vect2F)new Vect2(-Width / 2, -Depth));
                polyline.Add((Vect2F)new Vect2(Width / 2, -Depth));
                polyline.Add((Vect2F)new Vect2(Width / 2, -GlobalBalustradingHandrailOverhang));
                polyline.Add((Vect2F)new Vect2(Width / 2, 0));
            }
            else
            {
                polyline.Add((Vect2F)new Vect2(-Width / 2, 0));
                polyline.Add((Vect2F)new Vect2(-Width / 2, -GlobalBalustradingHandrailOverhang));
                polyline.Add((Vect2F)new Vect2(-Width / 2, -Depth + GlobalBalustradingCornerOffset));
                polyline.Add((Vect2F)new Vect2(-Width / 2, -Depth));
                polyline.Add((Vect2F)new Vect2(-Width / 2 + GlobalBalustradingCornerOffset, -Depth));
                polyline.Add((Vect2F)new Vect2(Width / 2 - GlobalBalustradingCornerOffset, -Depth));
                polyline.Add((Vect2F)new Vect2(Width / 2, -Depth));
                polyline.Add((Vect2F)new Vect2(Width / 2, -Depth + GlobalBalustradingCornerOffset));
                polyline.Add((Vect2F)new Vect2(Width / 2, -GlobalBalustradingHandrailOverhang));
                polyline.Add((Vect2F)new Vect2(Width / 2, 0));
            }
            return polyline;
        }

        private bool HasColumnAtIndex(int i)
        {
            // Indexes into GetLocalPolyline's points. For the top-slab outline, indices 1 to 4 are
            // the overhang points and front corners. For the ten-point outline, indices 1, 2, 4,
            // 5, 7 and 8 are the overhang points and the offset points; the exact corners 3 and 6
            // and the ends 0 and 9 have no columns.
            if (BottomConnectionTypeTopSlab == CurrentBottomConnectionType)
                return i >= 1 && i <= 4;
            else
                return i == 1 || i == 2 || i == 4 || i == 5 || i == 7 || i == 8;
        }


        /// <summary>
        /// Returns the type of this object.
        /// </summary>
        /// <returns>Type of this object</returns>
        public override ParametricObjectType GetObjectType()
        {
            // Reports TestBlock, not a dedicated U type.
            return ParametricObjectType.TestBlock;
        }
    }
}
