/*
 * An L-shaped balustrade block with two legs whose lengths, LeftWidth and RightWidth, can be
 * changed separately, each tied to its own connection face. The constructor creates the left face
 * and then the right face, and registers an offset-calculator delegate for each that computes the
 * face origin from the current widths. AfterFullDeserializationImpl rebuilds those delegates by
 * index, so it depends on that order. Width changes arrive from a neighbouring face through
 * UpdateParametersImpl or the clamping UpdateCheckedParametersImpl, or through SetParameterImpl,
 * which also pushes the new value out to the matching face. The wireframe walls, slab body and
 * dimension lines are all built from the rectangle spanning x 0..RightWidth and y -LeftWidth..0.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks.Balustrading
{
    public class DoubleBlockL : BalustradingBlock
    {
        /// <summary>
        /// Face on the left leg, with normal (-1, 0) and ConnectionSide.Left. SetParameterImpl
        /// forwards Left_Width changes to it.
        /// </summary>
        [RefAttribute]
        BalustradingConnectionFace _leftTrapezoidFace;
        /// <summary>
        /// Face on the right leg, with normal (0, 1) and ConnectionSide.Right. SetParameterImpl
        /// forwards Right_Width changes to it.
        /// </summary>
        [RefAttribute]
        BalustradingConnectionFace _rightTrapezoidFace;

        /// <summary>
        /// Length of the right leg along local +X, 1500 by default. The setter is private, so the
        /// value changes only through the parameter and connection-face methods of this class.
        /// </summary>
        double mRightWidth = 1500;
        public double RightWidth
        {
            get { return mRightWidth; }
            private set { mRightWidth = value; }
        }

        /// <summary>
        /// Length of the left leg along local -Y, 1500 by default. It changes only through the same
        /// paths as RightWidth.
        /// </summary>
        double mLeftWidth = 1500;
        public double LeftWidth
        {
            get { return mLeftWidth; }
            private set { mLeftWidth = value; }
        }

        /// <summary>
        /// Inclusive limits returned boxed by GetMinValue and GetMaxValue.
        /// UpdateCheckedParametersImpl clamps incoming face widths to them, but SetParameterImpl
        /// does not.
        /// </summary>
        public readonly double rightWidthMinVal = 300;
        public readonly double rightWidthMaxVal = 10000;
        public readonly double leftWidthMinVal = 300;
        public readonly double leftWidthMaxVal = 10000;

        /// <summary>
        /// Each face is seeded with the default width of its leg. The delegates are evaluated
        /// later, so each face origin follows the widths as they are at call time.
        /// </summary>
        public DoubleBlockL(IViewContext pViewContext = null) : base(pViewContext)
        {
            _leftTrapezoidFace = new BalustradingConnectionFace(0, new Vect2(-1, 0), ConnectionSide.Left, this);
            _leftTrapezoidFace.Width = LeftWidth;
            AddConnectionFace(_leftTrapezoidFace, new OffsetCalculator(LeftTrapezoidFaceOrigo));

            _rightTrapezoidFace = new BalustradingConnectionFace(0, new Vect2(0, 1), ConnectionSide.Right, this);
            _rightTrapezoidFace.Width = RightWidth;
            AddConnectionFace(_rightTrapezoidFace, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            // Binds each face again to this instance's origin methods. Index 0 is the left face
            // and index 1 the right face, because the constructor adds them in that order.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// The left face origin is the midpoint of the edge at x = 0. For example, LeftWidth 1500
        /// gives local (0, -750, 0) before Transform.
        /// </summary>
        private Vect3 LeftTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(0, -LeftWidth / 2.0, 0));
        }

        /// <summary>
        /// The right face origin is the midpoint of the edge at y = 0. For example, RightWidth 1500
        /// gives local (750, 0, 0).
        /// </summary>
        private Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(RightWidth / 2.0, 0, 0));
        }

        /// <summary>
        /// Copies only the two width fields after the base copy. The cast throws if pObject is not
        /// a DoubleBlockL.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            DoubleBlockL e = ((DoubleBlockL)(pObject));
            mRightWidth = e.mRightWidth;
            mLeftWidth = e.mLeftWidth;
        }

        /// <summary>
        /// The copy starts with its own new faces and then takes this block's values through
        /// ShallowSet.
        /// </summary>
        public override ParametricObject ShallowCopy()
        {
            DoubleBlockL p = new DoubleBlockL(base.ViewContext);
            p.ShallowSet(this);
            return p;
        }

        /// <summary>
        /// Takes the face width without range checking. A Left face sets LeftWidth, any other side
        /// sets RightWidth, and a face that is not a BalustradingConnectionFace is ignored.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            BalustradingConnectionFace s = (pConnectionFace) as BalustradingConnectionFace;
            if ((s != null))
            {
                if ((s.ConnectionSide == ConnectionSide.Left))
                    LeftWidth = s.Width;
                else
                    RightWidth = s.Width;
            }
        }

        /// <summary>
        /// Clamps the incoming face width into the leg's min..max range. It returns this only when
        /// clamping happened and null otherwise. For example, 12000 on the left face gives
        /// LeftWidth 10000 and returns this, 250 gives 300, and 800 is kept and returns null. A
        /// null face skips everything and returns null.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock s = null;
            BalustradingConnectionFace conn = (BalustradingConnectionFace)pConnectionFace;
            if (conn != null)
            {
                if ((conn.ConnectionSide == ConnectionSide.Left))
                {
                    if ((conn.Width > ((double)(GetMaxValue(ObjectParameter.Left_Width)))))
                    {
                        LeftWidth = ((double)(GetMaxValue(ObjectParameter.Left_Width)));
                        s = this;
                    }
                    else if ((conn.Width < ((double)(GetMinValue(ObjectParameter.Left_Width)))))
                    {
                        LeftWidth = ((double)(GetMinValue(ObjectParameter.Left_Width)));
                        s = this;
                    }
                    else
                    {
                        LeftWidth = conn.Width;
                    }

                    // The width is written back to the face only when it was clamped, so the face
                    // reflects the limited value.
                    if ((s != null))
                        conn.UpdateParameters(ObjectParameter.Left_Width, LeftWidth);
                }
                else
                {
                    // Same clamping as the left branch, applied to the right leg. Any side other
                    // than Left ends up here.
                    if ((conn.Width > ((double)(GetMaxValue(ObjectParameter.Right_Width)))))
                    {
                        RightWidth = ((double)(GetMaxValue(ObjectParameter.Right_Width)));
                        s = this;
                    }
                    else if ((conn.Width < ((double)(GetMinValue(ObjectParameter.Right_Width)))))
                    {
                        RightWidth = ((double)(GetMinValue(ObjectParameter.Right_Width)));
                        s = this;
                    }
                    else
                    {
                        RightWidth = conn.Width;
                    }

                    if ((s != null))
                        conn.UpdateParameters(ObjectParameter.Right_Width, RightWidth);
                }
            }
            return s;
        }

        /// <summary>
        /// Returns a boxed double that callers unbox with (double). Any parameter other than the
        /// two widths throws.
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
                    throw new Exception("BlockU has no such parameter.");
            }
        }

        /// <summary>
        /// Mirrors GetMinValue for the upper limits. It accepts the same two parameters and throws
        /// for any other.
        /// </summary>
        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Left_Width:
                    return leftWidthMaxVal;
                case ObjectParameter.Right_Width:
                    return rightWidthMaxVal;
                default:
                    throw new Exception("BlockU has no such parameter.");
            }
        }

        /// <summary>
        /// Reads the backing fields directly and supports only the two widths.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Right_Width:
                    return mRightWidth;
                case ObjectParameter.Left_Width:
                    return mLeftWidth;
                default:
                    throw new Exception("BlockU has no such parameter.");
            }
        }

        /// <summary>
        /// Builds a new dictionary on every call, holding both widths.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> d = new Dictionary<ObjectParameter, object>();
            d.Add(ObjectParameter.Right_Width, RightWidth);
            d.Add(ObjectParameter.Left_Width, LeftWidth);
            return d;
        }

        /// <summary>
        /// Stores the width and then forwards it to the matching face so connected blocks can
        /// follow. The value must be a boxed double or the unbox throws. Other parameters are
        /// ignored, and no clamping is applied here.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.Right_Width:
                    RightWidth = ((double)(value));
                    _rightTrapezoidFace.UpdateParameters(param, ((double)(value)));
                    return;
                case ObjectParameter.Left_Width:
                    LeftWidth = ((double)(value));
                    _leftTrapezoidFace.UpdateParameters(param, ((double)(value)));
                    return;
            }
        }

        /// <summary>
        /// Produces the three corners the walls run through: the far end of the left leg, the outer
        /// corner, and the far end of the right leg. With both widths at 1500 these are (0,-1500),
        /// (1500,-1500) and (1500,0), each passed through Transform.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mCalculatedVertices = new List<Vect3>();
            mCalculatedVertices.Add(Transform(new Vect3(0, -LeftWidth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(RightWidth, -LeftWidth, 0)));
            mCalculatedVertices.Add(Transform(new Vect3(RightWidth, 0, 0)));
        }

        /// <summary>
        /// Vertex indices 0-2 are the corners at height GlobalD1 and 3-5 the same corners at
        /// GlobalBalustradingHeight. EnsureVerticesGenerated must run before mCalculatedVertices is
        /// read, and the edges and faces are added between BeginOperation and EndOperation.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            base.CreateWireframe(wireframe, group);
            wireframe.BeginOperation(group);
            EnsureVerticesGenerated();

            List<WireframeVertex> v = new List<WireframeVertex>();
            foreach (Vect3 vertex in mCalculatedVertices)
                v.Add(wireframe.AddVertex(vertex + new Vect3(0, 0, GlobalD1)));
            foreach (Vect3 vertex in mCalculatedVertices)
                v.Add(wireframe.AddVertex(vertex + new Vect3(0, 0, GlobalBalustradingHeight)));

            // Lower edges of the two wall segments.
            AddEdge(v[0], v[1], wireframe);
            AddEdge(v[1], v[2], wireframe);

            AddEdge(v[3], v[4], wireframe);
            AddEdge(v[4], v[5], wireframe);

            // Vertical edges joining each lower corner to its upper copy.
            AddEdge(v[0], v[3], wireframe);
            AddEdge(v[1], v[4], wireframe);
            AddEdge(v[2], v[5], wireframe);

            // One quad per wall segment, each from two lower corners and their upper copies.
            CreateFace(wireframe, v, 0, 1, 4, 3);
            CreateFace(wireframe, v, 1, 2, 5, 4);

            wireframe.EndOperation(EndOperationTasks.CreateFaces);
        }

        /// <summary>
        /// Builds a box under the whole rectangle, including the inner corner (0, 0), which the
        /// wall outline leaves out. The top is at the transformed plane and the bottom is lowered
        /// by GlobalSlabThickness in global Z. Indices 0-3 are the bottom ring and 4-7 the top
        /// ring.
        /// </summary>
        protected internal override void CreateSlabBody(WireframeGroup group)
        {
            BuildingBlockWireframeModel wireframe = (BuildingBlockWireframeModel)group.Wireframe;
            wireframe.BeginOperation(group);
            EnsureVerticesGenerated();

            List<WireframeVertex> v = new List<WireframeVertex>();
            v.Add(wireframe.AddVertex(Transform(new Vect3(0, -LeftWidth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, -LeftWidth, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, 0, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(Transform(new Vect3(0, 0, 0)) + new Vect3(0, 0, -GlobalSlabThickness)));
            v.Add(wireframe.AddVertex(Transform(new Vect3(0, -LeftWidth, 0))));
            v.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, -LeftWidth, 0))));
            v.Add(wireframe.AddVertex(Transform(new Vect3(RightWidth, 0, 0))));
            v.Add(wireframe.AddVertex(Transform(new Vect3(0, 0, 0))));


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
            CreateFace(wireframe, v, 3, 2, 1, 0);
            CreateFace(wireframe, v, 4, 5, 6, 7);
            CreateFace(wireframe, v, 0, 1, 5, 4);
            CreateFace(wireframe, v, 1, 2, 6, 5);
            CreateFace(wireframe, v, 2, 3, 7, 6);
            CreateFace(wireframe, v, 3, 0, 4, 7);

            wireframe.EndOperation(EndOperationTasks.CreateFaces | EndOperationTasks.CreateBody);
        }

        /// <summary>
        /// Clearing first keeps repeated calls from adding more dimensions. The edge along y =
        /// -LeftWidth is labelled Right_Width and offset by Spacing toward -Y. The edge along x =
        /// RightWidth is labelled Left_Width and offset toward +X.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(0, -LeftWidth, 0)), Transform(new Vect3(RightWidth, -LeftWidth, 0)), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Right_Width, this));
            mDimensions.Add(new ParametricObjectDimension(Transform(new Vect3(RightWidth, 0, 0)), Transform(new Vect3(RightWidth, -LeftWidth, 0)), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Left_Width, this));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.TestBlock;
        }
    }
}
