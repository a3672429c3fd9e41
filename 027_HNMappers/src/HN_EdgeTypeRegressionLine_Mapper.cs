/*
 * Maps an edge-type regression line to a persistence leaf and an ID composite from
 * HN_VariableDbTypIdExpression_Mapper, and GetObject writes both back by node name. The ID keys
 * join the prefix and varexpr with a dot, and GetObject searches for varexpr.
 */
using System.Windows.Forms;
using HMerge.Base;

namespace HN_Mappers
{
	//************************************************
	// Abstract :	Mapping for entity HN_EdgeTypeRegressionLine
	//************************************************

	public class HN_EdgeTypeRegressionLine_Mapper
	{
		public HN_EdgeTypeRegressionLine_Mapper()
		{
		}


		unsafe public INode[] GetComposite(H_EdgeTypeRegressionLine* expr, string key)
		{
			INode[] l =  new INode[2];

			string s;

			HN_VariableDbTypIdExpression_Mapper RegressionLine_Mapper = new HN_VariableDbTypIdExpression_Mapper();

			// Only an IsPersistent value of exactly 1 reads as "True", while 0 or 2 show "False";
			// the leaf still keeps the raw value.
			if (HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)) == 1)
				s = "True";
			else
				s = "False";

			l[0] =  new LeafNode(key + "HN_EdgeTypeRegressionLine_Mapper" + "IsPersistent", "Is persistent", HMerge.PermanentExtension.IsPersistent(HMerge.PermanentExtension.ispersistent(expr)),  s);

			l[1] =  new CompositeNode(key + "HN_EdgeTypeRegressionLine_Mapper.varexpr", "ID", (RegressionLine_Mapper.GetComposite(PermanentExtension.varexpr(expr), key + "HN_EdgeTypeRegressionLine_Mapper.varexpr" )));

			return l;
		}

		unsafe public void GetObject(H_EdgeTypeRegressionLine* expr,  HMerge.Base.ICompositeNode node)
		{
			HN_VariableDbTypIdExpression_Mapper RegressionLine_Mapper = new HN_VariableDbTypIdExpression_Mapper();

			// The class id is narrowed to a byte before it is stored, so only its low eight bits
			// survive.
			PermanentExtension.IsPersistent(PermanentExtension.ispersistent(expr),  (byte)node.FindNode("IsPersistent").ContainedObjectClassId);

			RegressionLine_Mapper.GetObject(PermanentExtension.varexpr(expr), (ICompositeNode)node.FindNode("varexpr"));
		}

	}
}
