/*
 * Models the mirror image of PB002's block: the same quarter-circle footprint, walls to the eave,
 * and a roof rising to the ridge above (0,0). Here the footprint lies at x≤0, with a single Face01
 * connection face on the x=0 side. UpdateParametersImpl adopts a neighbour's depth and heights,
 * UpdateCheckedParametersImpl clamps them first, and SetParameterImpl forwards edits; each pushes
 * values onto the face. GenerateVerticesImpl fills mActVertices for CreateWireframe, which closes
 * the connection side with a face only while nothing is attached there.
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
    public class PB003 : BuildingBlock
    {
        #region Properties

        /// <summary>
        /// Radius of the footprint and length of its straight sides; the face carries it as Width.
        /// </summary>
        public Double Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        /// <summary>
        /// Segments in the outline from (0,-Depth) to (-Depth,0); the footprint has NoOfSegments+2
        /// vertices.
        /// </summary>
        public Int32 NoOfSegments
        {
            get { return mNoOfSegments; }
            set { mNoOfSegments = value; }
        }

        #endregion

        #region Fields

        /// <summary>
        /// Initialized before the constructor body runs, so the face starts with Width 3000.
        /// </summary>
        private Double mDepth = 3000;

        private Int32 mNoOfSegments = 3;
        public readonly Int32 segmentsMinVal = 3;
        public readonly Int32 segmentsMaxVal = 4;


        #endregion

        #region Constructors

        /// <summary>
        /// Normal (1,0) points away from the footprint at x≤0; RightTrapezoidFaceOrigo gives the
        /// face's location.
        /// </summary>
        public PB003(IViewContext pViewContext = null) : base(pViewContext)
        {
            var face = new Face01(0,new Vect2(1, 0), ConnectionSide.Right, this) { RidgeHeight = RidgeHeight, EveHeight = EveHeight, Width = Depth };
            AddConnectionFace(face, RightTrapezoidFaceOrigo);
            
        }

        #endregion

        #region Methods

        /// <summary>
        /// Re-pairs the single loaded face with its midpoint method; clearing first leaves only
        /// that pair.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], RightTrapezoidFaceOrigo);

        }

        /// <summary>
        /// Attribute names must match those Deserialize reads.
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
        /// The cast throws InvalidCastException unless pObject is a PB003.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            PB003 pb = (PB003)pObject;
            this.mDepth = pb.mDepth;
            this.mRidgeHeight = pb.mRidgeHeight;
            this.mEveHeight = pb.mEveHeight;
            this.mNoOfSegments = pb.mNoOfSegments;
        }

        public override ParametricObject ShallowCopy()
        {
            PB003 ret = new PB003(this.ViewContext);
            ret.ShallowSet(this);
            return ret;
        }

        /// <summary>
        /// Midpoint of the x=0 side before Transform, e.g. (0,-1500) for Depth 3000; recomputed per
        /// call so it follows Depth.
        /// </summary>
        public Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(0, -Depth / 2, 0));
        }

        /// <summary>
        /// Adopts a Face01's values without range checks, recomputes TotalHeight and syncs this
        /// block's face; other face types are ignored.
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
        /// Clamps each incoming value into GetMinValue..GetMaxValue. Returns this if any value was
        /// clamped up or down, else null.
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
                // With ridge 5000 and RidgeEveMinimumDifference 500, an incoming eave of 4700
                // clamps to 4500 when MaximumEveHeight is above that.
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

                // Checked after the eave so the ridge minimum, EveHeight +
                // RidgeEveMinimumDifference, uses the eave just set.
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

                if (greaterThanRequired == null)
                {
                    foreach (ConnectionFace cf in ConnectionFaces)
                    {
                        cf.SynchronizeParameters(face);
                    }
                }
                else
                {
                    // After any clamp the face gets this block's values instead of the
                    // neighbour's.
                    foreach (ConnectionFace cf in ConnectionFaces)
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
        /// Other parameters return null, and unboxing that to Double throws NullReferenceException.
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

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.EveHeight:
                    // The eave maximum depends on the current RidgeHeight.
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

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, Object> dictionaryOfParameters = new Dictionary<ObjectParameter, Object>()
            {
                {ObjectParameter.Depth,Depth},
                {ObjectParameter.RidgeHeight,RidgeHeight},
                {ObjectParameter.EveHeight,EveHeight},
                {ObjectParameter.SegmentsNo,NoOfSegments},
                {ObjectParameter.TotalHeight,TotalHeight}
            };

            return dictionaryOfParameters;

        }


        /// <summary>
        /// No range checks here. SegmentsNo stays local, and a value of another boxed type throws
        /// InvalidCastException.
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
        /// Mirrors PB002's outline across the y axis by negating x. With NoOfSegments 3 and Depth
        /// 3000, the points before Transform are (0,0), (0,-3000), (-1242.6,-3000),
        /// (-3000,-1242.6), (-3000,0).
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>();
            Double angle = (System.Math.PI / 2) / (mNoOfSegments - 1);
            Double segmentDepthFactor;
            Double negAlpha = (System.Math.PI / 2) - angle / 2;

            // Distance to each corner where tangents to the radius-Depth circle meet, half a step
            // from their touch points.
            segmentDepthFactor = Depth / System.Math.Cos(angle / 2);
            mActVertices.Add(Transform(new Vect2(0, 0)));
            mActVertices.Add(Transform(new Vect2(0, -Depth)));

            for (int i = 1; i < mNoOfSegments; i++)
            {
                mActVertices.Add(Transform(new Vect2(-segmentDepthFactor * System.Math.Cos(negAlpha),-segmentDepthFactor * System.Math.Sin(negAlpha))));
                negAlpha -= angle;
            }

            mActVertices.Add(Transform(new Vect2(-Depth, 0)));

        }

        /// <summary>
        /// Ground vertices 0..n-1 sit at z=0 and raised ones at n..2n-1, with n the apex over (0,0)
        /// at RidgeHeight and the rest at EveHeight. bottom holds all 2n vertices.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> bottom = new List<WireframeVertex>();
            List<WireframeVertex> top = new List<WireframeVertex>();

            wireframe.BeginOperation(group);

            EnsureVerticesGenerated();
            WireframeVertex vert;

            Int32 iVertices = mActVertices.Count;

            foreach (Vect2 v in mActVertices)
            {
                vert = wireframe.AddVertex(new Vect3(v.x, v.y, 0), null);
                bottom.Add(vert);
            }
            for (int i = 0; i < iVertices; i++)
            {
                vert = wireframe.AddVertex(i == 0 ? new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight) : new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
                bottom.Add(vert);
                // Collects the ground vertices from last to first. The Reverse below restores
                // footprint order, the opposite of PB002's floor order, to suit the mirrored
                // outline.
                top.Add(bottom[iVertices - i-1]);
            }

            Connection connectionToWorld = GetConnection(mConnectionFaces[0]);

            //ground
            AddEdge(bottom[0], bottom[1], ConnectionFaceEdgeType.GroundEdge, connectionToWorld, wireframe);
            // Vertical edge at the apex corner (0,0).
            AddEdge(bottom[0], bottom[iVertices], ConnectionFaceEdgeType.BackEdge, connectionToWorld,wireframe);


            //beginning
            AddEdge(bottom[1], bottom[iVertices + 1], ConnectionFaceEdgeType.WallEdge, connectionToWorld, wireframe);
            // The wall and apex edges at index 1 carry the connection here, so the loop adds none
            // for i=1.
            AddEdge(bottom[iVertices], bottom[iVertices + 1], ConnectionFaceEdgeType.RoofEdge, connectionToWorld, wireframe);

                    
            //creating in-between
            for (int i = 1; i < iVertices - 1; i++)
            {
                // As in PB002, inner verticals and apex edges run only for i from 2 to n-2.
                AddEdge(bottom[i], bottom[i + 1], wireframe);
                AddEdge(bottom[i+iVertices], bottom[i+iVertices + 1], wireframe);
                if (i > 1)
                {
                    AddEdge(bottom[i], bottom[i+iVertices], wireframe);
                    AddEdge(bottom[iVertices], bottom[i + iVertices], wireframe);
                }
            }

            //ending
            AddEdge(bottom[iVertices - 1], bottom[0], wireframe);
            AddEdge(bottom[iVertices - 1], bottom[2 * iVertices - 1], wireframe);
            AddEdge(bottom[2 * iVertices - 1], bottom[iVertices], wireframe);
            
            // Closes the x=0 side between the apex, the eave above (0,-Depth) and both ground
            // corners, only while nothing is connected to the face.
            if(mConnectionFaces[0].ConnectedBuildingBlock == null)
            {
                CreateFace(wireframe, bottom, new int[] { 0, iVertices, iVertices+1, 1});
            }

            //creating faces in between
            for (int i = 1; i < iVertices - 1; i++)
            {
                // Vertex orders run opposite to PB002's. For n=5 this gives quads [1,6,7,2],
                // [2,7,8,3], [3,8,9,4] and triangles [6,5,7], [7,5,8], [8,5,9].
                CreateFace(wireframe, bottom, new int[] { i, i + iVertices, i + iVertices + 1, i +  1});
                CreateFace(wireframe, bottom, new int[] { i + iVertices, iVertices, i + iVertices + 1 });
            }

            top.Reverse();

            wireframe.AddFace(top, null);
            wireframe.EndOperation();
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB003;
        }

        #endregion
    }

}
