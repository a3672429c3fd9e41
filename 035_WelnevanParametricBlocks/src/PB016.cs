/*
 * Models a parametric building block whose footprint is an L: a main strip Depth deep that runs
 * the full Width, plus a wing TWidth wide that reaches TDepth further back. TPosition = Width -
 * TWidth locates where the strip ends. Two connection faces carry width and height values in and
 * out: a neutral one across the wing's back and a right-hand one at the strip's end.
 * UpdateParametersImpl and UpdateCheckedParametersImpl pull values from a changed face and push
 * the heights to the other side, while SetParameterImpl pushes edited values out to the faces.
 * GenerateVerticesImpl builds the outline that CreateWireframe extrudes to eave and ridge heights
 * and that CreateDimensions measures. AfterFullDeserializationImpl re-binds each face to its
 * origin method after the fields are read back.
 */
using System.Collections.Generic;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Utils;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{	
	/// <summary>
	/// All geometry is built in block coordinates and passed through Transform before use. The
	/// front line lies at y = 0 and the block extends toward negative y.
	/// </summary>
	public class PB016 : BuildingBlock
	{
		//properties
        //1. width
		private double mWidth = 6000.0;
		/// <summary>
		/// Overall span along x. With defaults the outline runs from x = -1500 to x = 4500. That is
		/// TWidth/2 left of the origin plus TWidth/2 + TPosition to the right, which adds up to
		/// Width.
		/// </summary>
		public double Width { get { return mWidth; } set { mWidth = value; } }
		
		//2. depth
		private double mDepth = 3000.0;
		/// <summary>
		/// Depth of the main strip, from y = 0 to y = -Depth. It is also the width given to the
		/// right-hand face in the constructor and read back from it on update.
		/// </summary>
		public double Depth { get { return mDepth; } set { mDepth = value; } }
		
		//3. tPosition
		public double TPosition { get { return Width - TWidth; } }
		
		//4. t_Width
		private double mTWidth = 3000.0;
		/// <summary>
		/// Width of the wing, centred on x = 0. Because TPosition is derived from it, changing
		/// TWidth while Width stays fixed moves the strip's far edge, which sits at x = Width -
		/// TWidth/2.
		/// </summary>
		public double TWidth { get { return mTWidth; } set { mTWidth = value; } }
		
		//5. t_Depth
		private double mTDepth = 1500.0;
		/// <summary>
		/// How far the wing reaches past the strip. Zero is allowed by tDepthMinVal and turns the
		/// outline into a plain Width by Depth rectangle, which GenerateVerticesImpl and
		/// CreateWireframe handle as a separate case.
		/// </summary>
		public double TDepth { get { return mTDepth; } set { mTDepth = value; } }
		
		/// <summary>
		/// Lower bound that GetMinValue returns for T_Width. The matching upper bound is not a
		/// constant but mWidth - 300.
		/// </summary>
		public readonly double tWidthMinVal = 600.0;
        public readonly double tDepthMinVal = 0.0;
        /// <summary>
        /// Upper bound for T_Depth. It is only reported through GetMaxValue; the update methods
        /// here do not clamp TDepth against it.
        /// </summary>
        public readonly double tDepthMaxVal = 10000.0;
		
        #region constructor
		/// <summary>
		/// Creates the right-hand face (direction +x) and the neutral face (direction -y), seeds
		/// them from the current fields, then registers the neutral face first. Code below reads
		/// mConnectionFaces[0] as the neutral face and mConnectionFaces[1] as the right-hand one,
		/// matching this order.
		/// </summary>
		public PB016(IViewContext pViewContext = null) 
			: base(pViewContext)
		{			
			//1. front face
			Face01 face01 = new Face01(0, new Vect2(1.0, 0.0), ConnectionSide.Right, this);
			
			//2. Shape02 face
			Face02 face02 = new Face02(1, new Vect2(0.0, -1.0), ConnectionSide.Neutral, this);
			
			//1. front face parameters
			face01.RidgeHeight = RidgeHeight;
			face01.EveHeight = EveHeight;
			// The right-hand face spans the strip's depth, so its width is Depth, not Width.
			face01.Width = Depth;
			
			//2. Shape02 face parameters
			face02.RidgeHeight = RidgeHeight;
			face02.EveHeight = EveHeight;
			// The neutral face spans the wing's back edge, from x = -TWidth/2 to x = +TWidth/2.
			face02.Width = TWidth;
			
			//connection faces
			AddConnectionFace(face02, new OffsetCalculator(Shape02FaceOrigo));	
			// Each calculator is built from an origin method rather than a fixed point. Those
			// methods read the current Depth, TWidth, TDepth and transform every time they run.
			AddConnectionFace(face01, new OffsetCalculator(RightTrapezoidFaceOrigo));
		}
        #endregion constructor

        #region deserialization
		/// <summary>
		/// Rebuilds the face-to-origin calculators once the base class has restored
		/// mConnectionFaces, using the constructor's order: index 0 is the neutral face and index 1
		/// is the right-hand face.
		/// </summary>
		protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
		{
			base.AfterFullDeserializationImpl(deserializationContext);
			
			// Cleared first so that each face key is registered exactly once, with a calculator
			// bound to this instance.
			mOffsetCalculators.Clear();
			
			//connection faces
			mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(Shape02FaceOrigo));	
			mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
		}
        #endregion deserialization

        #region serialization
		/// <summary>
		/// Appends the six dimensional fields as attributes on the node the base class produces.
		/// The attribute names must match those read in Deserialize. TPosition is not stored
		/// because it is always derived from Width and TWidth.
		/// </summary>
		public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode aNode = base.Serialize(pDocument);
			
			XmlHelper.AddAttribute(aNode, "width", mWidth);
			XmlHelper.AddAttribute(aNode, "depth", mDepth);
			XmlHelper.AddAttribute(aNode, "eveHeight", mEveHeight);
			XmlHelper.AddAttribute(aNode, "ridgeHeight", mRidgeHeight);
			XmlHelper.AddAttribute(aNode, "tWidth", mTWidth);
			XmlHelper.AddAttribute(aNode, "tDepth", mTDepth);
			
			return aNode;
		}
		
		/// <summary>
		/// Reads the attributes straight into the fields, bypassing the property setters. No face
		/// is refreshed here, so face values depend on what the base class restores.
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
        #endregion serialization

		#region set operations
		/// <summary>
		/// Copies parameter values from another PB016 after the base class has copied its part. The
		/// cast throws InvalidCastException for any other block type. Fields are assigned directly,
		/// so no face is notified.
		/// </summary>
		public override void ShallowSet(ParametricObject pObject)
		{
			base.ShallowSet(pObject);
			
			PB016 aBlock = (PB016)pObject;
			
			mWidth = aBlock.mWidth;
			mDepth = aBlock.mDepth; 
			
			//face ucs 
			mRidgeHeight = aBlock.mRidgeHeight;
			mEveHeight = aBlock.mEveHeight;
			
			mTWidth = aBlock.mTWidth;
			mTDepth = aBlock.mTDepth;
		}

		/// <summary>
		/// Builds a fresh block in the same view context, whose constructor creates new connection
		/// faces. It then copies this block's values into it with ShallowSet.
		/// </summary>
		public override ParametricObject ShallowCopy()
		{
			PB016 aBlock = new PB016(ViewContext);
			
			aBlock.ShallowSet(this);
			
			return aBlock;
		}
		#endregion set operations
		
		#region faces
		/// <summary>
		/// Origin of the right-hand face: the midpoint of the strip's end edge, at x = TPosition +
		/// TWidth/2 = Width - TWidth/2 and y = -Depth/2. With defaults this is (4500, -1500, 0)
		/// before Transform.
		/// </summary>
		public Vect3 RightTrapezoidFaceOrigo()
		{
			return Transform(new Vect3(TPosition + (TWidth / 2.0), -(Depth/2.0), 0.0));
		}
		
		/// <summary>
		/// Origin of the neutral face: the centre of the wing's back edge at y = -(Depth + TDepth).
		/// With defaults this is (0, -4500, 0).
		/// </summary>
		public Vect3 Shape02FaceOrigo()
		{
			return Transform(new Vect3(0.0, -(Depth + TDepth), 0.0));
		}
		#endregion faces

		#region update
		/// <summary>
		/// Unchecked update after a connected face has changed. The block copies the face's width
		/// and heights, recomputes TotalHeight from the ridge, then brings its own faces in line.
		/// </summary>
		protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
		{
			// The neutral face drives TWidth; any other side is treated as the right-hand face and
			// drives Depth. A face of an unexpected class fails the as-cast and leaves the block
			// unchanged.
			if (pConnectionFace.ConnectionSide == ConnectionSide.Neutral)
			{
				Face02 face02 = pConnectionFace as Face02;
				if (face02 != null)
				{
					TWidth = face02.Width;
					EveHeight = face02.EveHeight;
					RidgeHeight = face02.RidgeHeight;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					// Neutral faces, including the source face itself, take all of face02's values
					// through SynchronizeParameters. The right-hand face receives only the
					// heights, since its width is Depth and does not depend on TWidth.
					foreach (ConnectionFace aFace in ConnectionFaces)
					{
						if (aFace.ConnectionSide == ConnectionSide.Neutral)
						{
							aFace.SynchronizeParameters(face02);
						}
						else
						{
							aFace.UpdateParameters(ObjectParameter.RidgeHeight, face02.RidgeHeight);
							aFace.UpdateParameters(ObjectParameter.EveHeight, face02.EveHeight);
						}
					}
				}
			}
			else
			{
				// Mirror of the neutral branch: the right-hand face's width becomes Depth,
				// right-hand faces synchronize fully, and the neutral face receives only the new
				// heights.
				Face01 face01 = pConnectionFace as Face01;
				if (face01 != null)
				{
					Depth = face01.Width;
					EveHeight = face01.EveHeight;
					RidgeHeight = face01.RidgeHeight;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					foreach (ConnectionFace aFace in ConnectionFaces)
					{
						if (aFace.ConnectionSide != ConnectionSide.Neutral)
						{
							aFace.SynchronizeParameters(face01);
						}
						else
						{
							aFace.UpdateParameters(ObjectParameter.RidgeHeight, face01.RidgeHeight);
							aFace.UpdateParameters(ObjectParameter.EveHeight, face01.EveHeight);
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Like UpdateParametersImpl, but each incoming value is clamped to
		/// GetMinValue/GetMaxValue. Returns this when at least one value had to be clamped, and
		/// null when every value fitted.
		/// </summary>
		protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
		{
			BuildingBlock result = null;
			
			if (pConnectionFace.ConnectionSide == ConnectionSide.Neutral)
			{
				Face02 face = pConnectionFace as Face02;
				if (face != null)
				{
					// Example: with Width 6000 the T_Width maximum is 5700, so a face width of
					// 6500 sets TWidth to 5700 and sets the result. A width of 400 is below the
					// 600 minimum and becomes 600.
					if (face.Width > (double)GetMaxValue(ObjectParameter.T_Width))
					{
						TWidth = (double)GetMaxValue(ObjectParameter.T_Width);
						result = this;
					}
					else if (face.Width < (double)GetMinValue(ObjectParameter.T_Width))
					{
						TWidth = (double)GetMinValue(ObjectParameter.T_Width);
						result = this;
					}
					else
					{
						TWidth = face.Width;
					}
					
					// Runs before the eave check because the eave maximum is mRidgeHeight minus
					// RidgeEveMinimumDifference. Whatever this call does to the ridge therefore
					// moves that bound.
					RaiseRidgeTowards(face.RidgeHeight);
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
					{
						EveHeight = face.EveHeight;
					}
					
					// The ridge is checked after the eave is stored because its minimum is
					// EveHeight + RidgeEveMinimumDifference, or MinimumRidgeHeight if that is
					// larger. Checking it earlier would compare against the previous eave.
					if (face.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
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
					{
						RidgeHeight = face.RidgeHeight;
					}
					
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					// In the neutral branch only the non-neutral faces are sent the stored
					// heights; the neutral faces are not updated here.
					foreach (ConnectionFace aFace in mConnectionFaces)
					{
						if (aFace.ConnectionSide != ConnectionSide.Neutral)
						{
							aFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
							aFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
						}
					}
				}
			}
			else
			{
				// Right-hand branch: the face width is clamped against the configured Depth range
				// and stored as Depth. The heights follow the same order as in the neutral branch.
				Face01 face = pConnectionFace as Face01;
				if (face != null)
				{
					if (face.Width > (double)GetMaxValue(ObjectParameter.Depth))
					{
						Depth = (double)GetMaxValue(ObjectParameter.Depth);
						result = this;
					}
					else if (face.Width < (double)GetMinValue(ObjectParameter.Depth))
					{
						Depth = (double)GetMinValue(ObjectParameter.Depth);
						result = this;
					}
					else
					{
						Depth = face.Width;
					}
					
					RaiseRidgeTowards(face.RidgeHeight);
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
					{
						EveHeight = face.EveHeight;
					}
					
					if (face.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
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
					{
						RidgeHeight = face.RidgeHeight;
					}
					
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					
					// Here the stored heights go to the neutral faces only.
					foreach (ConnectionFace aFace in mConnectionFaces)
					{
						if (aFace.ConnectionSide == ConnectionSide.Neutral)
						{
							aFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
							aFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
						}
					}
				}
			}
			
			return result;
		}

		
		/// <summary>
		/// Returns a boxed double for the seven listed parameters and null for any other. Callers
		/// here cast the result to double.
		/// </summary>
		public override object GetMinValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Depth:
					return BuildingBlockConfiguration.Instance.MinimumDepth;
				case ObjectParameter.Width:
					// The overall width must leave room for the wing plus the configured minimum
					// width. With TWidth 3000, the minimum is 3000 plus MinimumWidth.
					return TWidth + BuildingBlockConfiguration.Instance.MinimumWidth;
				case ObjectParameter.T_Depth:
					return tDepthMinVal;
				case ObjectParameter.T_Width:
					return tWidthMinVal;
				case ObjectParameter.EveHeight:
					return BuildingBlockConfiguration.Instance.MinimumEveHeight;
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					// Ridge and total height share one minimum: the larger of the configured ridge
					// minimum and the eave plus the required gap.
					return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
			}
			
			return null;
		}
		
		/// <summary>
		/// Several of these limits depend on current values as well as configuration. A value that
		/// fits now may fall outside its range after another parameter changes.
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
					// The wing may not take the whole width; it stops 300 short. With Width 6000,
					// TWidth is at most 5700, so TPosition stays at least 300.
					return mWidth - 300.0;
				case ObjectParameter.EveHeight:
					// Keeps the eave at least RidgeEveMinimumDifference below the current ridge.
					return mRidgeHeight - RidgeEveMinimumDifference;
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
			}
			
			return null;
		}
		
		/// <summary>
		/// Unlike GetMaxValue, the T_Width limit here uses the configured MaximumWidth instead of
		/// the current width, giving the largest TWidth any allowed width could permit. Every other
		/// parameter falls through to GetMaxValue.
		/// </summary>
		public override object GetAbsoluteMaxValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.T_Width:
					return BuildingBlockConfiguration.Instance.MaximumWidth-300.0;
				default:
					return GetMaxValue(paramType);
			}
		}
		
		/// <summary>
		/// Answers the four block-specific parameters from their fields. Every other request, such
		/// as the heights, goes to the base class.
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
		/// Builds a new dictionary on each call holding all seven values, TotalHeight included,
		/// read through the properties.
		/// </summary>
		public override Dictionary<ObjectParameter, object> GetParameters()
		{
			Dictionary<ObjectParameter, object> result = new Dictionary<ObjectParameter, object>();
			
			result.Add(ObjectParameter.Width, Width);
			result.Add(ObjectParameter.Depth, Depth);
			result.Add(ObjectParameter.RidgeHeight, RidgeHeight);
			result.Add(ObjectParameter.EveHeight, EveHeight);
			result.Add(ObjectParameter.T_Width, TWidth);
			result.Add(ObjectParameter.T_Depth, TDepth);
			result.Add(ObjectParameter.TotalHeight, TotalHeight);
			
			return result;
		}

		/// <summary>
		/// Stores an edited value and pushes it to the faces that depend on it. The (double) casts
		/// throw if value is not a boxed double.
		/// </summary>
		protected override void SetParameterImpl(ObjectParameter param, object value)
		{
			switch (param)
			{
				case ObjectParameter.Width:
					Width = (double)value;
					// Width is assigned first, so TPosition already uses the new width and the
					// expression yields the current TWidth again. For example, Width 8000 with
					// TWidth 3000 gives TPosition 5000 and TWidth 8000 - 5000 = 3000. A width
					// change therefore lengthens the strip and leaves the wing as it was.
					TWidth = Width - TPosition;
					
					// The neutral face spans TWidth, so it is sent TWidth, passed under
					// ObjectParameter.Depth.
					foreach (ConnectionFace aFace in ConnectionFaces)
					{
						if (aFace.ConnectionSide == ConnectionSide.Neutral)
							aFace.UpdateParameters(ObjectParameter.Depth, TWidth);
					}
					break;
				case ObjectParameter.T_Width:
					TWidth = (double)value;
						
					foreach (ConnectionFace aFace in ConnectionFaces)
					{
						if (aFace.ConnectionSide == ConnectionSide.Neutral)
							aFace.UpdateParameters(ObjectParameter.Depth, TWidth);
					}
					break;
				// Depth concerns only the right-hand face, which spans the strip's depth.
				case ObjectParameter.Depth:
					Depth = (double)value;
					foreach (ConnectionFace aFace in ConnectionFaces)
					{
						if (aFace.ConnectionSide != ConnectionSide.Neutral)
							aFace.UpdateParameters(param, (double)value);
					}
					break;
				// Heights go to every face, whatever its side. Only the ridge also refreshes
				// TotalHeight.
				case ObjectParameter.RidgeHeight:
					RidgeHeight = (double)value;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					foreach (ConnectionFace aFace in ConnectionFaces)
					{
						aFace.UpdateParameters(param, (double)value);
					}
					break;
				case ObjectParameter.EveHeight:
					EveHeight = (double)value;
					foreach (ConnectionFace aFace in ConnectionFaces)
					{
						aFace.UpdateParameters(param, (double)value);
					}
					break;
				// TDepth is sent to no face. The outline and the neutral face's origin are
				// computed from it when they are next evaluated.
				case ObjectParameter.T_Depth:
					TDepth = (double)value;
					break;
			}
		}
		#endregion update		
		
		#region wireframe model
		/// <summary>
		/// Builds the footprint outline in order from the front-left corner. With defaults the
		/// points are (-1500, 0), (-1500, -4500), (0, -4500), (1500, -4500), (1500, -3000), (4500,
		/// -3000), (4500, 0) and (0, 0) before Transform. Points 3 and 7 sit mid-edge on x = 0.
		/// </summary>
		protected override void GenerateVerticesImpl()
		{
			mActVertices = new List<Vect2>();
			//1
			mActVertices.Add(Transform(new Vect2(-TWidth/2.0, 0.0)));
			//2
			mActVertices.Add(Transform(new Vect2(-TWidth/2.0, -(Depth + TDepth))));
			//3
			mActVertices.Add(Transform(new Vect2(0.0, -(Depth + TDepth))));
			// Point 3b is left out when TDepth is zero because it would coincide with point 4 at
			// (TWidth/2, -Depth). The outline then has seven points instead of eight, which shifts
			// every later index used in CreateWireframe.
			if (!ApproximateComparer.Default.IsZero(TDepth))
			{
				//3b
				mActVertices.Add(Transform(new Vect2(TWidth/2.0, -(Depth + TDepth))));
			}
			//4
			mActVertices.Add(Transform(new Vect2(TWidth/2.0, -Depth)));
			//5
			mActVertices.Add(Transform(new Vect2(TWidth/2.0 + TPosition, -Depth)));
			//6
			mActVertices.Add(Transform(new Vect2(TWidth/2.0 + TPosition, 0.0)));
			//7
			mActVertices.Add(Transform(new Vect2(0.0, 0.0)));
		}
		
		/// <summary>
		/// Extrudes the outline into a solid. The ground ring is added first (indices 0 to n-1) and
		/// the roof ring after it (n to 2n-1), where n is 7 without point 3b and 8 with it. The two
		/// branches below hard-code indices for those two cases. All additions happen between
		/// BeginOperation and EndOperation.
		/// </summary>
		public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
		{
			List<WireframeVertex> vertices = new List<WireframeVertex>();
			List<WireframeVertex> verticesTop = new List<WireframeVertex>();
			WireframeVertex vertex;
			
			// Computed once so that the vertex-height rule and the edge and face branch agree on
			// which outline was built.
			bool tDepthIsZero = ApproximateComparer.Default.IsZero(TDepth);
			
			wireframe.BeginOperation(group);
			
			//create top vertices
			EnsureVerticesGenerated();
			foreach (Vect2 vect in mActVertices)
			{
				vertex = wireframe.AddVertex(new Vect3(vect.x, vect.y, 0.0), null);
				vertices.Add(vertex);
			}
			
			//ridge height vertices
			for (int i = 0; i < mActVertices.Count; ++i)
			{
				//1. 3., 3b.(when exist), 7.
				if (i == 2 || i == 6 || i == 7 && !tDepthIsZero)
				{
					//1. 3., 3b.(when exist), 7.
					vertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
				}
				//6.
				else if ((i == 5 || i == 6) && tDepthIsZero)
				{
					// Without point 3b, index 5 is point 6 and index 6 is point 7, so both
					// outlines raise the same points: 3, 6 and 7. Because && binds before ||,
					// index 7 in the first test counts only when TDepth is non-zero, where it is
					// point 7.
					vertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
				}
				else
				{
					// Every other outline point, every corner except point 6 included, stays at
					// eave height.
					vertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
				}
				vertices.Add(vertex);
			}
			
			// Edges on the right-hand face carry the connection of mConnectionFaces[1], and edges
			// on the neutral face carry that of mConnectionFaces[0].
			Connection rightConnection = GetConnection(mConnectionFaces[1]);
			Connection leftConnection = GetConnection(mConnectionFaces[0]);
			// Seven-point case, with the roof ring starting at index 7. Index 9 is point 3, and
			// indices 12 and 13 are points 6 and 7, all at ridge height. The ground edge from 1 to
			// 3 spans the whole back edge, passing over point 3.
			if (tDepthIsZero)
			{
				AddEdge(vertices[0], vertices[1], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[1], vertices[3], ConnectionFaceEdgeType.GroundEdge, leftConnection, wireframe);
				AddEdge(vertices[3], vertices[4], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[4], vertices[5], ConnectionFaceEdgeType.GroundEdge, rightConnection, wireframe);
				AddEdge(vertices[5], vertices[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				AddEdge(vertices[7], vertices[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[8], vertices[9], ConnectionFaceEdgeType.RoofEdge, leftConnection, wireframe);
				AddEdge(vertices[9], vertices[10], ConnectionFaceEdgeType.RoofEdge, leftConnection, wireframe);
				AddEdge(vertices[10], vertices[11], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[11], vertices[12], ConnectionFaceEdgeType.RoofEdge, rightConnection, wireframe);
				AddEdge(vertices[12], vertices[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[13], vertices[7], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				// Roof lines from point 3 (index 9) and point 4 (index 10) meet at the raised
				// front point 7 (index 13).
				AddEdge(vertices[9], vertices[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[10], vertices[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[0], vertices[7], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				AddEdge(vertices[1], vertices[8], ConnectionFaceEdgeType.WallEdge, leftConnection, wireframe);
				AddEdge(vertices[3], vertices[10], ConnectionFaceEdgeType.WallEdge, leftConnection, wireframe);
				AddEdge(vertices[4], vertices[11], ConnectionFaceEdgeType.WallEdge, rightConnection, wireframe);
				AddEdge(vertices[5], vertices[12], ConnectionFaceEdgeType.BackEdge, rightConnection, wireframe);
				
				// The two walls lying on connection faces are created only while no block is
				// attached to that face.
				CreateFace(wireframe, vertices, new int[] { 0, 1, 8, 7 });
				if (mConnectionFaces[0].ConnectedBuildingBlock == null)
					CreateFace(wireframe, vertices, new int[] { 1, 3, 10, 9, 8 });
				CreateFace(wireframe, vertices, new int[] { 3, 4, 11, 10 });
				if (mConnectionFaces[1].ConnectedBuildingBlock == null)
					CreateFace(wireframe, vertices, new int[] { 4, 5, 12, 11 });
				CreateFace(wireframe, vertices, new int[] { 7, 8, 9, 13 });
				CreateFace(wireframe, vertices, new int[] { 9, 10, 13 });
				CreateFace(wireframe, vertices, new int[] { 10, 11, 12, 13 });
				// Floor polygon through the four corners at indices 0, 1, 4 and 5.
				CreateFace(wireframe, vertices, new int[] { 5, 4, 1, 0 });
			}
			else
			{
				// Eight-point case, with the roof ring starting at index 8. Index 10 is point 3,
				// and indices 14 and 15 are points 6 and 7 at ridge height. Index 4 (point 4) is
				// the inner corner, so its vertical edge and the ground edge from 3 to 4 carry no
				// connection.
				AddEdge(vertices[0], vertices[1], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[1], vertices[3], ConnectionFaceEdgeType.GroundEdge, leftConnection, wireframe);
				AddEdge(vertices[3], vertices[4], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[4], vertices[5], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[5], vertices[6], ConnectionFaceEdgeType.GroundEdge, rightConnection, wireframe);
				AddEdge(vertices[6], vertices[0], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				AddEdge(vertices[8], vertices[9], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[9], vertices[10], ConnectionFaceEdgeType.RoofEdge, leftConnection, wireframe);
				AddEdge(vertices[10], vertices[11], ConnectionFaceEdgeType.RoofEdge, leftConnection, wireframe);
				AddEdge(vertices[11], vertices[12], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[12], vertices[13], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[13], vertices[14], ConnectionFaceEdgeType.RoofEdge, rightConnection, wireframe);
				AddEdge(vertices[14], vertices[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[15], vertices[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[0], vertices[8], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				AddEdge(vertices[1], vertices[9], ConnectionFaceEdgeType.WallEdge, leftConnection, wireframe);
				AddEdge(vertices[3], vertices[11], ConnectionFaceEdgeType.WallEdge, leftConnection, wireframe);
				AddEdge(vertices[4], vertices[12], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[5], vertices[13], ConnectionFaceEdgeType.WallEdge, rightConnection, wireframe);
				AddEdge(vertices[6], vertices[14], ConnectionFaceEdgeType.BackEdge, rightConnection, wireframe);
				AddEdge(vertices[10], vertices[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				AddEdge(vertices[12], vertices[15], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
				
				CreateFace(wireframe, vertices, new int[] { 0, 1, 9, 8 });
				if (mConnectionFaces[0].ConnectedBuildingBlock == null)
					CreateFace(wireframe, vertices, new int[] { 1, 3, 11, 10, 9 });
				CreateFace(wireframe, vertices, new int[] { 3, 4, 12, 11 });
				CreateFace(wireframe, vertices, new int[] { 4, 5, 13, 12 });
				if (mConnectionFaces[1].ConnectedBuildingBlock == null)
					CreateFace(wireframe, vertices, new int[] { 5, 6, 14, 13 });
				CreateFace(wireframe, vertices, new int[] { 8, 9, 10, 15 });
				CreateFace(wireframe, vertices, new int[] { 11, 12, 15, 10 });
				CreateFace(wireframe, vertices, new int[] { 12, 13, 14, 15 });
				// Floor polygon through the six corners, leaving out the mid-edge points 3 and 7
				// (indices 2 and 7).
				CreateFace(wireframe, vertices, new int[] { 6, 5, 4, 3, 1, 0 });
			}
						
			wireframe.EndOperation(EndOperationTasks.CloseFaces);
		}
		#endregion wireframe

		#region dimensions
		/// <summary>
		/// Rebuilds the six dimension lines from scratch in block coordinates. Each is offset by a
		/// multiple of ParametricObjectDimension.Spacing, turned by TransformOrientation.
		/// </summary>
		public override void CreateDimensions()
		{
			mDimensions.Clear();
			
			//1. width
			Vect2 vect1 = Transform(new Vect2(-TWidth / 2.0, -(Depth + TDepth)));
			// Width runs along the back line y = -(Depth + TDepth) from x = -TWidth/2 to x =
			// TWidth/2 + TPosition, exactly Width long. Its offset is twice Spacing so it sits
			// beyond the T_Width line, which uses one Spacing.
			Vect2 vect2 = Transform(new Vect2(TWidth / 2.0 + TPosition, -(Depth + TDepth)));
			
			mDimensions.Add(
				new ParametricObjectDimension(new Vect3(vect1, 0.0), 
			                              	  new Vect3(vect2, 0.0), 
			                              	  TransformOrientation(new Vect3(0.0, -2.0*ParametricObjectDimension.Spacing, 0.0)),
			                              	  ObjectParameter.Width,
			                              	  this));
			
			//2. depth
			vect1 = Transform(new Vect2(TWidth / 2.0 + TPosition, 0.0));
			vect2 = Transform(new Vect2(TWidth / 2.0 + TPosition, -Depth));
			
			mDimensions.Add(
				new ParametricObjectDimension(new Vect3(vect1, 0.0), 
			                              	  new Vect3(vect2, 0.0), 
			                              	  TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0.0, 0.0)),
			                              	  ObjectParameter.Depth,
			                              	  this));
			
			//3. t_depth  
			vect1 = Transform(new Vect2(TWidth / 2.0 + TPosition, -Depth));
			// T_Depth continues the depth line on the same x, from -Depth to -(Depth + TDepth), so
			// the two dimensions form one chain. With TDepth zero its two ends coincide.
			vect2 = Transform(new Vect2(TWidth / 2.0 + TPosition, -Depth - TDepth));
			
			mDimensions.Add(
				new ParametricObjectDimension(new Vect3(vect1, 0.0), 
			                              	  new Vect3(vect2, 0.0), 
			                              	  TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0.0, 0.0)),
			                              	  ObjectParameter.T_Depth,
			                              	  this));
			
			//4. t_width
			vect1 = Transform(new Vect2(-TWidth / 2.0, -(Depth + TDepth)));
			vect2 = Transform(new Vect2(TWidth / 2.0, -(Depth + TDepth)));
			
			mDimensions.Add(
				new ParametricObjectDimension(new Vect3(vect1, 0.0), 
			                              	  new Vect3(vect2, 0.0), TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
			                              	  ObjectParameter.T_Width,
			                              	  this));
			
			//5. eveHeight
			vect1 = Transform(new Vect2(TWidth / 2.0 + TPosition, -(Depth + TDepth)));
			// Both ends share the same plan point and differ only in z, from 0 to EveHeight, so
			// this dimension is vertical with a zero offset.
			vect2 = vect1;
			mDimensions.Add(
				new ParametricObjectDimension(new Vect3(vect1, 0.0), 
			                              	  new Vect3(vect2, EveHeight), TransformOrientation(new Vect3(0.0, 0.0, 0.0)),
			                              	  ObjectParameter.EveHeight,
			                              	  this));
			
			//6. ridgeHeight
			vect1 = Transform(new Vect2(TWidth / 2.0 + TPosition, 0.0));
			// Measured at point 6, the front-right corner that CreateWireframe raises to ridge
			// height.
			vect2 = vect1;
			mDimensions.Add(
				new ParametricObjectDimension(new Vect3(vect1, 0.0), 
			                              	  new Vect3(vect2, RidgeHeight), TransformOrientation(new Vect3(0.0, ParametricObjectDimension.Spacing, 0.0)),
			                              	  ObjectParameter.RidgeHeight,
			                              	  this));
		}
		#endregion otheroperations
		
		/// <summary>
		/// Reports the type tag that identifies this block class.
		/// </summary>
		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.PB016;
		}
	} //end of PB016
} //end of namespace
