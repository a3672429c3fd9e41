/*
 * Models a rectangular block with a single-pitch roof: the front edge (local y = 0) rises to
 * RidgeHeight and the back edge (y = -Depth) drops to EveHeight. Its two end faces, left (index 0)
 * and right (index 1), each carry the block's Depth as their Width, along with both heights.
 * Values arrive in three ways: from the user through SetParameterImpl, or from a neighbour's face
 * through UpdateParametersImpl or its clamping variant UpdateCheckedParametersImpl. All three push
 * the result back to the faces so joined blocks stay matched. The min and max bounds for eave and
 * ridge depend on each other, and the geometry, wireframe and dimensions are all rebuilt from the
 * current field values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
    public partial class PB001 : BuildingBlock
    {
        public double Width { get { return mWidth; } set { mWidth = value; } }
        public double Depth { get { return mDepth; } set { mDepth = value; } }

        public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
        {
            get { return false; }
        }

        #region Member variables
        /// <summary>
        /// A newly created block is 4000 wide and 3000 deep, in the same units as the configuration
        /// limits.
        /// </summary>
        private double mWidth = 4000.0, mDepth = 3000.0;
        #endregion

        #region Constructor

        public PB001(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // The left face (index 0, outward normal -X) takes the base class's current heights.
            // Its Width is set to this block's Depth because an end face spans the block's depth.
            Face01 lLeftFace = new Face01(0, new Vect2(-1.0, 0.0), ConnectionSide.Left, this)
            {
                // Properties initialization
                RidgeHeight = RidgeHeight,
                EveHeight = EveHeight,
                Width = Depth
            };
            // The origin callback is evaluated on demand, so the face position follows later
            // changes to Width, Depth or the block transform.
            AddConnectionFace(lLeftFace, new OffsetCalculator(LeftTrapezoidFaceOrigo));
            Face01 lRightFace = new Face01(1, new Vect2(1.0, 0.0), ConnectionSide.Right, this)
            {
                // Properties initialization
                RidgeHeight = RidgeHeight,
                EveHeight = EveHeight,
                Width = Depth
            };
            AddConnectionFace(lRightFace, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }
        #endregion Constructor


        // Methods
        public Vect3 LeftTrapezoidFaceOrigo()
        {
            // The point is ground level at the middle of the left end: the outline runs from y = 0
            // to y = -Depth, so -Depth/2 is its centre. With the defaults it is (-2000, -1500, 0)
            // before Transform.
            return Transform(new Vect3(-Width / 2.0, -Depth / 2.0, 0.0));
        }

        public Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(Width / 2.0, -Depth / 2.0, 0.0));
        }

        /// <summary>
        /// Copies Depth and both heights from the source face without bounds checks, then makes
        /// every face, including the source, match it. Faces of any type other than Face01 are
        /// ignored, and Width is never changed here because faces do not carry it.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            Face01 lFace = pConnectionFace as Face01;
            if (lFace == null)
                return;


            // Update parameters from reference face.
            Depth = lFace.Width;
            EveHeight = lFace.EveHeight;
            RidgeHeight = lFace.RidgeHeight;
            // TotalHeight is derived from the ridge plus the series offset, so it must be
            // recomputed whenever RidgeHeight changes.
            TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

            foreach (ConnectionFace lConnectionFace in ConnectionFaces)
            {
                lConnectionFace.SynchronizeParameters(lFace);
            }
        }

        /// <summary>
        /// Works like UpdateParametersImpl, but each incoming value is clamped to this block's
        /// bounds. It returns this block when any value was clamped and null when all were
        /// accepted, so the caller can tell that the neighbour's values were altered.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock lResultReference = null;
            Face01 lFace = pConnectionFace as Face01;
            if (lFace == null)
                return lResultReference;

            // Update parameters from reference face.
            if (lFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
            {
                Depth = (double)GetMaxValue(ObjectParameter.Depth);
                lResultReference = this;
            }
            else if (lFace.Width < (double)GetMinValue(ObjectParameter.Depth))
            {
                Depth = (double)GetMinValue(ObjectParameter.Depth);
                lResultReference = this;
            }
            else
                Depth = lFace.Width;

            // This runs before the eave check because the eave maximum is computed from the
            // current RidgeHeight (ridge minus RidgeEveMinimumDifference).
            RaiseRidgeTowards(lFace.RidgeHeight);
            if (lFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
            {
                EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                lResultReference = this;
            }
            else if (lFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
            {
                EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                lResultReference = this;
            }
            else
                EveHeight = lFace.EveHeight;

            // The ridge minimum reads the EveHeight that was just set, so the eave check must come
            // before this one.
            if (lFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
            {
                RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                lResultReference = this;
            }
            else if (lFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
            {
                RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                lResultReference = this;
            }
            else
                RidgeHeight = lFace.RidgeHeight;

            TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

            // When nothing was clamped, the faces simply copy the source face. Otherwise each face
            // receives the clamped values, so no face keeps a value this block rejected.
            if (lResultReference == null)
            {
                foreach (ConnectionFace lConnectionFace in ConnectionFaces)
                {
                    lConnectionFace.SynchronizeParameters(lFace);
                }
            }
            else
            {
                foreach (ConnectionFace lConnectionFace in ConnectionFaces)
                {
                    lConnectionFace.UpdateParameters(ObjectParameter.Depth, Depth);
                    lConnectionFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                    lConnectionFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                }
            }

            return lResultReference;
        }

        /// <summary>
        /// Limits come from the shared configuration singleton. The ridge minimum is also raised to
        /// stay RidgeEveMinimumDifference above the eave; for example, eave 2400 with a difference
        /// of 300 and a configured minimum of 2500 gives 2700. Unlisted parameters return null.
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
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// The eave maximum is also capped below the ridge by RidgeEveMinimumDifference, which
        /// mirrors the ridge minimum in GetMinValue. Unlisted parameters return null.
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
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);

                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;

                default:
                    break;
            }

            return null;
        }

        /// <summary>
        /// Width and Depth are held in this class; every other parameter is resolved by the base
        /// class.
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
                    return base.GetParameter(paramType);
            }
        }

        /// <summary>
        /// Returns a new dictionary on each call, holding a snapshot of the five values.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> lResultValue = new Dictionary<ObjectParameter, object>();
            lResultValue.Add(ObjectParameter.Width, Width);
            lResultValue.Add(ObjectParameter.Depth, Depth);
            lResultValue.Add(ObjectParameter.RidgeHeight, RidgeHeight);
            lResultValue.Add(ObjectParameter.EveHeight, EveHeight);
            lResultValue.Add(ObjectParameter.TotalHeight, TotalHeight);
            return lResultValue;
        }

        /// <summary>
        /// The value must be a boxed double, or the cast throws. Depth and both heights are
        /// forwarded to every face because faces carry them; Width is local only. Any other
        /// parameter is ignored.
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
                    foreach (ConnectionFace lConnectionFace in ConnectionFaces)
                    {
                        lConnectionFace.UpdateParameters(param, (double)value);
                    }
                    break;
                case ObjectParameter.RidgeHeight:
                    RidgeHeight = (double)value;
                    // Keeps TotalHeight consistent with the new ridge, as the other update paths
                    // do.
                    TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
                    foreach (ConnectionFace lConnectionFace in ConnectionFaces)
                    {
                        lConnectionFace.UpdateParameters(param, (double)value);
                    }
                    break;

                case ObjectParameter.EveHeight:
                    EveHeight = (double)value;
                    foreach (ConnectionFace lConnectionFace in ConnectionFaces)
                    {
                        lConnectionFace.UpdateParameters(param, (double)value);
                    }
                    break;
            }
        }

        /// <summary>
        /// The corners are ordered front-left, back-left, back-right, front-right. CreateWireframe
        /// depends on this order for its vertex indices and for which corners get ridge or eave
        /// height.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            // Outline is a rectangle
            mActVertices = new List<Vect2>
                               {
                                   Transform(new Vect2(-Width / 2.0, 0.0)),
                                   Transform(new Vect2(-Width / 2.0, -Depth)),
                                   Transform(new Vect2(Width / 2.0, -Depth)),
                                   Transform(new Vect2(Width / 2.0, 0.0))
                               };
        }

        /// <summary>
        /// Vertices 0 to 3 are the ground corners from the outline. Vertices 4 to 7 sit above them:
        /// 4 and 7 at RidgeHeight over the front corners, 5 and 6 at EveHeight over the back
        /// corners, which forms the sloped roof.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            wireframe.BeginOperation(group);
            // mActVertices is read directly below, so it must be generated first.
            EnsureVerticesGenerated();

            // Step 1 - Create vertices
            List<WireframeVertex> lVertices = mActVertices.Select(vect => wireframe.AddVertex(new Vect3(vect, 0.0))).ToList();
            // Add top level
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[0].x, mActVertices[0].y, RidgeHeight)));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[1].x, mActVertices[1].y, EveHeight)));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[2].x, mActVertices[2].y, EveHeight)));
            lVertices.Add(wireframe.AddVertex(new Vect3(mActVertices[3].x, mActVertices[3].y, RidgeHeight)));

            // The connection for face 0 tags the left-end edges and the one for face 1 tags the
            // right-end edges; this pairing matches the face indices set in the constructor.
            Connection lConnection1 = GetConnection(mConnectionFaces[0]);
            Connection lConnection2 = GetConnection(mConnectionFaces[1]);
            // Step 2 - Create edges
            // bottom level edges
            AddEdge(lVertices[0], lVertices[1], ConnectionFaceEdgeType.GroundEdge, lConnection1, wireframe);
            AddEdge(lVertices[1], lVertices[2], wireframe);
            AddEdge(lVertices[2], lVertices[3], ConnectionFaceEdgeType.GroundEdge, lConnection2, wireframe);
            AddEdge(lVertices[3], lVertices[0], wireframe);

            // top level edges
            AddEdge(lVertices[4], lVertices[5], ConnectionFaceEdgeType.RoofEdge, lConnection1, wireframe);
            AddEdge(lVertices[5], lVertices[6], wireframe);
            AddEdge(lVertices[6], lVertices[7], ConnectionFaceEdgeType.RoofEdge, lConnection2, wireframe);
            AddEdge(lVertices[7], lVertices[4], wireframe);

            // vertical edges
            AddEdge(lVertices[0], lVertices[4], ConnectionFaceEdgeType.BackEdge, lConnection1, wireframe);
            AddEdge(lVertices[1], lVertices[5], ConnectionFaceEdgeType.WallEdge, lConnection1, wireframe);
            AddEdge(lVertices[2], lVertices[6], ConnectionFaceEdgeType.WallEdge, lConnection2, wireframe);
            AddEdge(lVertices[3], lVertices[7], ConnectionFaceEdgeType.BackEdge, lConnection2, wireframe);

            // Step 3 - Create triangles
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lVertices, 0, 1, 5, 4);
            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lVertices, 2, 3, 7, 6);
            // These are the back wall at the eave side, the sloped roof, and the floor.
            CreateFace(wireframe, lVertices, 1, 2, 6, 5);
            CreateFace(wireframe, lVertices, 5, 6, 7, 4);
            CreateFace(wireframe, lVertices, 3, 2, 1, 0);

            // Closes the operation opened by BeginOperation at the start of this method.
            wireframe.EndOperation(EndOperationTasks.Refresh);
        }

        /// <summary>
        /// Creates four dimensions: Width along the back edge, Depth along the left end, EveHeight
        /// as a vertical at the back-right corner, and RidgeHeight as a vertical at the front-right
        /// corner. Offset directions pass through TransformOrientation so they rotate with the
        /// block.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            Vect2 lBottomVertex1 = Transform(new Vect2(-Width / 2.0, -Depth));
            Vect2 lBottomVertex2 = Transform(new Vect2(Width / 2.0, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(lBottomVertex1, 0.0), new Vect3(lBottomVertex2, 0.0), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.Width, this, false));

            lBottomVertex1 = Transform(new Vect2(-Width / 2.0, 0.0));
            lBottomVertex2 = Transform(new Vect2(-Width / 2.0, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(lBottomVertex1, 0.0), new Vect3(lBottomVertex2, 0.0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0.0, 0.0)), ObjectParameter.Depth, this, false));

            Vect2 lPosition = Transform(new Vect2(Width / 2.0, -Depth));
            lBottomVertex2 = lPosition;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(lPosition, 0.0), new Vect3(lBottomVertex2, EveHeight), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.EveHeight, this, false));

            lPosition = Transform(new Vect2(Width / 2.0, 0.0));
            lBottomVertex2 = lPosition;
            // The ridge dimension is offset toward +Y, the front side, while the others are offset
            // toward -Y or -X.
            mDimensions.Add(new ParametricObjectDimension(new Vect3(lPosition, 0.0), new Vect3(lBottomVertex2, RidgeHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)), ObjectParameter.RidgeHeight, this, false));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB001;
        }
    }
}
