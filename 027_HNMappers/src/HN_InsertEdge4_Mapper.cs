/*
 * Maps an H_InsertEdge4 struct to an eight-node tree and back. The edge id, the two node ids, the
 * two signed edge codes and bc1 are handled as in the other edge mappers. The left and right
 * H_Plane3DDefinition members are stored inline and each is wrapped in a one-child composite.
 * GetObject restores each plane by copying the struct at its child node's address, then lets the
 * plane mapper write its own fields over that copy.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;
	using int8_t = System.SByte;
	using uint16_t = System.UInt16;

	public unsafe class HN_InsertEdge4_Mapper
	{
		public HN_InsertEdge4_Mapper()
		{
		}

		public INode[] GetComposite(H_InsertEdge4 * expr, string key)
		{
			INode[] retVal = new INode[8];

			unchecked
			{				
				HN_ModifyIdExpression_Mapper _H_EdgeIdExpression = new HN_ModifyIdExpression_Mapper() ;
				retVal[0] = new CompositeNode(key + "HN_InsertEdge4_Mapper" + "H_EdgeIdExpression", "Edge number", _H_EdgeIdExpression.GetComposite(&expr->H_EdgeIdExpression, key + "HN_InsertEdge4_Mapper" + "H_EdgeIdExpression"))	;

				HN_NodeIdExpression_Mapper _H_NodeIdExpression0 = new HN_NodeIdExpression_Mapper();
				retVal[1] = new CompositeNode(key + "HN_InsertEdge4_Mapper" + "H_NodeIdExpression0", "Node number0", _H_NodeIdExpression0.GetComposite(&expr->H_NodeIdExpression0, key + "HN_InsertEdge4_Mapper" + "H_NodeIdExpression0"));

				HN_NodeIdExpression_Mapper _H_NodeIdExpression1 = new HN_NodeIdExpression_Mapper();
				retVal[2] = new CompositeNode(key + "HN_InsertEdge4_Mapper" + "H_NodeIdExpression1", "Node number1", _H_NodeIdExpression1.GetComposite(&expr->H_NodeIdExpression1, key + "HN_InsertEdge4_Mapper" + "H_NodeIdExpression1"));

				// Edge codes are signed bytes, so a stored -1 shows as "-1"; the leaf keeps the
				// raw value for GetObject.
				int8_t Node0EdgeCode = expr->Node0EdgeCode;
				int8_t* Node0EdgeCodeptr_ = (int8_t*)&expr->Node0EdgeCode;
				string Node0EdgeCode_tag_ = "Node0EdgeCode";
				string Node0EdgeCode_strValue_ = (Node0EdgeCode).ToString();
				retVal[3] = new LeafNode(key + "HN_InsertEdge3_Mapper " + Node0EdgeCode_tag_, Node0EdgeCode_tag_, *Node0EdgeCodeptr_, Node0EdgeCode_strValue_);

				int8_t Node1EdgeCode = expr->Node1EdgeCode;
				int8_t* Node1EdgeCodeptr_ = (int8_t*)&expr->Node1EdgeCode;
				string Node1EdgeCode_tag_ = "Node1EdgeCode";
				string Node1EdgeCode_strValue_ = (Node1EdgeCode).ToString();
				retVal[4] = new LeafNode(key + "HN_InsertEdge4_Mapper " + Node1EdgeCode_tag_, Node1EdgeCode_tag_, *Node1EdgeCodeptr_, Node1EdgeCode_strValue_);

				// bc1 is an unsigned 16-bit field shown in decimal, e.g. 513 as "513". Its tag
				// "Bc1" is the name GetObject searches for.
				uint16_t bc1 = expr->bc1;
				string bc1_tag_ = "Bc1";
				string bc1_strValue_ = (expr->bc1).ToString();
				retVal[5] = new LeafNode(key + "HN_InsertEdge4_Mapper " + bc1_tag_, bc1_tag_, expr->bc1, bc1_strValue_);

				INode[] leftptr_;
				leftptr_ = new INode[1];
				HN_Plane3DDefinition_Mapper _left = new HN_Plane3DDefinition_Mapper() ;
				// left and right share one mapper type but get separate instances, and their keys
				// end in "left" and "right".
				leftptr_[0] = _left.GetComposite(&expr->left, key + "HN_InsertEdge4_Mapper" + "left")	;
				string left_tag_ = "left";
				// The wrapper composite has no address of its own; GetObject reads the address
				// from the plane mapper's node at Children[0].
				retVal[6] = new CompositeNode(key + "HN_InsertEdge4_Mapper" + left_tag_, left_tag_, leftptr_);

				INode[] rightptr_;
				rightptr_ = new INode[1];
				HN_Plane3DDefinition_Mapper _right = new HN_Plane3DDefinition_Mapper() ;
				rightptr_[0] = _right.GetComposite(&expr->right, key + "HN_InsertEdge4_Mapper" + "right")	;
				string right_tag_ = "right";
				retVal[7] = new CompositeNode(key + "HN_InsertEdge4_Mapper" + right_tag_, right_tag_, rightptr_);

			}

			return retVal;

		}
		public void GetObject(H_InsertEdge4 * expr, ICompositeNode node)
		{
			HN_ModifyIdExpression_Mapper _H_EdgeIdExpression = new HN_ModifyIdExpression_Mapper();
			_H_EdgeIdExpression.GetObject(&expr->H_EdgeIdExpression, (ICompositeNode)node.FindNode("H_EdgeIdExpression"));
			HN_NodeIdExpression_Mapper _H_NodeIdExpression0 = new HN_NodeIdExpression_Mapper();
			_H_NodeIdExpression0.GetObject(&expr->H_NodeIdExpression0, (ICompositeNode)node.FindNode("H_NodeIdExpression0"));
			HN_NodeIdExpression_Mapper _H_NodeIdExpression1 = new HN_NodeIdExpression_Mapper();
			_H_NodeIdExpression1.GetObject(&expr->H_NodeIdExpression1, (ICompositeNode)node.FindNode("H_NodeIdExpression1"));

			// Edge codes come back from ContainedObjectClassId and are narrowed with a cast; their
			// text is ignored.
			int8_t Node0EdgeCode = (sbyte)node.FindNode("Node0EdgeCode").ContainedObjectClassId;
			expr->Node0EdgeCode = Node0EdgeCode;
			int8_t Node1EdgeCode = (sbyte)node.FindNode("Node1EdgeCode").ContainedObjectClassId;
			expr->Node1EdgeCode = Node1EdgeCode;
			expr->bc1 = (uint16_t)node.FindNode("Bc1").ContainedObjectClassId;

			HN_Plane3DDefinition_Mapper _left = new HN_Plane3DDefinition_Mapper();
			IntPtr leftptr = ((ICompositeNode)((ICompositeNode)node.FindNode("left")).Children[0]).ObjectPointer;
			// The raw copy comes first and the plane mapper runs second, so the values the mapper
			// writes take effect. Swapping the two steps would let the copy overwrite them.
			expr->left = *(H_Plane3DDefinition*)leftptr.ToPointer();
			_left.GetObject(&expr->left, (ICompositeNode)((ICompositeNode)node.FindNode("left")).Children[0]);
			HN_Plane3DDefinition_Mapper _right = new HN_Plane3DDefinition_Mapper();
			IntPtr rightptr = ((ICompositeNode)((ICompositeNode)node.FindNode("right")).Children[0]).ObjectPointer;
			// The right plane follows the same copy-then-map order, for the same reason.
			expr->right = *(H_Plane3DDefinition*)rightptr.ToPointer();
			_right.GetObject(&expr->right, (ICompositeNode)((ICompositeNode)node.FindNode("right")).Children[0]);

		}
	}
}
