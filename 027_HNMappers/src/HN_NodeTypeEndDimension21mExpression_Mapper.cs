// HN_NodeTypeEndDimension21mExpression_Mapper.cs
using System;
using HMerge.Base;

namespace HN_Mappers
{
	/// <summary>
	/// Maps an H_NodeTypeEndDimension21mExpression record to one Line composite and passes an
	/// edited line back into the record.
	/// </summary>
	public class HN_NodeTypeEndDimension21mExpression_Mapper
	{
		public HN_NodeTypeEndDimension21mExpression_Mapper()
		{
		}
		public unsafe INode[] GetComposite(H_NodeTypeEndDimension21mExpression* expr, string key)
		{
			INode[] nodes = new INode[1];
			INode[] lineChildren;
			H_NodeTypeStraightLine3Expression** lineField;
			HN_NodeTypeStraightLine3Expression_Mapper hn_NodeTypeStraightLine3Expression_Mapper;

			hn_NodeTypeStraightLine3Expression_Mapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			lineField = H.fxx(expr);

			lineChildren = new INode[1];
			// The line the record points to is passed on as a long address; the child key and the
			// composite key both end in "line".
			lineChildren[0] = hn_NodeTypeStraightLine3Expression_Mapper.GetComposite((long)(*lineField), key + typeof(HN_NodeTypeEndDimension21mExpression_Mapper).Name + "line");
			nodes[0] = new CompositeNode(key + typeof(HN_NodeTypeEndDimension21mExpression_Mapper).Name + "line", "Line", lineChildren);
			return nodes;
		}
		public unsafe void GetObject(H_NodeTypeEndDimension21mExpression* expr, ICompositeNode node)
		{
			HN_NodeTypeStraightLine3Expression_Mapper hn_NodeTypeStraightLine3Expression_Mapper;
			H_NodeTypeStraightLine3Expression** lineField;
			IntPtr linePointer;
			hn_NodeTypeStraightLine3Expression_Mapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			// The new line is the object pointer of the first child under "line". It passes
			// through H.fsv before H.gas receives it together with the record.
			linePointer = ((ICompositeNode)node.FindNode("line")).Children[0].ObjectPointer;
			H.gas(expr, H.fsv((H_NodeTypeStraightLine3Expression*)linePointer.ToPointer()));

			// The pointer is read only after H.gas has run, so the child mapper works on the line
			// the record refers to after that call.
			lineField = H.fxx(expr);
			hn_NodeTypeStraightLine3Expression_Mapper.GetObject((long)(*lineField), (ICompositeNode)((ICompositeNode)node.FindNode("line")).Children[0]);
		}
	}
}
