/*
 * Base for pergola blocks: a rectangular footprint Width wide and Depth deep, with two connection
 * faces and eave and ridge heights that start equal and are set together. Subclasses add the faces
 * in their constructors, left first at index 0 and right at index 1, and say where each face's
 * origin sits. This base turns those origins into offset calculators, serializes the four size
 * values, answers the limits from BuildingBlockConfiguration and passes parameter changes on to
 * the faces. GenerateVerticesImpl fixes the corner order that subclass wireframes rely on.
 */
#region initial usings

using System;
using System.Collections.Generic;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

#endregion initial usings

namespace Welnevan.ParametricBlocks
{
    public abstract class PergolaBlock : BuildingBlock
    {
        public int VerticalIndex { get; protected set; }

        public int HorizontalIndex { get; protected set; }

        /// <summary>
        /// Default footprint width; local x runs from -Width/2 to +Width/2 around the block origin.
        /// </summary>
        protected double mWidth = 4000;

        public double Width
        {
            get { return mWidth; }
            set
            {
                mWidth = value;
            }
        }

        /// <summary>
        /// Default footprint depth; local y runs from 0 back to -Depth.
        /// </summary>
        protected double mDepth = 3500;

        public double Depth
        {
            get { return mDepth; }
            set
            {
                mDepth = value;
            }
        }

        public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
        {
            get { return false; }
        }

        /// <summary>
        /// Each pergola gets a fresh Guid. Ridge and eave start at the same 2500, which gives a
        /// flat top.
        /// </summary>
        protected PergolaBlock(IViewContext pViewContext = null)
            : base(Guid.NewGuid(), pViewContext)
        {
            mRidgeHeight = 2500;
            mEveHeight = mRidgeHeight;
        }

        public abstract Vect3 LeftTrapezoidFaceOrigo();

        public abstract Vect3 RightTrapezoidFaceOrigo();

        protected bool IsLeftConnectionFace(ConnectionFace face)
        {
            return face.ConnectionSide == ConnectionSide.PergolaLeft;
        }

        protected bool IsRightConnectionFace(ConnectionFace face)
        {
            return face.ConnectionSide == ConnectionSide.PergolaRight;
        }

        /// <summary>
        /// PergolaLPositiveStandalone returns true. PergolaLPositive reads this to decide whether
        /// its corner back edge is drawn.
        /// </summary>
        protected virtual bool IsStandalone { get { return false; } }

        public override bool IsCoveringPlaneBreaking
        {
            get
            {
                return true;
            }
        }

        internal override bool HideFacesWithHiddenEdges
        {
            get { return false; }
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            // The attributes are added to the node built by the base, and Deserialize reads back
            // the same four names.
            XmlNode result = base.Serialize(pDocument);

            XmlHelper.AddAttribute(result, "width", Width);

            XmlHelper.AddAttribute(result, "depth", Depth);

            XmlHelper.AddAttribute(result, "eveHeight", mEveHeight);

            XmlHelper.AddAttribute(result, "ridgeHeight", mRidgeHeight);

            return result;
        }

        public override void Deserialize(XmlNode pNode)
        {
            // The base state is restored first. The four sizes are then taken as stored, without
            // the min/max checks.
            base.Deserialize(pNode);
            Width = XmlHelper.GetDoubleAttribute(pNode, "width");
            Depth = XmlHelper.GetDoubleAttribute(pNode, "depth");

            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");

        }

        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);
            // Clearing first rebuilds the two entries instead of adding to ones made by the
            // constructor. Face 0 is assumed to be the left face and face 1 the right, which is
            // the order both subclasses use.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            // The explicit cast throws InvalidCastException when the source is not a pergola. Only
            // the four size values are copied here.
            PergolaBlock pergola = (PergolaBlock)pObject;

            Width = pergola.Width;

            Depth = pergola.Depth;

            mEveHeight = pergola.mEveHeight;

            mRidgeHeight = pergola.mRidgeHeight;
        }

        public override object GetMinValue(ObjectParameter paramType)
        {
            // Limits come from the shared configuration, and RidgeHeight and TotalHeight share the
            // minimum ridge height. For Right_Width and Left_Width both the minimum and the
            // maximum are the current depth, so with Depth 3500 the range is 3500 to 3500.
            // Unlisted parameters give null.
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
                    return BuildingBlockConfiguration.Instance.MinimumRidgeHeight;
                case ObjectParameter.Right_Width:
                case ObjectParameter.Left_Width:
                    return mDepth;
            }
            return null;
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            // EveHeight, RidgeHeight and TotalHeight all use MaximumRidgeHeight as their upper
            // limit. UpdateCheckedParametersImpl casts the result to double, so only the listed
            // parameters should be asked for.
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                case ObjectParameter.EveHeight:
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;

                case ObjectParameter.Right_Width:
                case ObjectParameter.Left_Width:
                    return mDepth;
            }
            return null;
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return Width;
                case ObjectParameter.Depth:
                    return Depth;
                default: return base.GetParameter(paramType);
            }
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> result = new Dictionary<ObjectParameter, object> { { ObjectParameter.Width, Width }, { ObjectParameter.Depth, Depth }, { ObjectParameter.RidgeHeight, RidgeHeight }, { ObjectParameter.EveHeight, EveHeight }, { ObjectParameter.TotalHeight, TotalHeight } };
            return result;
        }

        protected override Connection CreateConnection(BuildingBlock pBuildingBlock)
        {
            // Merging of wall, roof and back is switched off on every connection a pergola makes.
            Connection connection = base.CreateConnection(pBuildingBlock);
            connection.MergeWall = false;
            connection.MergeRoof = false;
            connection.MergeBack = false;
            return connection;
        }

        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            // Width only changes the field here, and subclasses pass it on to the face that
            // carries it. Depth goes to every face. Either height sets both heights to the value,
            // recomputes TotalHeight and sends both heights to every face; for example, 2800 gives
            // eave 2800, ridge 2800 and TotalHeight 2800 plus GlobalOffsetHeightSerie.
            switch (param)
            {
                case ObjectParameter.Width:
                    Width = (double)value;                    
                    break;
                case ObjectParameter.Depth:
                    Depth = (double)value;
                    foreach (ConnectionFace face in ConnectionFaces)
                    {
                        face.UpdateParameters(param, (double)value);
                    }
                    break;
                case ObjectParameter.EveHeight:
                case ObjectParameter.RidgeHeight:
                    EveHeight = (double)value;
                    RidgeHeight = (double)value;
                    TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                    foreach (ConnectionFace face in ConnectionFaces)
                    {
                        face.UpdateParameters(ObjectParameter.EveHeight, (double)value);
                        face.UpdateParameters(ObjectParameter.RidgeHeight, (double)value);
                    }
                    break;
            }
        }

        public override void CreateDimensions()
        {
            // Dimensions are rebuilt on each call from local points passed through Transform. With
            // Width 4000 and Depth 3500, the width line runs from (-2000,-3500) to (2000,-3500)
            // and is offset by Spacing in -y.
            mDimensions.Clear();

            Vect2 geomStart = Transform(new Vect2(Width / -2.0, -Depth));
            Vect2 geomEnd = Transform(new Vect2(Width / 2.0, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(geomStart, 0), new Vect3(geomEnd, 0), TransformOrientation(new Vect3(0, (-1 * ParametricObjectDimension.Spacing), 0)), ObjectParameter.Width, this));

            // Depth is measured along the left edge x = -Width/2, from y 0 to -Depth, and is
            // offset by Spacing in -x.
            geomStart = Transform(new Vect2(Width / -2, 0));
            geomEnd = Transform(new Vect2(Width / -2, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(geomStart, 0), new Vect3(geomEnd, 0), TransformOrientation(new Vect3((-1 * ParametricObjectDimension.Spacing), 0, 0)), ObjectParameter.Depth, this));


            // Start and end share the corner (Width/2, -Depth) and differ only in z, from 0 to
            // EveHeight, so this dimension is vertical.
            geomStart = Transform(new Vect2(Width / 2, -Depth));
            geomEnd = geomStart;

            mDimensions.Add(new ParametricObjectDimension(new Vect3(geomStart, 0), new Vect3(geomEnd, EveHeight), TransformOrientation(new Vect3(0, (-1 * ParametricObjectDimension.Spacing), 0)), ObjectParameter.EveHeight, this));
        }

        protected void AddHiddenEdge(WireframeVertex sv, WireframeVertex ev, BuildingBlockWireframeModel model)
        {
            AddHiddenEdge(sv, ev, ConnectionFaceEdgeType.NotConnectionFaceEdge, null, model);
        }

        protected void AddHiddenEdge(WireframeVertex sv, WireframeVertex ev, ConnectionFaceEdgeType type, Connection conn, BuildingBlockWireframeModel model)
        {
            // The edge is added like any other and stays in the model; only its visibility is
            // switched off.
            WireframeEdge edge = AddEdge(sv, ev, type, conn, model);
            model.HideEdge(edge, true);
        }

        protected void CreateHiddenFace(WireframeModel model, List<WireframeVertex> allVerts, params int[] indices)
        {
            WireframeFace face = CreateFace(model, allVerts, indices);
            model.HideFace(face, true);
        }

        protected override void GenerateVerticesImpl()
        {
            // Corner order matters: 0 is (-W/2, 0), 1 is (-W/2, -D), 2 is (W/2, -D) and 3 is (W/2,
            // 0). Subclass wireframes and face origins refer to these indices.
            mActVertices = new List<Vect2>
                      {
                        Transform(new Vect2(Width / -2, 0)),
                        Transform(new Vect2(Width / -2, -Depth)),
                        Transform(new Vect2(Width / 2, -Depth)),
                        Transform(new Vect2(Width / 2, 0))
                      };
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.Pergola;
        }
    }
}
