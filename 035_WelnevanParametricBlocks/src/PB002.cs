/*
 * Models a building block whose footprint is a quarter circle of radius Depth around its (0,0)
 * corner, drawn as straight segments that touch that arc. Walls rise to the eave height, and a
 * roof rises to the ridge height above that corner. Two Face01 connection faces, on the x=0 and
 * y=0 sides, exchange depth, eave and ridge with neighbouring blocks. UpdateParametersImpl adopts
 * a neighbour's values, and UpdateCheckedParametersImpl first clamps them into GetMinValue and
 * GetMaxValue; both, like SetParameterImpl, push the result back onto the faces.
 * GenerateVerticesImpl fills mActVertices with the placed footprint, which CreateWireframe lifts
 * into walls and roof.
 */
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Xml;
using Welnevan.Serialization;
using Welnevan.Wireframe;
using Welnevan.Utils;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
    public class PB002 : BuildingBlock
    {
        #region Properties

        /// <summary>
        /// Radius of the footprint and length of its two straight sides; the connection faces carry
        /// it as Width.
        /// </summary>
        public Double Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        /// <summary>
        /// Number of outline segments from (0,-Depth) to (Depth,0); the footprint gets
        /// NoOfSegments+2 vertices.
        /// </summary>
        public Int32 NoOfSegments
        {
            get { return mNoOfSegments; }
            set { mNoOfSegments = value; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Field initializers run before the constructor body, so the faces created there start
        /// with Width 3000.
        /// </summary>
        private Double mDepth = 3000;
        private Int32 mNoOfSegments = 3;
        /// <summary>
        /// Bounds reported for SegmentsNo by GetMinValue and GetMaxValue.
        /// </summary>
        public readonly Int32 segmentsMinVal = 3;
        public readonly Int32 segmentsMaxVal = 4;

        #endregion

        #region Constructors

        /// <summary>
        /// The first face has normal (-1,0) on the x=0 side and the second has normal (0,1) on the
        /// y=0 side, both pointing away from the footprint. Each is registered with the method
        /// giving its midpoint.
        /// </summary>
        public PB002(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            var face = new Face01(0,new Vect2(-1, 0), ConnectionSide.Left, this) {RidgeHeight = RidgeHeight, EveHeight = EveHeight, Width = Depth};
            AddConnectionFace(face,LeftTrapezoidFaceOrigo);
            face = new Face01(0,new Vect2(0, 1), ConnectionSide.Right, this) { RidgeHeight = RidgeHeight, EveHeight = EveHeight, Width = Depth };
            AddConnectionFace(face, RightTrapezoidFaceOrigo);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Re-pairs each loaded face with its midpoint method, taking index 0 as the x=0 face and
        /// index 1 as the y=0 face, the order the constructor adds them; clearing first leaves only
        /// these two pairs.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], LeftTrapezoidFaceOrigo);
            mOffsetCalculators.Add(mConnectionFaces[1], RightTrapezoidFaceOrigo);
        }

        /// <summary>
        /// Attribute names must match the ones Deserialize reads back.
        /// </summary>
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode ret = base.Serialize(pDocument);
            XmlHelper.AddAttribute(ret, "depth", mDepth);
            XmlHelper.AddAttribute(ret, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(ret, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(ret, "noOfSegments", mNoOfSegments);

            return ret;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mNoOfSegments = XmlHelper.GetIntAttribute(pNode, "noOfSegments");
        }

        /// <summary>
        /// Midpoint of the x=0 side before placement, e.g. (0,-1500) for Depth 3000; computed per
        /// call so it follows Depth.
        /// </summary>
        private Vect3 LeftTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(0, -Depth / 2, 0));
        }

        /// <summary>
        /// Midpoint of the y=0 side, (Depth/2,0) before Transform.
        /// </summary>
        private Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(Depth / 2, 0, 0));
        }

        /// <summary>
        /// The cast throws InvalidCastException unless pObject is a PB002.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            PB002 pb = (PB002)pObject;
            this.mDepth = pb.mDepth;
            this.mRidgeHeight = pb.mRidgeHeight;
            this.mEveHeight = pb.mEveHeight;
            this.mNoOfSegments = pb.mNoOfSegments;
        }

        public override ParametricObject ShallowCopy()
        {
            PB002 ret = new PB002(this.ViewContext);
            ret.ShallowSet(this);
            return ret;
        }


        /// <summary>
        /// Takes width, eave and ridge from a Face01 without range checks, recomputes TotalHeight,
        /// and copies the face's values onto every face of this block. Any other face type changes
        /// nothing.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            Face01 face = pConnectionFace as Face01;

            if (face != null)
            {
                Depth = face.Width;

                EveHeight = face.EveHeight;
                
                RidgeHeight = face.RidgeHeight;
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                foreach (ConnectionFace cf in ConnectionFaces)
                {
                    cf.SynchronizeParameters(face);
                }
            }
        }

        /// <summary>
        /// Replaces each incoming value outside GetMinValue..GetMaxValue with the nearer bound.
        /// Returns this when any value was clamped, above or below, and null when all were taken as
        /// given or the face is not a Face01.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock greaterThanRequired = null;

            Face01 face = pConnectionFace as Face01;

            if (face != null)
            {
                if (face.Width > (Double)GetMaxValue(ObjectParameter.Depth))
                {
                    Depth = (Double)GetMaxValue(ObjectParameter.Depth);
                    greaterThanRequired = this;
                }
                else if (face.Width < (Double)GetMinValue(ObjectParameter.Depth))
                {
                    Depth = (Double)GetMinValue(ObjectParameter.Depth);
                    greaterThanRequired = this;
                }
                else
                    Depth = face.Width;
                
                
                // The eave maximum is computed from the ridge height, first raised towards the
                // incoming ridge (within its maximum) so a ridge raised alongside the eave counts.
                RaiseRidgeTowards(face.RidgeHeight);
                // With ridge 4000 and RidgeEveMinimumDifference 500, an incoming eave of 3800
                // becomes 3500 when MaximumEveHeight is higher.
                if (face.EveHeight > (Double)GetMaxValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (Double)GetMaxValue(ObjectParameter.EveHeight);
                    greaterThanRequired = this;
                }
                else if (face.EveHeight < (Double)GetMinValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (Double)GetMinValue(ObjectParameter.EveHeight);
                    greaterThanRequired = this;
                }
                else
                    EveHeight = face.EveHeight;

                // Checked after the eave because the ridge minimum, EveHeight +
                // RidgeEveMinimumDifference, must use the eave just set.
                if (face.RidgeHeight > (Double)GetMaxValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (Double)GetMaxValue(ObjectParameter.RidgeHeight);
                    greaterThanRequired = this;
                }
                else if (face.RidgeHeight < (Double)GetMinValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (Double)GetMinValue(ObjectParameter.RidgeHeight);
                    greaterThanRequired = this;
                }
                else
                    RidgeHeight = face.RidgeHeight;

                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                if(greaterThanRequired==null)
                {
                    foreach (ConnectionFace cf in ConnectionFaces)
                    {
                        cf.SynchronizeParameters(face);
                    }
                }
                else
                {
                    // After a clamp the faces get this block's values rather than the neighbour's,
                    // so they show what was applied.
                    foreach(ConnectionFace cf in ConnectionFaces)
                    {
                        cf.UpdateParameters(ObjectParameter.Depth, Depth);
                        cf.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        cf.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                    }
                }
            }

            return greaterThanRequired;
        }

        /// <summary>
        /// The ridge and total height minimum follows the current EveHeight, keeping the ridge
        /// RidgeEveMinimumDifference above it. Other parameters give null, and unboxing that to
        /// Double throws NullReferenceException.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.EveHeight:
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;
                case ObjectParameter.RidgeHeight:
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
                case ObjectParameter.TotalHeight:
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
                case ObjectParameter.SegmentsNo:
                    return segmentsMinVal;
            }
            return null;
        }

        /// <summary>
        /// The eave maximum depends on the current RidgeHeight, so it moves whenever the ridge
        /// does.
        /// </summary>
        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.EveHeight:
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
                case ObjectParameter.RidgeHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                case ObjectParameter.SegmentsNo:
                    return segmentsMaxVal;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Depth and SegmentsNo are held here; every other parameter is answered by the base class.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType)
        {

            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return mDepth;
                case ObjectParameter.SegmentsNo:
                    return mNoOfSegments;
            }
            return base.GetParameter(paramType);
        }

        /// <summary>
        /// A new dictionary is built on each call, so editing it does not change the block.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, Object> dictionaryOfParameters = new Dictionary<ObjectParameter, Object>()
            {
                {ObjectParameter.Depth,Depth},
                {ObjectParameter.RidgeHeight,RidgeHeight},
                {ObjectParameter.EveHeight,EveHeight},
                {ObjectParameter.TotalHeight,TotalHeight},
                {ObjectParameter.SegmentsNo,mNoOfSegments}
            };

            return dictionaryOfParameters;

        }


        /// <summary>
        /// Stores the value without range checks; SegmentsNo stays local while the others go to
        /// every face. The casts need a boxed Double, or Int32 for SegmentsNo, and throw
        /// InvalidCastException otherwise.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {

            switch (param)
            {
                case ObjectParameter.Depth:
                    this.Depth = (Double)value;

                   foreach (ConnectionFace cf in ConnectionFaces)
                        cf.UpdateParameters(param, (Double)value);
                    break;
                case ObjectParameter.RidgeHeight:
                    RidgeHeight = (Double)value;
                    TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
                    
                    foreach (ConnectionFace cf in ConnectionFaces)
                        cf.UpdateParameters(param, (Double)value);
                    break;
                case ObjectParameter.EveHeight:
                    EveHeight = (Double)value;

                    foreach (ConnectionFace cf in ConnectionFaces)
                        cf.UpdateParameters(param, (Double)value);
                    break;
                case ObjectParameter.SegmentsNo:
                    NoOfSegments = (Int32)value;
                    break;

                default:
                    break;

            }

        }

        /// <summary>
        /// Corner points lie where lines tangent to the circle of radius Depth meet, so the outline
        /// touches the circle at both ends and midway along each inner segment. With NoOfSegments 3
        /// and Depth 3000, the step is 45° and the corner radius is 3000/cos 22.5° ≈ 3247.2. Before
        /// Transform the points are (0,0), (0,-3000), (1242.6,-3000), (3000,-1242.6), (3000,0).
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>();
            Double angle = (System.Math.PI / 2) / (mNoOfSegments-1);
            Double segmentDepthFactor;
            // The first corner sits half a step from the -y direction, using (cos, -sin) of this
            // angle.
            Double negAlpha = (System.Math.PI / 2) - angle / 2;


            // Distance from (0,0) to a corner where two tangents meet, each half a step from its
            // touch point.
            segmentDepthFactor = Depth / System.Math.Cos(angle / 2);
            mActVertices.Add(Transform(new Vect2(0,0)));
            mActVertices.Add(Transform(new Vect2(0,-Depth)));

            for (int i = 1; i < mNoOfSegments; i++)
            {
                mActVertices.Add(Transform(new Vect2(segmentDepthFactor * System.Math.Cos(negAlpha),-segmentDepthFactor * System.Math.Sin(negAlpha))));
                negAlpha -= angle;
            }

            // Closing point on the x axis; the last corner lies half a step above it.
            mActVertices.Add(Transform(new Vect2(Depth, 0)));

        }

        /// <summary>
        /// With n footprint vertices, adds ground vertices 0..n-1 at z=0 and raised ones n..2n-1
        /// above them. Vertex n, over (0,0), is the apex at RidgeHeight. Despite its name, bottom
        /// ends up holding all 2n vertices, while top holds only the ground ones for the floor.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> top = new List<WireframeVertex>();
            List<WireframeVertex> bottom = new List<WireframeVertex>();
            wireframe.BeginOperation(group);

            EnsureVerticesGenerated();
            WireframeVertex vert;

            Int32 iVertices = mActVertices.Count;


	        foreach (Vect2 v in mActVertices) {
		        vert = wireframe.AddVertex(new Vect3(v.x,v.y, 0), null);
		        bottom.Add(vert);
		        top.Add(vert);
	        }

            for (int i = 0; i < iVertices; i++)
            {
                vert = wireframe.AddVertex(i==0 ? new Vect3(mActVertices[i].x,mActVertices[i].y,RidgeHeight) : new Vect3(mActVertices[i].x,mActVertices[i].y,EveHeight), null);
                bottom.Add(vert);
            }
            Connection connectionToWorld = GetConnection(mConnectionFaces[0]);

            Connection connectionBack = GetConnection(mConnectionFaces[1]);

            Connection connectMe;
            // Apex edge takes face 0's connection, or face 1's when face 0 has none; either may be
            // null.
            connectMe = connectionToWorld ?? connectionBack ?? null;

            //back edge
            AddEdge(bottom[0], bottom[iVertices], ConnectionFaceEdgeType.BackEdge, connectMe, wireframe);
            
            //ground
            AddEdge(bottom[0], bottom[1], ConnectionFaceEdgeType.GroundEdge, connectionToWorld, wireframe);
            // From (Depth,0) back to (0,0), along the y=0 side.
            AddEdge(bottom[iVertices - 1], bottom[0], ConnectionFaceEdgeType.GroundEdge, connectionBack, wireframe);

            //beginning
            AddEdge(bottom[1], bottom[iVertices + 1], ConnectionFaceEdgeType.WallEdge, connectionToWorld, wireframe);
            // This and the wall edge above it cover index 1 with the face connection, so the loop
            // adds no vertical or apex edge for i=1.
            AddEdge(bottom[iVertices], bottom[iVertices + 1], ConnectionFaceEdgeType.RoofEdge, connectionToWorld,wireframe);
            
            

            //creating in-between
            for (int i = 1; i < iVertices - 1; i++)
            {
                // Inner verticals and apex edges run only for i from 2 to n-2, since those at 1
                // and n-1 carry face connections and are added outside the loop.
                AddEdge(bottom[i], bottom[i + 1], wireframe);
                AddEdge(bottom[i+iVertices], bottom[i+iVertices + 1], wireframe);
                if (i > 1)
                {
                    AddEdge(bottom[i], bottom[i+iVertices], wireframe);
                    AddEdge(bottom[iVertices], bottom[i + iVertices], wireframe);
                }
            }

            //ending
            AddEdge(bottom[iVertices - 1], bottom[2 * iVertices - 1], ConnectionFaceEdgeType.WallEdge, connectionBack,wireframe);
            AddEdge(bottom[2 * iVertices - 1], bottom[iVertices], ConnectionFaceEdgeType.RoofEdge, connectionBack, wireframe);

            //creating faces in between
            for (int i = 1; i < iVertices - 1; i++)
            {
                // For n=5 this gives wall quads [1,2,7,6], [2,3,8,7], [3,4,9,8] and roof triangles
                // [6,7,5], [7,8,5], [8,9,5]. No face is made over the x=0 or y=0 sides.
                CreateFace(wireframe, bottom, new int[] { i, i + 1, i + iVertices + 1, i + iVertices });
                CreateFace(wireframe, bottom, new int[] { i + iVertices, i + iVertices + 1, iVertices });
            }

            // The floor face takes the ground vertices in reverse order.
            top.Reverse();

            wireframe.AddFace(top, null);
            wireframe.EndOperation();
        }

        /// <summary>
        /// Built from Depth and the heights rather than mActVertices. The depth line runs along
        /// y=-Depth from x=0 to x=Depth. Both heights are vertical lines at corners of the Depth by
        /// Depth square, set off by Spacing towards +x.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            //depth
            Vect2 begin = Transform(new Vect2(0, -Depth));
            Vect2 end = Transform(new Vect2(Depth, -Depth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(begin, 0),
                new Vect3(end, 0),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.Depth,this));

            //ridge height
            begin = Transform(new Vect2(Depth, 0));
            end = begin;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(begin, 0),
                new Vect3(end, RidgeHeight),
                TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.RidgeHeight, this));

            //eve height
            begin = Transform(new Vect2(Depth, -Depth));
            end = begin;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(begin, 0),
                new Vect3(end, EveHeight),
                TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.EveHeight, this));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB002;
        }

        #endregion

    }

}
