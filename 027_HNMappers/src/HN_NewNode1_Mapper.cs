/*
 * Maps an H_NewNode1 struct to three composites and restores the struct from them: the new node
 * id, its point and its node type variable. Each part is handled by its own mapper. The point and
 * the type variable are wrapped in one-child composites.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;

	public unsafe class HN_NewNode1_Mapper
	{
		public HN_NewNode1_Mapper()
		{
		}

		public INode[] GetComposite(H_NewNode1 * expr, string key)
		{
			INode[] retVal = new INode[3];

			unchecked
			{				
				HN_NodeIdExpression_Mapper _NodeNumberNew = new HN_NodeIdExpression_Mapper() ;
				string NodeNumberNew_tag_ = "NodeNumberNew";
				retVal[0] = new CompositeNode(key + "HN_NewNode1_Mapper" + NodeNumberNew_tag_, NodeNumberNew_tag_, _NodeNumberNew.GetComposite(&expr->NodeNumberNew, key + "HN_NewNode1_Mapper" + "NodeNumberNew"))	;

				INode[] pointerptr_;
				pointerptr_ = new INode[1];
				HN_Point3DDefinition_Mapper _pointer = new HN_Point3DDefinition_Mapper() ;
				// The pointer field appears in the tree under the tag "point_0", and GetObject
				// must search for that name, not the field name.
				pointerptr_[0] = _pointer.GetComposite(&expr->pointer, key + "HN_NewNode1_Mapper" + "point_0")	;
				string pointer_tag_ = "point_0";
				retVal[1] = new CompositeNode(key + "HN_NewNode1_Mapper" + pointer_tag_, pointer_tag_, pointerptr_);

				INode[] NodeTypeVariableptr_;
				NodeTypeVariableptr_ = new INode[1];
				HN_EndNodeTypeVariable_Mapper _NodeTypeVariable = new HN_EndNodeTypeVariable_Mapper() ;
				NodeTypeVariableptr_[0] = _NodeTypeVariable.GetComposite(&expr->NodeTypeVariable, key + "HN_NewNode1_Mapper" + "NodeTypeVariable")	;
				string NodeTypeVariable_tag_ = "NodeTypeVariable";
				retVal[2] = new CompositeNode(key + "HN_NewNode1_Mapper" + NodeTypeVariable_tag_, NodeTypeVariable_tag_, NodeTypeVariableptr_);

			}

			return retVal;

		}
		public void GetObject(H_NewNode1 * expr, ICompositeNode node)
		{
			HN_NodeIdExpression_Mapper _NodeNumberNew = new HN_NodeIdExpression_Mapper();
			_NodeNumberNew.GetObject(&expr->NodeNumberNew, (ICompositeNode)node.FindNode("NodeNumberNew"));
			HN_Point3DDefinition_Mapper _pointer = new HN_Point3DDefinition_Mapper();
			// The point is first copied whole from the address on the wrapper's child; the point
			// mapper then writes its fields over the copy.
			IntPtr pointerptr = ((ICompositeNode)((ICompositeNode)node.FindNode("point_0")).Children[0]).ObjectPointer;
			expr->pointer = *(H_Point3DDefinition*)pointerptr.ToPointer();
			_pointer.GetObject(&expr->pointer, (ICompositeNode)((ICompositeNode)node.FindNode("point_0")).Children[0]);
			HN_EndNodeTypeVariable_Mapper _NodeTypeVariable = new HN_EndNodeTypeVariable_Mapper();
			// Unlike the point, the type variable mapper receives the wrapper composite itself
			// rather than its Children[0].
			_NodeTypeVariable.GetObject(&expr->NodeTypeVariable, ((ICompositeNode)node.FindNode("NodeTypeVariable")));

		}
	}
}
