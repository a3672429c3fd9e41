/*
 * Converts an H_ConstructionInsertFramework struct into six tree nodes and writes edited values
 * back. A node number, two Int32 steps and three 3D points each go to their own field mapper. Each
 * point is wrapped in an extra composite that carries the field's address. GetObject mirrors that
 * layout: it finds each child by field name and unwraps the point wrappers before delegating.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;

	public unsafe class HN_ConstructionInsertFramework_Mapper
	{
		public HN_ConstructionInsertFramework_Mapper()
		{
		}

		public INode[] GetComposite(H_ConstructionInsertFramework * expr, string key)
		{
			INode[] retVal = new INode[6];

			unchecked
			{				
				// The mapper name is appended to key once here, so every child key below shares
				// one prefix, e.g. "rootHN_ConstructionInsertFramework_MapperStepVertical".
				key = key + "HN_ConstructionInsertFramework_Mapper";
				HN_NodeIdExpression_Mapper _NodeNumber = new HN_NodeIdExpression_Mapper() ;
				retVal[0] = new CompositeNode(key + "NodeNumber", "Node number", _NodeNumber.GetComposite(&expr->NodeNumber, key + "NodeNumber"))	;

				HN_Int32Expression_Mapper _StepHorizontal = new HN_Int32Expression_Mapper();
				retVal[1] = new CompositeNode(key + "StepHorizontal", "Step horizontal", _StepHorizontal.GetComposite(&expr->StepHorizontal, key + "StepHorizontal"));

				// StepVertical reuses the mapper created for StepHorizontal; only the field
				// pointer and the key differ.
				retVal[2] = new CompositeNode(key + "StepVertical", "Step vertical", _StepHorizontal.GetComposite(&expr->StepVertical, key + "StepVertical"));

				HN_Point3DDefinition_Mapper _Point3DDefinition = new HN_Point3DDefinition_Mapper();

				INode[] InsertPointptr_;
				InsertPointptr_ = new INode[1];
				// Each point's nodes go into a one-element array, so the wrapper composite holds
				// them as its single child, which GetObject later reaches through Children[0].
				InsertPointptr_[0] = _Point3DDefinition.GetComposite(&expr->InsertPoint, key + "InsertPoint")	;
				IntPtr InsertPoint = new IntPtr(&expr->InsertPoint);
				retVal[3] = new CompositeNode(key + "InsertPoint", "Insert point", InsertPoint, InsertPointptr_);

				INode[] XDirptr_;
				XDirptr_ = new INode[1];
				XDirptr_[0] = _Point3DDefinition.GetComposite(&expr->XDir, key + "XDir")	;
				IntPtr XDir = new IntPtr(&expr->XDir);
				retVal[4] = new CompositeNode(key + "XDir", "X dir", XDir, XDirptr_);

				INode[] YDirptr_;
				YDirptr_ = new INode[1];
				YDirptr_[0] = _Point3DDefinition.GetComposite(&expr->YDir, key + "YDir")	;
				IntPtr YDir = new IntPtr(&expr->YDir);
				retVal[5] = new CompositeNode(key + "YDir", "Y dir", YDir, YDirptr_);

			}

			return retVal;

		}
		public void GetObject(H_ConstructionInsertFramework * expr, ICompositeNode node)
		{
			HN_NodeIdExpression_Mapper _NodeNumber = new HN_NodeIdExpression_Mapper();
			_NodeNumber.GetObject(&expr->NodeNumber, (ICompositeNode)node.FindNode("NodeNumber"));
			HN_Int32Expression_Mapper _StepHorizontal = new HN_Int32Expression_Mapper();
			// The Int32 mapper takes the node first and the field pointer second, the reverse of
			// the other mappers' GetObject.
			_StepHorizontal.GetObject((ICompositeNode)node.FindNode("StepHorizontal"), &expr->StepHorizontal);
			_StepHorizontal.GetObject((ICompositeNode)node.FindNode("StepVertical"), &expr->StepVertical);

			HN_Point3DDefinition_Mapper _InsertPoint = new HN_Point3DDefinition_Mapper();
			// Children[0] skips the wrapper composite built in GetComposite and passes the point
			// mapper the node that mapper produced.
			_InsertPoint.GetObject(&expr->InsertPoint, (ICompositeNode)((ICompositeNode)node.FindNode("InsertPoint")).Children[0]);
			HN_Point3DDefinition_Mapper _XDir = new HN_Point3DDefinition_Mapper();
			_XDir.GetObject(&expr->XDir, (ICompositeNode)((ICompositeNode)node.FindNode("XDir")).Children[0]);
			HN_Point3DDefinition_Mapper _YDir = new HN_Point3DDefinition_Mapper();
			_YDir.GetObject(&expr->YDir, (ICompositeNode)((ICompositeNode)node.FindNode("YDir")).Children[0]);

		}
	}
}
