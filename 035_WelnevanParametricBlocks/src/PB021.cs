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
	/// Trapezoid block
	/// </summary>
	public class PB021 : BuildingBlock
	{
		private double mDepth = 3000;
		/// <summary>
		/// Depth of the trapezoid building block in points (1 point = 1 mm)
		/// </summary>
		public double Depth
		{ 
			get { return mDepth; }
			set { mDepth = value; }
		}

		private int mNoOfSegments = 3;
		/// <summary>
		/// Edge segment number
		/// </summary>
		public int NoOfSegments
		{
			get { return mNoOfSegments; }
			set { mNoOfSegments = value; }
		}

		/// <summary>
		/// Edge segments minimum value
		/// </summary>
		public readonly int segmentsMinVal = 3;

		/// <summary>
		/// Edge segments maximum value
		/// </summary>
		public readonly int segmentsMaxVal = 3;

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="pViewContext">View context</param>
		public PB021(IViewContext pViewContext = null)
			: base(pViewContext)
		{
			// The only connection face sits on the right side, with its origin halfway along the
			// depth given by RightTrapezoidFaceOrigo.
			Face01 face01 = new Face01(0, new Vect2(1, 0), ConnectionSide.Right, this);
			face01.RidgeHeight = RidgeHeight;
			face01.EveHeight = EveHeight;
			face01.Width = Depth;
			AddConnectionFace(face01, RightTrapezoidFaceOrigo);
		}

		/// <summary>
		/// Handles the parameter updating of all building blocks aligned one after another
		/// </summary>
		/// <param name="pConnectionFace">Connection face</param>
		protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
		{
			Face01 face = pConnectionFace as Face01;
			if (face != null)
			{
				Depth = face.Width;
				EveHeight = face.EveHeight;
				RidgeHeight = face.RidgeHeight;
				TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

				foreach (var cFace in ConnectionFaces)
				{
					cFace.SynchronizeParameters(face);
				}
			}
		}

		/// <summary>
		/// Handles the checked parameter updating of all building blocks aligned one after another
		/// </summary>
		/// <param name="pConnectionFace">Connection face</param>
		/// <returns>Building block with not valid parameter(s) or null</returns>
		protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
		{
			BuildingBlock block = null;
			Face01 face = pConnectionFace as Face01;
			if (face != null)
			{
				// Each parameter taken from the neighbour is clamped to this block's limits; if
				// any is clamped, this block is returned so that the caller can find the block
				// whose values were not valid.
				if (face.Width > (double)GetMaxValue(ObjectParameter.Depth))
				{
					Depth = (double)GetMaxValue(ObjectParameter.Depth);
					block = this;
				}
				else if (face.Width < (double)GetMinValue(ObjectParameter.Depth))
				{
					Depth = (double)GetMinValue(ObjectParameter.Depth);
					block = this;
				}
				else Depth = face.Width;

				// The EveHeight limits depend on the current RidgeHeight, and the RidgeHeight
				// limits depend on EveHeight, so the order of these checks affects the bounds
				// used.
				RaiseRidgeTowards(face.RidgeHeight);
				if (face.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
				{
					EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
					block = this;
				}
				else if (face.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
				{
					EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
					block = this;
				}
				else EveHeight = face.EveHeight;

				if (face.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
				{
					RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
					block = this;
				}
				else if (face.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
				{
					RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
					block = this;
				}
				else RidgeHeight = face.RidgeHeight;
				TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
				// With no clamping the faces copy the neighbour face as it is; otherwise they get
				// this block's clamped values one by one, so that the clamped sizes travel down
				// the chain.
				if (block == null)
				{
					foreach (var cFace in ConnectionFaces)
					{
						cFace.SynchronizeParameters(face);
					}
				}
				else
				{
					foreach (var cFace in ConnectionFaces)
					{
						cFace.UpdateParameters(ObjectParameter.Depth, Depth);
						cFace.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
						cFace.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
					}
				}
			}
			return block;
		}

		/// <summary>
		/// Serialize
		/// </summary>
		/// <param name="pDocument">XML document owner of the node for serialisation data</param>
		/// <returns>Serialization node of the object</returns>
		public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode node = base.Serialize(pDocument);
			XmlHelper.AddAttribute(node, "depth", mDepth);
			XmlHelper.AddAttribute(node, "eveHeight", mEveHeight);
			XmlHelper.AddAttribute(node, "ridgeHeight", mRidgeHeight);
			XmlHelper.AddAttribute(node, "noOfSegments", mNoOfSegments);
			return node;
		}

		/// <summary>
		/// Deserialize
		/// </summary>
		/// <param name="pNode">Serialization node of the object</param>
		public override void Deserialize(XmlNode pNode)
		{
			base.Deserialize(pNode);
			mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
			mEveHeight = XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
			mRidgeHeight = XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
			mNoOfSegments = XmlHelper.GetIntAttribute(pNode, "noOfSegments");
		}

		/// <summary>
		/// Deserialisation completed implementation. Use this function to recover the connection data in the building block chain. (Can be called by building block binary serializer.)
		/// </summary>
		/// <param name="deserializationContext">Deserialization context</param>
		protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
		{
			base.AfterFullDeserializationImpl(deserializationContext);

			//Update offset calculators:
			mOffsetCalculators.Clear();
			// The offset calculators are keyed by connection face, so they are rebuilt after the
			// faces have been restored from the saved data.
			mOffsetCalculators.Add(mConnectionFaces[0], RightTrapezoidFaceOrigo);
		}

		/// <summary>
		/// Shallow set
		/// </summary>
		/// <param name="pObject">Object with parameter values</param>
		public override void ShallowSet(ParametricObject pObject)
		{
			base.ShallowSet(pObject);
			PB021 trap = (PB021)pObject;
			mDepth = trap.mDepth;
			mRidgeHeight = trap.mRidgeHeight;
			mEveHeight = trap.mEveHeight;
			mNoOfSegments = trap.mNoOfSegments;
		}

		/// <summary>
		/// Creates a shallow copy of the object
		/// </summary>
		/// <returns>Shallow copy of the object</returns>
		public override ParametricObject ShallowCopy()
		{
			PB021 newObject = new PB021(ViewContext);
			newObject.ShallowSet(this);
			return newObject;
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
				case ObjectParameter.EveHeight:
					return BuildingBlockConfiguration.Instance.MinimumEveHeight;
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					// The ridge must stay at least RidgeEveMinimumDifference above the eave, so
					// its lower bound rises with EveHeight.
					return Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
				case ObjectParameter.SegmentsNo:
					return segmentsMinVal;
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
				case ObjectParameter.EveHeight:
					// Mirrors the ridge limit: the eave may not come closer than
					// RidgeEveMinimumDifference below the ridge.
					return Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
				case ObjectParameter.RidgeHeight:
				case ObjectParameter.TotalHeight:
					return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
				case ObjectParameter.SegmentsNo:
					return segmentsMaxVal;
			}
			return null;
		}

		/// <summary>
		/// Gets the value for given parameter
		/// </summary>
		/// <param name="paramType">Parameter type</param>
		/// <returns>Value for selected parameter</returns>
		public override object GetParameter(ObjectParameter paramType)
		{
			switch (paramType)
			{
				case ObjectParameter.Depth:
					return mDepth;
				case ObjectParameter.SegmentsNo:
					return mNoOfSegments;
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
			parameterValues.Add(ObjectParameter.RidgeHeight, RidgeHeight);
			parameterValues.Add(ObjectParameter.EveHeight, EveHeight);
			parameterValues.Add(ObjectParameter.TotalHeight, TotalHeight);
			return parameterValues;
		}

		/// <summary>
		/// Sets the value for the given parameter
		/// </summary>
		/// <param name="param">Parameter type</param>
		/// <param name="value">Parameter value</param>
		protected override void SetParameterImpl(ObjectParameter param, object value)
		{
			switch (param)
			{
				case ObjectParameter.Depth:
					Depth = (double)value;
					foreach (var cFace in ConnectionFaces) cFace.UpdateParameters(param, (double)value);
					break;
				case ObjectParameter.RidgeHeight:
					RidgeHeight = (double)value;
					TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
					foreach (var cFace in ConnectionFaces) cFace.UpdateParameters(param, (double)value);
					break;
				case ObjectParameter.EveHeight:
					EveHeight = (double)value;
					foreach (var cFace in ConnectionFaces) cFace.UpdateParameters(param, (double)value);
					break;
			}
		}

		/// <summary>
		/// Right trapezoid connection checked origo method
		/// </summary>
		/// <returns>The checked origo for right trapezoid blocks</returns>
		public Vect3 RightTrapezoidFaceOrigo()
		{
			// The connection face origin is the midpoint of the side running from (0, 0) to (0,
			// -Depth).
			return Transform(new Vect3(0, -Depth / 2, 0));
		}

		/// <summary>
		/// Generates the vertices
		/// </summary>
		protected override void GenerateVerticesImpl()
		{
			mActVertices = new List<Vect2>();
			mActVertices.Add(Transform(new Vect2(-Depth, 0)));

			if (NoOfSegments == 3)
			{
				// With three segments the front is three equal steps of length depthStep at 15°,
				// 45° and 75° to the axes; the x extents of the steps are cos15 + sin15 + cos45
				// times depthStep, so dividing by that sum makes the facets span exactly Depth.
				// For Depth 3000 the sum is about 0.966 + 0.259 + 0.707 = 1.932, giving a step of
				// about 1553.
				var depthStep = Depth / (Math.Cos(BaseMath.Deg2Rad(15.0)) + Math.Sin(BaseMath.Deg2Rad(15.0)) + Math.Cos(BaseMath.Deg2Rad(45.0)));
				mActVertices.Add(Transform(new Vect2(-Depth + depthStep * Math.Sin(BaseMath.Deg2Rad(15.0)), -depthStep * Math.Cos(BaseMath.Deg2Rad(15.0)))));
				mActVertices.Add(Transform(new Vect2(-depthStep * Math.Cos(BaseMath.Deg2Rad(15.0)), -Depth + depthStep * Math.Sin(BaseMath.Deg2Rad(15.0)))));
			}
			else
			{
				// Any other segment count cuts the corner with three facets whose end offset is
				// Depth / (2 + √3); for Depth 3000 that is about 804, so the facets start 804 from
				// each end of the front.
				var offset = Depth / (2.0 + Math.Sqrt(3));
				mActVertices.Add(Transform(new Vect2(-Depth, -offset)));
				mActVertices.Add(Transform(new Vect2(-Depth + offset, -Depth + offset)));
				mActVertices.Add(Transform(new Vect2(-offset, -Depth)));
			}

			// The last two vertices are always the corner at (0, -Depth) and the origin;
			// CreateWireframe relies on this order, treating the last vertex as the ridge apex and
			// the edge between them as the connection side.
			mActVertices.Add(Transform(new Vect2(0, -Depth)));
			mActVertices.Add(Transform(new Vect2(0, 0)));
		}

		/// <summary>
		/// Creates the wireframe for the given building block
		/// </summary>
		/// <param name="wireframe">Wireframe model</param>
		/// <param name="group">Wireframe group of the block</param>
		public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
		{
			List<WireframeVertex> vertexList = new List<WireframeVertex>();
			List<WireframeVertex> reversedVertexList = new List<WireframeVertex>();

			wireframe.BeginOperation(group);
			EnsureVerticesGenerated();

			int connectionVerticesCount;
			WireframeVertex wireframeVertex;

			// Ground vertices:
			foreach (var vertex in mActVertices)
			{
				wireframeVertex = wireframe.AddVertex(new Vect3(vertex.x, vertex.y, 0), null);
				vertexList.Add(wireframeVertex);
				reversedVertexList.Add(wireframeVertex);
			}
			connectionVerticesCount = mActVertices.Count;

			// Top vertices:
			for (int i = 0; i < mActVertices.Count; i++)
			{
				// Only the last vertex, the origin corner, is raised to RidgeHeight; every other
				// top vertex sits at EveHeight, so the roof slopes from the eaves up to that one
				// corner.
				if (i == mActVertices.Count - 1)
					wireframeVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
				else
					wireframeVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
				vertexList.Add(wireframeVertex);
			}

			Connection cConn = GetConnection(mConnectionFaces[0]);

			// Edges:
			for (int i = 0; i < mActVertices.Count - 1; i++)
			{
				// The ground edge from (0, -Depth) to the origin lies on the connection face, so
				// it is registered with the connection rather than drawn as a plain edge.
				if (i == mActVertices.Count - 2)
					AddEdge(vertexList[i], vertexList[i + 1], ConnectionFaceEdgeType.GroundEdge, cConn, wireframe);
				else
					AddEdge(vertexList[i], vertexList[i + 1], wireframe);
			}
			// Loops over the top ring, from index Count up to 2·Count − 2, so each edge links top
			// vertex i to i + 1; the last of these is the roof edge of the connection face.
			for (int i = mActVertices.Count; i < 2 * mActVertices.Count - 1; i++)
			{
				if (i == 2 * mActVertices.Count - 2)
					AddEdge(vertexList[i], vertexList[i + 1], ConnectionFaceEdgeType.RoofEdge, cConn, wireframe);
				else
					AddEdge(vertexList[i], vertexList[i + 1], wireframe);
			}
			// Ridges from each eave vertex to the apex, which is the top copy of the last ground
			// vertex at index 2·Count − 1.
			for (int i = 0; i < mActVertices.Count - 2; i++)
			{
				AddEdge(vertexList[mActVertices.Count + i], vertexList[2 * mActVertices.Count - 1], wireframe);
			}
			// Vertical edges for all vertices except the last two; those two are added below as
			// the wall and back edges of the connection.
			for (int i = 0; i < mActVertices.Count - 2; i++)
			{
				AddEdge(vertexList[i], vertexList[mActVertices.Count + i], wireframe);
			}
			// Closes the ground outline from the origin back to the first vertex at (-Depth, 0).
			AddEdge(vertexList[connectionVerticesCount - 1], vertexList[0], wireframe);
			AddEdge(vertexList[mActVertices.Count - 2], vertexList[2 * mActVertices.Count - 2], ConnectionFaceEdgeType.WallEdge, cConn, wireframe);
			AddEdge(vertexList[mActVertices.Count - 1], vertexList[2 * mActVertices.Count - 1], ConnectionFaceEdgeType.BackEdge, cConn, wireframe);

			// Sidefaces:
			for (int i = 0; i < mActVertices.Count - 2; i++)
				CreateFace(wireframe, vertexList, new int[] { i, i + 1, i + 1 + mActVertices.Count, i + mActVertices.Count });

			// The connection-side wall is only built while nothing is attached there, so that it
			// does not show between two joined blocks.
			if (mConnectionFaces[0].ConnectedBuildingBlock == null)
				CreateFace(wireframe, vertexList, new int[] { mActVertices.Count - 2, mActVertices.Count - 1, 2 * mActVertices.Count - 1, 2 * mActVertices.Count - 2 });

			// Top faces
			for (int i = 0; i < mNoOfSegments; i++)
				CreateFace(wireframe, vertexList, new int[] { connectionVerticesCount + i, connectionVerticesCount + i + 1, 2 * mActVertices.Count - 1 });

			// Ground face:
			reversedVertexList.Reverse();
			wireframe.AddFace(reversedVertexList, null);

			wireframe.EndOperation(EndOperationTasks.Draw);
		}

		/// <summary>
		/// Gets the block type
		/// </summary>
		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.PB021;
		}
	}
}
