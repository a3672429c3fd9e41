/*
 * Models a parametric building block whose footprint is two arms meeting at a corner: one arm of
 * thickness RightWidth runs Width along the local x axis, and a second arm of thickness LeftWidth
 * and length Depth is turned away from square by Alpha minus 90 degrees. Two Face01 connection
 * faces sit at the free ends of the arms. Neighbouring blocks push widths and heights in through
 * UpdateParametersImpl or the clamping UpdateCheckedParametersImpl, which then write the resulting
 * values back to both faces. mSpecRotAngle caches the second arm's extra turn and is recomputed
 * wherever mAlpha is assigned. GenerateVerticesImpl builds the six-corner footprint that
 * CreateWireframe extrudes and CreateDimensions annotates, while XML and shallow copies carry the
 * seven stored values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using System.Xml;
using Welnevan.Utils;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Serialization;


namespace Welnevan.ParametricBlocks {
    /// <summary>
    /// Block with one square arm along local -x and one arm that swings with Alpha; Alpha = 90
    /// gives a right-angled corner.
    /// </summary>
    public class PB007 : BuildingBlock {
        
        /// <summary>
        /// Length of the first arm, measured from the local origin to its free end at x = -Width.
        /// </summary>
        private double mWidth = 5000;
        /// <summary>
        /// Length of the second arm, measured from the local origin along its own rotated -y
        /// direction.
        /// </summary>
        private double mDepth = 5000;   
        /// <summary>
        /// Thickness of the first arm along y. Despite the name, it is the width of the Left
        /// connection face and bounds Depth from below.
        /// </summary>
        private double mRightWidth = 3000;
        /// <summary>
        /// Thickness of the second arm. It is the width of the Right connection face and bounds
        /// Width from below.
        /// </summary>
        private double mLeftWidth = 3000;
        /// <summary>
        /// Corner angle in degrees. Valid values lie between alphaMinVal and alphaMaxVal.
        /// </summary>
        private double mAlpha = 90;
        /// <summary>
        /// Cached (mAlpha - 90) in radians. It is 0 for the default 90 and is not serialized, so
        /// every path that writes mAlpha must recompute it.
        /// </summary>
        private double mSpecRotAngle;

        /// <summary>
        /// The plain setters on Width, Depth, RightWidth and LeftWidth touch no connection face.
        /// SetParameterImpl is the path that also propagates values to the faces.
        /// </summary>
        public double Width {
            get {
                return mWidth;
            }
            set {
                mWidth = value;
            }
        }

        public double Depth {
            get {
                return mDepth;
            }
            set {
                mDepth = value;
            }
        }

        public double RightWidth {
            get {
                return mRightWidth;
            }
            set {
                mRightWidth = value;
            }
        }

        public double LeftWidth {
            get {
                return mLeftWidth;
            }
            set {
                mLeftWidth = value;
            }
        }

        /// <summary>
        /// Setting Alpha refreshes mSpecRotAngle, but not the Right face normal. SetParameterImpl
        /// handles the normal for the Alpha case.
        /// </summary>
        public double Alpha {
            get {
                return mAlpha;
            }
            set {
                mAlpha = value;
                mSpecRotAngle = (mAlpha - 90) * BaseMath.Deg2RadFact;
            }
        }

        /// <summary>
        /// Lower and upper limits are reported through GetMinValue and GetMaxValue.
        /// </summary>
        public readonly double leftWidthMinVal = 500;
        public readonly double rightWidthMinVal = 500;
        public readonly double alphaMinVal = 60;
        public readonly double alphaMaxVal = 140;


        /// <summary>
        /// Creates the two end faces. Face 0 (Left) has normal (-1, 0) and closes the first arm at
        /// x = -Width. Face 1 (Right) has normal (0, -1) turned by mSpecRotAngle and closes the
        /// second arm. Each face takes the thickness of its own arm, so the Left face gets
        /// RightWidth and the Right face gets LeftWidth. Each face is paired with a delegate that
        /// locates its midpoint.
        /// </summary>
        public PB007(IViewContext pViewContext = null) : base(pViewContext) {    
            // The field initializer leaves mAlpha at 90, so this evaluates to 0 for a fresh block.
            mSpecRotAngle = (Alpha - 90) * BaseMath.Deg2RadFact;
            Vect2 vect = Vect2.Rotate(new Vect2(0, -1), mSpecRotAngle );
            Face01 left = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this);
            Face01 right = new Face01(1, vect, ConnectionSide.Right, this);
            left.RidgeHeight = RidgeHeight;
            left.EveHeight = EveHeight;
            left.Width = RightWidth;
            right.RidgeHeight = RidgeHeight;
            right.EveHeight = EveHeight;
            right.Width = LeftWidth;
            AddConnectionFace(left, new OffsetCalculator(this.LeftTrapezoidFaceOrigo));
            AddConnectionFace(right, new OffsetCalculator(this.RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// After the base restores the connection faces, the face-to-origin delegates are rebuilt.
        /// Index 0 is paired with the left origin and index 1 with the right, matching the
        /// constructor's order. The map is cleared first so that only these two pairings remain.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext) {
            base.AfterFullDeserializationImpl(deserializationContext);
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        public override XmlNode Serialize(XmlDocument pDocument) {
            XmlNode result = base.Serialize(pDocument);
            XmlHelper.AddAttribute(result, "width", mWidth);
            XmlHelper.AddAttribute(result, "depth", mDepth);
            XmlHelper.AddAttribute(result, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(result, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(result, "rightWidth", mRightWidth);
            XmlHelper.AddAttribute(result, "leftWidth", mLeftWidth);
            XmlHelper.AddAttribute(result, "alpha", mAlpha);
            return result;
        }

        /// <summary>
        /// Reads back the seven attributes written by Serialize. The fields are written directly,
        /// bypassing the property setters, so mSpecRotAngle has to be recomputed explicitly at the
        /// end.
        /// </summary>
        public override void Deserialize(XmlNode pNode) {
            base.Deserialize(pNode);
            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mRightWidth = XmlHelper.GetDoubleAttribute(pNode, "rightWidth");
            mLeftWidth = XmlHelper.GetDoubleAttribute(pNode, "leftWidth");
            mAlpha = XmlHelper.GetDoubleAttribute(pNode, "alpha");
            mSpecRotAngle = (mAlpha - 90) * BaseMath.Deg2RadFact;
        }

        
        /// <summary>
        /// Copies the stored values field by field from another PB007. The cast throws
        /// InvalidCastException for any other ParametricObject type. The derived angle is
        /// recomputed because no setter runs.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject) {
            base.ShallowSet(pObject);
            PB007 other = (PB007)pObject;
            mWidth = other.mWidth;
            mDepth = other.mDepth;
            mRidgeHeight = other.mRidgeHeight;
            mEveHeight = other.mEveHeight;
            mRightWidth = other.mRightWidth;
            mLeftWidth = other.mLeftWidth;
            mAlpha = other.mAlpha;
            mSpecRotAngle = (mAlpha - 90) * BaseMath.Deg2RadFact;
        }

        /// <summary>
        /// Builds a fresh block in the same view context, with its own new faces, then overwrites
        /// its values from this one.
        /// </summary>
        public override ParametricObject ShallowCopy() {
            PB007 result = new PB007(ViewContext);
            result.ShallowSet(this);
            return result;
        }

        /// <summary>
        /// Midpoint of the Left end face: halfway across the first arm's thickness at its free end.
        /// With defaults, this is local (-5000, -1500) passed through Transform.
        /// </summary>
        public Vect3 LeftTrapezoidFaceOrigo() {
            return Transform(new Vect3(-Width, - RightWidth / 2, 0));
        }

        /// <summary>
        /// Midpoint of the Right end face. Instead of going through Transform, it rotates the local
        /// point by Rotation plus the arm's extra turn and adds Origo. For example, at Alpha 90
        /// with defaults the local point is (-1500, -5000).
        /// </summary>
        public Vect3 RightTrapezoidFaceOrigo() {
            Vect3 localV = new Vect3(-LeftWidth / 2, -Depth, 0);
            localV = Vect3.Rotate(localV, Rotation + mSpecRotAngle, Vect3.UnitZ);
            return Origo + localV;
        }

        /// <summary>
        /// Applies an unchecked update from a neighbour's face. The face's side decides which arm
        /// thickness it sets, mirroring the constructor's pairing. Heights are copied as given.
        /// Each face then synchronizes with the source face and has its Depth set to its own arm's
        /// thickness.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace) {
            Face01 f = pConnectionFace as Face01;
            if (f != null) {
                if (f.ConnectionSide == ConnectionSide.Left) {
                    RightWidth = f.Width;
                } else {
                    LeftWidth = f.Width;
                }
                EveHeight = f.EveHeight;
                RidgeHeight = f.RidgeHeight;
                // TotalHeight is kept as RidgeHeight plus the global offset, here and in every
                // other place RidgeHeight is changed.
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                foreach (Face01 cp in ConnectionFaces) {
                    cp.SynchronizeParameters(f);
                    if (cp.ConnectionSide == ConnectionSide.Left) {
                        cp.UpdateParameters(ObjectParameter.Depth, RightWidth);
                    } else {
                        cp.UpdateParameters(ObjectParameter.Depth, LeftWidth);
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as UpdateParametersImpl, but each incoming value is clamped into this block's
        /// current limits. Returns this if any value had to be clamped, or null if everything was
        /// accepted as given. For example, with defaults, a Left face width of 4800 exceeds the
        /// Right_Width maximum of Depth - 300 = 4700, so RightWidth becomes 4700 and the block is
        /// returned.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace) {
            BuildingBlock resultElement = null;
            Face01 f = pConnectionFace as Face01;
            if (f != null) {
                if (f.ConnectionSide == ConnectionSide.Left) {
                    if (f.Width > (double)GetMaxValue(ObjectParameter.Right_Width)) {
                        RightWidth = (double)GetMaxValue(ObjectParameter.Right_Width);
                        resultElement = this;
                    } else if (f.Width < (double)GetMinValue(ObjectParameter.Right_Width)) {
                        RightWidth = (double)GetMinValue(ObjectParameter.Right_Width);
                        resultElement = this;
                    } else {
                        RightWidth = f.Width;
                    }
                } else {
                    if (f.Width > (double)GetMaxValue(ObjectParameter.Left_Width)) {
                        LeftWidth = (double)GetMaxValue(ObjectParameter.Left_Width);
                        resultElement = this;
                    } else if (f.Width < (double)GetMinValue(ObjectParameter.Left_Width)) {
                        LeftWidth = (double)GetMinValue(ObjectParameter.Left_Width);
                        resultElement = this;
                    } else {
                        LeftWidth = f.Width;
                    }
                }
                // The eave limits depend on the current RidgeHeight, and the ridge limits depend
                // on the current EveHeight. Eave is checked first, against the ridge first raised
                // towards the incoming ridge (within its maximum).
                RaiseRidgeTowards(f.RidgeHeight);
                if (f.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight)) {
                    EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                    resultElement = this;
                } else if (f.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight)) {
                    EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                    resultElement = this;
                } else {
                    EveHeight = f.EveHeight;
                }
                // Ridge is clamped after eave on purpose: its minimum is EveHeight plus
                // RidgeEveMinimumDifference, so it uses the eave value just settled.
                if (f.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight)) {
                    RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                    resultElement = this;
                } else if (f.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight)) {
                    RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                    resultElement = this;
                } else {
                    RidgeHeight = f.RidgeHeight;
                }
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
                // When nothing was clamped, synchronizing from f already gives the faces the right
                // heights, so only Depth is set.
                if (resultElement == null) {
                    foreach (Face01 cp in ConnectionFaces) {
                        cp.SynchronizeParameters(f);
                        if (cp.ConnectionSide == ConnectionSide.Left) {
                            cp.UpdateParameters(ObjectParameter.Depth, RightWidth);
                        } else {
                            cp.UpdateParameters(ObjectParameter.Depth, LeftWidth);
                        }
                    }
                } else {
                    // When a value was clamped, the source face still carries the unclamped
                    // heights. The clamped EveHeight and RidgeHeight are therefore pushed after
                    // synchronizing, overriding what was copied from f.
                    foreach (Face01 cp in ConnectionFaces) {
                        cp.SynchronizeParameters(f);
                        if (cp.ConnectionSide == ConnectionSide.Left) {
                            cp.UpdateParameters(ObjectParameter.Depth, RightWidth);
                            cp.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                            cp.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                        } else {
                            cp.UpdateParameters(ObjectParameter.Depth, LeftWidth);
                            cp.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                            cp.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                        }
                    }
                }
            }
            return resultElement;
        }

        /// <summary>
        /// Current lower limits, which depend on other values. Depth must exceed RightWidth, and
        /// Width must exceed LeftWidth, each by the configured minimum. Ridge must sit at least
        /// RidgeEveMinimumDifference above the eave. Parameters not listed return null.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType) {
            switch (paramType) {
                case ObjectParameter.Depth:
                    return RightWidth + BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    return LeftWidth + BuildingBlockConfiguration.Instance.MinimumWidth;
                case ObjectParameter.EveHeight:
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + BuildingBlock.RidgeEveMinimumDifference);
                case ObjectParameter.Right_Width:
                    return rightWidthMinVal;
                case ObjectParameter.Left_Width:
                    return leftWidthMinVal;
                case ObjectParameter.Alpha:
                    return alphaMinVal;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Same as GetMinValue, but Depth and Width drop the dependency on arm thickness and return
        /// only the configured minima.
        /// </summary>
        public override object GetAbsoluteMinValue(ObjectParameter paramType) {
            switch (paramType) {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;
                default:
                    return GetMinValue(paramType);
            }
        }

        /// <summary>
        /// Current upper limits. Eave stays at least RidgeEveMinimumDifference below the ridge.
        /// Each arm's thickness must leave 300 of the other arm's length: RightWidth stays below
        /// Depth - 300, and LeftWidth below Width - 300.
        /// </summary>
        public override object GetMaxValue(ObjectParameter paramType) {
            switch (paramType) {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                case ObjectParameter.EveHeight:
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - BuildingBlock.RidgeEveMinimumDifference);
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                case ObjectParameter.Right_Width:
                    return mDepth - 300;
                case ObjectParameter.Left_Width:
                    return mWidth - 300;
                case ObjectParameter.Alpha:
                    return alphaMaxVal;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Arm thickness limits here use the configured maximum length instead of the current Depth
        /// or Width. Everything else defers to GetMaxValue.
        /// </summary>
        public override object GetAbsoluteMaxValue(ObjectParameter paramType) {
            switch (paramType) {
                case ObjectParameter.Right_Width:
                    return BuildingBlockConfiguration.Instance.MaximumDepth - 300;
                case ObjectParameter.Left_Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth - 300;
                default:
                    return GetMaxValue(paramType);
            }
        }

        /// <summary>
        /// Heights and any other parameter fall through to the base implementation.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType) {
            switch (paramType) {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
                case ObjectParameter.Left_Width:
                    return mLeftWidth;
                case ObjectParameter.Right_Width:
                    return mRightWidth;
                case ObjectParameter.Alpha:
                    return mAlpha;
                default:
                    return base.GetParameter(paramType);
            }
        }

        /// <summary>
        /// Returns a new dictionary of the eight editable values, each read through its property.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters() {
            Dictionary<ObjectParameter, object> result = new Dictionary<ObjectParameter, object>{
                {ObjectParameter.Width, Width},
                {ObjectParameter.Depth, Depth},
                {ObjectParameter.RidgeHeight, RidgeHeight},
                {ObjectParameter.EveHeight, EveHeight},
                {ObjectParameter.Right_Width, RightWidth},
                {ObjectParameter.Left_Width, LeftWidth},
                {ObjectParameter.Alpha, Alpha},
                {ObjectParameter.TotalHeight, TotalHeight}
            };
            return result;

        }

        /// <summary>
        /// Applies one edited value and propagates it to the faces that depend on it. Width and
        /// Depth change only the fields. Height changes go to both faces. Each arm thickness goes
        /// to the Depth of its own face. The delta and per-side eave cases are accepted with no
        /// effect, and any unlisted parameter is ignored.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value) {
              
            switch (param) {
                case ObjectParameter.Width:
                    Width = (double)value;
                    break;
                case ObjectParameter.Depth:
                    Depth =  (double)value;
                    break;
                case ObjectParameter.RidgeHeight:
                    RidgeHeight = (double)value;
                    TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
                    foreach (ConnectionFace cp in ConnectionFaces) {
                        cp.UpdateParameters(param, (double)value);
                    }
                    break;
                case ObjectParameter.EveHeight:
                    EveHeight = (double)value;
                    foreach (ConnectionFace cp in ConnectionFaces) {
                        cp.UpdateParameters(param, (double)value);
                    }
                    break;
                case ObjectParameter.Right_Width:
                    // Only the Left face, which closes the first arm, depends on RightWidth.
                    RightWidth = (double)value;
                    foreach (ConnectionFace cp in ConnectionFaces) {
                        if (cp.ConnectionSide == ConnectionSide.Left) {
                            cp.UpdateParameters(ObjectParameter.Depth, (double)value);
                        } 
                    }
                    break;
                case ObjectParameter.Left_Width:
                    LeftWidth = (double)value;
                    // The Right face normal is refreshed here too. It is (0, -1) turned by the
                    // block's Rotation plus the arm's extra angle, so it matches the footprint at
                    // any block rotation.
                    mSpecRotAngle = (Alpha - 90) * BaseMath.Deg2RadFact;
                    Vect2 vect = Vect2.Rotate(new Vect2(0, -1), Rotation + mSpecRotAngle);
                    foreach (ConnectionFace cp in ConnectionFaces) {
                        if (cp.ConnectionSide == ConnectionSide.Right) {
                            cp.UpdateParameters(ObjectParameter.Depth, (double)value);
                            cp.Normal = vect;
                        } 
                    }
                    break;
                case ObjectParameter.Alpha:
                    // The Alpha setter has already refreshed mSpecRotAngle. The recomputation on
                    // the next line gives the same value.
                    Alpha = (double)value;
                    mSpecRotAngle = (Alpha - 90) * BaseMath.Deg2RadFact;
                    vect = Vect2.Rotate(new Vect2(0, -1), Rotation + mSpecRotAngle);
                    foreach (ConnectionFace cp in ConnectionFaces) {
                        if (cp.ConnectionSide == ConnectionSide.Right) {
                            cp.Normal = vect;
                        } 
                    }
                    break;
                case ObjectParameter.Delta_Left:
                    break;
                case ObjectParameter.Delta_Right:
                    break;
                case ObjectParameter.EveHeight_Left:
                    break;
                case ObjectParameter.EveHeight_Right:
                    break;
            }
           
        }

        
        /// <summary>
        /// For Alpha, checks a candidate angle before it is applied. mainPoint places the inner far
        /// corner of the second arm, (-LeftWidth, -Depth), rotated by the candidate's offset from
        /// square; at 90 degrees it is exactly (-LeftWidth, -Depth). otherPoint is the first arm's
        /// inner far corner. The angle is accepted only if Vect2.IsLeft holds for the pair and the
        /// two points are more than the comparer's tolerance of 100 apart; otherwise it is reported
        /// as TooLow.
        /// </summary>
        public override ParameterChangeResult CheckConsistency(ObjectParameter param, object value) {
            switch (param) {
                case ObjectParameter.Alpha:
                    double angleR = BaseMath.Deg2Rad((double)value);
                    double cosAlphaR = System.Math.Cos(angleR);
                    double sinAlphaR = System.Math.Sin(angleR);
                    Vect2 otherPoint = new Vect2(-mWidth, -mRightWidth);
                    Vect2 mainPoint = new Vect2(
                        -mDepth * cosAlphaR - mLeftWidth * sinAlphaR,
                        -mDepth * sinAlphaR + mLeftWidth * cosAlphaR
                    );
                    ApproximateComparer ac = new ApproximateComparer(100);
                    if (Vect2.IsLeft(mainPoint, otherPoint) == true && ac.IsZero(mainPoint - otherPoint) == false) {
                        return ParameterChangeResult.Consistent;
                    } else {
                        return ParameterChangeResult.TooLow;
                    }
                default:
                    return base.CheckConsistency(param, value);
            }
        }

        /// <summary>
        /// Builds the six footprint corners in order: the first arm's end (v0, v1), the inner
        /// corner (v2), the second arm's end (v3, v4), and the origin (v5). With defaults at Alpha
        /// 90, the local points are (-5000, 0), (-5000, -3000), (-3000, -3000), (-3000, -5000), (0,
        /// -5000) and (0, 0).
        /// </summary>
        protected override void GenerateVerticesImpl() {
            mActVertices = new List<Vect2> {
                Transform(new Vect2(-Width, 0)),
                Transform(new Vect2(-Width, - RightWidth))
            };

            // angle is 90 - Alpha, the negative of mSpecRotAngle, in radians.
            double angle =  BaseMath.Deg2Rad((90 - Alpha));
            double tgAngle = System.Math.Tan(angle);
            double cosAngle = System.Math.Cos(angle);

            // x3 puts the inner corner on the line y = -RightWidth where the second arm's inner
            // edge crosses it. At Alpha 90 this is just LeftWidth. At Alpha 120 with defaults, it
            // is 3000 * tan(-30°) + 3000 / cos(30°), which is about 1732.
            double x3 = (RightWidth * tgAngle) + LeftWidth / cosAngle;
            mActVertices.Add(Transform(new Vect2(-x3, - RightWidth)));
            // The second arm's corners are rotated by Rotation plus the extra turn and offset by
            // Origo, instead of going through Transform, so that the extra turn is included.
            mActVertices.Add(Vect2.Rotate(new Vect2(-LeftWidth, -Depth), Rotation + mSpecRotAngle) + Origo.XY);
            mActVertices.Add(Vect2.Rotate(new Vect2(0, -Depth), Rotation + mSpecRotAngle) + Origo.XY);

            mActVertices.Add(Transform(new Vect2(0, 0)));
        }

        /// <summary>
        /// Extrudes the footprint into a solid. Indices 0 to 5 are ground corners, and 6 to 11 are
        /// the same corners raised. Corners 1 to 3 (the inner side) rise to EveHeight, and 0, 4 and
        /// 5 (the outer side) rise to RidgeHeight, so the roof slopes down towards the inner
        /// corner. Vertices must exist before the loops, hence EnsureVerticesGenerated.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group) {
            List<WireframeVertex> vertexList = new List<WireframeVertex>();
            wireframe.BeginOperation(group);
            EnsureVerticesGenerated();

            foreach (Vect2 v in mActVertices) {
                WireframeVertex wv = wireframe.AddVertex(new Vect3(v.x, v.y, 0), null);
                vertexList.Add(wv);
            }
            for (int i = 0; i < mActVertices.Count; i++) {
                WireframeVertex wv;
                if (i>0 && i<4) {
                    wv = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
                } else {
                    wv = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
                }
                vertexList.Add(wv);
            }
            // Face 0 closes the first arm (v0–v1) and face 1 closes the second (v3–v4). Edges on
            // those ends are tagged with the matching connection.
            Connection connTop = GetConnection(mConnectionFaces[0]);
            Connection connBottom = GetConnection(mConnectionFaces[1]);
            AddEdge(vertexList[0], vertexList[1], ConnectionFaceEdgeType.GroundEdge, connTop, wireframe);
            AddEdge(vertexList[1], vertexList[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertexList[2], vertexList[3], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertexList[3], vertexList[4], ConnectionFaceEdgeType.GroundEdge, connBottom, wireframe);
            AddEdge(vertexList[4], vertexList[5], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertexList[5], vertexList[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            AddEdge(vertexList[6], vertexList[7], ConnectionFaceEdgeType.RoofEdge, connTop, wireframe);
            AddEdge(vertexList[7], vertexList[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertexList[8], vertexList[9], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertexList[9], vertexList[10], ConnectionFaceEdgeType.RoofEdge, connBottom, wireframe);
            AddEdge(vertexList[10], vertexList[11], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertexList[11], vertexList[6], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            
            AddEdge(vertexList[0], vertexList[6], ConnectionFaceEdgeType.BackEdge, connTop, wireframe);
            AddEdge(vertexList[1], vertexList[7], ConnectionFaceEdgeType.WallEdge, connTop, wireframe);
            AddEdge(vertexList[2], vertexList[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(vertexList[3], vertexList[9], ConnectionFaceEdgeType.WallEdge, connBottom, wireframe);
            AddEdge(vertexList[4], vertexList[10], ConnectionFaceEdgeType.BackEdge, connBottom, wireframe);
            // Roof line from the raised inner corner to the raised origin corner. It splits the
            // roof into the two quads created below.
            AddEdge(vertexList[8], vertexList[11], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            // Vertical edge at the outer corner, added without a type and then hidden.
            WireframeEdge newEdge = AddEdge(vertexList[5], vertexList[11], wireframe);
            wireframe.HideEdge(newEdge, true);

            // An end wall is only built when no block is attached to that face, so the two blocks
            // do not both emit a wall at the shared opening.
            if (mConnectionFaces[0].ConnectedBuildingBlock == null) {
                CreateFace(wireframe, vertexList, new int[] { 0, 1, 7, 6 });
            }
            CreateFace(wireframe, vertexList, new int[] { 1, 2, 8, 7 });
            CreateFace(wireframe, vertexList, new int[] { 2, 3, 9, 8 });
            if (mConnectionFaces[1].ConnectedBuildingBlock == null) {
                CreateFace(wireframe, vertexList, new int[] { 3, 4, 10, 9 });
            }
            CreateFace(wireframe, vertexList, new int[] { 7, 8, 11, 6 });
            CreateFace(wireframe, vertexList, new int[] { 8, 9, 10, 11 });
            // The floor lists the ground corners in reverse order, unlike the side and roof faces.
            CreateFace(wireframe, vertexList, new int[] {5, 4, 3, 2, 1, 0});
            CreateFace(wireframe, vertexList, new int[] {5, 0, 6, 11});
            CreateFace(wireframe, vertexList, new int[] {4, 5, 11, 10});
            wireframe.EndOperation(EndOperationTasks.CreateConnections);
        }

        /// <summary>
        /// Rebuilds the six on-screen dimensions, each tied to the parameter it edits. Width runs
        /// along the outer edge v0–v5, Right_Width along the first arm's end, and Depth and
        /// Left_Width along the rotated second arm. The eave and ridge heights are measured as
        /// verticals at v1 and v0.
        /// </summary>
        public override void CreateDimensions() {
            mDimensions.Clear();
            
            Vect2 p1 = Transform(new Vect2(- Width, 0));
            Vect2 p2 = Transform(new Vect2(0, 0));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(p1, 0), new Vect3(p2, 0), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.Width, this)
            );

            p1 = Transform(new Vect2(- Width, 0));
            p2 = Transform(new Vect2(- Width, - RightWidth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(p1, 0), new Vect3(p2, 0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Right_Width, this)
            );

            // The second arm's dimension points use the same rotation about Origo as its footprint
            // corners, so the labels follow Alpha.
            p1 = Vect2.Rotate(new Vect2(0, 0), Rotation + mSpecRotAngle) + Origo.XY;
            p2 = Vect2.Rotate(new Vect2(0, -Depth), Rotation + mSpecRotAngle) + Origo.XY;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(p1, 0), new Vect3(p2, 0), TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Depth, this)
            );

            p1 = Vect2.Rotate(new Vect2(-LeftWidth, -Depth), Rotation + mSpecRotAngle) + Origo.XY;
            p2 = Vect2.Rotate(new Vect2(0, -Depth), Rotation + mSpecRotAngle) + Origo.XY;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(p1, 0), new Vect3(p2, 0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Left_Width, this)
            );

            // p2 equals p1, so this dimension is purely vertical, from ground to EveHeight at the
            // inner end of the first arm.
            p1 = Transform(new Vect2(- Width, - RightWidth));
            p2 = p1;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(p1, 0), new Vect3(p2, EveHeight), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.EveHeight, this)
            );

            p1 = Transform(new Vect2(- Width, 0));
            p2 = p1;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(p1, 0), new Vect3(p2, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.RidgeHeight, this)
            );
        }

        public override ParametricObjectType GetObjectType() {
            return ParametricObjectType.PB007;
        }

    }
}
