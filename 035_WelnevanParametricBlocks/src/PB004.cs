/*
 * Models a stepped block: its footprint spans Width along x, the left part reaches from y=0 down
 * to y=-Depth, and the right part stops at y=CutDepth, leaving a notch at the local origin under
 * one sloped roof that runs from RidgeHeight at y=0 to EveHeight at y=-Depth. Two Face01
 * connection faces sit on the left and right ends, and the right one always carries depth
 * Depth+CutDepth and a ridge read off the same roof slope. Values arrive either from a neighbour's
 * face through UpdateParametersImpl or UpdateCheckedParametersImpl, which back-calculate Depth and
 * RidgeHeight from whichever face changed, or through SetParameterImpl, and each path then pushes
 * the derived values to both faces. GetMinValue and GetMaxValue give the ranges the checked path
 * clamps to, and the drawing methods rebuild vertices, wireframe and dimensions from the current
 * fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.Serialization;
using System.Xml;
using Welnevan.Utils;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
    public class PB004 : BuildingBlock
    {
        #region ObjectParameters

        /// <summary>
        /// Plain accessors over the backing fields: setting them does not update the connection
        /// faces, which only SetParameterImpl and the update methods do.
        /// </summary>
        public double Width { get { return mWidth; } set { mWidth = value; } }
        public double Depth { get { return mDepth; } set { mDepth = value; } }
        public double CutPositon { get { return mCutPosition; } set { mCutPosition = value; } }
        public double CutDepth { get { return mCutDepth; } set { mCutDepth = value; } }

        private double mWidth = 4000;
        private double mDepth = 3000;
        private double mCutPosition = 2000;
        /// <summary>
        /// CutDepth is signed; with the defaults Depth 3000 and CutDepth -500, the right end is
        /// 3000 + (-500) = 2500 deep, and a positive value would make the right end deeper than the
        /// left.
        /// </summary>
        private double mCutDepth = -500;

        /// <summary>
        /// cutPositionMinVal is the lower bound GetMinValue reports for CutPosition.
        /// </summary>
        public readonly double cutPositionMinVal = 300;
        public readonly double cutDepthMaxVal = 10000;
        /// <summary>
        /// cutLimitAroundZero is the band GetInvalidParameterRangeAroundZero reports for CutDepth.
        /// </summary>
        public readonly double cutLimitAroundZero = 200;

        #endregion

        #region Constructors
        public PB004(IViewContext pViewContext = null) : base(pViewContext)
        {
            // Face index 0 is the left end with outward normal -x and index 1 is the right end
            // with +x; AfterFullDeserializationImpl and CreateWireframe rely on this order.
            Face01 face = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this);
            Face01 face1 = new Face01(1, new Vect2(1, 0), ConnectionSide.Right, this);

            // RidgeHeight and EveHeight are the values the base constructor left; only Depth and
            // the cut come from this class's defaults.
            face.RidgeHeight = RidgeHeight;
            face.EveHeight = EveHeight;
            face.Width = Depth;

            // Roof rise per unit of depth; e.g. ridge 4500, eave 3000, Depth 3000 gives 0.5, so
            // the right end (2500 deep) gets ridge 2500 * 0.5 + 3000 = 4250.
            double linePerMeter = (RidgeHeight - EveHeight) / Depth;
            double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

            face1.RidgeHeight = ridge1;
            face1.EveHeight = EveHeight;
            face1.Width = Depth + CutDepth;

            // Each calculator is bound to one of the origin methods below, so the face offset
            // follows the current Width, Depth and cut whenever it is asked for.
            AddConnectionFace(face, new OffsetCalculator(LeftTrapezoidFaceOrigo));
            AddConnectionFace(face1, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// The offset calculators hold delegates bound to this instance, so after loading they are
        /// rebuilt for the deserialized faces, assuming index 0 is the left face and 1 the right as
        /// the constructor made them.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            // Cleared first so that each face is added back with exactly one calculator.
            mOffsetCalculators.Clear();

            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        /// <summary>
        /// Writes the block's own dimensions next to the base node's data; Deserialize reads the
        /// same attribute names back.
        /// </summary>
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode node = base.Serialize(pDocument);

            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "depth", mDepth);
            XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(node, "cutPosition", mCutPosition);
            // The attribute is named "cupDepth" here and in Deserialize; the two names must stay
            // identical or CutDepth is lost on reload.
            XmlHelper.AddAttribute(node, "cupDepth", mCutDepth);

            return node;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            // Only the scalar fields are restored here; face values and offset calculators are
            // handled in AfterFullDeserializationImpl and the base class.
            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mCutPosition = XmlHelper.GetDoubleAttribute(pNode, "cutPosition");
            mCutDepth = XmlHelper.GetDoubleAttribute(pNode, "cupDepth");
        }

        /// <summary>
        /// Copies this block's scalar fields, including the base-held ridge and eave heights, from
        /// another PB004.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            // The cast throws InvalidCastException if pObject is not a PB004.
            PB004 pb004 = (PB004)pObject;

            mWidth = pb004.mWidth;
            mDepth = pb004.mDepth;
            mRidgeHeight = pb004.mRidgeHeight;
            mEveHeight = pb004.mEveHeight;
            mCutPosition = pb004.mCutPosition;
            mCutDepth = pb004.mCutDepth;
        }

        /// <summary>
        /// The copy's connection faces come fresh from the constructor; only the scalar fields are
        /// taken from this block.
        /// </summary>
        public override ParametricObject ShallowCopy()
        {
            PB004 pb004 = new PB004(this.ViewContext);
            pb004.ShallowSet(this);
            return pb004;
        }
        #endregion

        #region Transformációk
        /// <summary>
        /// Midpoint of the left end edge, which runs from y=0 to y=-Depth at x=-CutPositon,
        /// transformed out of local space.
        /// </summary>
        public Vect3 LeftTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(-CutPositon, -Depth / 2, 0));
        }

        public Vect3 RightTrapezoidFaceOrigo()
        {
            // The y term simplifies to (CutDepth - Depth)/2, the midpoint of the right end edge;
            // e.g. CutDepth -500 and Depth 3000 give -1750, halfway between -500 and -3000.
            return Transform(new Vect3(Width - CutPositon, -(-CutDepth + (Depth + CutDepth) / 2), 0));
        }
        #endregion

        #region Paraméterezés
        /// <summary>
        /// Called with the face whose values changed; works Depth and RidgeHeight back from it,
        /// takes its eave, and then rewrites both faces of this block.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            Face01 face = pConnectionFace as Face01;

            if (face != null)
            {
                if(face.ConnectionSide == ConnectionSide.Left)
                {
                    // The left face spans the full depth, so its width and ridge map straight onto
                    // the block.
                    Depth = face.Width;
                    RidgeHeight = face.RidgeHeight;
                }
                else
                {
                    // The right face is Depth+CutDepth deep, so Depth is recovered by removing the
                    // cut, and the ridge is extended along the face's own slope; e.g. width 2500,
                    // ridge 4250, eave 3000, CutDepth -500 gives Depth 3000 and ridge 4250 + 0.5 *
                    // 500 = 4500.
                    Depth = face.Width - CutDepth;
                    RidgeHeight = face.RidgeHeight + (face.RidgeHeight - face.EveHeight) / face.Width * (Depth - face.Width);
                }

                // The right end must keep a positive depth; Depth and RidgeHeight have already
                // been overwritten when this throws.
                if (Welnevan.Math.ApproximateComparer.Default.IsZero(Depth + CutDepth) ||
                    Depth + CutDepth < 0)
                    throw new InvalidSynchronizedParameterException();

                EveHeight = face.EveHeight;
                // TotalHeight is kept as ridge plus GlobalOffsetHeightSerie wherever RidgeHeight
                // is set in this method.
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                // The foreach casts every connection face to Face01 and throws on any other type.
                foreach (Face01 faceInSameBlock in ConnectionFaces)
                {
                    // Synchronizing first and then writing depth and ridge lets each face keep the
                    // shared values from the source while its depth and ridge match its own end.
                    faceInSameBlock.SynchronizeParameters(face);
                    
                    if (faceInSameBlock.ConnectionSide == ConnectionSide.Left)
                    {
                        faceInSameBlock.UpdateParameters(ObjectParameter.Depth, Depth);
                        faceInSameBlock.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                    }
                    else
                    {
                        // The right face gets the shortened depth and the ridge read off the
                        // block's slope at that depth, as in the constructor.
                        faceInSameBlock.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth);

                        double linePerMeter = (RidgeHeight - EveHeight) / Depth;
                        double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

                        faceInSameBlock.UpdateParameters(ObjectParameter.RidgeHeight, ridge1);
                    }
                }
            }
        }

        /// <summary>
        /// Same derivation as UpdateParametersImpl, but each value is clamped into the
        /// GetMinValue/GetMaxValue range; returns this block if anything was clamped, otherwise
        /// null.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock result = null;

            Face01 face = pConnectionFace as Face01;
            if (face != null)
            {
                if(face.ConnectionSide == ConnectionSide.Left) //bal oldalon vagyunk
                {
                    // If the face width is out of range, the depth limit is used instead and the
                    // block is marked as altered.
                    if(face.Width > (double)GetMaxValue(ObjectParameter.Depth))
                    {
                        Depth = (double) GetMaxValue(ObjectParameter.Depth);
                        result = this;
                    }
                    else if (face.Width < (double)GetMinValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                        result = this;
                    }
                    else
                        Depth = face.Width;

                    // The ridge range depends on the eave still held by the block, since EveHeight
                    // is only updated further down.
                    if(face.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                        result = this;
                    }
                    else if (face.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                        result = this;
                    }
                    else
                        RidgeHeight = face.RidgeHeight;
                }
                else //jobb oldalon vagyunk
                {
                    // Clamps the recovered full depth (face width minus cut), not the face width
                    // itself.
                    if (face.Width - CutDepth > (double)GetMaxValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMaxValue(ObjectParameter.Depth);
                        result = this;
                    }
                    else if (face.Width - CutDepth < (double)GetMinValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                        result = this;
                    }
                    else
                        Depth = face.Width - CutDepth;

                    // The extension uses the Depth just clamped, so a clamped depth also shifts
                    // the ridge that is tested here.
                    if (face.RidgeHeight + (face.RidgeHeight - face.EveHeight) / face.Width * (Depth - face.Width) > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                        result = this;
                    }
                    else if (face.RidgeHeight + (face.RidgeHeight - face.EveHeight) / face.Width * (Depth - face.Width) < (double)GetMinValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                        result = this;
                    }
                    else
                        RidgeHeight = face.RidgeHeight + (face.RidgeHeight - face.EveHeight) / face.Width * (Depth - face.Width);
                }

                // Checked after the ridge because GetMaxValue for EveHeight reads the RidgeHeight
                // just set.
                if (face.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                    result = this;
                }
                else if (face.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                    result = this;
                }
                else
                    EveHeight = face.EveHeight;

                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                // With nothing clamped, both faces are synchronized from the source face as in the
                // unchecked path.
                if (result == null)
                {
                    foreach (Face01 faceInSameBlock in ConnectionFaces)
                    {
                        faceInSameBlock.SynchronizeParameters(face);

                        if (faceInSameBlock.ConnectionSide == ConnectionSide.Left)
                        {
                            faceInSameBlock.UpdateParameters(ObjectParameter.Depth, Depth);
                            faceInSameBlock.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                        }
                        else
                        {
                            faceInSameBlock.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth);

                            double linePerMeter = (RidgeHeight - EveHeight) / Depth;
                            double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

                            faceInSameBlock.UpdateParameters(ObjectParameter.RidgeHeight, ridge1);
                        }
                    }
                }
                else
                {
                    // After a clamp the faces are not synchronized from the source; instead depth,
                    // ridge and eave are written from the clamped block values, the right face
                    // again with the cut depth and the slope-derived ridge.
                    foreach (Face01 faceInSameBlock2 in mConnectionFaces)
                    {
                        if (faceInSameBlock2.ConnectionSide == ConnectionSide.Left)
                        {
                            faceInSameBlock2.UpdateParameters(ObjectParameter.Depth, Depth);
                            faceInSameBlock2.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                            faceInSameBlock2.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        }
                        else
                        {
                            faceInSameBlock2.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth);

                            double linePerMeter = (RidgeHeight - EveHeight) / Depth;
                            double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

                            faceInSameBlock2.UpdateParameters(ObjectParameter.RidgeHeight, ridge1);
                            faceInSameBlock2.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        }
                    }
                }
            }
            // Null means the face values were taken as they came; this block means at least one
            // value was clamped.
            return result;
        }
        #endregion

        #region ITPO

        /// <summary>
        /// Overridden to false for this block type.
        /// </summary>
        public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Ranges used by UpdateCheckedParametersImpl and reported per parameter; null for
        /// parameters this block has no range for.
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
                    // Keeps the ridge at least RidgeEveMinimumDifference above the current eave
                    // and never below the configured minimum.
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
                case ObjectParameter.CutPosition:
                    return cutPositionMinVal;
                case ObjectParameter.CutDepth:
                    // CutDepth stays within ±(Depth - 300), so the right end's depth
                    // Depth+CutDepth is at least 300; e.g. Depth 3000 allows -2700 to 2700.
                    return -(this.mDepth - 300);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only CutDepth differs, using the configured maximum depth instead of the current one;
        /// the other parameters fall back to GetMinValue.
        /// </summary>
        public override object GetAbsoluteMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.CutDepth:
                    return -(BuildingBlockConfiguration.Instance.MaximumDepth - 300);
                default:
                    return GetMinValue(paramType);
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
                case ObjectParameter.EveHeight:
                    // Mirror of the ridge minimum: the eave stays at least
                    // RidgeEveMinimumDifference below the current ridge and never above the
                    // configured maximum.
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                case ObjectParameter.CutPosition:
                    // The cut position may go up to 99% of the width; e.g. Width 4000 allows at
                    // most 3960.
                    return mWidth * 0.99;
                case ObjectParameter.CutDepth:
                    return (this.mDepth - 300);
                default:
                    return null;
            }
        }

        public override object GetAbsoluteMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.CutDepth:
                    return (BuildingBlockConfiguration.Instance.MaximumDepth - 300);
                default:
                    return GetMaxValue(paramType);
            }
        }


        /// <summary>
        /// CutDepth is the only parameter given a band around zero, of width cutLimitAroundZero;
        /// for all others the band is 0.
        /// </summary>
        public override double GetInvalidParameterRangeAroundZero(ObjectParameter paramType)
        {
            return paramType == ObjectParameter.CutDepth ? cutLimitAroundZero : 0;
        }
        #endregion

        #region IParameterizedObject

        /// <summary>
        /// CutDepth is exposed as a magnitude; SetParameterImpl puts the stored sign back.
        /// Parameters not listed here come from the base class.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
                case ObjectParameter.CutDepth:
                    return System.Math.Abs(mCutDepth);
                case ObjectParameter.CutPosition:
                    return mCutPosition;
                default:
                    return base.GetParameter(paramType);
            }
        }

        /// <summary>
        /// Snapshot of all parameters with CutDepth as a magnitude, matching GetParameter.
        /// </summary>
        public override Dictionary<ObjectParameter, Object> GetParameters()
        {
            Dictionary<ObjectParameter, Object> dictionary = new Dictionary<ObjectParameter, Object>()
            {
                { ObjectParameter.Width, Width },
                { ObjectParameter.Depth, Depth },
                { ObjectParameter.RidgeHeight, RidgeHeight },
                { ObjectParameter.EveHeight, EveHeight },
                { ObjectParameter.CutPosition, CutPositon },
                { ObjectParameter.CutDepth, System.Math.Abs(CutDepth) },
                { ObjectParameter.TotalHeight, TotalHeight }
            };

            return dictionary;
        }


        /// <summary>
        /// Applies one edited value and propagates it to the faces it affects; value must be a
        /// boxed double, since unboxing another numeric type throws.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, Object value)
        {
            switch (param)
            {
                case ObjectParameter.Width:
                    // Width and CutPosition change only the footprint along x, so no face is
                    // updated for them.
                    Width = (double)value;
                    break;
                case ObjectParameter.Depth:
                    // The left face takes the new depth directly; the right face takes
                    // Depth+CutDepth and a ridge recomputed on the new slope.
                    Depth = (double)value;
                    foreach (var face in ConnectionFaces)
                    {
                        if (face.ConnectionSide == ConnectionSide.Left)
                            face.UpdateParameters(param, (double)value);
                        else
                        {
                            face.UpdateParameters(param, Depth + CutDepth);

                            double linePerMeter = (RidgeHeight - EveHeight) / Depth;
                            double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, ridge1);
                        }
                    }
                    break;
                case ObjectParameter.RidgeHeight:
                    // The left face takes the new ridge; the right face's ridge is read off the
                    // changed slope at its depth.
                    RidgeHeight = (double)value;
                    TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
                    foreach (var face in ConnectionFaces)
                    {
                        if (face.ConnectionSide == ConnectionSide.Left)
                            face.UpdateParameters(param, (double)value);
                        else
                        {
                            double linePerMeter = (RidgeHeight - EveHeight) / Depth;
                            double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, ridge1);
                        }
                    }
                    break;
                case ObjectParameter.EveHeight:
                    EveHeight = (double)value;
                    // The eave is the same on both ends, so every face takes it unchanged; the
                    // right face's ridge is read off the roof line again.
                    foreach (var face in ConnectionFaces)
                    {
                        face.UpdateParameters(param, (double)value);
                        if (face.ConnectionSide == ConnectionSide.Right)
                            face.UpdateParameters(ObjectParameter.RidgeHeight, (Depth + CutDepth) * ((RidgeHeight - EveHeight) / Depth) + EveHeight);
                    }
                    break;
                case ObjectParameter.CutPosition:
                    CutPositon = (double)value;
                    break;
                case ObjectParameter.CutDepth:
                    // The edited value is a magnitude and keeps the current sign; when CutDepth is
                    // exactly zero, Sign returns 0, so the result stays zero whatever value is
                    // passed.
                    CutDepth = (double)value * System.Math.Sign(CutDepth);
                    foreach (var face in ConnectionFaces)
                    {
                        // Only the right face depends on the cut, so the left face is left alone.
                        if (face.ConnectionSide == ConnectionSide.Right)
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth);

                            double linePerMeter = (RidgeHeight - EveHeight) / Depth;
                            double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, ridge1);
                        }
                    }
                    break;
            }
        }

        #endregion

        #region Rajz


        /// <summary>
        /// Footprint corners in local space, listed in order around the outline: left end (0, 1),
        /// front edge at y=-Depth (1, 2), right end (2, 3), the notch through (4) back to the
        /// origin (5), and the top edge back to 0.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>()
            {
                Transform(new Vect2(-CutPositon, 0)),
                Transform(new Vect2(-CutPositon, -Depth)),
                Transform(new Vect2(Width - CutPositon, -Depth)),
                Transform(new Vect2(Width - CutPositon, CutDepth)),
                Transform(new Vect2(0, CutDepth)),
                Transform(new Vect2(0, 0))
            };
        }

        /// <summary>
        /// Builds the 3D model: the footprint at ground level, the same outline raised to the roof
        /// heights, then edges typed by role and faces, all inside one Begin/EndOperation bracket.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            var actualVertices = new List<WireframeVertex>();

            wireframe.BeginOperation(group);

            // Makes sure mActVertices is filled before it is read.
            EnsureVerticesGenerated();

            // Indices 0-5 are the ground ring, in the same order as mActVertices.
            foreach (var vertex in mActVertices)
            {
                WireframeVertex tmp = wireframe.AddVertex(new Vect3(vertex.x, vertex.y, 0));
                actualVertices.Add(tmp);
            }

            // Height grows linearly from the eave at y=-Depth, so the ridge at the right end's
            // back edge lies on the same plane as the other roof points and the six-sided roof
            // face below stays flat.
            double linePerMeter = (RidgeHeight - EveHeight) / Depth;
            double ridge1 = (Depth + CutDepth) * linePerMeter + EveHeight;

            // Indices 6-11 lie above 0-5 (i + 6): the front corners at eave height, the right
            // end's back corners at ridge1, and the left back corners at the full ridge.
            for (int i = 0; i < mActVertices.Count; i++)
            {
                WireframeVertex tmp;
                if (i == 1 || i == 2)
                    tmp = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight));
                else if (i == 3 || i == 4)
                    tmp = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, ridge1));
                else
                    tmp = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight));

                actualVertices.Add(tmp);
            }

            // conn0 and conn1 belong to the left and right faces, following the constructor's
            // index order.
            Connection conn0 = GetConnection(mConnectionFaces[0]);
            Connection conn1 = GetConnection(mConnectionFaces[1]);

            // Ground ring: only the two end edges (0-1 and 2-3) are tagged as ground edges of a
            // connection.
            AddEdge(actualVertices[0],
                actualVertices[1],
                ConnectionFaceEdgeType.GroundEdge, conn0, wireframe);
            AddEdge(actualVertices[1],
                actualVertices[2],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(actualVertices[2],
                actualVertices[3],
                ConnectionFaceEdgeType.GroundEdge, conn1, wireframe);
            AddEdge(actualVertices[3],
                actualVertices[4],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(actualVertices[4],
                actualVertices[5],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(actualVertices[5],
                actualVertices[0],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // Roof ring, tagged the same way: the two end edges carry the roof edge of their
            // connection.
            AddEdge(actualVertices[6],
                actualVertices[7],
                ConnectionFaceEdgeType.RoofEdge, conn0, wireframe);
            AddEdge(actualVertices[7],
                actualVertices[8],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(actualVertices[8],
                actualVertices[9],
                ConnectionFaceEdgeType.RoofEdge, conn1, wireframe);
            AddEdge(actualVertices[9],
                actualVertices[10],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(actualVertices[10],
                actualVertices[11],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(actualVertices[11],
                actualVertices[6],
                ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // Vertical corner edges of both ends, tagged as back or wall edges of their
            // connection.
            AddEdge(actualVertices[0],
                actualVertices[6],
                ConnectionFaceEdgeType.BackEdge, conn0, wireframe);
            AddEdge(actualVertices[1],
                actualVertices[7],
                ConnectionFaceEdgeType.WallEdge, conn0, wireframe);
            AddEdge(actualVertices[2],
                actualVertices[8],
                ConnectionFaceEdgeType.WallEdge, conn1, wireframe);
            AddEdge(actualVertices[3],
                actualVertices[9],
                ConnectionFaceEdgeType.BackEdge, conn1, wireframe);

            WireframeEdge tmpEdge;
            // The verticals at the notch corners are added but hidden.
            tmpEdge = AddEdge(actualVertices[5], actualVertices[11], wireframe);
            wireframe.HideEdge(tmpEdge, true);
            tmpEdge = AddEdge(actualVertices[4], actualVertices[10], wireframe);
            wireframe.HideEdge(tmpEdge, true);

            // An end face is only created while no block is connected on that side.
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
                CreateFace(wireframe, actualVertices, new[] { 0, 1, 7, 6 });

            CreateFace(wireframe, actualVertices, new[] { 1, 2, 8, 7 });

            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateFace(wireframe, actualVertices, new[] { 2, 3, 9, 8 });

            // The roof and the floor list the same outline in opposite orders, so the two faces
            // wind opposite ways.
            CreateFace(wireframe, actualVertices, new[] { 7, 8, 9, 10, 11, 6 });
            CreateFace(wireframe, actualVertices, new[] { 5, 4, 3, 2, 1, 0 });

            WireframeFace tmpFace;

            // The walls along y=0, the notch and y=CutDepth are created but hidden.
            tmpFace = CreateFace(wireframe, actualVertices, new[] { 5, 0, 6, 11 });
            wireframe.HideFace(tmpFace, true);

            tmpFace = CreateFace(wireframe, actualVertices, new[] { 5, 4, 10, 11 });
            wireframe.HideFace(tmpFace, true);

            tmpFace = CreateFace(wireframe, actualVertices, new[] { 3, 4, 10, 9 });
            wireframe.HideFace(tmpFace, true);

            wireframe.EndOperation(EndOperationTasks.ResetOriginalPositions);
        }


        /// <summary>
        /// Rebuilds the editable dimension lines for Width, CutPosition, Depth, CutDepth, EveHeight
        /// and RidgeHeight from the current fields, each offset by Spacing in its own direction.
        /// </summary>
        public override void CreateDimensions()
        {
            // Cleared first so repeated calls do not add the lines again.
            mDimensions.Clear();
            Vect2 tmp;
            tmp = Transform(new Vect2(-CutPositon, -Depth));
            Vect2 tmp2 = Transform(new Vect2(Width - CutPositon, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(tmp, 0), new Vect3(tmp2, 0),
               TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Width, this));

            // CutPosition is measured along y=0 from the left end to the notch at the local
            // origin.
            tmp = Transform(new Vect2(-CutPositon, 0));
            tmp2 = Transform(new Vect2(0, 0));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(tmp, 0), new Vect3(tmp2, 0),
             TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.CutPosition, this));

            tmp = Transform(new Vect2(-CutPositon, 0));
            tmp2 = Transform(new Vect2(-CutPositon, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(tmp, 0), new Vect3(tmp2, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Depth, this));

            // CutDepth is measured on the right end from y=0 to y=CutDepth, which is the length of
            // the cut.
            tmp = Transform(new Vect2(Width - CutPositon, 0));
            tmp2 = Transform(new Vect2(Width - CutPositon, CutDepth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(tmp, 0), new Vect3(tmp2, 0),
                TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.CutDepth, this));

            tmp = Transform(new Vect2(Width - CutPositon, -Depth));
            tmp2 = tmp;
            // The eave height is drawn as a vertical line at the right front corner.
            mDimensions.Add(new ParametricObjectDimension(new Vect3(tmp, 0), new Vect3(tmp2, EveHeight),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.EveHeight, this));

            tmp = Transform(new Vect2(Width - CutPositon, 0));
            tmp2 = tmp;
            // The ridge height is drawn vertically at (Width - CutPositon, 0), on the y=0 line
            // above the right end.
            mDimensions.Add(new ParametricObjectDimension(new Vect3(tmp, 0), new Vect3(tmp2, RidgeHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.RidgeHeight, this));
        }
        #endregion

        #region Statikus get
        /// <summary>
        /// Reports this class as ParametricObjectType.PB004.
        /// </summary>
        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB004;
        }
        #endregion
    }
}
