/*
 * Provides the shared behaviour of building blocks whose outline comes from a
 * ParametricBlock2DContourCalculator. Eave height, ridge height and the segment count live on the
 * block. Every other parameter is routed to the calculator, and height changes are pushed to each
 * connection face. Vertices and dimension lines are both read from the calculator's sides, so the
 * contour must be current before GenerateVerticesImpl or CreateDimensions runs. Value ranges
 * combine the block configuration, the ridge–eave gap and the calculator's side limits, and the
 * calculator is saved and loaded inside the base block's XML node.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;

namespace Welnevan.ParametricBlocks
{
    /// <summary>
    /// RefreshParameters and UpdateConnectionFacePair are empty here, so a change of segment count
    /// does nothing beyond storing the count unless a subclass overrides RefreshParameters.
    /// </summary>
    public abstract class AsymmetricParametricBlock : BuildingBlock
    {
        /// <summary>
        /// SetParameterImpl and SetParametersDirectly call RefreshParameters only when the count
        /// actually changes, while the NoOfSegments setter stores the value without that call.
        /// </summary>
        protected int mNoOfSegments;

        public int NoOfSegments
        {
            get { return mNoOfSegments; }
            set { mNoOfSegments = value; }
        }

        /// <summary>
        /// The segment range is 3 to 4, set in the constructor; it is stored as doubles but handed
        /// out cast to int by GetMinValue and GetMaxValue.
        /// </summary>
        protected double segmentsMinVal;
        protected double segmentsMaxVal;

        /// <summary>
        /// Holds the side lengths and the contour; ShallowSet replaces it with one built from the
        /// source's calculator, so the two blocks hold separate calculator objects.
        /// </summary>
        protected ParametricBlock2DContourCalculator calculator = new ParametricBlock2DContourCalculator();

        public readonly double depthMinVal = 300;
        public readonly double depthMaxVal = 10000;
        public readonly double dMinVal = 300;
        public readonly double dMaxVal = 10000;

        /// <summary>
        /// Names the calculator side whose length SetParametersDirectly pushes to the connection
        /// faces; subclasses can point it at another side.
        /// </summary>
        protected ObjectParameter mConnectionFaceWidthParameter = ObjectParameter.Depth;

        protected AsymmetricParametricBlock(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            segmentsMinVal = 3;
            segmentsMaxVal = 4;
        }

        /// <summary>
        /// Hands one parameter change to every connection face; the value is unboxed as double, so
        /// the pair must carry a boxed double, not an int.
        /// </summary>
        protected void UpdateConnectionFaces(KeyValuePair<ObjectParameter, object> pPair)
        {
            foreach (ConnectionFace connectionFace in ConnectionFaces)
            {
                connectionFace.UpdateParameters(pPair.Key, (double)pPair.Value);
            }
        }

        /// <summary>
        /// Of two points, returns the one nearer the origin, or pVect2 on a tie. Example: (3,4) at
        /// distance 5 and (6,8) at distance 10 gives (3,4).
        /// </summary>
        protected Vect2 GetStartVect(Vect2 pVect1, Vect2 pVect2)
        {
            if (Vect2.Distance(new Vect2(0, 0), pVect1) < Vect2.Distance(new Vect2(0, 0), pVect2))
            {
                return pVect1;
            }
            else return pVect2;
        }

        /// <summary>
        /// Mirrors GetStartVect by returning the farther point, or pVect1 on a tie, so calling both
        /// on the same inputs yields both points and never the same one twice.
        /// </summary>
        protected Vect2 GetEndVect(Vect2 pVect1, Vect2 pVect2)
        {
            if (Vect2.Distance(new Vect2(0, 0), pVect1) < Vect2.Distance(new Vect2(0, 0), pVect2))
            {
                return pVect2;
            }
            else return pVect1;
        }
        #region PropertyImplementations
        /// <summary>
        /// The base copy handles faces, connections, chain and total height, while eave, ridge,
        /// segment count and contour are copied here, so both levels are needed for a full copy.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            AsymmetricParametricBlock tB = (AsymmetricParametricBlock)pObject;
            mRidgeHeight = tB.mRidgeHeight;
            mEveHeight = tB.mEveHeight;
            mNoOfSegments = tB.mNoOfSegments;
            calculator = new ParametricBlock2DContourCalculator(tB.calculator);
        }

        public override object GetParameter(ObjectParameter paramType)
        {
            // The segment count is answered from the block itself; any other parameter goes to the
            // calculator first and falls back to the base only when the calculator returns null.
            if (paramType == ObjectParameter.SegmentsNo)
            {
                return mNoOfSegments;
            }
            else
            {
                object returnValue = calculator.GetParameter(paramType) ?? base.GetParameter(paramType);
                return returnValue;
            }
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            // The result builds on the calculator's dictionary, and Dictionary.Add throws on a
            // duplicate key, so that dictionary must not already hold any of the four keys added
            // below.
            Dictionary<ObjectParameter, object> returnValue = calculator.GetParameters();
            returnValue.Add(ObjectParameter.RidgeHeight, RidgeHeight);
            returnValue.Add(ObjectParameter.EveHeight, EveHeight);
            returnValue.Add(ObjectParameter.SegmentsNo, NoOfSegments);
            returnValue.Add(ObjectParameter.TotalHeight, TotalHeight);
            return returnValue;
        }

        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.EveHeight:
                    EveHeight = (double)value;
                    UpdateConnectionFaces(new KeyValuePair<ObjectParameter, object>(param, value));
                    break;

                case ObjectParameter.RidgeHeight:
                    RidgeHeight = (double)value;
                    // Total height follows the ridge by the global offset: a ridge of 3000 with
                    // the default offset of 135 gives 3135.
                    TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                    UpdateConnectionFaces(new KeyValuePair<ObjectParameter, object>(param, value));
                    break;

                case ObjectParameter.SegmentsNo:
                    // The value must be a boxed int, and RefreshParameters runs only on a real
                    // change, so setting the same count twice does no further work.
                    if (mNoOfSegments != (int)value)
                    {
                        mNoOfSegments = (int)value;
                        RefreshParameters();
                    }
                    break;

                default:
                    // Any other parameter is handed to the calculator, which rebuilds its contour
                    // for this one value, unlike SetParametersDirectly, which defers that step.
                    calculator.RebuildContour(param, (double)value, true);
                    break;
            }
        }

        /// <summary>
        /// Applies a batch: side lengths are stored with SetSideLength and begin points are
        /// recomputed once after the loop, so the contour is rebuilt once for the whole batch
        /// rather than once per side.
        /// </summary>
        public virtual void SetParametersDirectly(Dictionary<ObjectParameter, object> paramList)
        {
            foreach (KeyValuePair<ObjectParameter, object> item in paramList)
            {
                switch (item.Key)
                {
                    case ObjectParameter.EveHeight:
                        EveHeight = (double)item.Value;
                        UpdateConnectionFaces(item);
                        break;

                    case ObjectParameter.RidgeHeight:
                        RidgeHeight = (double)item.Value;
                        TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                        UpdateConnectionFaces(item);
                        break;

                    case ObjectParameter.SegmentsNo:
                        if (mNoOfSegments != (int)item.Value)
                        {
                            mNoOfSegments = (int)item.Value;
                            RefreshParameters();
                        }
                        break;

                    default:
                        calculator.SetSideLength(item.Key, (double)item.Value);
                        break;
                }
            }

            calculator.CalculateBeginPoints();
            // The length of the side named by mConnectionFaceWidthParameter is always sent under
            // the Depth key, so the faces get one width value after the batch.
            UpdateConnectionFaces(new KeyValuePair<ObjectParameter, object>(ObjectParameter.Depth, calculator.GetSideLength(mConnectionFaceWidthParameter)));
        }

        protected virtual void UpdateConnectionFacePair(KeyValuePair<ObjectParameter, object> pPair)
        {
        }

        #endregion PropertyImplementations
        #region Geometry Implementation
        /// <summary>
        /// Adds one vertex per calculator side, taken from that side's begin point and passed
        /// through Transform, so the list follows the calculator's side order.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>();

            for (int i = 0; i < calculator.SideCount; i++)
            {
                Vect2 sideBegin = calculator.SideBegining(i);
                mActVertices.Add(Transform(new Vect2(sideBegin.x, sideBegin.y)));
            }
        }
        #endregion Geometry Implementation
        #region DimensionImplementation

        public override void CreateDimensions()
        {
            // Clearing first keeps repeated calls from stacking duplicate dimension lines.
            mDimensions.Clear();
            CreateDimensionsCore();
        }

        protected void CreateDimensionsCore()
        {
            for (int i = 0; i < calculator.SideCount; i++)
            {
                // Sides whose parameter is ObjectParameter.None get no dimension line, so there
                // can be fewer dimensions than SideCount.
                if (calculator.Parameter(i) != ObjectParameter.None)
                {
                    // The offset direction is the vector from the side's begin point to the
                    // dimension begin at Spacing distance, passed through TransformOrientation;
                    // the begin and end points use offset 0 and pass through Transform.
                    Vect2 dimensionY = TransformOrientation(calculator.GetDimensionBegin(i, ParametricObjectDimension.Spacing) - calculator.SideBegining(i));
                    mDimensions.Add(new ParametricObjectDimension(new Vect3(Transform(calculator.GetDimensionBegin(i, 0)), 0), new Vect3(Transform(calculator.GetDimensionEnd(i, 0)), 0), new Vect3(dimensionY, 0), calculator.Parameter(i), this, true, calculator.IsLocked(i)));
                }
            }
        }
        #endregion
        #region ValueRegionsImplementation
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.EveHeight:
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;

                case ObjectParameter.RidgeHeight:
                    // The ridge must stay above the eave by RidgeEveMinimumDifference: with an
                    // eave of 2500 and a configured minimum ridge of 2000, the result is 2510.
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + BuildingBlock.RidgeEveMinimumDifference);

                case ObjectParameter.SegmentsNo:
                    return (int)segmentsMinVal;

                case ObjectParameter.TotalHeight:
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + BuildingBlock.RidgeEveMinimumDifference);

                case ObjectParameter.Width:
                case ObjectParameter.Depth:
                case ObjectParameter.D1:
                case ObjectParameter.D2:
                case ObjectParameter.D3:
                case ObjectParameter.D4:
                case ObjectParameter.D5:
                case ObjectParameter.D6:
                case ObjectParameter.D7:
                    // Side limits come from the calculator, rounded to the nearest whole unit; any
                    // parameter not listed falls through to null.
                    return System.Math.Round(calculator.GetMin(paramType));
            }
            return null;
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.EveHeight:
                    // This mirrors the ridge minimum: a ridge of 3000 caps the eave at 2990,
                    // unless the configured maximum is lower.
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - BuildingBlock.RidgeEveMinimumDifference);
                case ObjectParameter.RidgeHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                case ObjectParameter.SegmentsNo:
                    return (int)segmentsMaxVal;
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                case ObjectParameter.Width:
                case ObjectParameter.Depth:
                case ObjectParameter.D1:
                case ObjectParameter.D2:
                case ObjectParameter.D3:
                case ObjectParameter.D4:
                case ObjectParameter.D5:
                case ObjectParameter.D6:
                case ObjectParameter.D7:
                    return System.Math.Round(calculator.GetMax(paramType));
            }
            return null;
        }

        public virtual void RefreshParameters()
        {
        }

        #endregion ValueRegionsImplementation
        #region PCE
        /// <summary>
        /// Passes the lock state to the calculator, and CreateDimensionsCore reads it back through
        /// IsLocked for each dimension.
        /// </summary>
        public void SetLock(ObjectParameter pParameter, bool pLock)
        {
            calculator.Lock(pParameter, pLock);
        }

        #region Serialization

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            // The base node is written first, then the calculator writes into that same node;
            // Deserialize reads in the same order from the same node.
            XmlNode returnValue = base.Serialize(pDocument);
            calculator.Serialize(pDocument, returnValue);
            return returnValue;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);
            calculator.Deserialize(pNode);
        }
        #endregion
        #endregion PCE
    }
}
