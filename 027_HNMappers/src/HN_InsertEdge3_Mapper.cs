/*
 * Maps an H_InsertEdge3 struct to an eight-node tree and back. The ids go through their expression
 * mappers, the two signed edge codes and the unsigned bc1 become value leaves, and the Line and
 * Direction members are wrapped in one-child composites. Line is held by pointer, so GetObject
 * repoints it at the struct addressed by the tree before filling it. Direction is stored inline,
 * so GetObject first overwrites it with a copy.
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

	public unsafe class HN_InsertEdge3_Mapper
	{
		public HN_InsertEdge3_Mapper()
		{
		}

		public INode[] GetComposite(H_InsertEdge3 * expr, string key)
		{
			INode[] retVal = new INode[8];

			unchecked
			{				
				HN_ModifyIdExpression_Mapper _H_EdgeIdExpression = new HN_ModifyIdExpression_Mapper() ;
				retVal[0] = new CompositeNode(key + "HN_InsertEdge3_Mapper" + "H_EdgeIdExpression", "Edge number", _H_EdgeIdExpression.GetComposite(&expr->H_EdgeIdExpression, key + "HN_InsertEdge3_Mapper" + "H_EdgeIdExpression"))	;

				HN_NodeIdExpression_Mapper _H_NodeIdExpression0 = new HN_NodeIdExpression_Mapper();
				retVal[1] = new CompositeNode(key + "HN_InsertEdge3_Mapper" + "H_NodeIdExpression0", "Node number0", _H_NodeIdExpression0.GetComposite(&expr->H_NodeIdExpression0, key + "HN_InsertEdge3_Mapper" + "H_NodeIdExpression0"));

				HN_NodeIdExpression_Mapper _H_NodeIdExpression1 = new HN_NodeIdExpression_Mapper();
				retVal[2] = new CompositeNode(key + "HN_InsertEdge3_Mapper" + "H_NodeIdExpression1", "Node number1", _H_NodeIdExpression1.GetComposite(&expr->H_NodeIdExpression1, key + "HN_InsertEdge3_Mapper" + "H_NodeIdExpression1"));

				int8_t Node0EdgeCode = expr->Node0EdgeCode;
				int8_t* Node0EdgeCodeptr_ = (int8_t*)&expr->Node0EdgeCode;
				string Node0EdgeCode_tag_ = "Node0EdgeCode";
				string Node0EdgeCode_strValue_ = (Node0EdgeCode).ToString();
				retVal[3] = new LeafNode(key + "HN_InsertEdge3_Mapper " + Node0EdgeCode_tag_, Node0EdgeCode_tag_, *Node0EdgeCodeptr_, Node0EdgeCode_strValue_);

				int8_t Node1EdgeCode = expr->Node1EdgeCode;
				int8_t* Node1EdgeCodeptr_ = (int8_t*)&expr->Node1EdgeCode;
				string Node1EdgeCode_tag_ = "Node1EdgeCode";
				string Node1EdgeCode_strValue_ = (Node1EdgeCode).ToString();
				retVal[4] = new LeafNode(key + "HN_InsertEdge3_Mapper " + Node1EdgeCode_tag_, Node1EdgeCode_tag_, *Node1EdgeCodeptr_, Node1EdgeCode_strValue_);

				// bc1 goes straight from the field to the leaf, so a value such as 65535 shows as
				// "65535".
				uint16_t bc1 = expr->bc1;
				// The tag is capitalised as "Bc1", and GetObject must look it up under that same
				// spelling.
				string bc1_tag_ = "Bc1";
				string bc1_strValue_ = (expr->bc1).ToString();
				retVal[5] = new LeafNode(key + "HN_InsertEdge3_Mapper " + bc1_tag_, bc1_tag_, expr->bc1, bc1_strValue_);

				INode[] Lineptr_;
				Lineptr_ = new INode[1];
				HN_Line3DDefinition_Mapper _Line = new HN_Line3DDefinition_Mapper() ;
				// Line is a pointer field, so its address is a pointer to a pointer. Dereferencing
				// it hands the mapper the H_Line3DDefinition it points to, not the field itself.
				H_Line3DDefinition * * Lineptr = &expr->Line;
				Lineptr_[0] = _Line.GetComposite(*Lineptr, key + "HN_InsertEdge3_Mapper" + "Line")	;
				string Line_tag_ = "Line";
				// This composite carries no address; GetObject reads the address from the child
				// built by the line mapper instead.
				retVal[6] = new CompositeNode(key + "HN_InsertEdge3_Mapper" + Line_tag_, Line_tag_, Lineptr_);

				INode[] Directionptr_;
				Directionptr_ = new INode[1];
				HN_Point3DDefinition_Mapper _Direction = new HN_Point3DDefinition_Mapper() ;
				Directionptr_[0] = _Direction.GetComposite(&expr->Direction, key + "HN_InsertEdge3_Mapper" + "Direction")	;
				string Direction_tag_ = "Direction";
				retVal[7] = new CompositeNode(key + "HN_InsertEdge3_Mapper" + Direction_tag_, Direction_tag_, Directionptr_);

			}

			return retVal;

		}
		public void GetObject(H_InsertEdge3 * expr, ICompositeNode node)
		{
			HN_ModifyIdExpression_Mapper _H_EdgeIdExpression = new HN_ModifyIdExpression_Mapper();
			_H_EdgeIdExpression.GetObject(&expr->H_EdgeIdExpression, (ICompositeNode)node.FindNode("H_EdgeIdExpression"));
			HN_NodeIdExpression_Mapper _H_NodeIdExpression0 = new HN_NodeIdExpression_Mapper();
			_H_NodeIdExpression0.GetObject(&expr->H_NodeIdExpression0, (ICompositeNode)node.FindNode("H_NodeIdExpression0"));
			HN_NodeIdExpression_Mapper _H_NodeIdExpression1 = new HN_NodeIdExpression_Mapper();
			_H_NodeIdExpression1.GetObject(&expr->H_NodeIdExpression1, (ICompositeNode)node.FindNode("H_NodeIdExpression1"));

			int8_t Node0EdgeCode = (sbyte)node.FindNode("Node0EdgeCode").ContainedObjectClassId;
			expr->Node0EdgeCode = Node0EdgeCode;
			int8_t Node1EdgeCode = (sbyte)node.FindNode("Node1EdgeCode").ContainedObjectClassId;
			expr->Node1EdgeCode = Node1EdgeCode;
			// The leaf value comes back as ContainedObjectClassId and is narrowed to ushort; the
			// displayed text is not used.
			expr->bc1 = (uint16_t)node.FindNode("Bc1").ContainedObjectClassId;

			H_Line3DDefinition * * Lineptr_;
			Lineptr_ = &expr->Line;
			HN_Line3DDefinition_Mapper _Line = new HN_Line3DDefinition_Mapper();
			// The Line field is repointed to the address held by the line's child node. The struct
			// then refers to that H_Line3DDefinition, and the mapper fills it in place.
			IntPtr Lineptr = ((ICompositeNode)((ICompositeNode)node.FindNode("Line")).Children[0]).ObjectPointer;
			*Lineptr_ = (H_Line3DDefinition*)Lineptr.ToPointer();
			_Line.GetObject(*Lineptr_, (ICompositeNode)((ICompositeNode)node.FindNode("Line")).Children[0]);
			HN_Point3DDefinition_Mapper _Direction = new HN_Point3DDefinition_Mapper();
			IntPtr Directionptr = ((ICompositeNode)((ICompositeNode)node.FindNode("Direction")).Children[0]).ObjectPointer;
			// The copy must come before the point mapper runs; in the reverse order the raw copy
			// would overwrite the values the mapper writes back.
			expr->Direction = *(H_Point3DDefinition*)Directionptr.ToPointer();
			_Direction.GetObject(&expr->Direction, (ICompositeNode)((ICompositeNode)node.FindNode("Direction")).Children[0]);

		}
	}
}
