/*
 * Defines a minimal building block that adds no parameters, bounds or connection faces and has an
 * empty footprint. Its wireframe is a fixed 4000 by 4000 vertical square in the x-z plane. Every
 * override returns nothing, null or an empty collection, so the block can be created, copied,
 * serialized and drawn without any parameter handling.
 */
using System.Collections.Generic;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;

namespace Welnevan.ParametricBlocks
{
	public class TestBlock : BuildingBlock
	{
		public TestBlock(IViewContext pViewContext = null)
			: base(pViewContext)
		{
            
        }

		public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode xNode = base.Serialize(pDocument);
			return xNode;
		}

		public override ParametricObject ShallowCopy()
		{
			// No fields are added, so the base ShallowSet carries everything the copy needs.
			TestBlock lObjectCopy = new TestBlock(ViewContext);
			lObjectCopy.ShallowSet(this);
			return lObjectCopy;
		}

		public override object GetMinValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				default:
					return null;
			}
		}

		public override object GetMaxValue(ObjectParameter paramType)
		{
			switch (paramType)
			{
				default:
					return null;
			}
		}

		public override Dictionary<ObjectParameter, object> GetParameters()
		{
			Dictionary<ObjectParameter, object> xRetList = new Dictionary<ObjectParameter, object>();
			return xRetList;
		}

		protected override void SetParameterImpl(ObjectParameter param, object value)
		{
			switch (param)
			{
			}
		}

		// No parameters and no connection faces: a neighbour has nothing to hand on.
		protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
		{
		}

		/// <summary>
		/// As in PB024, null reports that no value from the neighbour had to be changed.
		/// </summary>
		protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
		{
			return null;
		}

		protected override void GenerateVerticesImpl()
		{
			mActVertices = new List<Vect2>()
				{
				};
		}

		public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
		{
			wireframe.BeginOperation(group);
			EnsureVerticesGenerated();
			// These coordinates are not passed through Transform, so the square ignores the
			// block's placement, and the empty vertex list from GenerateVerticesImpl plays no
			// part.
			List<WireframeVertex> vertices = new List<WireframeVertex>()
				{
					wireframe.AddVertex(new Vect3(0.0,0.0,0.0), null),
					wireframe.AddVertex(new Vect3(4000.0,0.0,0.0), null),
					wireframe.AddVertex(new Vect3(4000.0,0.0,4000.0), null),
					wireframe.AddVertex(new Vect3(0.0,0.0,4000.0), null)
				};
			AddEdge(vertices[0], vertices[1], wireframe);
			AddEdge(vertices[1], vertices[2], wireframe);
			AddEdge(vertices[2], vertices[3], wireframe);
			AddEdge(vertices[3], vertices[0], wireframe);
			// A single quad closes the square drawn by the four edges above.
			CreateFace(wireframe, vertices, new int[] { 0, 1, 2, 3 });
			wireframe.EndOperation(EndOperationTasks.UpdateColors);
		}

		public override void CreateDimensions()
		{
			mDimensions.Clear();
		}

		public override ParametricObjectType GetObjectType()
		{
			return ParametricObjectType.TestBlock;
		}

	}
}
