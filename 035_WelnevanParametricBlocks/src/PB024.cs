/*
 * Models a four-sided building block. In local coordinates its footprint has a left edge of length
 * Depth, a top edge of length Width and a right edge of length D1, so the fourth edge slants
 * unless D1 equals Depth. Alpha expresses that slant as an angle in degrees. The single connection
 * face lies on the left edge and exchanges Depth and the two heights with a neighbouring block,
 * either copied as given or clamped into the configured ranges. D1 and Alpha describe the same
 * slant, so after each parameter change one is recomputed from the other, depending on which was
 * last set. The footprint drives the vertex list, a wireframe with one high ridge corner, and the
 * on-screen dimensions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
	public class PB024 : BuildingBlock
	{
		/// <summary>
		/// Defaults give a 2000 by 3000 footprint whose right edge is 1000 long.
		/// </summary>
		private double mWidth = 2000.0;
		private double mDepth = 3000.0;
		private double mD1 = 1000.0;
		private double mAlpha = 0.0;
		/// <summary>
		/// True makes AfterParameterSet derive Alpha from D1, and false makes it derive D1 from
		/// Alpha. BeforeParameterSet sets it, and only a real change of Alpha in SetParameterImpl
		/// clears it.
		/// </summary>
		private bool __calcalpha = false;

		public double Depth
		{
			get
			{
				return mDepth;
			}
			set
			{
				mDepth = value;
			}
		}

		public double Width
		{
			get
			{
				return mWidth;
			}
			set
			{
				mWidth = value;
			}
		}

		public double D1
		{
			get
			{
				return mD1;
			}
			set
			{
				mD1 = value;
			}
		}

		public double Alpha
		{
			get
			{
				return mAlpha;
			}
			set
			{
				mAlpha = value;
			}
		}

		/// <summary>
		/// GetMinValue reports d1MinVal and alphaMinVal, but the upper D1 and Alpha limits that
		/// GetMaxValue reports come from the current Depth and Width.
		/// </summary>
		public readonly double d1MinVal = 300.0;
		public readonly double d1MaxVal = 10000.0;
		public readonly double alphaMinVal = 90.0;
		public readonly double alphaMaxVal = 179.0;

		public PB024(IViewContext pViewContext = null)
			: base(pViewContext)
		{
			// The face points along -x on the left edge, and its Width is this block's Depth,
			// which is why Depth is the size exchanged with neighbours.
			Face01 lFace = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this);
			lFace.RidgeHeight = RidgeHeight;
			lFace.EveHeight = EveHeight;
			lFace.Width = Depth;
			AddConnectionFace(lFace, new OffsetCalculator(LeftTrapezoidFaceOrigo));
			// With the defaults, atan((3000 - 1000) / 2000) = 45 degrees, so Alpha starts at 135.
			calculateAlpha();
		}

		protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
		{
			base.AfterFullDeserializationImpl(deserializationContext);
			// The map is cleared and refilled with one entry keyed by the deserialized face at
			// index 0, so the calculator belongs to this instance's face and origin method.
			mOffsetCalculators.Clear();
			mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
		}

		private void calculateAlpha()
		{
			// Alpha = 90 + atan((Depth - D1) / Width) in degrees, which is the interior angle at
			// the corner (Width, -D1). It is 90 when D1 equals Depth and grows as D1 shrinks; a
			// Width of 0 yields 180, or NaN when D1 also equals Depth.
			mAlpha = (180 * System.Math.Atan((Depth - D1) / Width) / System.Math.PI) + 90;
		}

		private void calculateD1()
		{
			// Inverse of calculateAlpha: with Alpha 135, tan(45 degrees) = 1, so Depth 3000 and
			// Width 2000 give D1 = 3000 - 2000 = 1000.
			mD1 = Depth - System.Math.Tan((mAlpha-90) / 180 * System.Math.PI) * Width;
		}

		public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode xNode = base.Serialize(pDocument);
			XmlHelper.AddAttribute(xNode, "depth", mDepth);
			XmlHelper.AddAttribute(xNode, "width", mWidth);
			XmlHelper.AddAttribute(xNode, "d1", mD1);
			// Alpha and D1 are both stored, and Deserialize reads both back without recomputing
			// either, so a saved pair is restored exactly.
			XmlHelper.AddAttribute(xNode, "alpha", mAlpha);
			XmlHelper.AddAttribute(xNode, "eveHeight", mEveHeight);
			XmlHelper.AddAttribute(xNode, "ridgeHeight", mRidgeHeight);
			return xNode;
		}

		public override void Deserialize(XmlNode pNode)
		{
			base.Deserialize(pNode);
			mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
			mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
			mD1 = XmlHelper.GetDoubleAttribute(pNode, "d1");
			mAlpha = XmlHelper.GetDoubleAttribute(pNode, "alpha");
			mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
			mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
		}

		private Vect3 LeftTrapezoidFaceOrigo()
		{
			// Midpoint of the left edge, which runs from local (0,0) to (0,-Depth), mapped through
			// the block's transform.
			return Transform(new Vect3(0, -Depth / 2.0, 0));
		}

		public override void ShallowSet(ParametricObject pObject)
		{
			base.ShallowSet(pObject);
			// The cast throws InvalidCastException if pObject is not a PB024.
			PB024 lObject = (PB024) pObject;
			mDepth = lObject.mDepth;
			mWidth = lObject.mWidth;
			mD1 = lObject.mD1;
			mAlpha = lObject.mAlpha;
			mRidgeHeight = lObject.mRidgeHeight;
			mEveHeight = lObject.mEveHeight;
		}

		public override ParametricObject ShallowCopy()
		{
			// The constructor gives the copy its own connection face, and ShallowSet then copies
			// the dimensions and heights over it.
			PB024 lObjectCopy = new PB024(ViewContext);
			lObjectCopy.ShallowSet(this);
			return lObjectCopy;
		}

		protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
		{
			// Only a Face01 supplies these values, so any other face type leaves the block
			// unchanged. Values are taken as given, without the range checks of
			// UpdateCheckedParametersImpl.
			Face01 lFace = pConnectionFace as Face01;
			if (lFace != null)
			{
				Depth = lFace.Width;
				EveHeight = lFace.EveHeight;
				RidgeHeight = lFace.RidgeHeight;
				TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
				// Every face, the passed one included, is synchronized with the neighbour's face.
				foreach (ConnectionFace xOther in ConnectionFaces)
					xOther.SynchronizeParameters(lFace);
			}
		}

		protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
		{
			// Becomes this as soon as any incoming value has to be clamped, and stays null when
			// all values are accepted.
			BuildingBlock xModifiedObject = null;
            Face01 lFace = pConnectionFace as Face01;
			if (lFace != null)
			{
				// Example: a neighbour face wider than MaximumDepth sets Depth to that maximum and
				// marks this block as modified.
				if (lFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
				{
					Depth = (double)GetMaxValue(ObjectParameter.Depth);
					xModifiedObject = this;
				}
				else if (lFace.Width < (double)GetMinValue(ObjectParameter.Depth))
				{
					Depth = (double)GetMinValue(ObjectParameter.Depth);
					xModifiedObject = this;
				}
				else
					Depth = lFace.Width;
				// A shrinking Depth drags D1 down with it, keeping the right edge no longer than
				// the left, as GetMaxValue(D1) requires.
				if (Depth < D1)
				{
					D1 = Depth;
				}
				// This runs before the eave check, whose maximum reads the current RidgeHeight;
				// the ridge check that follows uses the new EveHeight for its minimum.
				RaiseRidgeTowards(lFace.RidgeHeight);
				if (lFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
				{
					EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
					xModifiedObject = this;
				}
				else if (lFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
				{
					EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
					xModifiedObject = this;
				}
				else
					EveHeight = lFace.EveHeight;
				if (lFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
				{
					RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
					xModifiedObject = this;
				}
				else if (lFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
				{
					RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
					xModifiedObject = this;
				}
				else
					RidgeHeight = lFace.RidgeHeight;
				TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

				// Without clamping, the faces mirror the neighbour's face; with clamping, the
				// block's own corrected values are pushed to every face instead.
				if (xModifiedObject == null)
				{
					foreach(ConnectionFace xOther in ConnectionFaces)
						xOther.SynchronizeParameters(lFace);
				}
				else
				{
					foreach (ConnectionFace lCpFace in ConnectionFaces)
					{
						lCpFace.UpdateParameters(ObjectParameter.Depth, Depth);
						lCpFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
						lCpFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
					}
				}
			}
			return xModifiedObject;
		}

		public override object GetMinValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Depth:
					return BuildingBlockConfiguration.Instance.MinimumDepth;
				case ObjectParameter.Width:
					return BuildingBlockConfiguration.Instance.MinimumWidth;
                case ObjectParameter.D1:
                    return d1MinVal;
                case ObjectParameter.Alpha:
                    return alphaMinVal;
				case ObjectParameter.EveHeight:
					return BuildingBlockConfiguration.Instance.MinimumEveHeight;
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					// The ridge must exceed the eave by RidgeEveMinimumDifference: with EveHeight
					// 2500 and a difference of 500, the minimum is at least 3000.
					return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
			}
			// Any parameter not listed above returns null.
			return null;
		}

		public override object GetMaxValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Depth:
					return BuildingBlockConfiguration.Instance.MaximumDepth;
				case ObjectParameter.Width:
					return BuildingBlockConfiguration.Instance.MaximumWidth;
                case ObjectParameter.D1:
                    // D1 may not exceed Depth.
                    return Depth;
                case ObjectParameter.Alpha:
                    // D1 = 0 would give 90 + atan(Depth / Width), and this limit stays 3 degrees
                    // below that; with Depth 3000 and Width 3000 it is 45 + 87 = 132.
                    return (180 * System.Math.Atan(Depth / Width) / System.Math.PI) + 87;
				case ObjectParameter.EveHeight:
        			// Mirrors the ridge minimum: the eave must stay RidgeEveMinimumDifference
        			// below the current ridge.
        			return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
			}
			return null;
		}

		public override object GetAbsoluteMaxValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
                case ObjectParameter.Alpha:
                    return alphaMinVal;
				default:
        			// Every other parameter falls back to GetMaxValue.
        			return GetMaxValue(paramType);
			}
		}

		public override object GetParameter(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Depth:
					return mDepth;
				case ObjectParameter.Width:
					return mWidth;
                case ObjectParameter.D1:
                    return mD1;
			}
			// Every other parameter, Alpha included, is answered by the base implementation.
			return base.GetParameter(paramType);
		}

		public override Dictionary<ObjectParameter, object> GetParameters()
		{
			Dictionary<ObjectParameter, object> xRetList = new Dictionary<ObjectParameter, object>();
			xRetList.Add(ObjectParameter.Depth, Depth);
			xRetList.Add(ObjectParameter.Width, Width);
            xRetList.Add(ObjectParameter.D1, D1);
            xRetList.Add(ObjectParameter.Alpha, Alpha);
			xRetList.Add(ObjectParameter.RidgeHeight, RidgeHeight);
			xRetList.Add(ObjectParameter.EveHeight, EveHeight);
			xRetList.Add(ObjectParameter.TotalHeight, TotalHeight);
			return xRetList;
		}

		protected override void SetParameterImpl(ObjectParameter param, object value)
		{
			switch (param)
			{
				case ObjectParameter.Depth:
					Depth = (double)value;
					// Depth and both heights are passed on to each connection face because the
					// face carries them; Width and D1 stay local.
					foreach (ConnectionFace cf in ConnectionFaces)
					{
						cf.UpdateParameters(param, (double)value);
					}
					break;
				case ObjectParameter.Width:
					Width = (double)value;
					break;
                case ObjectParameter.D1:
                    D1 = (double)value;
                    break;
                case ObjectParameter.Alpha:
                    // Alpha is applied only when it really differs, and clearing the flag then
                    // makes AfterParameterSet derive D1 from it. An equal value leaves the flag
                    // set, so Alpha is recomputed from D1 instead.
                    if (!Math.ApproximateComparer.Default.Equals(Alpha, (double)value))
                    {
                        Alpha = (double)value;
                        __calcalpha = false;
                    }
                    break;
				case ObjectParameter.RidgeHeight:
					RidgeHeight = (double)value;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					foreach(ConnectionFace cf in ConnectionFaces)
					{
						cf.UpdateParameters(param, (double)value);
					}
					break;
				case ObjectParameter.EveHeight:
					EveHeight = (double)value;
					foreach(ConnectionFace cf in ConnectionFaces)
					{
						cf.UpdateParameters(param, (double)value);
					}
					break;
				// These parameters are accepted and ignored.
				case ObjectParameter.EveHeight_Left:
					break;
				case ObjectParameter.EveHeight_Right:
					break;
				case ObjectParameter.Depth1:
					break;
			}
		}

		protected override void BeforeParameterSet()
		{
			base.BeforeParameterSet();
			// Alpha is derived from D1 unless SetParameterImpl receives a changed Alpha before
			// AfterParameterSet.
			__calcalpha = true;
		}

		protected override void AfterParameterSet()
		{
			base.AfterParameterSet();
            // D1 is clamped before either derivation. Example: cutting Depth to 800 with D1 at
            // 1000 gives D1 = 800 and then Alpha = 90.
            if (Depth < D1)
			{
				D1 = Depth;
			}
			if (__calcalpha)
			{
				calculateAlpha();
			}
			else
			{
				calculateD1();
			}
		}

		protected override void GenerateVerticesImpl()
		{
			// Corners in order are (0,0), (0,-Depth), (Width,-D1) and (Width,0); CreateWireframe
			// and the face index lists rely on this order.
			mActVertices = new List<Vect2>()
				{
					Transform(new Vect2(0,0)), 
					Transform(new Vect2(0,-Depth)), 
					Transform(new  Vect2(Width,-D1)), 
					Transform(new Vect2(Width,0))
				};
		}

		public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
		{
			List<WireframeVertex> xVertices = new List<WireframeVertex>();
			wireframe.BeginOperation(group);
			EnsureVerticesGenerated();
			WireframeVertex xVertex;
			// Indices 0 to 3 are the ground corners, and 4 to 7 are the same corners raised, in
			// the same order.
			int xCount = mActVertices.Count;
			foreach (Vect2 xLoc in mActVertices)
			{
				xVertex = wireframe.AddVertex(new Vect3(xLoc.x, xLoc.y, 0), null);
				xVertices.Add(xVertex);
			}
			for (int i = 0; i < xCount; i++)
			{
				// Only the corner above (0,0) reaches RidgeHeight and the other three stop at
				// EveHeight, so the roof falls away from that single corner.
				if (i == 0)
					xVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
				else
					xVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
				xVertices.Add(xVertex);
			}
			// Edges of the left, connectable side carry their edge type and the connection, while
			// the rest are plain edges.
			Connection lConnection = GetConnection(mConnectionFaces[0]);
			AddEdge(xVertices[1], xVertices[0], ConnectionFaceEdgeType.GroundEdge, lConnection, wireframe);
            AddEdge(xVertices[1], xVertices[2], wireframe);
			AddEdge(xVertices[2], xVertices[3], wireframe);
			AddEdge(xVertices[3], xVertices[0], wireframe);
			AddEdge(xVertices[0], xVertices[4], ConnectionFaceEdgeType.BackEdge, lConnection, wireframe);
			AddEdge(xVertices[1], xVertices[5], ConnectionFaceEdgeType.WallEdge, lConnection, wireframe);
			AddEdge(xVertices[2], xVertices[6], wireframe);
			AddEdge(xVertices[3], xVertices[7], wireframe);
			AddEdge(xVertices[4], xVertices[5], ConnectionFaceEdgeType.RoofEdge, lConnection, wireframe);
			AddEdge(xVertices[5], xVertices[6], wireframe);
			AddEdge(xVertices[6], xVertices[7], wireframe);
			AddEdge(xVertices[7], xVertices[4], wireframe);
			// This diagonal splits the roof, whose corners are not all at one height, into the two
			// triangles created below.
			AddEdge(xVertices[4], xVertices[6], wireframe);
			// The left wall is built only while no block is connected to that face.
			if (mConnectionFaces[0].ConnectedBuildingBlock == null)
				CreateFace(wireframe, xVertices, new int[] { 0, 1, 5, 4 });
			CreateFace(wireframe, xVertices, new int[] { 1, 2, 6, 5 });
			CreateFace(wireframe, xVertices, new int[] { 2, 3, 7, 6 });
			CreateFace(wireframe, xVertices, new int[] { 5, 6, 4 });
			CreateFace(wireframe, xVertices, new int[] { 6, 7, 4 });
			// The ground face lists the footprint corners in reverse order.
			CreateFace(wireframe, xVertices, new int[] { 3, 2, 1, 0 });
			wireframe.EndOperation(EndOperationTasks.UpdateColors);
		}

		public override void CreateDimensions()
		{
			// Every dimension is rebuilt from the current parameters and offset by
			// ParametricObjectDimension.Spacing away from the shape.
			mDimensions.Clear();
			//Width
			Vect2 xStart = Transform(new Vect2(0, -Depth));
			// Width is measured along the line y = -Depth, not along the slanted edge.
			Vect2 xEnd = Transform(new Vect2(Width, -Depth));
			mDimensions.Add(new ParametricObjectDimension(
												new Vect3(xStart, 0),
												new Vect3(xEnd, 0),
												TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
												ObjectParameter.Width,
												this,
												canRotate: false));
			//Depth
			xStart = Transform(new Vect2(0, 0));
			xEnd = Transform(new Vect2(0, -Depth));
			mDimensions.Add(new ParametricObjectDimension(
												new Vect3(xStart, 0),
												new Vect3(xEnd, 0),
												TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
												ObjectParameter.Depth,
												this,
												canRotate: false));
			//Depth1
			xStart = Transform(new Vect2(Width, 0));
			xEnd = Transform(new Vect2(Width, -D1));
			mDimensions.Add(new ParametricObjectDimension(
												new Vect3(xStart, 0),
												new Vect3(xEnd, 0),
												TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)),
												ObjectParameter.D1,
												this,
												canRotate: false));
			//EveHeight
			xStart = Transform(new Vect2(0, -Depth));
			// Height dimensions share one plan point and differ only in z.
			xEnd = xStart;
			mDimensions.Add(new ParametricObjectDimension(
												new Vect3(xStart, 0),
												new Vect3(xEnd, EveHeight),
												TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
												ObjectParameter.EveHeight,
												this,
												canRotate: false));
			//RidgeHeight
			xStart = Transform(new Vect2(0, 0));
			xEnd = xStart;
			mDimensions.Add(new ParametricObjectDimension(
												new Vect3(xStart, 0),
												new Vect3(xEnd, RidgeHeight),
												TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
												ObjectParameter.RidgeHeight,
												this,
												canRotate: false));
		}

		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.PB024;
		}
	}

}
