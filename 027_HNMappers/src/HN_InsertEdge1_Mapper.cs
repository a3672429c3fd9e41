/*
 * Builds a seven-node tree for an H_InsertEdge1 struct and writes the tree back into it. The edge
 * id and the two node ids go to their own expression mappers as composites. The two signed edge
 * codes and the two unsigned method codes become leaves that hold the raw value and its decimal
 * text. GetObject looks up each child by field name and reads the small integers back from the
 * leaf's ContainedObjectClassId.
 */
namespace HN_Mappers
{
	using System;
	using Kernel;
	using Object;
	using unvol;
	using HMerge.Base;
	using int8_t = System.SByte;
	using uint8_t = System.Byte;

	public unsafe class HN_InsertEdge1_Mapper
	{
		public HN_InsertEdge1_Mapper()
		{
		}

		public INode[] GetComposite(H_InsertEdge1 * expr, string key)
		{
			INode[] retVal = new INode[7];

			unchecked
			{				
				// The edge id uses the modify-id mapper, not the node-id mapper used for the two
				// node ids.
				HN_ModifyIdExpression_Mapper _H_EdgeIdExpression = new HN_ModifyIdExpression_Mapper() ;
				retVal[0] = new CompositeNode(key + "HN_InsertEdge1_Mapper" + "H_EdgeIdExpression", "Edge number", _H_EdgeIdExpression.GetComposite(&expr->H_EdgeIdExpression, key + "HN_InsertEdge1_Mapper" + "H_EdgeIdExpression"))	;

				HN_NodeIdExpression_Mapper _H_NodeIdExpression0 = new HN_NodeIdExpression_Mapper();
				retVal[1] = new CompositeNode(key + "HN_InsertEdge1_Mapper" + "H_NodeIdExpression0", "Node number0", _H_NodeIdExpression0.GetComposite(&expr->H_NodeIdExpression0, key + "HN_InsertEdge1_Mapper" + "H_NodeIdExpression0"));

				HN_NodeIdExpression_Mapper _H_NodeIdExpression1 = new HN_NodeIdExpression_Mapper();
				retVal[2] = new CompositeNode(key + "HN_InsertEdge1_Mapper" + "H_NodeIdExpression1", "Node number1", _H_NodeIdExpression1.GetComposite(&expr->H_NodeIdExpression1, key + "HN_InsertEdge1_Mapper" + "H_NodeIdExpression1"));

				// The sbyte is passed to the leaf as a number and is also rendered as text; for
				// example -3 becomes the string "-3".
				int8_t Node0EdgeCode = expr->Node0EdgeCode;
				int8_t* Node0EdgeCodeptr_ = (int8_t*)&expr->Node0EdgeCode;
				string Node0EdgeCode_tag_ = "Node0EdgeCode";
				string Node0EdgeCode_strValue_ = (Node0EdgeCode).ToString();
				// Leaf keys put a space between the mapper name and the tag, unlike the composite
				// keys above.
				retVal[3] = new LeafNode(key + "HN_InsertEdge1_Mapper " + Node0EdgeCode_tag_, Node0EdgeCode_tag_, *Node0EdgeCodeptr_, Node0EdgeCode_strValue_);

				int8_t Node1EdgeCode = expr->Node1EdgeCode;
				int8_t* Node1EdgeCodeptr_ = (int8_t*)&expr->Node1EdgeCode;
				string Node1EdgeCode_tag_ = "Node1EdgeCode";
				string Node1EdgeCode_strValue_ = (Node1EdgeCode).ToString();
				retVal[4] = new LeafNode(key + "HN_InsertEdge1_Mapper " + Node1EdgeCode_tag_, Node1EdgeCode_tag_, *Node1EdgeCodeptr_, Node1EdgeCode_strValue_);

				// Method codes are unsigned bytes, so a stored 255 shows as "255" rather than -1.
				uint8_t H_NodeMethodCode0 = expr->H_NodeMethodCode0;
				uint8_t* H_NodeMethodCode0ptr_ = (uint8_t*)&expr->H_NodeMethodCode0;
				string H_NodeMethodCode0_tag_ = "H_NodeMethodCode0";
				string H_NodeMethodCode0_strValue_ = (H_NodeMethodCode0).ToString();
				retVal[5] = new LeafNode(key + "HN_InsertEdge1_Mapper " + H_NodeMethodCode0_tag_, H_NodeMethodCode0_tag_, *H_NodeMethodCode0ptr_, H_NodeMethodCode0_strValue_);

				uint8_t H_NodeMethodCode1 = expr->H_NodeMethodCode1;
				uint8_t* H_NodeMethodCode1ptr_ = (uint8_t*)&expr->H_NodeMethodCode1;
				string H_NodeMethodCode1_tag_ = "H_NodeMethodCode1";
				string H_NodeMethodCode1_strValue_ = (H_NodeMethodCode1).ToString();
				retVal[6] = new LeafNode(key + "HN_InsertEdge1_Mapper " + H_NodeMethodCode1_tag_, H_NodeMethodCode1_tag_, *H_NodeMethodCode1ptr_, H_NodeMethodCode1_strValue_);

			}

			return retVal;

		}
		public void GetObject(H_InsertEdge1 * expr, ICompositeNode node)
		{
			HN_ModifyIdExpression_Mapper _H_EdgeIdExpression = new HN_ModifyIdExpression_Mapper();
			_H_EdgeIdExpression.GetObject(&expr->H_EdgeIdExpression, (ICompositeNode)node.FindNode("H_EdgeIdExpression"));
			HN_NodeIdExpression_Mapper _H_NodeIdExpression0 = new HN_NodeIdExpression_Mapper();
			_H_NodeIdExpression0.GetObject(&expr->H_NodeIdExpression0, (ICompositeNode)node.FindNode("H_NodeIdExpression0"));
			HN_NodeIdExpression_Mapper _H_NodeIdExpression1 = new HN_NodeIdExpression_Mapper();
			_H_NodeIdExpression1.GetObject(&expr->H_NodeIdExpression1, (ICompositeNode)node.FindNode("H_NodeIdExpression1"));

			// The raw value comes back from ContainedObjectClassId and the cast narrows it to
			// sbyte; the displayed text is ignored.
			int8_t Node0EdgeCode = (sbyte)node.FindNode("Node0EdgeCode").ContainedObjectClassId;
			expr->Node0EdgeCode = Node0EdgeCode;
			int8_t Node1EdgeCode = (sbyte)node.FindNode("Node1EdgeCode").ContainedObjectClassId;
			expr->Node1EdgeCode = Node1EdgeCode;
			// Casting to byte restores the unsigned field, so a value stored from a byte, such as
			// 200, round-trips unchanged.
			uint8_t H_NodeMethodCode0 = (byte)node.FindNode("H_NodeMethodCode0").ContainedObjectClassId;
			expr->H_NodeMethodCode0 = H_NodeMethodCode0;
			uint8_t H_NodeMethodCode1 = (byte)node.FindNode("H_NodeMethodCode1").ContainedObjectClassId;
			expr->H_NodeMethodCode1 = H_NodeMethodCode1;

		}
	}
}
