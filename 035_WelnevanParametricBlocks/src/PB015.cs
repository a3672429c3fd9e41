/*
 * Models a building footprint made of a main rectangle plus a narrower projection centred on the
 * local origin, raised to eave and ridge heights, and exposes its parameters, limits and geometry
 * to the parametric block framework. The values live in private fields and inherited height
 * fields, and the derived TPosition ties Width and TWidth together so the projection's placement
 * follows both. Two connection faces carry widths and heights to neighbouring blocks: a left side
 * face and a neutral face at the projection's tip. The update methods copy a changed face's values
 * into the block and then push the heights to the other face. GenerateVerticesImpl builds the 2D
 * outline that CreateWireframe extrudes and CreateDimensions annotates, and serialization
 * round-trips the six values by attribute name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using System.Xml;
using Welnevan.Serialization;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;

namespace Welnevan.ParametricBlocks
{
    /// <summary>
    /// In local coordinates the left wall sits at x = -(TPosition + TWidth/2) and the right wall at
    /// x = TWidth/2, so the full span is Width. The projection covers x from -TWidth/2 to TWidth/2
    /// and reaches y = -(Depth + TDepth).
    /// </summary>
    public class PB015 : BuildingBlock
    {
        /// <summary>
        /// Default sizes give a 6000 x 3000 main part with a 3000-wide, 1500-deep projection.
        /// Derived values such as TPosition are recomputed from these fields on every read.
        /// </summary>
        private double mWidth = 6000;
        private double mDepth = 3000;
        private double mTWidth = 3000;
        private double mTDepth = 1500;

        /// <summary>
        /// Fixed limits returned by GetMinValue and GetMaxValue for T_Width and T_Depth. A TDepth
        /// of 0 is allowed and switches the outline and wireframe to their shorter vertex layout.
        /// </summary>
        public readonly double tWidthMinVal = 600;
        public readonly double tDepthMinVal = 0;
        public readonly double tDepthMaxVal = 10000;

        public double Width
        {
            get { return mWidth; }
            set
            {
                mWidth = value;
            }
        }

        public double Depth
        {
            get { return mDepth; }
            set
            {
                mDepth = value;
            }
        }

        /// <summary>
        /// The distance from the left wall to the projection's left edge, recomputed on every read;
        /// with the defaults 6000 - 3000 = 3000. Nothing stores it, so changing TWidth with Width
        /// fixed moves the left wall, not the right one.
        /// </summary>
        public double TPosition
        {
            get { return Width - TWidth; }
        }

        public double TWidth
        {
            get { return mTWidth; }
            set
            {
                mTWidth = value;
            }
        }

        public double TDepth
        {
            get { return mTDepth; }
            set
            {
                mTDepth = value;
            }
        }

        /// <summary>
        /// Face index 0 is the left face, whose Width tracks Depth; index 1 is the neutral face at
        /// the projection tip, whose Width tracks TWidth. The other methods reach the faces through
        /// these indices and through the side values Left and Neutral.
        /// </summary>
        public PB015(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            Face01 face01 = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this);
            Face02 face02 = new Face02(1, new Vect2(0, -1), ConnectionSide.Neutral, this);

            // The faces start with the block's inherited heights and the default widths, so a new
            // block and its faces agree before any update runs.
            face01.RidgeHeight = RidgeHeight;
            face01.EveHeight = EveHeight;
            face01.Width = Depth;

            face02.RidgeHeight = RidgeHeight;
            face02.EveHeight = EveHeight;
            face02.Width = TWidth;

            // Each face is registered with the method that computes its attachment point, so the
            // point follows later parameter changes.
            AddConnectionFace(face01, LeftTrapezoidFaceOrigo);
            AddConnectionFace(face02, Shape02FaceOrigo);
        }

        /// <summary>
        /// Rebuilds the per-face offset calculators after loading, with index 0 paired to the left
        /// origin and index 1 to the tip origin, the same pairing the constructor makes.
        /// </summary>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);
            // The map is cleared first because Add throws on a key that is already present.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(Shape02FaceOrigo));

        }

        /// <summary>
        /// Attribute names must match those read in Deserialize. TotalHeight is not written by this
        /// override.
        /// </summary>
        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode node = base.Serialize(pDocument);
            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "depth", mDepth);
            XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);
            XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
            XmlHelper.AddAttribute(node, "tWidth", mTWidth);
            XmlHelper.AddAttribute(node, "tDepth", mTDepth);
            return node;
        }

        /// <summary>
        /// Reads straight into the fields and skips the property setters and the SetParameterImpl
        /// path, so no connection face is updated here.
        /// </summary>
        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);
            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
            mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
            mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
            mTWidth = XmlHelper.GetDoubleAttribute(pNode, "tWidth");
            mTDepth = XmlHelper.GetDoubleAttribute(pNode, "tDepth");
        }

        /// <summary>
        /// The cast throws InvalidCastException if pObject is not a PB015. The fields are copied
        /// directly, so neither TotalHeight nor the connection faces are touched by this override.
        /// </summary>
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
            PB015 block = (PB015)pObject;
            mWidth = block.mWidth;
            mDepth = block.mDepth;
            mRidgeHeight = block.mRidgeHeight;
            mEveHeight = block.mEveHeight;
            mTWidth = block.mTWidth;
            mTDepth = block.mTDepth;
        }

        /// <summary>
        /// The constructor creates the copy's own connection faces, and ShallowSet then copies the
        /// parameter values over.
        /// </summary>
        public override ParametricObject ShallowCopy()
        {
            PB015 block = new PB015(ViewContext);
            block.ShallowSet(this);
            return block;
        }

        /// <summary>
        /// The midpoint of the left wall: x of the left edge, y halfway down Depth. With the
        /// defaults this is (-4500, -1500) before Transform.
        /// </summary>
        public Vect3 LeftTrapezoidFaceOrigo()
        {
            return Transform(new Vect3(-(TPosition + TWidth / 2.0), -Depth / 2.0, 0));
        }

        /// <summary>
        /// The midpoint of the projection's tip edge, on the y axis at -(Depth + TDepth); with the
        /// defaults (0, -4500).
        /// </summary>
        public Vect3 Shape02FaceOrigo()
        {
            return Transform(new Vect3(0, -(Depth + TDepth), 0));
        }

        /// <summary>
        /// Takes the values from the face that changed. The neutral face sets TWidth and the left
        /// face sets Depth, and both set the heights. The face type is checked with as, so a face
        /// of an unexpected type is ignored.
        /// </summary>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
        {
            if (pConnectionFace.ConnectionSide == ConnectionSide.Neutral)
            {
                Face02 f = pConnectionFace as Face02;
                if (f != null)
                {
                    TWidth = f.Width;
                    EveHeight = f.EveHeight;
                    RidgeHeight = f.RidgeHeight;
                    TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                    // Faces on the same side as f get its full parameters; the face on the other
                    // side only gets the two heights, because its width belongs to a different
                    // dimension.
                    foreach (ConnectionFace item in ConnectionFaces)
                    {
                        if (item.ConnectionSide == ConnectionSide.Neutral) item.SynchronizeParameters(f);
                        else
                        {
                            item.UpdateParameters(ObjectParameter.RidgeHeight, f.RidgeHeight);
                            item.UpdateParameters(ObjectParameter.EveHeight, f.EveHeight);
                        }
                    }
                }
            }
            else
            {
                // Any non-neutral side is handled as the left face, and f.Width becomes the
                // block's Depth.
                Face01 f = pConnectionFace as Face01;
                if (f != null)
                {
                    Depth = f.Width;
                    EveHeight = f.EveHeight;
                    RidgeHeight = f.RidgeHeight;
                    TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                    foreach (ConnectionFace item in ConnectionFaces)
                    {
                        if (item.ConnectionSide != ConnectionSide.Neutral) item.SynchronizeParameters(f);
                        else
                        {
                            item.UpdateParameters(ObjectParameter.RidgeHeight, f.RidgeHeight);
                            item.UpdateParameters(ObjectParameter.EveHeight, f.EveHeight);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clamped form of UpdateParametersImpl. It returns this when any value had to be clamped,
        /// so the caller can tell that the block differs from the face, and null when all values
        /// fit. For example, with Width 6000 a requested width of 5800 exceeds the T_Width maximum
        /// of 5700, so TWidth becomes 5700 and this is returned.
        /// </summary>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock retVal = null;
            if (pConnectionFace.ConnectionSide == ConnectionSide.Neutral)
            {
                Face02 f = pConnectionFace as Face02;
                if (f != null)
                {
                    // GetMaxValue and GetMinValue return boxed doubles for these parameters, so
                    // the casts unbox them.
                    if (f.Width > (double)GetMaxValue(ObjectParameter.T_Width))
                    {
                        TWidth = (double)GetMaxValue(ObjectParameter.T_Width);
                        retVal = this;
                    }
                    else if (f.Width < (double)GetMinValue(ObjectParameter.T_Width))
                    {
                        TWidth = (double)GetMinValue(ObjectParameter.T_Width);
                        retVal = this;
                    }
                    else TWidth = f.Width;

                    // The EveHeight limits read the current RidgeHeight, which is first raised
                    // towards the incoming ridge (within its maximum) and then set in the next step.
                    RaiseRidgeTowards(f.RidgeHeight);
                    // The eave is clamped before the ridge, because the ridge minimum reads the
                    // new EveHeight while the eave maximum reads the ridge.
                    if (f.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
                    {
                        EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                        retVal = this;
                    }
                    else if (f.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
                    {
                        EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                        retVal = this;
                    }
                    else EveHeight = f.EveHeight;

                    if (f.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                        retVal = this;
                    }
                    else if (f.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                        retVal = this;
                    }
                    else RidgeHeight = f.RidgeHeight;

                    TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;

                    // Only faces on the other side are told of the new heights. The neutral face
                    // that sent f is not written back, even if its values were clamped.
                    foreach (ConnectionFace item in mConnectionFaces)
                    {
                        if (item.ConnectionSide != ConnectionSide.Neutral)
                        {
                            item.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                            item.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        }
                    }
                }
            }
            else
            {
                Face01 f = pConnectionFace as Face01;
                if (f != null)
                {
                    // Depth is clamped to the configured range, and the face on the other side
                    // later gets only heights.
                    if (f.Width > (double)GetMaxValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMaxValue(ObjectParameter.Depth);
                        retVal = this;
                    }
                    else if (f.Width < (double)GetMinValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                        retVal = this;
                    }
                    else Depth = f.Width;

                    RaiseRidgeTowards(f.RidgeHeight);
                    if (f.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
                    {
                        EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                        retVal = this;
                    }
                    else if (f.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
                    {
                        EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                        retVal = this;
                    }
                    else EveHeight = f.EveHeight;

                    if (f.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                        retVal = this;
                    }
                    else if (f.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                        retVal = this;
                    }
                    else RidgeHeight = f.RidgeHeight;

                    // The left-face path also keeps TotalHeight at ridge plus the global offset.
                    TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                    // Mirrors the neutral branch: after clamping, only the neutral face gets the
                    // block's ridge and eave heights.
                    foreach (ConnectionFace item in mConnectionFaces)
                    {
                        if (item.ConnectionSide == ConnectionSide.Neutral)
                        {
                            item.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                            item.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        }
                    }
                }
            }
            // A null result means every incoming value was used as given.
            return retVal;
        }

        /// <summary>
        /// Limits can depend on the current state, so they shift as other parameters change. Any
        /// parameter not listed gives null.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width:
                    // The main part must stay at least MinimumWidth wider than the projection.
                    // With TWidth 3000 and a configured minimum of 2000, Width cannot go below
                    // 5000.
                    return TWidth + BuildingBlockConfiguration.Instance.MinimumWidth;
                case ObjectParameter.T_Depth:
                    return tDepthMinVal;
                case ObjectParameter.T_Width:
                    return tWidthMinVal;
                case ObjectParameter.EveHeight:
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;
                case ObjectParameter.TotalHeight:
                case ObjectParameter.RidgeHeight:
                    // The ridge must clear the eave by RidgeEveMinimumDifference and the
                    // configured floor. TotalHeight shares this limit because it is set from the
                    // ridge.
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);

            }
            return null;
        }

        /// <summary>
        /// For Width, gives only the configured minimum, without the current TWidth that
        /// GetMinValue adds; every other parameter falls through to GetMinValue.
        /// </summary>
        public override object GetAbsoluteMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MinimumWidth;
            }
            return GetMinValue(paramType);
        }

        /// <summary>
        /// Like GetMinValue, returns null for parameters not listed.
        /// </summary>
        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                case ObjectParameter.T_Depth:
                    return tDepthMaxVal;
                case ObjectParameter.T_Width:
                    // Keeps the projection at least 300 narrower than the whole block; with Width
                    // 6000 the maximum is 5700.
                    return mWidth - 300.0;
                case ObjectParameter.EveHeight:
                    // Uses the stored ridge field, so the eave limit moves whenever the ridge
                    // changes.
                    return mRidgeHeight - RidgeEveMinimumDifference;
                case ObjectParameter.TotalHeight:
                case ObjectParameter.RidgeHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
            }
            return null;
        }

        /// <summary>
        /// For T_Width, bases the limit on the configured maximum width instead of the current
        /// Width; all other parameters use GetMaxValue.
        /// </summary>
        public override object GetAbsoluteMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.T_Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth - 300.0;
            }
            return GetMaxValue(paramType);
        }

        /// <summary>
        /// Answers the four block-specific sizes from their fields; heights and any other parameter
        /// come from the base class.
        /// </summary>
        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;
                case ObjectParameter.Depth:
                    return mDepth;
                case ObjectParameter.T_Depth:
                    return mTDepth;
                case ObjectParameter.T_Width:
                    return mTWidth;
            }
            return base.GetParameter(paramType);
        }

        /// <summary>
        /// Returns a new dictionary on each call with seven entries, the block sizes plus the three
        /// heights as read through their properties.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> retVal = new Dictionary<ObjectParameter, object>();
            retVal.Add(ObjectParameter.Width, Width);
            retVal.Add(ObjectParameter.Depth, Depth);
            retVal.Add(ObjectParameter.RidgeHeight, RidgeHeight);
            retVal.Add(ObjectParameter.EveHeight, EveHeight);
            retVal.Add(ObjectParameter.T_Width, TWidth);
            retVal.Add(ObjectParameter.T_Depth, TDepth);
            retVal.Add(ObjectParameter.TotalHeight, TotalHeight);
            return retVal;
        }

        /// <summary>
        /// value is unboxed with a (double) cast, so it must be a boxed double. A parameter that is
        /// not listed is silently ignored.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                // TWidth is recomputed with TPosition read after Width has been assigned, and the
                // neutral face is then sent TWidth.
                case ObjectParameter.Width:
                    Width = (double)value;
                    TWidth = Width - TPosition;
                    // Only the neutral face is updated because its width follows TWidth, as set up
                    // in the constructor.
                    foreach (ConnectionFace item in ConnectionFaces)
                    {
                        if (item.ConnectionSide == ConnectionSide.Neutral) item.UpdateParameters(ObjectParameter.Depth, TWidth);
                    }
                    break;

                case ObjectParameter.T_Width:
                    TWidth = (double)value;
                    foreach (ConnectionFace item in ConnectionFaces)
                    {
                        if (item.ConnectionSide == ConnectionSide.Neutral) item.UpdateParameters(ObjectParameter.Depth, TWidth);
                    }
                    break;

                // Depth goes to the non-neutral face, whose width was initialised from Depth.
                case ObjectParameter.Depth:
                    Depth = (double)value;
                    foreach (ConnectionFace item in ConnectionFaces)
                    {
                        if (item.ConnectionSide != ConnectionSide.Neutral) item.UpdateParameters(param, (double)value);
                    }
                    break;

                // TotalHeight is kept at ridge plus the global offset, as in the face-driven
                // update paths, and every face gets the new ridge.
                case ObjectParameter.RidgeHeight:
                    RidgeHeight = (double)value;
                    TotalHeight = RidgeHeight + BuildingBlock.GlobalOffsetHeightSerie;
                    foreach (ConnectionFace item in ConnectionFaces)
                    {
                        item.UpdateParameters(param, (double)value);
                    }
                    break;

                case ObjectParameter.EveHeight:
                    EveHeight = (double)value;
                    foreach (ConnectionFace item in ConnectionFaces)
                    {
                        item.UpdateParameters(param, (double)value);
                    }
                    break;

                // Neither face's width depends on TDepth, so no face is updated. The tip origin
                // from Shape02FaceOrigo still moves with it.
                case ObjectParameter.T_Depth:
                    TDepth = (double)value;
                    break;
            }
        }

        /// <summary>
        /// Builds the outline, which runs counter-clockwise in local coordinates: down the left
        /// wall, along to the projection, round its tip and back along the line y = 0 to the
        /// origin. This gives eight points, or seven when TDepth is zero. CreateWireframe relies on
        /// this exact order and count.
        /// </summary>
        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>();

            // Points 0 and 1 are the left wall's back and front corners; point 1 is (-4500, -3000)
            // with the defaults.
            mActVertices.Add(Transform(new Vect2(-(TPosition + TWidth / 2.0), 0)));
            mActVertices.Add(Transform(new Vect2(-(TPosition + TWidth / 2.0), -Depth)));
            mActVertices.Add(Transform(new Vect2(-TWidth / 2.0, -Depth)));
            // With a zero TDepth, the projection's inner tip corner would coincide with point 2,
            // so it is left out. Every later index then shifts down by one.
            if (!ApproximateComparer.Default.IsZero(TDepth))
            {
                mActVertices.Add(Transform(new Vect2(-TWidth / 2.0, -(Depth + TDepth))));
            }
            // The tip's midpoint and the origin at (0, 0) lie on the ridge line along x = 0 that
            // CreateWireframe raises.
            mActVertices.Add(Transform(new Vect2(0, -(Depth + TDepth))));
            mActVertices.Add(Transform(new Vect2(TWidth / 2.0, -(Depth + TDepth))));
            mActVertices.Add(Transform(new Vect2(TWidth / 2.0, 0)));
            mActVertices.Add(Transform(new Vect2(0, 0)));
        }

        /// <summary>
        /// Ground points come first at z = 0, then one top point per outline point, so top index =
        /// ground index + vertex count. That count is 8, or 7 when isEzTrapez is true.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> topVerticesList = new List<WireframeVertex>();
            WireframeVertex vert;
            // Uses the same zero test as GenerateVerticesImpl, so the chosen index tables match
            // the number of points generated.
            bool isEzTrapez = (ApproximateComparer.Default.IsZero(TDepth));

            wireframe.BeginOperation(group);
            // Makes sure mActVertices is current before it is read, since the index tables below
            // assume its length.
            EnsureVerticesGenerated();
            foreach (Vect2 point in mActVertices)
            {
                vert = wireframe.AddVertex(new Vect3(point.x, point.y, 0.0), null);
                topVerticesList.Add(vert);
            }
            // The back-left corner and the two points on x = 0 are lifted to RidgeHeight, and all
            // others to EveHeight. With the projection present these are points 0, 4 and 7 (tops
            // 8, 12, 15); with isEzTrapez they shift to 0, 3 and 6 (tops 7, 10, 13).
            for (int i = 0; i < mActVertices.Count; i++)
            {
                if (i == 0 || ((i == 4 || i == 7) && !isEzTrapez) || ((i == 3 || i == 6) && isEzTrapez))
                    vert = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
                else
                    vert = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);

                topVerticesList.Add(vert);
            }

            // Edges on the left wall are tagged with the first face's connection and edges on the
            // tip with the second's.
            Connection conn1 = GetConnection(mConnectionFaces[0]);
            Connection conn2 = GetConnection(mConnectionFaces[1]);

            // Layout without the projection's inner corner. The ground midpoint at index 3 gets no
            // ground edge, because edge 2-4 spans the tip directly.
            if (isEzTrapez)
            {
                AddEdge(topVerticesList[0], topVerticesList[1], ConnectionFaceEdgeType.GroundEdge, conn1, wireframe);
                AddEdge(topVerticesList[1], topVerticesList[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[2], topVerticesList[4], ConnectionFaceEdgeType.GroundEdge, conn2, wireframe);
                AddEdge(topVerticesList[4], topVerticesList[5], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[5], topVerticesList[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

                AddEdge(topVerticesList[7], topVerticesList[8], ConnectionFaceEdgeType.RoofEdge, conn1, wireframe);
                AddEdge(topVerticesList[8], topVerticesList[9], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[9], topVerticesList[10], ConnectionFaceEdgeType.RoofEdge, conn2, wireframe);
                AddEdge(topVerticesList[10], topVerticesList[11], ConnectionFaceEdgeType.RoofEdge, conn2, wireframe);
                AddEdge(topVerticesList[11], topVerticesList[12], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[12], topVerticesList[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[13], topVerticesList[7], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[9], topVerticesList[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[10], topVerticesList[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

                AddEdge(topVerticesList[0], topVerticesList[7], ConnectionFaceEdgeType.BackEdge, conn1, wireframe);
                AddEdge(topVerticesList[1], topVerticesList[8], ConnectionFaceEdgeType.WallEdge, conn1, wireframe);
                AddEdge(topVerticesList[2], topVerticesList[9], ConnectionFaceEdgeType.WallEdge, conn2, wireframe);
                AddEdge(topVerticesList[4], topVerticesList[11], ConnectionFaceEdgeType.WallEdge, conn2, wireframe);
                AddEdge(topVerticesList[5], topVerticesList[12], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);


                // The left wall face and the tip face are only built when no block is attached to
                // that connection face.
                if (mConnectionFaces[0].ConnectedBuildingBlock == null) CreateFace(wireframe, topVerticesList, new int[] { 0, 1, 8, 7 });
                CreateFace(wireframe, topVerticesList, new int[] { 1, 2, 9, 8 });
                if (mConnectionFaces[1].ConnectedBuildingBlock == null) CreateFace(wireframe, topVerticesList, new int[] { 2, 4, 11, 10, 9 });

                CreateFace(wireframe, topVerticesList, new int[] { 4, 5, 12, 11 });
                CreateFace(wireframe, topVerticesList, new int[] { 8, 9, 13, 7 });
                CreateFace(wireframe, topVerticesList, new int[] { 9, 10, 13 });
                CreateFace(wireframe, topVerticesList, new int[] { 11, 12, 13, 10 });
                // Floor polygon, listed in the reverse order of the outline.
                CreateFace(wireframe, topVerticesList, new int[] { 5, 4, 1, 0 });

            }
            else
            {
                // Layout with the projection. Ground midpoint 4 is skipped by edge 3-5, edge 12-15
                // is the ridge, and edge 10-15 runs from the inner corner up to the ridge end at
                // the origin.
                AddEdge(topVerticesList[0], topVerticesList[1], ConnectionFaceEdgeType.GroundEdge, conn1, wireframe);
                AddEdge(topVerticesList[1], topVerticesList[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[2], topVerticesList[3], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[3], topVerticesList[5], ConnectionFaceEdgeType.GroundEdge, conn2, wireframe);
                AddEdge(topVerticesList[5], topVerticesList[6], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[6], topVerticesList[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

                AddEdge(topVerticesList[8], topVerticesList[9], ConnectionFaceEdgeType.RoofEdge, conn1, wireframe);
                AddEdge(topVerticesList[9], topVerticesList[10], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[10], topVerticesList[11], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[11], topVerticesList[12], ConnectionFaceEdgeType.RoofEdge, conn2, wireframe);
                AddEdge(topVerticesList[12], topVerticesList[13], ConnectionFaceEdgeType.RoofEdge, conn2, wireframe);
                AddEdge(topVerticesList[13], topVerticesList[14], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[14], topVerticesList[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[15], topVerticesList[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

                AddEdge(topVerticesList[0], topVerticesList[8], ConnectionFaceEdgeType.BackEdge, conn1, wireframe);
                AddEdge(topVerticesList[1], topVerticesList[9], ConnectionFaceEdgeType.WallEdge, conn1, wireframe);
                AddEdge(topVerticesList[2], topVerticesList[10], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[3], topVerticesList[11], ConnectionFaceEdgeType.WallEdge, conn2, wireframe);
                AddEdge(topVerticesList[5], topVerticesList[13], ConnectionFaceEdgeType.WallEdge, conn2, wireframe);
                AddEdge(topVerticesList[6], topVerticesList[14], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[10], topVerticesList[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
                AddEdge(topVerticesList[12], topVerticesList[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

                // As in the shorter layout, the two connection walls are skipped while a block is
                // attached to them.
                if (mConnectionFaces[0].ConnectedBuildingBlock == null) CreateFace(wireframe, topVerticesList, new int[] { 0, 1, 9, 8 });
                CreateFace(wireframe, topVerticesList, new int[] { 1, 2, 10, 9 });
                CreateFace(wireframe, topVerticesList, new int[] { 2, 3, 11, 10 });
                if (mConnectionFaces[1].ConnectedBuildingBlock == null) CreateFace(wireframe, topVerticesList, new int[] {3, 5, 13, 12, 11});
                CreateFace(wireframe, topVerticesList, new int[] { 5, 6, 14, 13 });
                CreateFace(wireframe, topVerticesList, new int[] { 9, 10, 15, 8 });
                CreateFace(wireframe, topVerticesList, new int[] { 10, 11, 12, 15 });
                CreateFace(wireframe, topVerticesList, new int[] { 13, 14, 15, 12 });
                // Floor polygon over the six corner points, in reverse outline order.
                CreateFace(wireframe, topVerticesList, new int[] { 6, 5, 3, 2, 1, 0 });
            }

            // Closes the operation opened by BeginOperation and refreshes the bounding volumes for
            // the geometry added above.
            wireframe.EndOperation(EndOperationTasks.UpdateBoundingVolumes);
        }

        /// <summary>
        /// Rebuilds all six dimension annotations from the current values, so it has to run again
        /// after any parameter change to stay in step.
        /// </summary>
        public override void CreateDimensions()
        {
            mDimensions.Clear();
            Vect2 firstPoint, secondPoint;

            // The overall Width runs from the left wall's x to the right edge at the projection
            // tip's y. It is offset twice the usual spacing so it sits outside the T_Width
            // dimension on the same line.
            firstPoint = Transform(new Vect2(-(TPosition + TWidth / 2.0), -Depth - TDepth));
            secondPoint = Transform(new Vect2(TWidth / 2.0, -Depth - TDepth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(firstPoint, 0),
                new Vect3(secondPoint, 0),
                TransformOrientation(new Vect3(0, -2 * ParametricObjectDimension.Spacing, 0)),
                ObjectParameter.Width, this, false, false));

            // Depth is measured along the left wall, from the back line y = 0 down to y = -Depth.
            firstPoint = Transform(new Vect2(-(TPosition + TWidth / 2.0), 0));
            secondPoint = Transform(new Vect2(-(TPosition + TWidth / 2.0), -Depth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(firstPoint, 0),
                new Vect3(secondPoint, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.Depth, this, false, false));

            // T_Depth continues on the same left-wall x from y = -Depth to the tip's y, next to
            // the Depth dimension.
            firstPoint = Transform(new Vect2(-(TPosition + TWidth / 2.0), -Depth));
            secondPoint = Transform(new Vect2(-(TPosition + TWidth / 2.0), -Depth - TDepth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(firstPoint, 0),
                new Vect3(secondPoint, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.T_Depth, this, false, false));

            firstPoint = Transform(new Vect2(-TWidth / 2.0, -Depth - TDepth));
            secondPoint = Transform(new Vect2(TWidth / 2.0, -Depth - TDepth));
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(firstPoint, 0),
                new Vect3(secondPoint, 0),
                TransformOrientation(new Vect3(0, -(ParametricObjectDimension.Spacing), 0)),
                ObjectParameter.T_Width, this, false, false));

            // The eave height is shown as a vertical dimension just outside the tip's right
            // corner, with both ends at the same plan point.
            firstPoint = Transform(new Vect2(TWidth / 2.0, -Depth - TDepth - ParametricObjectDimension.Spacing));
            secondPoint = firstPoint;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(firstPoint, 0),
                new Vect3(secondPoint, EveHeight),
                TransformOrientation(new Vect3(0, -(ParametricObjectDimension.Spacing), 0)),
                ObjectParameter.EveHeight, this, false, false));


            // The ridge height is measured at the back-left corner, which is the corner whose top
            // CreateWireframe puts at RidgeHeight.
            firstPoint = Transform(new Vect2(-(TPosition + TWidth / 2.0), 0));
            secondPoint = firstPoint;
            mDimensions.Add(new ParametricObjectDimension(
                new Vect3(firstPoint, 0),
                new Vect3(secondPoint, RidgeHeight),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
                ObjectParameter.RidgeHeight, this, false, false));
        }

        /// <summary>
        /// Identifies this block type to the framework.
        /// </summary>
        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB015;
        }
    }
}
