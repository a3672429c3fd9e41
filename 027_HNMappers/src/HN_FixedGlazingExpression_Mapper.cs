/*
 * Turns a fixed glazing variant into a composite node for the tree. The variant is an H_PtrC that
 * pairs a type with a pointer. The variant's type picks the layout: a variable name, a glass table
 * expression, or an empty node for any other type. Each composite records the variant's address as
 * its object pointer. GetObject later copies the variant found at that address into a target
 * record.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_FixedGlazingExpression_Mapper
	{
		public HN_FixedGlazingExpression_Mapper()
		{
		}

		/// <summary>
		/// Builds a composite with a single leaf that holds the variable name. For key "K", both
		/// the composite and its leaf get the key
		/// "K.H_FixedGlazingVariable.H_FixedGlazingVariable".
		/// </summary>
		private unsafe ICompositeNode GetCompositeH_FixedGlazingVariable(H_FixedGlazingVariable* expr, String key)
		{
			key = key + ".H_FixedGlazingVariable.";
			ICompositeNode node;
			INode[] nodes = new INode[0];

			node = new CompositeNode(key + "H_FixedGlazingVariable", "Fixed glazing Variable", nodes);

			node.ContainedObjectClassId = (int)ClassIds.H_FIXEDGLAZINGVARIABLE;


			// Parameter:H_String*
			// Node: LeafNode
			node.Children.Add(new LeafNode(key + "H_FixedGlazingVariable", "Glazing variable", new string(expr->VariableName)));
			return node;
		}

		private unsafe ICompositeNode GetCompositeH_GlassTableExpression(H_GlassTableExpression* expr, String key)
		{
			// The children are, in order, the database type id as a nested "Number" composite, the
			// total thickness and the glass composition.
			key = key + ".H_GlassTableExpression.";
			ICompositeNode node;
			INode[] nodes = new INode[0];

			node = new CompositeNode(key + "H_GlassTableExpression", "Glass table expression", nodes);

			node.ContainedObjectClassId = (int)ClassIds.H_GLASSTABLEEXPRESSION;

			HN_DbTypeIdExpression_Mapper hN_DbTypeIdExpression_Mapper = new HN_DbTypeIdExpression_Mapper();


			// Parameter:H_DbTypeIdExpression*
			// Node: CompositeNode
			String key1;
			key1 = "Number";
			node.Children.Add(new CompositeNode(key + key1, key1,
                hN_DbTypeIdExpression_Mapper.GetComposite(expr->GlassTabelTypeExpression, key + "dbExprMapper")));

			

			// Parameter:H_String*
			// Node: LeafNode
			node.Children.Add(new LeafNode(key + "TotalThickness", "Total thickness", new string(expr->Thickness)));

			// Parameter:H_String*
			// Node: LeafNode
			node.Children.Add(new LeafNode(key + "GlassComposition", "Glass composition", new string(expr->Composition)));

			return node;
		}

		/// <summary>
		/// The node of the expression that the variant holds, by the variant's type; the node keeps the
		/// variant's address.
		/// </summary>
		public unsafe INode GetComposite(H_PtrC* expr, String key)
		{
		    ICompositeNode node;
		    switch (expr->FixedGlazingExpressionType)
		    {
		    case FixedGlazingExpressionType.FG_EXPRESSION:
		        node = GetCompositeH_FixedGlazingVariable((H_FixedGlazingVariable*)expr->Ptr, key);
		        break;
		    case FixedGlazingExpressionType.FG_GLASSTABLE:
		        node = GetCompositeH_GlassTableExpression((H_GlassTableExpression*)expr->Ptr, key);
		        break;
		    default:
		        // Types other than FG_EXPRESSION and FG_GLASSTABLE get a childless composite, so
		        // their payload is not shown.
		        node = new CompositeNode(key + ".FixedGlazing", "Fixed glazing", new INode[0]);
		        break;
		    }
		    // This is set after the switch, so every branch, including the default, carries the
		    // variant's address for GetObject.
		    node.ObjectPointer = new IntPtr(expr);
		    return node;
		}

		/// <summary>
		/// Takes over the variant that the merged node points to.
		/// </summary>
		public unsafe void GetObject(H_FixedGlazingExpressionC* expr, ICompositeNode node)
		{
		    *(H_PtrC*)&expr->FixedGlazing = *(H_PtrC*)node.ObjectPointer.ToPointer();
		}
	}
}
