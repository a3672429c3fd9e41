/*
 * Models a building block whose rectangular body (Width by Depth) has a rectangular wing
 * projecting from its front, placed TPosition from the left end, TWidth wide and TDepth deep.
 * Three connection faces carry parameters to and from neighbouring blocks: the left and right body
 * sides, whose width is Depth, and the wing front, whose width is TWidth. Values arriving through
 * one face are copied into the block and relayed to the other faces, either as given or clamped to
 * the min/max bounds. GenerateVerticesImpl builds the footprint, CreateWireframe lifts it into a
 * ground ring and a top ring at eave or ridge height, and CreateDimensions places the measurement
 * lines. CreateWireframe's hard-coded vertex indices depend on the exact vertex order
 * GenerateVerticesImpl produces.
 */
using System;
using System.Collections.Generic;
using System.Xml;

using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.Wireframe;
using Welnevan.Serialization;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.ParametricBlocks
{
	/// <summary>
	/// Local frame used by every geometry method: x runs along the width centred on 0, y = 0 is the
	/// back line and negative y points toward the front, where the body ends at y = -Depth and the
	/// wing at y = -(Depth + TDepth); Transform maps these points into placement.
	/// </summary>
	public class PB009 : BuildingBlock  
	{    
		private double mWidth = 8000.0;
		public double Width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}

		private double mDepth = 3000.0;
		public double Depth
		{
			get { return mDepth; }
			set { mDepth = value; }
		}

		/// <summary>
		/// Distance from the body's left end to the wing's left edge; geometry places that edge at
		/// x = -Width/2 + TPosition.
		/// </summary>
		private double mTPosition = 3000.0;
		public double TPosition
		{
			get { return mTPosition; }
			set { mTPosition = value; }
		}

		/// <summary>
		/// Extent of the wing along x, and also the width handed to the wing's connection face.
		/// </summary>
		private double mTWidth = 3000.0;
		public double TWidth
		{
			get { return mTWidth; }
			set { mTWidth = value; }
		}

		/// <summary>
		/// How far the wing projects past the body's front line; a value the comparer treats as
		/// zero collapses the wing to a point on the front line in the vertex and wireframe code.
		/// </summary>
		private double mTDepth = 1500.0;
		public double TDepth
		{
			get { return mTDepth; }
			set { mTDepth = value; }
		}

		/// <summary>
		/// Serves both as the smallest TPosition and, in GetMaxValue and GetAbsoluteMaxValue, as
		/// the gap kept between the wing's right edge and the body's right end.
		/// </summary>
		public readonly double tPositionMinVal = 300.0;
		public readonly double tWidthMinVal = 600.0;
		/// <summary>
		/// A zero minimum allows a wing of no depth, which is why GenerateVerticesImpl and
		/// CreateWireframe each carry a separate zero-depth layout.
		/// </summary>
		public readonly double tDepthMinVal = 0.0;
		public readonly double tDepthMaxVal = 10000.0;
        
		/// <summary>
		/// Face normals point left (-1,0), right (1,0) and toward the front (0,-1). Side faces take
		/// Depth as their width and the wing face takes TWidth; heights come from the base values
		/// current at construction. Faces are registered left, wing, right, and the index-based
		/// code elsewhere (mConnectionFaces[0..2]) assumes that order.
		/// </summary>
		public PB009(IViewContext pViewContext = null) : base(pViewContext)
		{
			Face01 face0 = new Face01(0, new Vect2(-1.0, 0.0), ConnectionSide.Left, this);
			Face01 face1 = new Face01(1, new Vect2(1.0, 0.0), ConnectionSide.Right, this);
			Face02 face3 = new Face02(2, new Vect2(0.0, -1.0), ConnectionSide.Neutral, this);
            
			face0.RidgeHeight = RidgeHeight;
			face0.EveHeight = EveHeight;
			face0.Width = Depth;
			face1.RidgeHeight = RidgeHeight;
			face1.EveHeight = EveHeight;
			face1.Width = Depth;
			face3.RidgeHeight = RidgeHeight;
			face3.EveHeight = EveHeight;
			face3.Width = TWidth;

			AddConnectionFace(face0, new OffsetCalculator(LeftTrapezoidFaceOrigo));
			AddConnectionFace(face3, new OffsetCalculator(Shape02FaceOrigo));
			AddConnectionFace(face1, new OffsetCalculator(RightTrapezoidFaceOrigo));
		}
		
        
		/// <summary>
		/// Rebuilds each face's origin calculator keyed by its position in mConnectionFaces: 0
		/// left, 1 wing, 2 right, matching the constructor's registration order. Pairing an index
		/// with a different origin function would report one face's origin at another face's
		/// location.
		/// </summary>
		protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
		{
			base.AfterFullDeserializationImpl(deserializationContext);

			mOffsetCalculators.Clear();
			mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
			mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(Shape02FaceOrigo));
			mOffsetCalculators.Add(mConnectionFaces[2], new OffsetCalculator(RightTrapezoidFaceOrigo));
		}

		/// <summary>
		/// Attribute names written here must match the ones Deserialize reads; the base node is
		/// built first and these seven values are added to it.
		/// </summary>
		public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode lNode = base.Serialize(pDocument);

			XmlHelper.AddAttribute(lNode, "width", mWidth);
			XmlHelper.AddAttribute(lNode, "depth", mDepth);
			XmlHelper.AddAttribute(lNode, "eveHeight", mEveHeight);
			XmlHelper.AddAttribute(lNode, "ridgeHeight", mRidgeHeight);
			XmlHelper.AddAttribute(lNode, "tPosition", mTPosition);
			XmlHelper.AddAttribute(lNode, "tWidth", mTWidth);
			XmlHelper.AddAttribute(lNode, "tDepth", mTDepth);

			return lNode;
		}

		/// <summary>
		/// Reads the same seven attributes after the base has read its own, writing the fields
		/// directly so no connection face is updated here.
		/// </summary>
		public override void Deserialize(XmlNode pNode)
		{
			base.Deserialize(pNode);
            
			mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
			mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
			mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
			mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
			mTPosition = XmlHelper.GetDoubleAttribute(pNode, "tPosition");
			mTWidth = XmlHelper.GetDoubleAttribute(pNode, "tWidth");
			mTDepth = XmlHelper.GetDoubleAttribute(pNode, "tDepth");
		}

		/// <summary>
		/// The cast throws InvalidCastException when pObject is not a PB009. Base height fields are
		/// copied field to field, bypassing property setters and leaving the connection faces
		/// untouched.
		/// </summary>
		public override void ShallowSet(ParametricObject pObject)
		{
			base.ShallowSet(pObject);

			PB009 lBuildingBlock = (PB009)pObject;

			mWidth = lBuildingBlock.mWidth;
			mDepth = lBuildingBlock.mDepth;
			mRidgeHeight = lBuildingBlock.mRidgeHeight;
			mEveHeight = lBuildingBlock.mEveHeight;
			mTPosition = lBuildingBlock.mTPosition;
			mTWidth = lBuildingBlock.mTWidth;
			mTDepth = lBuildingBlock.mTDepth;
		}

		/// <summary>
		/// The constructor builds a fresh set of connection faces for the copy, and ShallowSet then
		/// copies the parameter values; the copy shares this block's ViewContext.
		/// </summary>
		public override ParametricObject ShallowCopy()
		{
			PB009 lBuildingBlock = new PB009(ViewContext);
			lBuildingBlock.ShallowSet(this);

			return lBuildingBlock;
		}

		/// <summary>
		/// Midpoint of the left side at ground level; with the defaults (Width 8000, Depth 3000)
		/// this is (-4000, -1500) before Transform.
		/// </summary>
		public Vect3 LeftTrapezoidFaceOrigo()
		{
			return Transform(new Vect3(-Width/2.0, -Depth/2.0, 0.0));
		}
		
		/// <summary>
		/// Midpoint of the right side at ground level; with the defaults this is (4000, -1500)
		/// before Transform.
		/// </summary>
		public Vect3 RightTrapezoidFaceOrigo()
		{
			return Transform(new Vect3(Width/2.0, -Depth/2.0, 0.0));
		}
		
		/// <summary>
		/// Centre of the wing's front edge. Defaults: Width/2 = 4000 and TPosition + TWidth/2 =
		/// 4500, so x = -(4000 - 4500) = 500, and y = -(3000 + 1500) = -4500.
		/// </summary>
		public Vect3 Shape02FaceOrigo()
		{
			return Transform(new Vect3(-(Width/2.0 - (TPosition + TWidth/2.0)), -(Depth + TDepth), 0.0));
		}
		
		/// <summary>
		/// Adopts a neighbour's values without bounds checks; the face's side decides whether the
		/// incoming width sets TWidth (wing face) or Depth (side faces). If the face is not of the
		/// expected concrete type, nothing changes.
		/// </summary>
		protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
		{
			if(pConnectionFace.ConnectionSide == ConnectionSide.Neutral)
			{
				Face02 lFace = pConnectionFace as Face02;
				if(lFace != null)
				{
					TWidth = lFace.Width;
					EveHeight = lFace.EveHeight;
					RidgeHeight = lFace.RidgeHeight;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					// Wing faces take every parameter of the incoming face; side faces take only
					// the heights, because their width is Depth, not TWidth.
					foreach(ConnectionFace lOtherFace in ConnectionFaces)
						if(lOtherFace.ConnectionSide == ConnectionSide.Neutral)
							lOtherFace.SynchronizeParameters(lFace);
						else
						{
							lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, lFace.RidgeHeight);
							lOtherFace.UpdateParameters(ObjectParameter.EveHeight, lFace.EveHeight);
						}
				}
			}
			else
			{
				// A side face's width is the body's depth, so either side face drives Depth.
				Face01 lFace = pConnectionFace as Face01;
				if(lFace != null)
				{
					Depth = lFace.Width;
					EveHeight = lFace.EveHeight;
					RidgeHeight = lFace.RidgeHeight;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					// Both side faces share Depth, so they are fully synchronised; the wing face
					// gets only the two heights.
					foreach(ConnectionFace lOtherFace in ConnectionFaces)
						if(lOtherFace.ConnectionSide != ConnectionSide.Neutral)
							lOtherFace.SynchronizeParameters(lFace);
						else
						{
							lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, lFace.RidgeHeight);
							lOtherFace.UpdateParameters(ObjectParameter.EveHeight, lFace.EveHeight);
						}
				}
			}
		}
        
		/// <summary>
		/// Same flow as UpdateParametersImpl but clamps each value to GetMinValue/GetMaxValue;
		/// returns this when any value had to be clamped and null when all were accepted as given.
		/// </summary>
		protected override BuildingBlock UpdateCheckedParametersImpl (ConnectionFace pConnectionFace)
		{
			BuildingBlock lParamErrorWithReceiver = null;
			
			if(pConnectionFace.ConnectionSide == ConnectionSide.Neutral)
			{
				Face02 lFace = pConnectionFace as Face02;
				if(lFace != null)
				{
					// The T_Width bound depends on current Width and TPosition: defaults give max
					// 8000 - 3000 - 300 = 4700, so an incoming width of 5000 sets TWidth to 4700
					// and marks the result.
					if(lFace.Width > (double)GetMaxValue(ObjectParameter.T_Width))
					{
						TWidth = (double)GetMaxValue(ObjectParameter.T_Width);
						lParamErrorWithReceiver = this;
					}
					else if(lFace.Width < (double)GetMinValue(ObjectParameter.T_Width))
					{
						TWidth = (double)GetMinValue(ObjectParameter.T_Width);
						lParamErrorWithReceiver = this;
					}
					else
						TWidth = lFace.Width;

					// The eave maximum is computed from the current RidgeHeight, so this call
					// comes before the eave check; the ridge minimum in turn reads the EveHeight
					// set just below, so eave is checked before ridge.
					RaiseRidgeTowards(lFace.RidgeHeight);
					if(lFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
					{
						EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
						lParamErrorWithReceiver = this;
					}
					else if(lFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
					{
						EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
						lParamErrorWithReceiver = this;
					}
					else
						EveHeight = lFace.EveHeight;
					
					// The lower ridge bound is max(MinimumRidgeHeight, EveHeight +
					// RidgeEveMinimumDifference), using the eave just accepted or clamped.
					if(lFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
					{
						RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
						lParamErrorWithReceiver = this;
					}
					else if(lFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
					{
						RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
						lParamErrorWithReceiver = this;
					}
					else
						RidgeHeight = lFace.RidgeHeight;
					
					// TotalHeight is kept as RidgeHeight plus GlobalOffsetHeightSerie on every
					// path that changes the ridge.
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					// Nothing was clamped, so the incoming face's own values are relayed
					// unchanged.
					if(lParamErrorWithReceiver == null)
					{
						foreach(ConnectionFace lOtherFace in ConnectionFaces)
							if(lOtherFace.ConnectionSide == ConnectionSide.Neutral)
								lOtherFace.SynchronizeParameters(lFace);
							else
							{
								lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, lFace.RidgeHeight);
								lOtherFace.UpdateParameters(ObjectParameter.EveHeight, lFace.EveHeight);
							}
					}
					else
					{
						// After a clamp the block's adjusted values are relayed instead of the
						// incoming ones; the wing face receives TWidth under ObjectParameter.Depth
						// as its width.
						foreach(ConnectionFace lOtherFace in ConnectionFaces)
							if(lOtherFace.ConnectionSide == ConnectionSide.Neutral)
							{
								lOtherFace.UpdateParameters(ObjectParameter.Depth, TWidth);
								lOtherFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
								lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
							}
							else
							{
								lOtherFace.UpdateParameters(ObjectParameter.Depth, Depth);
								lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
								lOtherFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
							}
					}
				}
			}
			else
			{
				Face01 lFace = pConnectionFace as Face01;
				if(lFace != null)
				{
					// Side faces are bounded by the configured depth range rather than by
					// wing-dependent limits.
					if(lFace.Width > (double)GetMaxValue(ObjectParameter.Depth))
					{
						Depth = (double)GetMaxValue(ObjectParameter.Depth);
						lParamErrorWithReceiver = this;
					}
					else if(lFace.Width < (double)GetMinValue(ObjectParameter.Depth))
					{
						Depth = (double)GetMinValue(ObjectParameter.Depth);
						lParamErrorWithReceiver = this;
					}
					else
						Depth = lFace.Width;
					
					RaiseRidgeTowards(lFace.RidgeHeight);
					if(lFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
					{
						EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
						lParamErrorWithReceiver = this;
					}
					else if(lFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
					{
						EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
						lParamErrorWithReceiver = this;
					}
					else
						EveHeight = lFace.EveHeight;
					
					if(lFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
					{
						RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
						lParamErrorWithReceiver = this;
					}
					else if(lFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
					{
						RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
						lParamErrorWithReceiver = this;
					}
					else
						RidgeHeight = lFace.RidgeHeight;
					
					// As in the wing branch, TotalHeight follows the ridge.
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					// Mirror of the wing case: side faces synchronise with the incoming side face,
					// and the wing face receives only heights.
					if(lParamErrorWithReceiver == null)
					{
						foreach(ConnectionFace lOtherFace in ConnectionFaces)
							if(lOtherFace.ConnectionSide != ConnectionSide.Neutral)
								lOtherFace.SynchronizeParameters(lFace);
							else
							{
								lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, lFace.RidgeHeight);
								lOtherFace.UpdateParameters(ObjectParameter.EveHeight, lFace.EveHeight);
							}
					}
					else
					{
						foreach(ConnectionFace lOtherFace in ConnectionFaces)
							if(lOtherFace.ConnectionSide == ConnectionSide.Neutral)
							{
								lOtherFace.UpdateParameters(ObjectParameter.Depth, TWidth);
								lOtherFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
								lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
							}
							else
							{
								lOtherFace.UpdateParameters(ObjectParameter.Depth, Depth);
								lOtherFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
								lOtherFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
							}
					}
				}
			}
			
			// Null means every incoming value was within bounds.
			return lParamErrorWithReceiver;
		}
		
		/// <summary>
		/// Boxed bounds; any parameter not listed returns null, so a (double) cast of the result is
		/// valid only for the listed cases. The Width minimum grows with the wing: defaults give
		/// 3000 + 3000 + MinimumWidth.
		/// </summary>
		public override object GetMinValue(ObjectParameter paramType)
		{
			switch(paramType)
			{
				case ObjectParameter.Depth:
					return BuildingBlockConfiguration.Instance.MinimumDepth;

				case ObjectParameter.Width:
					return TWidth + TPosition + BuildingBlockConfiguration.Instance.MinimumWidth;

				case ObjectParameter.T_Depth:
					return tDepthMinVal;

				case ObjectParameter.T_Width:
					return tWidthMinVal;
					
				case ObjectParameter.T_Position:
					return tPositionMinVal;
					
				case ObjectParameter.EveHeight:
					return BuildingBlockConfiguration.Instance.MinimumEveHeight;
					
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					// Keeps the ridge at least RidgeEveMinimumDifference above the current eave,
					// and never below the configured minimum.
					return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + BuildingBlock.RidgeEveMinimumDifference);
					
				default:
					return null;
			}			
		}
		
		/// <summary>
		/// Only Width differs from GetMinValue: it drops the wing-dependent part and returns the
		/// configured minimum alone.
		/// </summary>
		public override object GetAbsoluteMinValue(ObjectParameter paramType)
		{
			switch(paramType)
			{
				case ObjectParameter.Width:
					return BuildingBlockConfiguration.Instance.MinimumWidth;

				default:
					return GetMinValue(paramType);
			}			
		}
		
		/// <summary>
		/// T_Width and T_Position maxima both keep TPosition + TWidth &lt;= Width -
		/// tPositionMinVal; defaults give T_Position max 8000 - 3000 - 300 = 4700. Unlisted
		/// parameters return null.
		/// </summary>
		public override object GetMaxValue(ObjectParameter paramType)
		{
			switch(paramType)
			{
				case ObjectParameter.Depth:
					return BuildingBlockConfiguration.Instance.MaximumDepth;

				case ObjectParameter.Width:
					return BuildingBlockConfiguration.Instance.MaximumWidth;

				case ObjectParameter.T_Depth:
					return tDepthMaxVal;

				case ObjectParameter.T_Width:
					return mWidth - mTPosition - tPositionMinVal;
					
				case ObjectParameter.T_Position:
					return mWidth - mTWidth - tPositionMinVal;
					
				case ObjectParameter.EveHeight:
					// Caps the eave at the configured maximum and at RidgeEveMinimumDifference
					// below the current ridge.
					return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - BuildingBlock.RidgeEveMinimumDifference);
					
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
					
				default:
					return null;
			}			
		}
		
		/// <summary>
		/// Uses the configured MaximumWidth in place of the current width. T_Width subtracts
		/// tPositionMinVal on the left and 300 on the right; T_Position assumes the narrowest wing,
		/// tWidthMinVal. Other parameters fall back to GetMaxValue.
		/// </summary>
		public override object GetAbsoluteMaxValue(ObjectParameter paramType)
		{
			switch(paramType)
			{
				case ObjectParameter.T_Width:
					return BuildingBlockConfiguration.Instance.MaximumWidth - tPositionMinVal - 300.0;

				case ObjectParameter.T_Position:
					return BuildingBlockConfiguration.Instance.MaximumWidth - tWidthMinVal - tPositionMinVal;

				default:
					return GetMaxValue(paramType);
			}
		}

		/// <summary>
		/// Width, Depth and the three wing values come from this class's fields; any other
		/// parameter, including the heights, is answered by the base.
		/// </summary>
		public override object GetParameter(ObjectParameter paramType)
		{
			switch(paramType)
			{
				case (ObjectParameter.Width):
					return mWidth;

				case (ObjectParameter.Depth):
					return mDepth;

				case (ObjectParameter.T_Position):
					return mTPosition;

				case (ObjectParameter.T_Depth):
					return mTDepth;

				case (ObjectParameter.T_Width):
					return mTWidth;

				default:
					return base.GetParameter(paramType);
			}
		}

		/// <summary>
		/// Builds a new dictionary on each call with eight entries, including TotalHeight.
		/// </summary>
		public override Dictionary<ObjectParameter, object> GetParameters()
		{
			Dictionary<ObjectParameter, object> lParameters = 
                new Dictionary<ObjectParameter, object>() {{ObjectParameter.Width, Width},
                                                           {ObjectParameter.Depth, Depth},
                                                           {ObjectParameter.RidgeHeight, RidgeHeight},
                                                           {ObjectParameter.EveHeight, EveHeight},
                                                           {ObjectParameter.T_Position, TPosition},
                                                           {ObjectParameter.T_Width, TWidth},
                                                           {ObjectParameter.T_Depth, TDepth},
                                                           {ObjectParameter.TotalHeight, TotalHeight}};

			return lParameters;
		}

		/// <summary>
		/// value must be a boxed double; unboxing a boxed int or other type throws
		/// InvalidCastException. Width, T_Position and T_Depth change no face, since no face's
		/// width depends on them. Unlisted parameters are ignored.
		/// </summary>
		protected override void SetParameterImpl(ObjectParameter param, object value)
		{ 
			switch(param)
			{
				case (ObjectParameter.Width):
					Width = (double)value;
					break;

				// Only side faces get the new depth, because the wing face's width is TWidth.
				case (ObjectParameter.Depth):
					Depth = (double)value;
					foreach(ConnectionFace lFace in ConnectionFaces)
						if(lFace.ConnectionSide != ConnectionSide.Neutral)
							lFace.UpdateParameters(param, (double)value);
					break;
					
				case (ObjectParameter.RidgeHeight):
					RidgeHeight = (double)value;
					// Ridge and eave changes go to all faces, since every face carries both
					// heights.
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					foreach(ConnectionFace lFace in ConnectionFaces)
						lFace.UpdateParameters(param, (double)value);
					break;
					
				case (ObjectParameter.EveHeight):
					EveHeight = (double)value;
					foreach(ConnectionFace lFace in ConnectionFaces)
						lFace.UpdateParameters(param, (double)value);
					break;
					
				case (ObjectParameter.T_Position):
					TPosition = (double)value;
					break;
					
				// The wing face receives TWidth under ObjectParameter.Depth, the parameter it uses
				// for its width.
				case (ObjectParameter.T_Width):
					TWidth = (double)value;
					foreach(ConnectionFace lFace in ConnectionFaces)
						if(lFace.ConnectionSide == ConnectionSide.Neutral)
							lFace.UpdateParameters(ObjectParameter.Depth, (double)value);
					break;

				case (ObjectParameter.T_Depth):
					TDepth = (double)value;
					break;
			}
		}
        
		/// <summary>
		/// The outline runs back-left, front-left, along the front line through the wing,
		/// front-right and back-right. A final vertex at the back line above the wing centre is
		/// added after it, and CreateWireframe keeps that vertex out of the ground loop. The result
		/// has 8 vertices when TDepth is zero and 10 otherwise.
		/// </summary>
		protected override void GenerateVerticesImpl()
		{
			mActVertices = new List<Vect2>()
			{
				Transform(new Vect2(-Width/2.0, 0.0)),
				Transform(new Vect2(-Width/2.0, -Depth)),
				Transform(new Vect2(-(Width/2.0 - TPosition), -Depth))
			};
			
			// With zero depth the wing's corners would fall on the front line at vertex 2 and at
			// the wing-end vertex added next, so only the wing centre is added there.
			if(ApproximateComparer.Default.IsZero(TDepth))
			{
				mActVertices.Add(Transform(new Vect2(-(Width/2.0 - (TPosition + TWidth/2.0)), -Depth)));
			}
			else
			{
				mActVertices.Add(Transform(new Vect2(-(Width/2.0 - TPosition), -(Depth + TDepth))));
				mActVertices.Add(Transform(new Vect2(-(Width/2.0 - (TPosition + TWidth/2.0)), -(Depth + TDepth))));
				mActVertices.Add(Transform(new Vect2(-(Width/2.0 - (TPosition + TWidth)), -(Depth + TDepth))));			
			}
			
			// Wing right edge on the front line: with the defaults x = -(4000 - 6000) = 2000.
			mActVertices.Add(Transform(new Vect2(-(Width/2.0 - (TPosition + TWidth)), -Depth)));
			mActVertices.Add(Transform(new Vect2(Width/2.0, -Depth)));
			mActVertices.Add(Transform(new Vect2(Width/2.0, 0.0)));
			
			// Back-line point above the wing centre; CreateWireframe raises it to ridge height and
			// runs the roof lines from the wing to it.
			mActVertices.Add(Transform(new Vect2(-(Width/2.0 - (TPosition + TWidth/2.0)), 0.0)));
		}

		/// <summary>
		/// Adds the n footprint vertices at z = 0 (indices 0..n-1), then n top vertices (indices
		/// n..2n-1), so vertex k's top copy is k + n, with n being 8 or 10. All edges and faces are
		/// added between BeginOperation and EndOperation.
		/// </summary>
		public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
		{
			List<WireframeVertex> lWireframeVertices = new List<WireframeVertex>();
			WireframeVertex lWireframeVertex;
			bool lTDepthIsZero = ApproximateComparer.Default.IsZero(TDepth);
            
			wireframe.BeginOperation(group);
            
			// Ensures mActVertices is generated before it is read below.
			EnsureVerticesGenerated();

			foreach(Vect2 lVertex in mActVertices)
			{
				lWireframeVertex = wireframe.AddVertex(new Vect3(lVertex.x, lVertex.y, 0.0), null);
				lWireframeVertices.Add(lWireframeVertex);
			}
			
			for(int i=0; i<mActVertices.Count; ++i)
			{
				bool lAtRidge;
				// Index meaning differs by layout. With zero depth, 3 is the wing centre and 6 and
				// 7 are back points, so all three sit at the ridge. Otherwise 3 and 5 are wing
				// corners and 6 and 7 are front-line points, all at the eave, while 4 is the
				// wing-front centre at the ridge. Indices 1, 2 and 5 are always eave points, and
				// 0, 8 and 9 fall through to the ridge.
				switch(i)
				{
					case 1:
					case 2:
					case 5:
						lAtRidge = false;
						break;

					case 3:
					case 6:
					case 7:
						lAtRidge = lTDepthIsZero;
						break;

					case 4:
						lAtRidge = !lTDepthIsZero;
						break;

					default:
						lAtRidge = true;
						break;
				}

				if(lAtRidge)
				{
					lWireframeVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
				}
				else
				{
					lWireframeVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
				}
				lWireframeVertices.Add(lWireframeVertex);
			}
			
			// Index 1 is the wing face, by the constructor's registration order.
			Connection lLeftConnection = GetConnection(mConnectionFaces[0]);
			Connection lShape02Connection = GetConnection(mConnectionFaces[1]);
			Connection lRightConnection = GetConnection(mConnectionFaces[2]);
			
			// Zero-depth layout: 8 footprint vertices, top copies at index + 8.
			if(lTDepthIsZero)
			{
				AddEdge(lWireframeVertices[0], lWireframeVertices[1], ConnectionFaceEdgeType.GroundEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[1], lWireframeVertices[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				// The wing's ground edge runs 2 to 4, skipping the centre point 3, while its roof
				// edge is split at 11, the raised centre.
				AddEdge(lWireframeVertices[2], lWireframeVertices[4], ConnectionFaceEdgeType.GroundEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[4], lWireframeVertices[5], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[5], lWireframeVertices[6], ConnectionFaceEdgeType.GroundEdge, lRightConnection, wireframe);
				AddEdge(lWireframeVertices[6], lWireframeVertices[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				AddEdge(lWireframeVertices[8], lWireframeVertices[9], ConnectionFaceEdgeType.RoofEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[9], lWireframeVertices[10], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[10], lWireframeVertices[11], ConnectionFaceEdgeType.RoofEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[11], lWireframeVertices[12], ConnectionFaceEdgeType.RoofEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[12], lWireframeVertices[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[13], lWireframeVertices[14], ConnectionFaceEdgeType.RoofEdge, lRightConnection, wireframe);
				AddEdge(lWireframeVertices[14], lWireframeVertices[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[15], lWireframeVertices[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				// Lines from the wing's roof points to the back-centre apex 15 split the roof into
				// the four faces below.
				AddEdge(lWireframeVertices[10], lWireframeVertices[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[11], lWireframeVertices[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[12], lWireframeVertices[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				AddEdge(lWireframeVertices[0], lWireframeVertices[8], ConnectionFaceEdgeType.BackEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[1], lWireframeVertices[9], ConnectionFaceEdgeType.WallEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[2], lWireframeVertices[10], ConnectionFaceEdgeType.WallEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[4], lWireframeVertices[12], ConnectionFaceEdgeType.WallEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[5], lWireframeVertices[13], ConnectionFaceEdgeType.WallEdge, lRightConnection, wireframe);
				AddEdge(lWireframeVertices[6], lWireframeVertices[14], ConnectionFaceEdgeType.BackEdge, lRightConnection, wireframe);
				
				// A side or wing wall is created only when no block is connected to that face; the
				// front wall sections between faces are always created.
				if(mConnectionFaces[0].ConnectedBuildingBlock == null)
					CreateFace(wireframe, lWireframeVertices, new int[]{0, 1, 9, 8});
					
				CreateFace(wireframe, lWireframeVertices, new int[]{1, 2, 10, 9});
                
				if(mConnectionFaces[1].ConnectedBuildingBlock == null)
					CreateFace(wireframe, lWireframeVertices, new int[]{2, 4, 12, 11, 10});
					
				CreateFace(wireframe, lWireframeVertices, new int[]{4, 5, 13, 12});
                
				if(mConnectionFaces[2].ConnectedBuildingBlock == null)
					CreateFace(wireframe, lWireframeVertices, new int[]{5, 6, 14, 13});

				CreateFace(wireframe, lWireframeVertices, new int[]{9, 10, 15, 8});
				CreateFace(wireframe, lWireframeVertices, new int[]{10, 11, 15});
				CreateFace(wireframe, lWireframeVertices, new int[]{11, 12, 15});
				CreateFace(wireframe, lWireframeVertices, new int[]{12, 13, 14, 15});
				
				// Floor polygon, then the back wall, which rises through the back-centre ridge
				// point 15.
				CreateFace(wireframe, lWireframeVertices, new int[]{6, 5, 1, 0});
				CreateFace(wireframe, lWireframeVertices, new int[]{6, 0, 8, 15, 14});
			}
			else
			{
				// Projecting-wing layout: 10 footprint vertices, top copies at index + 10; the
				// ground loop skips 4 (wing-front centre) and 9 (back-centre point).
				AddEdge(lWireframeVertices[0], lWireframeVertices[1], ConnectionFaceEdgeType.GroundEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[1], lWireframeVertices[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[2], lWireframeVertices[3], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[3], lWireframeVertices[5], ConnectionFaceEdgeType.GroundEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[5], lWireframeVertices[6], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[6], lWireframeVertices[7], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[7], lWireframeVertices[8], ConnectionFaceEdgeType.GroundEdge, lRightConnection, wireframe);
				AddEdge(lWireframeVertices[8], lWireframeVertices[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

				AddEdge(lWireframeVertices[10], lWireframeVertices[11], ConnectionFaceEdgeType.RoofEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[11], lWireframeVertices[12], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[12], lWireframeVertices[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[13], lWireframeVertices[14], ConnectionFaceEdgeType.RoofEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[14], lWireframeVertices[15], ConnectionFaceEdgeType.RoofEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[15], lWireframeVertices[16], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[16], lWireframeVertices[17], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[17], lWireframeVertices[18], ConnectionFaceEdgeType.RoofEdge, lRightConnection, wireframe);
				AddEdge(lWireframeVertices[18], lWireframeVertices[19], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[19], lWireframeVertices[10], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				AddEdge(lWireframeVertices[0], lWireframeVertices[10], ConnectionFaceEdgeType.BackEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[1], lWireframeVertices[11], ConnectionFaceEdgeType.WallEdge, lLeftConnection, wireframe);
				AddEdge(lWireframeVertices[2], lWireframeVertices[12], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[3], lWireframeVertices[13], ConnectionFaceEdgeType.WallEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[5], lWireframeVertices[15], ConnectionFaceEdgeType.WallEdge, lShape02Connection, wireframe);
				AddEdge(lWireframeVertices[6], lWireframeVertices[16], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[7], lWireframeVertices[17], ConnectionFaceEdgeType.WallEdge, lRightConnection, wireframe);
				AddEdge(lWireframeVertices[8], lWireframeVertices[18], ConnectionFaceEdgeType.BackEdge, lRightConnection, wireframe);
				
				// Lines from the top of the wing's edges on the front line (12, 16) and from the
				// wing's ridge point 14 to the back-centre apex 19.
				AddEdge(lWireframeVertices[12], lWireframeVertices[19], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[14], lWireframeVertices[19], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(lWireframeVertices[16], lWireframeVertices[19], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				
				if(mConnectionFaces[0].ConnectedBuildingBlock == null)
					CreateFace(wireframe, lWireframeVertices, new int[]{0, 1, 11, 10});
					
				// Faces 2-3 and 6-7 are the wing's own side walls, created regardless of
				// connections.
				CreateFace(wireframe, lWireframeVertices, new int[]{1, 2, 12, 11});
				CreateFace(wireframe, lWireframeVertices, new int[]{2, 3, 13, 12});
                
				if(mConnectionFaces[1].ConnectedBuildingBlock == null)
					CreateFace(wireframe, lWireframeVertices, new int[]{3, 5, 15, 14, 13});
					
				CreateFace(wireframe, lWireframeVertices, new int[]{5, 6, 16, 15});
                
				CreateFace(wireframe, lWireframeVertices, new int[]{6, 7, 17, 16});
                
				if(mConnectionFaces[2].ConnectedBuildingBlock == null)
					CreateFace(wireframe, lWireframeVertices, new int[]{7, 8, 18, 17});

				CreateFace(wireframe, lWireframeVertices, new int[]{11, 12, 19, 10});
				CreateFace(wireframe, lWireframeVertices, new int[]{12, 13, 14, 19});
				CreateFace(wireframe, lWireframeVertices, new int[]{15, 16, 19, 14});
				CreateFace(wireframe, lWireframeVertices, new int[]{16, 17, 18, 19});
				
				// Floor polygon of the eight footprint vertices that lie on the outline.
				CreateFace(wireframe, lWireframeVertices, new int[]{8, 7, 6, 5, 3, 2, 1, 0});
				CreateFace(wireframe, lWireframeVertices, new int[]{8, 0, 10, 19, 18});
			}

			// Edges and faces are complete here, and EndOperation is asked to create the edge
			// connection lines.
			wireframe.EndOperation(EndOperationTasks.CreateEdgeConnectionLines);
		}

		/// <summary>
		/// Rebuilds all seven dimensions from scratch. Width, T_Position and T_Width lie along the
		/// wing's front line y = -(Depth + TDepth); Width is offset two spacings out so it clears
		/// the other two at one spacing. T_Depth continues the Depth line down the left side and
		/// has zero length when TDepth is zero.
		/// </summary>
		public override void CreateDimensions()
		{
			mDimensions.Clear();
			
			Vect2 lStartVertex = default(Vect2);
			Vect2 lEndVertex = default(Vect2);
			
			lStartVertex = Transform(new Vect2(-Width/2.0, -Depth-TDepth));
			lEndVertex = Transform(new Vect2(Width/2.0, -Depth-TDepth));
			mDimensions.Add(new ParametricObjectDimension(
				new Vect3(lStartVertex, 0.0), new Vect3(lEndVertex, 0.0), 
				TransformOrientation(new Vect3(0.0, -2.0 * ParametricObjectDimension.Spacing, 0.0)),
                ObjectParameter.Width, this));
			
			lStartVertex = Transform(new Vect2(-Width/2.0, 0.0));
			lEndVertex = Transform(new Vect2(-Width/2.0, -Depth));
			mDimensions.Add(new ParametricObjectDimension(
				new Vect3(lStartVertex, 0.0), new Vect3(lEndVertex, 0.0), 
				TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0.0, 0.0)),
                ObjectParameter.Depth, this));
			
			lStartVertex = Transform(new Vect2(-Width/2.0, -Depth));
			lEndVertex = Transform(new Vect2(-Width/2.0, -Depth-TDepth));
			mDimensions.Add(new ParametricObjectDimension(
				new Vect3(lStartVertex, 0.0), new Vect3(lEndVertex, 0.0), 
				TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0.0, 0.0)),
                ObjectParameter.T_Depth, this));
			
			lStartVertex = Transform(new Vect2(-Width/2.0, -Depth-TDepth));
			lEndVertex = Transform(new Vect2(-Width/2.0+TPosition, -Depth-TDepth));
			mDimensions.Add(new ParametricObjectDimension(
				new Vect3(lStartVertex, 0.0), new Vect3(lEndVertex, 0.0), 
				TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
                ObjectParameter.T_Position, this));
			
			lStartVertex = Transform(new Vect2(-Width/2.0+TPosition, -Depth-TDepth));
			lEndVertex = Transform(new Vect2(-Width/2.0+TPosition+TWidth, -Depth-TDepth));
			mDimensions.Add(new ParametricObjectDimension(
				new Vect3(lStartVertex, 0.0), new Vect3(lEndVertex, 0.0), 
				TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
                ObjectParameter.T_Width, this));
			
			// Eave height is drawn as a vertical from the ground at the front-right corner.
			lStartVertex = Transform(new Vect2(Width/2.0, -Depth));
			lEndVertex = lStartVertex;
			mDimensions.Add(new ParametricObjectDimension(
				new Vect3(lStartVertex, 0.0), new Vect3(lEndVertex, EveHeight), 
				TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
                ObjectParameter.EveHeight, this));
			
			// Ridge height is drawn at the back-right corner, offset toward the back with a
			// positive y spacing.
			lStartVertex = Transform(new Vect2(Width/2.0, 0.0));
			lEndVertex = lStartVertex;
			mDimensions.Add(new ParametricObjectDimension(
				new Vect3(lStartVertex, 0.0), new Vect3(lEndVertex, RidgeHeight), 
				TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)),
                ObjectParameter.RidgeHeight, this));
		}
		
		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.PB009;
		}
	}
}
