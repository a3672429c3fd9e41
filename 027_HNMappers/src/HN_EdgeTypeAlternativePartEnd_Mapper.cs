/*
 * Maps an alternative part end of an edge type to twelve nodes and writes them back. GetComposite
 * emits, in a fixed order, four byte part codes, the offset as a nested double expression, three
 * integer flags and four byte size-equation codes. GetObject restores the same fields by node
 * name. Every key is key plus HN_EdgeTypeAlternativePartEnd_Mapper plus a field name, and
 * GetObject searches for those field names, so the two methods must change together.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeAlternativePartEnd
	//************************************************

	public class HN_EdgeTypeAlternativePartEnd_Mapper
	{
		public HN_EdgeTypeAlternativePartEnd_Mapper()
		{
		}

		unsafe public INode[] GetComposite(H_EdgeTypeAlternativePartEnd* expr, string key)
		{
			// All twelve slots are filled below, so adding a field means growing this size as
			// well.
			INode[] l =  new INode[12];

			//code1
			byte* pc = (byte*)HMerge.PermanentExtension.partCode1(HMerge.PermanentExtension.partcodes(expr));

			// Each part code is read through a byte pointer, so the leaf holds a value from 0 to
			// 255 and shows it as decimal text; for example, 7 shows as "7".
			l[0] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "Code1", "Edge part code 1", *pc, (*pc).ToString());

			//code2
			pc = (byte*)HMerge.PermanentExtension.partCode2(HMerge.PermanentExtension.partcodes(expr));

			l[1] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "Code2", "Edge part code 2", *pc, (*pc).ToString());

			//oppcode1
			pc = (byte*)HMerge.PermanentExtension.oppPartCode1(HMerge.PermanentExtension.oppositepartcodes(expr));

			// The opposite codes come from a separate block of the entity and are read the same
			// way as the part codes.
			l[2] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "OppCode1", "Opposite Edge part code 1", *pc, (*pc).ToString());

			//oppcode2
			pc = (byte*)HMerge.PermanentExtension.oppPartCode2(HMerge.PermanentExtension.oppositepartcodes(expr));

			l[3] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "OppCode2", "Opposite Edge part code 2", *pc, (*pc).ToString());


			//offset
			HN_DblExpression_Mapper Offset_Mapper = new HN_DblExpression_Mapper();
			// The offset stays a composite whose children come from HN_DblExpression_Mapper under
			// a key prefix ending in offset.
			l[4] =  new CompositeNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "offset", "Offset", (Offset_Mapper.GetComposite(PermanentExtension.offset(expr), key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "offset")));


			//m_bWithNotching
			int bWithNotching = HMerge.PermanentExtension.m_bWithNotching(expr);
			// Flags are kept as raw integers rather than turned into True or False, so a stored 2
			// appears as "2".
			l[5] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "m_bWithNotching", "With notching", HMerge.PermanentExtension.m_bWithNotching(expr), bWithNotching.ToString());

			//m_bWithTreatment
			int m_bWithTreatment = HMerge.PermanentExtension.m_bWithTreatment(expr);

			l[6] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "m_bWithTreatment", "With treatment", HMerge.PermanentExtension.m_bWithTreatment(expr), m_bWithTreatment.ToString());

			//m_bWithCuttingPlanes
			int m_bWithCuttingPlanes = HMerge.PermanentExtension.m_bWithCuttingPlanes(expr);

			l[7] = new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "m_bWithCuttingPlanes", "With cutting planes", HMerge.PermanentExtension.m_bWithCuttingPlanes(expr), m_bWithCuttingPlanes.ToString());

			//CodeToNodeCode1
			pc = (byte*)HMerge.PermanentExtension.CodeToNodeCode1(HMerge.PermanentExtension.sizeequations(expr));

			// The four node codes below all come from the same size-equations block, each through
			// its own accessor.
			l[8] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "CodeToNodeCode1", "Code to node 1", *pc, (*pc).ToString());

			//CodeToNodeCode2
			pc = (byte*)HMerge.PermanentExtension.CodeToNodeCode2(HMerge.PermanentExtension.sizeequations(expr));

			l[9] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "CodeToNodeCode2", "Code to node 2", *pc, (*pc).ToString());

			//CodeFromNodeCode1
			pc = (byte*)HMerge.PermanentExtension.CodeFromNodeCode1(HMerge.PermanentExtension.sizeequations(expr));

			l[10] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "CodeFromNodeCode1", "Code from node 1", *pc, (*pc).ToString());

			//CodeFromNodeCode2
			pc = (byte*)HMerge.PermanentExtension.CodeFromNodeCode2(HMerge.PermanentExtension.sizeequations(expr));

			l[11] =  new LeafNode(key + "HN_EdgeTypeAlternativePartEnd_Mapper" + "CodeFromNodeCode2", "Code from node 2", *pc, (*pc).ToString());

			return l;
		}

		unsafe public void GetObject(H_EdgeTypeAlternativePartEnd* expr, HMerge.Base.ICompositeNode compositeNode)
		{

			HMerge.Base.INode test = compositeNode.FindNode("Code1");
			// The class id goes through Int16 and then byte, keeping only the low eight bits in an
			// unchecked context, so 300 becomes 44 and -1 becomes 255.
			Int16 contInt16 = (Int16)test.ContainedObjectClassId;

			// The value is written through the same accessor GetComposite read from, so a round
			// trip reproduces the byte.
			byte* pc =  (byte*)HMerge.PermanentExtension.partCode1(HMerge.PermanentExtension.partcodes(expr));
			*pc = (byte)contInt16;

			test = compositeNode.FindNode("Code2");
			contInt16 = (Int16)test.ContainedObjectClassId;
			pc = (byte*)HMerge.PermanentExtension.partCode2(HMerge.PermanentExtension.partcodes(expr));
			*pc = (byte)contInt16;


			test = compositeNode.FindNode("OppCode1");
			contInt16 = (Int16)test.ContainedObjectClassId;
			pc = (byte*)HMerge.PermanentExtension.oppPartCode1(HMerge.PermanentExtension.oppositepartcodes(expr));
			*pc = (byte)contInt16;

			test = compositeNode.FindNode("OppCode2");
			contInt16 = (Int16)test.ContainedObjectClassId;
			pc = (byte*)HMerge.PermanentExtension.oppPartCode2(HMerge.PermanentExtension.oppositepartcodes(expr));
			*pc = (byte)contInt16;

			HN_DblExpression_Mapper Length_Mapper = new HN_DblExpression_Mapper();
			// The offset node must be a composite; its children go to HN_DblExpression_Mapper
			// together with the native offset field.
			Length_Mapper.GetObject((HMerge.Base.ICompositeNode)compositeNode.FindNode("offset"), HMerge.PermanentExtension.offset(expr));

			// The flags are written straight from the class id, without the byte narrowing used
			// for the codes.
			HMerge.PermanentExtension.m_bWithNotching(expr, compositeNode.FindNode("m_bWithNotching").ContainedObjectClassId);
			HMerge.PermanentExtension.m_bWithTreatment(expr, compositeNode.FindNode("m_bWithTreatment").ContainedObjectClassId);
			HMerge.PermanentExtension.m_bWithCuttingPlanes(expr, compositeNode.FindNode("m_bWithCuttingPlanes").ContainedObjectClassId);

			// The size-equation codes are restored last, in the same order GetComposite emitted
			// them, one byte each, narrowed like the part codes.
			test = compositeNode.FindNode("CodeToNodeCode1");
			contInt16 = (Int16)test.ContainedObjectClassId;
			pc =  (byte*)HMerge.PermanentExtension.CodeToNodeCode1(HMerge.PermanentExtension.sizeequations(expr));
			*pc = (byte)contInt16;

			test = compositeNode.FindNode("CodeToNodeCode2");
			contInt16 = (Int16)test.ContainedObjectClassId;
			pc =  (byte*)HMerge.PermanentExtension.CodeToNodeCode2(HMerge.PermanentExtension.sizeequations(expr));
			*pc = (byte)contInt16;

			test = compositeNode.FindNode("CodeFromNodeCode1");
			contInt16 = (Int16)test.ContainedObjectClassId;
			pc =  (byte*)HMerge.PermanentExtension.CodeFromNodeCode1(HMerge.PermanentExtension.sizeequations(expr));
			*pc = (byte)contInt16;

			test = compositeNode.FindNode("CodeFromNodeCode2");
			contInt16 = (Int16)test.ContainedObjectClassId;
			pc =  (byte*)HMerge.PermanentExtension.CodeFromNodeCode2(HMerge.PermanentExtension.sizeequations(expr));
			*pc = (byte)contInt16;
		}
	}
}
