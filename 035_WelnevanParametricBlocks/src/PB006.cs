/*
 * Models a building block whose footprint is a trapezoid. The back edge has length Width at local
 * y = 0, and a shorter front edge lies at y = -Depth, pulled in by DeltaLeft and DeltaRight, with
 * two slanted sides acting as the left and right connection faces. Each face's width is its
 * slanted side length sqrt(Depth² + delta²), and its normal is the side axis turned by atan(delta
 * / Depth) plus the block Rotation. Changes arriving from a connected face go through
 * UpdateParametersImpl or UpdateCheckedParametersImpl, which invert that formula to recover Depth,
 * while direct edits go through SetParameterImpl and push values out to the faces. Serialize,
 * Deserialize and ShallowSet each handle the same six values, so a new field belongs in all three.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.Wireframe;
using Welnevan.Serialization;
using System.Xml;

namespace Welnevan.ParametricBlocks
{
    using Math = System.Math;

    /// <summary>
    /// Face index 0 is the left slanted side and index 1 the right one: the constructor adds them
    /// in that order, and AfterFullDeserializationImpl and CreateWireframe index mConnectionFaces
    /// by it.
    /// </summary>
    public class PB006 : BuildingBlock
    {
        /// <summary>
        /// Distance from the back edge (y = 0) to the front edge (y = -Depth), which is not the
        /// slanted side length; defaults to 3000.
        /// </summary>
        private double mDepth = 3000.0;
        public double Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }

        /// <summary>
        /// Length of the back edge, centered on the local origin from -Width/2 to Width/2.
        /// </summary>
        private double mWidth = 4000.0;
        public double Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }

        /// <summary>
        /// How far the front-left corner sits inward from -Width/2 along x; a negative value moves
        /// it outward. Edits keep the sign, while GetParameter reports only the magnitude.
        /// </summary>
        private double mDeltaLeft = 300;
        public double DeltaLeft
        {
            get { return mDeltaLeft; }
            set { mDeltaLeft = value; }
        }

        /// <summary>
        /// Mirror of mDeltaLeft for the front-right corner, measured inward from Width/2.
        /// </summary>
        private double mDeltaRight = 300;
        public double DeltaRight
        {
            get { return mDeltaRight; }
            set { mDeltaRight = value; }
        }

        public PB006(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // Field initializers have already run, so the faces start from the defaults: with
            // Depth 3000 and DeltaLeft 300, phiL = atan(0.1) ≈ 0.0997 rad and the left face width
            // is sqrt(3000² + 300²) ≈ 3014.96. Rotation is not added here, unlike in the later
            // updates.
            double phiR = Math.Atan(DeltaRight / Depth);
            double phiL = Math.Atan(DeltaLeft / Depth);

            // The left normal is the -x axis turned by phiL and the right one the +x axis turned
            // by -phiR, so each tilts by the angle its slanted side leans away from the depth
            // axis.
            Vect2 vect1 = Vect2.Rotate(new Vect2(-1, 0), phiL);
            Vect2 vect2 = Vect2.Rotate(new Vect2(1, 0), -phiR);


            Face01 face1 = new Face01(0, vect1, ConnectionSide.Left, this);
            Face01 face2 = new Face01(1, vect2, ConnectionSide.Right, this);

            // Each face's Width is set to its slanted side length, not to the block Width.
            face1.RidgeHeight = RidgeHeight;
            face1.EveHeight = EveHeight;
            face1.Width = Math.Sqrt(Depth * Depth + DeltaLeft * DeltaLeft);
            face2.RidgeHeight = RidgeHeight;
            face2.EveHeight = EveHeight;
            face2.Width = Math.Sqrt(Depth * Depth + DeltaRight * DeltaRight);

            // The calculators hold the origin methods, which read the current fields whenever they
            // are invoked, so a face origin follows later parameter changes.
            AddConnectionFace(face1, new OffsetCalculator(LeftTrapezoidFaceOrigo));
            AddConnectionFace(face2, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            // The base restore runs first so that mConnectionFaces holds the restored faces before
            // the calculators are keyed to them.
            base.AfterFullDeserializationImpl(deserializationContext);
            // The calculators are keyed by face object and bound to this instance's methods, so
            // they are rebuilt for the faces now in mConnectionFaces, with index 0 taken as left
            // and 1 as right, as in the constructor.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            // Attribute names here must match those read in Deserialize; the heights are written
            // from the base fields mEveHeight and mRidgeHeight.
            XmlNode node = base.Serialize(pDocument);
            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "depth", mDepth);
            XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(node, "deltaLeft", mDeltaLeft);
            XmlHelper.AddAttribute(node, "deltaRight", mDeltaRight);
            return node;
        }

        public override void Deserialize(XmlNode pNode)
        {
            // Only the fields are restored here; face widths and normals are not recomputed in
            // this method.
            base.Deserialize(pNode);
            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mDeltaLeft = XmlHelper.GetDoubleAttribute(pNode, "deltaLeft");
            mDeltaRight = XmlHelper.GetDoubleAttribute(pNode, "deltaRight");
        }

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            // The cast throws InvalidCastException if pObject is not a PB006.
            PB006 p001 = (PB006)pObject;
            mDepth = p001.mDepth;
            mWidth = p001.mWidth;
            mRidgeHeight = p001.mRidgeHeight;
            mEveHeight = p001.mEveHeight;
            mDeltaLeft = p001.mDeltaLeft;
            mDeltaRight = p001.mDeltaRight;
        }

        public override ParametricObject ShallowCopy()
        {
            // A fresh block is built with the default parameters and then overwritten with this
            // block's values through ShallowSet.
            PB006 p006 = new PB006(ViewContext);
            p006.ShallowSet(this);
            return p006;
        }

        /// <summary>
        /// Midpoint of the left slanted side at ground level, mapped through Transform: with Width
        /// 4000, Depth 3000 and DeltaLeft 300 the local point is (-1850, -1500, 0).
        /// </summary>
        public Vect3 LeftTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(-Width / 2 + DeltaLeft / 2, -Depth / 2, 0));
        }

        /// <summary>
        /// Midpoint of the right slanted side: with the same values and DeltaRight 300 the local
        /// point is (1850, -1500, 0).
        /// </summary>
        public Vect3 RightTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(Width / 2 - DeltaRight / 2, -Depth / 2, 0));
        }

        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            // Faces that are not Face01 leave the block unchanged.
            Face01 f1 = pConnectionFace as Face01;
            if (f1 != null)
            {
                // Inverts the face width formula: a face width of 3014.96 with DeltaLeft 300 gives
                // Depth = sqrt(3014.96² - 300²) ≈ 3000. The delta of the side that received the
                // change is used, since both sides share Depth but differ in slanted length.
                if (f1.ConnectionSide == ConnectionSide.Left)
                    Depth = Math.Sqrt(f1.Width * f1.Width - DeltaLeft * DeltaLeft);
                else
                    Depth = Math.Sqrt(f1.Width * f1.Width - DeltaRight * DeltaRight);
                EveHeight = f1.EveHeight;
                RidgeHeight = f1.RidgeHeight;
                // TotalHeight is kept as the ridge height plus the global offset, as in every path
                // here that changes RidgeHeight.
                TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                // Each face, f1 included, is passed to SynchronizeParameters with f1 and then
                // given a normal recomputed from the new Depth and the block Rotation; the angles
                // do not depend on the face, so they are equal in every iteration.
                foreach (ConnectionFace hitConnectionFace in ConnectionFaces)
                {
                    hitConnectionFace.SynchronizeParameters(f1);
                    double phiR = Math.Atan(DeltaRight / Depth);
                    double phiL = Math.Atan(DeltaLeft / Depth);

                    Vect2 vect1L = Vect2.Rotate(new Vect2(-1, 0), Rotation + phiL);
                    Vect2 vect2R = Vect2.Rotate(new Vect2(1, 0), Rotation - phiR);
                    if (hitConnectionFace.ConnectionSide == ConnectionSide.Left)
                        hitConnectionFace.Normal = vect1L;
                    else
                        hitConnectionFace.Normal = vect2R;
                }
            }
        }



        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            // neighbor stays null while every incoming value fits its limits; any clamp sets it to
            // this block, which is what the method returns.
            BuildingBlock neighbor = null;
            Face01 f1 = pConnectionFace as Face01;
            if (f1 != null)
            {
                if (f1.ConnectionSide == ConnectionSide.Left)
                {
                    // The candidate Depth is the inverted left face width, clamped to the
                    // configured range: a face width of 5100 with DeltaLeft 300 gives about
                    // 5091.2, which a maximum of 5000 would clamp to 5000.
                    if (Math.Sqrt(f1.Width * f1.Width - DeltaLeft * DeltaLeft) > (double)GetMaxValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMaxValue(ObjectParameter.Depth);
                        neighbor = this;
                    }
                    else if (Math.Sqrt(f1.Width * f1.Width - DeltaLeft * DeltaLeft) < (double)GetMinValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                        neighbor = this;
                    }
                    else
                        Depth = Math.Sqrt(f1.Width * f1.Width - DeltaLeft * DeltaLeft);
                }
                else
                {
                    // Same check with DeltaRight, for a change arriving on the right face.
                    if (Math.Sqrt(f1.Width * f1.Width - DeltaRight * DeltaRight) > (double)GetMaxValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMaxValue(ObjectParameter.Depth);
                        neighbor = this;
                    }
                    else if (Math.Sqrt(f1.Width * f1.Width - DeltaRight * DeltaRight) < (double)GetMinValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                        neighbor = this;
                    }
                    else
                        Depth = Math.Sqrt(f1.Width * f1.Width - DeltaRight * DeltaRight);
                }
                // The eave limits depend on RidgeHeight, so the ridge is first raised towards the
                // incoming ridge (within its maximum) so a ridge raised alongside the eave counts.
                RaiseRidgeTowards(f1.RidgeHeight);
                // Checked against the current ridge, so the eave stays at least
                // RidgeEveMinimumDifference below it.
                if (f1.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                    neighbor = this;
                }
                else if (f1.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                    neighbor = this;
                }
                else
                    EveHeight = f1.EveHeight;
                // The ridge minimum is max(MinimumRidgeHeight, EveHeight +
                // RidgeEveMinimumDifference), so this check uses the eave just settled above.
                if (f1.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                    neighbor = this;
                }
                else if (f1.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
                {
                    RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                    neighbor = this;
                }
                else
                    RidgeHeight = f1.RidgeHeight;
                TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                // With nothing clamped the faces just take f1's values; otherwise the clamped
                // values are pushed into every face, so the faces report what this block actually
                // holds.
                if (neighbor == null)
                {
                    foreach (ConnectionFace hitConnectionFace in ConnectionFaces)
                    {
                        hitConnectionFace.SynchronizeParameters(f1);
                        double phiR = Math.Atan(DeltaRight / Depth);
                        double phiL = Math.Atan(DeltaLeft / Depth);

                        Vect2 vect1L = Vect2.Rotate(new Vect2(-1, 0), Rotation + phiL);
                        Vect2 vect2R = Vect2.Rotate(new Vect2(1, 0), Rotation - phiR);
                        if (hitConnectionFace.ConnectionSide == ConnectionSide.Left)
                            hitConnectionFace.Normal = vect1L;
                        else
                            hitConnectionFace.Normal = vect2R;
                    }
                }
                else
                {
                    foreach (ConnectionFace hitConnectionFace in mConnectionFaces)
                    {
                        // The face's Depth parameter receives the slanted length of its own side,
                        // not the block Depth.
                        hitConnectionFace.UpdateParameters(ObjectParameter.Depth, Math.Sqrt(Depth * Depth + (hitConnectionFace.ConnectionSide == ConnectionSide.Left ? DeltaLeft * DeltaLeft : DeltaRight * DeltaRight)));
                        hitConnectionFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        hitConnectionFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                        double phiR = Math.Atan(DeltaRight / Depth);
                        double phiL = Math.Atan(DeltaLeft / Depth);

                        Vect2 vect1L = Vect2.Rotate(new Vect2(-1, 0), Rotation + phiL);
                        Vect2 vect2R = Vect2.Rotate(new Vect2(1, 0), Rotation - phiR);
                        if (hitConnectionFace.ConnectionSide == ConnectionSide.Left)
                        {
                            hitConnectionFace.Normal = vect1L;
                        }
                        else
                        {
                            hitConnectionFace.Normal = vect2R;
                        }
                    }
                }
            }
            return neighbor;
        }

        /// <summary>
        /// Callers cast the result to double; null is returned for parameters not listed here.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    {
                        return BuildingBlockConfiguration.Instance.MinimumDepth;
                    }
                case ObjectParameter.Width:
                    {
                        // Keeps the front edge, Width - DeltaLeft - DeltaRight, at least 300 long:
                        // with both deltas at 300 the minimum Width is 900.
                        return mDeltaLeft + mDeltaRight + 300;
                    }
                case ObjectParameter.EveHeight:
                    {
                        return BuildingBlockConfiguration.Instance.MinimumEveHeight;
                    }
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    {
                        // RidgeHeight and TotalHeight share this lower bound, which keeps the
                        // ridge at least RidgeEveMinimumDifference above the current eave.
                        return Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + BuildingBlock.RidgeEveMinimumDifference);
                    }
                case ObjectParameter.Delta_Left:
                    {
                        return Math.Abs(DeltaLeft) < 0 ? Width - DeltaRight - 300 : -2 * Width;
                    }
                case ObjectParameter.Delta_Right:
                    {
                        return Math.Abs(DeltaRight) < 0 ? Width - DeltaLeft - 300 : -2 * Width;
                    }
            }
            return null;

        }


        /// <summary>
        /// The deltas get a symmetric absolute range of twice MaximumWidth either way; every other
        /// parameter falls back to GetMinValue.
        /// </summary>
        public override object GetAbsoluteMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Delta_Left:
                    {
                        return -2 * BuildingBlockConfiguration.Instance.MaximumWidth;
                    }
                case ObjectParameter.Delta_Right:
                    {
                        return -2 * BuildingBlockConfiguration.Instance.MaximumWidth;
                    }
            }
            return GetMinValue(paramType);
        }


        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    {
                        return BuildingBlockConfiguration.Instance.MaximumDepth;
                    }
                case ObjectParameter.Width:
                    {
                        return BuildingBlockConfiguration.Instance.MaximumWidth;
                    }
                case ObjectParameter.EveHeight:
                    {
                        // The eave ceiling is lowered by the ridge, so raising the eave can never
                        // close the minimum gap below the ridge.
                        return Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - BuildingBlock.RidgeEveMinimumDifference);
                    }
                case ObjectParameter.RidgeHeight:
                case ObjectParameter.TotalHeight:
                    {
                        return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                    }
                case ObjectParameter.Delta_Left:
                    {
                        return Math.Abs(DeltaLeft) < 0 ? -2 * Width : Width - DeltaRight - 300;
                    }
                case ObjectParameter.Delta_Right:
                    {
                        return Math.Abs(DeltaRight) < 0 ? -2 * Width : Width - DeltaLeft - 300;
                    }
            }


            return null;
        }

        /// <summary>
        /// Mirror of GetAbsoluteMinValue: deltas up to twice MaximumWidth, all else from
        /// GetMaxValue.
        /// </summary>
        public override object GetAbsoluteMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Delta_Left:
                    {
                        return 2 * BuildingBlockConfiguration.Instance.MaximumWidth;
                    }
                case ObjectParameter.Delta_Right:
                    {
                        return 2 * BuildingBlockConfiguration.Instance.MaximumWidth;
                    }
            }
            return GetMaxValue(paramType);
        }

        /// <summary>
        /// Deltas are reported as magnitudes; the sign lives only in the fields and is reapplied by
        /// SetParameterImpl. Other parameters, the heights included, come from the base class.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    {
                        return mWidth;
                    }
                case ObjectParameter.Depth:
                    {
                        return mDepth;
                    }
                case ObjectParameter.Delta_Left:
                    {
                        return Math.Abs(mDeltaLeft);
                    }
                case ObjectParameter.Delta_Right:
                    {
                        return Math.Abs(mDeltaRight);
                    };
            }
            return base.GetParameter(paramType);
        }

        /// <summary>
        /// Same values as GetParameter gives, with the deltas again as magnitudes.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> dictReturnValue = new Dictionary<ObjectParameter, object>
            {
                {ObjectParameter.Width,Width},
                {ObjectParameter.Depth,Depth},
                {ObjectParameter.RidgeHeight,RidgeHeight},
                {ObjectParameter.EveHeight,EveHeight},   
                {ObjectParameter.Delta_Left,Math.Abs(DeltaLeft)},
                {ObjectParameter.Delta_Right,Math.Abs(DeltaRight)},
                {ObjectParameter.TotalHeight,TotalHeight}
            };
            return dictReturnValue;
        }

        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.Depth:
                    {
                        // Depth changes both faces: each gets the slanted length of its own side
                        // and a normal turned by its side's angle plus Rotation.
                        Depth = (double)value;
                        foreach (ConnectionFace cf in mConnectionFaces)
                        {
                            double phiR = Math.Atan(DeltaRight / Depth);
                            double phiL = Math.Atan(DeltaLeft / Depth);

                            Vect2 vect1L = Vect2.Rotate(new Vect2(-1, 0), Rotation + phiL);
                            Vect2 vect2R = Vect2.Rotate(new Vect2(1, 0), Rotation - phiR);
                            if (cf.ConnectionSide == ConnectionSide.Left)
                            {
                                cf.UpdateParameters(ObjectParameter.Depth, Math.Sqrt(Depth * Depth + DeltaLeft * DeltaLeft));
                                cf.Normal = vect1L;
                            }
                            else
                            {
                                cf.UpdateParameters(ObjectParameter.Depth, Math.Sqrt(Depth * Depth + DeltaRight * DeltaRight));
                                cf.Normal = vect2R;
                            }
                        }
                    }
                    break;
                case ObjectParameter.Width:
                    {
                        // Width alone changes no face, since face widths and normals depend only
                        // on Depth and the deltas.
                        Width = (double)value;
                    }
                    break;
                case ObjectParameter.Delta_Left:
                    {
                        // The incoming magnitude takes the sign of the current delta: with
                        // DeltaLeft at -200, setting 500 stores -500, while a current delta of 0
                        // keeps the value's own sign.
                        DeltaLeft = (double)value * (ApproximateComparer.Default.IsLess(DeltaLeft, 0) ? -1 : 1);
                        // Only the left face depends on DeltaLeft, so only its width and normal
                        // are refreshed.
                        foreach (ConnectionFace cf in mConnectionFaces)
                        {
                            if (cf.ConnectionSide == ConnectionSide.Left)
                            {
                                cf.UpdateParameters(ObjectParameter.Depth, Math.Sqrt(Depth * Depth + DeltaLeft * DeltaLeft));
                                double phiL = Math.Atan(DeltaLeft / Depth);
                                Vect2 vect1L = Vect2.Rotate(new Vect2(-1, 0), Rotation + phiL);
                                cf.Normal = vect1L;
                            }
                        }
                    }
                    break;
                case ObjectParameter.Delta_Right:
                    {
                        // Same sign rule for the right delta; only the right face is refreshed.
                        DeltaRight = (double)value * (ApproximateComparer.Default.IsLess(DeltaRight, 0) ? -1 : 1);
                        foreach (ConnectionFace cp in mConnectionFaces)
                        {
                            if (cp.ConnectionSide == ConnectionSide.Right)
                            {
                                cp.UpdateParameters(ObjectParameter.Depth, Math.Sqrt(Depth * Depth + DeltaRight * DeltaRight));
                                double phiR = Math.Atan(DeltaRight / Depth);
                                Vect2 vect2R = Vect2.Rotate(new Vect2(1, 0), Rotation - phiR);
                                cp.Normal = vect2R;
                            }
                        }
                    }
                    break;
                case ObjectParameter.EveHeight:
                    {
                        // The value is copied straight to every face, with no range check in this
                        // method.
                        EveHeight = (double)value;
                        foreach (ConnectionFace cp in mConnectionFaces)
                        {
                            cp.UpdateParameters(param, (double)value);
                        }
                        break;
                    }
                case ObjectParameter.RidgeHeight:
                    {
                        RidgeHeight = (double)value;
                        // TotalHeight follows the ridge plus the global offset.
                        TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                        foreach (ConnectionFace cp in mConnectionFaces)
                        {
                            cp.UpdateParameters(param, (double)value);
                        }
                        break;
                    }
                // Per-side eave heights are accepted and ignored, since this block keeps a single
                // eave height.
                case ObjectParameter.EveHeight_Left: break;
                case ObjectParameter.EveHeight_Right: break;
            }
        }

        protected override void GenerateVerticesImpl()
        {
            // Footprint corners in the order back-left, front-left, front-right, back-right, each
            // mapped through Transform; CreateWireframe relies on this order.
            mActVertices = new List<Vect2>() {
                Transform(new Vect2(-Width/2, 0)),
                Transform(new Vect2(-Width/2+DeltaLeft, -Depth)),
                Transform(new Vect2(Width/2-DeltaRight, -Depth)),
                Transform(new Vect2(Width/2, 0))
            };
        }

        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            // Vertices 0 to 3 are the footprint at z = 0 and 4 to 7 the same corners raised, so
            // vertex i + 4 sits above vertex i.
            List<WireframeVertex> lstVertices = new List<WireframeVertex>();
            wireframe.BeginOperation(group);
            EnsureVerticesGenerated();
            foreach (Vect2 vect2Vertex in mActVertices)
            {
                WireframeVertex wv = wireframe.AddVertex(new Vect3(vect2Vertex.x, vect2Vertex.y, 0), null);
                lstVertices.Add(wv);
            }
            for (int i = 0; i < mActVertices.Count; i++)
            {
                WireframeVertex wv;
                // Front corners 1 and 2 rise to EveHeight and back corners 0 and 3 to RidgeHeight;
                // both top edges run along x, so the four top points form one roof plane sloping
                // from the back edge down to the front.
                if (i > 0 && i < 3)
                    wv = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
                else
                    wv = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
                lstVertices.Add(wv);
            }
            // conn0 and conn1 belong to the left and right slanted sides; the edges on those sides
            // carry them, while the front edges and the top back edge do not.
            Connection conn0 = GetConnection(mConnectionFaces[0]);
            Connection conn1 = GetConnection(mConnectionFaces[1]);
            AddEdge(lstVertices[0], lstVertices[1], ConnectionFaceEdgeType.GroundEdge, conn0, wireframe);
            AddEdge(lstVertices[1], lstVertices[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(lstVertices[2], lstVertices[3], ConnectionFaceEdgeType.GroundEdge, conn1, wireframe);
            AddEdge(lstVertices[3], lstVertices[0], wireframe);
            AddEdge(lstVertices[4], lstVertices[5], ConnectionFaceEdgeType.RoofEdge, conn0, wireframe);
            AddEdge(lstVertices[5], lstVertices[6], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(lstVertices[6], lstVertices[7], ConnectionFaceEdgeType.RoofEdge, conn1, wireframe);
            AddEdge(lstVertices[7], lstVertices[4], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(lstVertices[0], lstVertices[4], ConnectionFaceEdgeType.BackEdge, conn0, wireframe);
            AddEdge(lstVertices[1], lstVertices[5], ConnectionFaceEdgeType.WallEdge, conn0, wireframe);
            AddEdge(lstVertices[2], lstVertices[6], ConnectionFaceEdgeType.WallEdge, conn1, wireframe);
            AddEdge(lstVertices[3], lstVertices[7], ConnectionFaceEdgeType.BackEdge, conn1, wireframe);
            // A slanted side gets a wall face only while no block is connected to it, so a joined
            // side is left open.
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lstVertices, new[] { 0, 1, 5, 4 });
            CreateFace(wireframe, lstVertices, new[] { 1, 2, 6, 5 });
            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateFace(wireframe, lstVertices, new[] { 2, 3, 7, 6 });
            CreateFace(wireframe, lstVertices, new[] { 5, 6, 7, 4 }); // Roof
            CreateFace(wireframe, lstVertices, new[] { 3, 2, 1, 0 }); // Ground
            // Back wall between the two back corners, created in every case.
            CreateFace(wireframe, lstVertices, new[] { 3, 0, 4, 7 });
            wireframe.EndOperation(EndOperationTasks.CreateConnectionFaces);
        }

        public override void CreateDimensions()
        {
            // Dimensions are rebuilt from scratch on each call.
            mDimensions.Clear();
            Vect2 pt1 = Transform(new Vect2(-Width / 2, 0));
            Vect2 pt2 = Transform(new Vect2(Width / 2, 0));
            // Width is measured along the back edge, offset by Spacing in +y, away from the block
            // body.
            mDimensions.Add(new ParametricObjectDimension(new Vect3(pt1, 0), new Vect3(pt2, 0), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.Width, this, false, false));
            pt1 = Transform(new Vect2(-Width / 2, -Depth));
            // The deltas are measured along the front line y = -Depth, from the back corners' x to
            // the front corners, so a negative delta is drawn outward.
            pt2 = Transform(new Vect2(-Width / 2 + DeltaLeft, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(pt1, 0), new Vect3(pt2, 0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Delta_Left, this, false, false));
            pt1 = Transform(new Vect2(Width / 2, -Depth));
            pt2 = Transform(new Vect2(Width / 2 - DeltaRight, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(pt1, 0), new Vect3(pt2, 0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Delta_Right, this, false, false));
            pt1 = Transform(new Vect2(-Width / 2, 0));
            // Depth is measured along x = -Width/2, square to the back edge, not along the slanted
            // side.
            pt2 = Transform(new Vect2(-Width / 2, -Depth));
            mDimensions.Add(new ParametricObjectDimension(new Vect3(pt1, 0), new Vect3(pt2, 0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Depth, this, false, false));
            pt1 = Transform(new Vect2(Width / 2, -Depth));
            pt2 = pt1;
            // Eave height is drawn vertically at (Width/2, -Depth) and ridge height at the
            // back-right corner (Width/2, 0).
            mDimensions.Add(new ParametricObjectDimension(new Vect3(pt1, 0), new Vect3(pt2, EveHeight), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.EveHeight, this, false, false));
            pt1 = Transform(new Vect2(Width / 2, 0));
            pt2 = pt1;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(pt1, 0), new Vect3(pt2, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.RidgeHeight, this, false, false));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB006;
        }
    }
}
