using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	/// <summary>
	/// Maps a treatment through the mapper of its own class.
	/// </summary>
	public class HN_NodeTypeTreatmentExpression_Mapper
	{
		public HN_NodeTypeTreatmentExpression_Mapper()
		{
		}

		/// <summary>
		/// The nodes of the record's own treatment class, under one composite that keeps the record's address.
		/// </summary>
		public unsafe INode GetComposite(H_NodeTypeTreatmentExpression* expr, string key)
		{
		    string mapperKey = key + "HN_NodeTypeTreatmentExpression_Mapper";
		    System.Collections.Generic.List<INode> nodes = new System.Collections.Generic.List<INode>(Module1.ToNodesOfClass(expr, null, mapperKey));
		    return new CompositeNode(mapperKey, "Treatment", new IntPtr(expr), nodes.ToArray());
		}

		public unsafe void GetObject(H_NodeTypeTreatmentExpression* expr, ICompositeNode node)
		{
		    Module1.ToObjectOfClass(expr, null, node);
		}
	}
}
