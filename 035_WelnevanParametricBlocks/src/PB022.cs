namespace Welnevan.ParametricBlocks
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using Welnevan.AppFwExt.ProjectFramework;
	using Welnevan.Math;
	using Welnevan.Math.LinearAlgebra;
	using Welnevan.Serialization;
	using Welnevan.Utils;
	using MathF;
	using Welnevan.Wireframe;
	using System.Xml;

	/// <summary>
	/// Slanted block
	/// </summary>
	public class PB022 : BuildingBlock
	{
		private double mWidth = 4000;
		/// <summary>
		/// Width of the building block in points (1 point = 1 mm)
		/// </summary>
		public double Width
		{
			get { return mWidth; }
			set { mWidth = value; }
		}

		private double mWidthRight = 2000;
		/// <summary>
		/// Top-right segment width of the building block in points (1 point = 1 mm)
		/// </summary>
		public double WidthRight
		{
			get { return mWidthRight; }
			set { mWidthRight = value; }
		}

		private double mDepth = 3000;
		/// <summary>
		/// Depth of the building block in points (1 point = 1 mm)
		/// </summary>
		public double Depth
		{
			get { return mDepth; }
			set { mDepth = value; }
		}

		private double mEveHeightLeft = 3000;
		/// <summary>
		/// Eve height left side of the building block in points (1 point = 1 mm)
		/// </summary>
		public double EveHeightLeft
		{
			get { return mEveHeightLeft; }
			set { mEveHeightLeft = value; }
		}

		private double mEveHeightRight = 3000;
		/// <summary>
		/// Eve height right side of the building block in points (1 point = 1 mm)
		/// </summary>
		public double EveHeightRight
		{
			get { return mEveHeightRight; }
			set { mEveHeightRight = value; }
		}

		/// <summary>
		/// Show the chain building block dimensions if this is the only building block in the chain.
		/// </summary>
		public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
		{
			get { return false; }
		}

		/// <summary>
		/// Top-right segment minimum value
		/// </summary>
		public readonly double widthRightMinVal = 300;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pViewContext">View context</param>
		public PB022(IViewContext pViewContext = null)
			: base(pViewContext)
		{
			// Both eave heights start from the single eave height set by the base constructor, so
			// a new block has a level eave line.
			mEveHeightLeft = mEveHeight;
			mEveHeightRight = mEveHeight;
		}

		/// <summary>
		/// Serialize
		/// </summary>
		/// <param name="pDocument">XML document owner of the node for serialisation data</param>
		/// <returns>Serialization node of the object</returns>
		public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode node = base.Serialize(pDocument);
			XmlHelper.AddAttribute(node, "width", mWidth);
			XmlHelper.AddAttribute(node, "widthRight", mWidthRight);
			XmlHelper.AddAttribute(node, "depth", mDepth);
			XmlHelper.AddAttribute(node, "eveHeightLeft", mEveHeightLeft);
			XmlHelper.AddAttribute(node, "eveHeightRight", mEveHeightRight);
			XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
			return node;
		}

		/// <summary>
		/// Deserialize
		/// </summary>
		/// <param name="pNode">Serialization node of the object</param>
		public override void Deserialize(XmlNode pNode)
		{
			base.Deserialize(pNode);
			mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
			mWidthRight = XmlHelper.GetDoubleAttribute(pNode, "widthRight");
			mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
			mEveHeightLeft = XmlHelper.GetDoubleAttribute(pNode, "eveHeightLeft");
			mEveHeightRight = XmlHelper.GetDoubleAttribute(pNode, "eveHeightRight");
			mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
		}

		/// <summary>
		/// Shallow set
		/// </summary>
		/// <param name="pObject">Object with parameter values</param>
		public override void ShallowSet(ParametricObject pObject)
		{
			base.ShallowSet(pObject);
			PB022 cube = (PB022)pObject;
			mWidth = cube.mWidth;
			mWidthRight = cube.mWidthRight;
			mDepth = cube.mDepth;
			mRidgeHeight = cube.mRidgeHeight;
			mEveHeightLeft = cube.mEveHeightLeft;
			mEveHeightRight = cube.mEveHeightRight;
		}

		/// <summary>
		/// Creates a shallow copy of the object
		/// </summary>
		/// <returns>Shallow copy of the object</returns>
		public override ParametricObject ShallowCopy()
		{
			PB022 newObject = new PB022(ViewContext);
			newObject.ShallowSet(this);
			return newObject;
		}

		/// <summary>
		/// Handles the parameter updating of all building blocks aligned one after another
		/// </summary>
		/// <param name="pConnectionFace">Connection face</param>
		protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
		{
		}

		/// <summary>
		/// Handles the checked parameter updating of all building blocks aligned one after another
		/// </summary>
		/// <param name="pConnectionFace">Connection face</param>
		/// <returns>Building block with not valid parameter(s) or null</returns>
		protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
		{
			return null;
		}

		/// <summary>
		/// Gets the minimum value for selected parameter type
		/// </summary>
		/// <param name="paramType">Parameter type</param>
		public override object GetMinValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Depth:
					return BuildingBlockConfiguration.Instance.MinimumDepth;
				case ObjectParameter.Width:
					return BuildingBlockConfiguration.Instance.MinimumWidth;
				case ObjectParameter.Right_Width:
					return widthRightMinVal;
				case ObjectParameter.EveHeight:
				case ObjectParameter.EveHeight_Left:
				case ObjectParameter.EveHeight_Right:
					return BuildingBlockConfiguration.Instance.MinimumEveHeight;
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					// The ridge must clear the higher of the two eaves by
					// RidgeEveMinimumDifference.
					return Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, Math.Max(EveHeightLeft, EveHeightRight) + RidgeEveMinimumDifference);
			}
			return null;
		}

		/// <summary>
		/// Gets the maximum value for selected parameter type
		/// </summary>
		/// <param name="paramType">Parameter type</param>
		public override object GetMaxValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Depth:
					return BuildingBlockConfiguration.Instance.MaximumDepth;
				case ObjectParameter.Width:
					return BuildingBlockConfiguration.Instance.MaximumWidth;
				case ObjectParameter.Right_Width:
					// The left part keeps at least widthRightMinVal; with Width 4000 the right
					// segment may be at most 3700.
					return Width - widthRightMinVal;
				case ObjectParameter.EveHeight:
				case ObjectParameter.EveHeight_Left:
				case ObjectParameter.EveHeight_Right:
					// The same upper bound applies to both eaves, keeping each below the ridge by
					// the minimum difference.
					return Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
			}
			return null;
		}

		/// <summary>
		/// Gets the value for selected parameter
		/// </summary>
		/// <param name="paramType">Parameter type</param>
		/// <returns>Value for selected parameter</returns>
		public override object GetParameter(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Width:
					return mWidth;
				case ObjectParameter.Right_Width:
					return mWidthRight;
				case ObjectParameter.Depth:
					return mDepth;
				case ObjectParameter.RidgeHeight:
					return mRidgeHeight;
				case ObjectParameter.EveHeight_Left:
					return mEveHeightLeft;
				case ObjectParameter.EveHeight_Right:
					return mEveHeightRight;
				case ObjectParameter.TotalHeight:
					return mTotalHeight;
			}
			return base.GetParameter(paramType);
		}

		/// <summary>
		/// Gets the value for all parameters
		/// </summary>
		/// <returns>Value for all parameters</returns>
		public override Dictionary<ObjectParameter, object> GetParameters()
		{
			Dictionary<ObjectParameter, object> parameterValues = new Dictionary<ObjectParameter, object>();
			parameterValues.Add(ObjectParameter.Depth, Depth);
			parameterValues.Add(ObjectParameter.Width, Width);
			parameterValues.Add(ObjectParameter.Right_Width, WidthRight);
			parameterValues.Add(ObjectParameter.RidgeHeight, RidgeHeight);
			parameterValues.Add(ObjectParameter.EveHeight_Left, EveHeightLeft);
			parameterValues.Add(ObjectParameter.EveHeight_Right, EveHeightRight);
			parameterValues.Add(ObjectParameter.TotalHeight, TotalHeight);
			return parameterValues;
		}

		/// <summary>
		/// Sets the value for selected parameter
		/// </summary>
		/// <param name="param">Parameter type</param>
		/// <param name="value">Parameter value</param>
		protected override void SetParameterImpl(ObjectParameter param, object value)
		{
			switch (param)
			{
				case ObjectParameter.Depth:
					Depth = (double)value;
					break;
				case ObjectParameter.RidgeHeight:
					RidgeHeight = (double)value;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					break;
				case ObjectParameter.EveHeight_Left:
					EveHeightLeft = (double)value;
					break;
				case ObjectParameter.EveHeight_Right:
					EveHeightRight = (double)value;
					break;
				case ObjectParameter.Width:
					Width = (double)value;
					break;
				case ObjectParameter.Right_Width:
					WidthRight = (double)value;
					break;
			}
		}

		/// <summary>
		/// Generates the vertices
		/// </summary>
		protected override void GenerateVerticesImpl()
		{
			mActVertices = new List<Vect2>();
			mActVertices.Add(Transform(new Vect2(-Width / 2, 0)));
			mActVertices.Add(Transform(new Vect2(-Width / 2, -Depth)));
			mActVertices.Add(Transform(new Vect2(Width / 2 - WidthRight, -Depth)));
			mActVertices.Add(Transform(new Vect2(Width / 2, -Depth)));
			mActVertices.Add(Transform(new Vect2(Width / 2, 0)));
			// Vertex order is left front, left back, split back, right back, right front, split
			// front; CreateWireframe uses indices 2 and 5, the split at Width/2 − WidthRight, as
			// the raised line.
			mActVertices.Add(Transform(new Vect2(Width / 2 - WidthRight, 0)));
		}

		/// <summary>
		/// Creates the wireframe for the given building block
		/// </summary>
		/// <param name="wireframe">Wireframe model</param>
		/// <param name="group">Wireframe group of the block</param>
		public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
		{
			List<WireframeVertex> vertexList = new List<WireframeVertex>();

			wireframe.BeginOperation(group);
			EnsureVerticesGenerated();

			WireframeVertex wireframeVertex;

			// Ground vertices:
			foreach (var vertex in mActVertices)
			{
				wireframeVertex = wireframe.AddVertex(new Vect3(vertex.x, vertex.y, 0), null);
				vertexList.Add(wireframeVertex);
			}

			// Top vertices:
			for (int i = 0; i < mActVertices.Count; i++)
			{
				double height;
				// Indices 0, 1 take the left eave and 3, 4 the right eave; the split vertices 2
				// and 5 are raised to RidgeHeight and form the ridge line.
				switch (i)
				{
					case 0:
					case 1:
						height = EveHeightLeft;
						break;
					case 3:
					case 4:
						height = EveHeightRight;
						break;
					default:
						height = RidgeHeight;
						break;
				}
				wireframeVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, height), null);
				vertexList.Add(wireframeVertex);
			}

			// Edges:
			AddEdge(vertexList[0], vertexList[1], wireframe);
			// Ground vertices 2 and 5 lie on straight outline edges, so the ground outline skips
			// them and is a plain rectangle.
			AddEdge(vertexList[1], vertexList[3], wireframe);
			AddEdge(vertexList[3], vertexList[4], wireframe);
			AddEdge(vertexList[4], vertexList[0], wireframe);

			AddEdge(vertexList[6], vertexList[7], wireframe);
			AddEdge(vertexList[7], vertexList[8], wireframe);
			AddEdge(vertexList[8], vertexList[9], wireframe);
			AddEdge(vertexList[9], vertexList[10], wireframe);
			AddEdge(vertexList[10], vertexList[11], wireframe);
			AddEdge(vertexList[11], vertexList[6], wireframe);

			AddEdge(vertexList[0], vertexList[6], wireframe);
			AddEdge(vertexList[1], vertexList[7], wireframe);
			AddEdge(vertexList[3], vertexList[9], wireframe);
			AddEdge(vertexList[4], vertexList[10], wireframe);
			AddEdge(vertexList[8], vertexList[11], wireframe);

			// Faces:
			CreateFace(wireframe, vertexList, new int[] { 0, 1, 7, 6 });
			// The back face is a pentagon because the ridge vertex 8 lies above the split point.
			CreateFace(wireframe, vertexList, new int[] { 1, 3, 9, 8, 7 });
			CreateFace(wireframe, vertexList, new int[] { 3, 4, 10, 9 });
			CreateFace(wireframe, vertexList, new int[] { 6, 7, 8, 11 });
			CreateFace(wireframe, vertexList, new int[] { 9, 10, 11, 8 });
			CreateFace(wireframe, vertexList, new int[] { 4, 3, 1, 0 });

			wireframe.EndOperation(EndOperationTasks.Draw);
		}

		/// <summary>
		/// Creates the dimension objects if necessary
		/// </summary>
		public override void CreateDimensions()
		{
			mDimensions.Clear();
			Vect2 v1;
			Vect2 v2;

			// Width
			v1 = Transform(new Vect2(-Width / 2, -Depth));
			v2 = Transform(new Vect2(+Width / 2, -Depth));
			// The full width is drawn twice the spacing out, so that it clears the right width
			// dimension drawn one spacing out along the same edge.
			mDimensions.Add(new ParametricObjectDimension(new Vect3(v1, 0), new Vect3(v2, 0), TransformOrientation(new Vect3(0, -2.0 * ParametricObjectDimension.Spacing, 0)),
				ObjectParameter.Width, this, false, false));

			v1 = Transform(new Vect2(+Width / 2 - WidthRight, -Depth));
			v2 = Transform(new Vect2(Width / 2, -Depth));
			mDimensions.Add(new ParametricObjectDimension(new Vect3(v1, 0), new Vect3(v2, 0), TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)),
				ObjectParameter.Right_Width, this, false, false));

			v1 = Transform(new Vect2(-Width / 2, 0));
			v2 = Transform(new Vect2(-Width / 2, -Depth));
			mDimensions.Add(new ParametricObjectDimension(new Vect3(v1, 0), new Vect3(v2, 0), TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)),
				ObjectParameter.Depth, this, false, false));

			// EveHeight
			v1 = Transform(new Vect2(-Width / 2, 0));
			v2 = v1;
			// Height dimensions start and end at the same plan point and differ only in z, giving
			// vertical lines.
			mDimensions.Add(new ParametricObjectDimension(new Vect3(v1, 0), new Vect3(v2, EveHeightLeft), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
				ObjectParameter.EveHeight_Left, this, false, false));
			v1 = Transform(new Vect2(+Width / 2, 0));
			v2 = v1;
			mDimensions.Add(new ParametricObjectDimension(new Vect3(v1, 0), new Vect3(v2, EveHeightRight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
				ObjectParameter.EveHeight_Right, this, false, false));
			// RidgeHeight
			v1 = Transform(new Vect2(0, 0));
			v2 = v1;
			mDimensions.Add(new ParametricObjectDimension(new Vect3(v1, 0), new Vect3(v2, RidgeHeight), TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
				ObjectParameter.RidgeHeight, this, false, false));
		}

		/// <summary>
		/// Gets the block type
		/// </summary>
		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.PB022;
		}
	}
}
