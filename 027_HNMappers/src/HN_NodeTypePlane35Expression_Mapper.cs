/*
 * Maps an H_NodeTypePlane35Expression, made of a straight line and a point, to two group nodes
 * named Line and Point, and back. GetComposite fills each group with one child from
 * HN_NodeTypeStraightLine3Expression_Mapper or HN_NodeTypePoint3Expression_Mapper. GetObject looks
 * the groups up by name, hands the ObjectPointer of each group's first child to Module1, and only
 * then runs the nested mappers on those children.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Drawing;
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypePlane35Expression_Mapper
	{


		public HN_NodeTypePlane35Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypePlane35Expression* expr, string key)
		{

			INode[] Snodes = new INode[2];
			string _Line;
			
			INode[] _LineChildren;
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			_LineChildren = new INode[1] ;
			// The line and point are dereferenced here, so the pointers returned by Module1.fyz
			// and Module1.fza must be valid when GetComposite is called.
			_LineChildren[0] = lineMapper.GetComposite(*Module1.fyz(expr), key + "HN_NodeTypePlane35Expression_Mapper" + "Line");
			
			_Line = "Line";
			Snodes[0] = new CompositeNode(key + "HN_NodeTypePlane35Expression_Mapper" +_Line, _Line
			, _LineChildren);

			string _Point;
			
			INode[] _PointChildren;
			
			HN_NodeTypePoint3Expression_Mapper pointMapper = new HN_NodeTypePoint3Expression_Mapper();
			_PointChildren = new INode[1] ;
			_PointChildren[0] = pointMapper.GetComposite(*Module1.fza(expr), key + "HN_NodeTypePlane35Expression_Mapper" + "Point");
			
			_Point = "Point";
			Snodes[1] = new CompositeNode(key + "HN_NodeTypePlane35Expression_Mapper" +_Point, _Point
			, _PointChildren);

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypePlane35Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypeStraightLine3Expression_Mapper lineMapper = new HN_NodeTypeStraightLine3Expression_Mapper();
			var _Line = (ICompositeNode)node.FindNode("Line");
			var Line = _Line.Children[0].ObjectPointer;
			
			// The ObjectPointer is reinterpreted as an H_NodeTypeStraightLine3Expression pointer,
			// so the Line group's first child must carry one of that type.
			Module1.geu(expr, Module1.fsv((H_NodeTypeStraightLine3Expression*)Line.ToPointer()));
			HN_NodeTypePoint3Expression_Mapper pointMapper = new HN_NodeTypePoint3Expression_Mapper();
			var _Point = (ICompositeNode)node.FindNode("Point");
			var Point = _Point.Children[0].ObjectPointer;
			
			Module1.gev(expr, Module1.fwc((H_NodeTypePoint3Expression*)Point.ToPointer()));
			// The nested updates follow both Module1 calls, so the dereferenced line and point are
			// read after geu and gev have run.
			lineMapper.GetObject(*Module1.fyz(expr), (ICompositeNode)_Line.Children[0]);

			pointMapper.GetObject(*Module1.fza(expr), (ICompositeNode)_Point.Children[0]);
		}
	}
}
