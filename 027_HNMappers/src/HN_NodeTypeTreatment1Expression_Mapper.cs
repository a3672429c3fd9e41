/*
 * Maps an H_NodeTypeTreatment1Expression, made of four plane expressions, to four group nodes and
 * back. GetComposite builds Separate 1, Separate 2, End 1 and End 2 groups, each holding one child
 * from a single HN_NodeTypePlane3Expression_Mapper. GetObject finds the groups by name and passes
 * the ObjectPointer of each group's first child to Module1, in the order Separate1, Separate2,
 * end1, end2. Only after all four calls does it run the plane mapper on each child.
 */
using HMerge.Base;

namespace HN_Mappers
{
	using System.Windows.Forms;
	using HMerge.Controller;
	using HNLib;
	using HMerge.Base;

	public class HN_NodeTypeTreatment1Expression_Mapper
	{


		public HN_NodeTypeTreatment1Expression_Mapper()
		{
		}
		

		public unsafe INode[] GetComposite(H_NodeTypeTreatment1Expression* expr, string key)
		{

			// Snodes has exactly four slots, one per plane group, so adding a plane means growing
			// this array as well.
			INode[] Snodes = new INode[4];
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			string _Separate;
			
			INode[] _SeparateChildren;
			
			_SeparateChildren = new INode[1] ;
			// The keys end in "Separate1", "Separate2", "end1" and "end2", the same strings
			// GetObject passes to FindNode. The display labels add a space and capitals.
			_SeparateChildren[0] = planeMapper.GetComposite(*Module1.fzl(expr), key + "HN_NodeTypeTreatment1Expression_Mapper" + "Separate1");
			
			_Separate = "Separate1";
			Snodes[0] = new CompositeNode(key + "HN_NodeTypeTreatment1Expression_Mapper" +_Separate, "Separate 1"
			, _SeparateChildren);

			string _Separate2;
			
			INode[] _Separate2Children;
			
			
			_Separate2Children = new INode[1] ;
			_Separate2Children[0] = planeMapper.GetComposite(*Module1.fzm(expr), key + "HN_NodeTypeTreatment1Expression_Mapper" + "Separate2");
			
			_Separate2 = "Separate2";
			Snodes[1] = new CompositeNode(key + "HN_NodeTypeTreatment1Expression_Mapper" +_Separate2, "Separate 2"
			, _Separate2Children);

			string _end1;
			
			INode[] _end1Children;
			
			
			_end1Children = new INode[1] ;
			_end1Children[0] = planeMapper.GetComposite(*Module1.fzn(expr), key + "HN_NodeTypeTreatment1Expression_Mapper" + "end1");
			
			_end1 = "end1";
			Snodes[2] = new CompositeNode(key + "HN_NodeTypeTreatment1Expression_Mapper" +_end1, "End 1"
			, _end1Children);

			string _end2;
			
			INode[] _end2Children;
			
			
			_end2Children = new INode[1] ;
			_end2Children[0] = planeMapper.GetComposite(*Module1.fzo(expr), key + "HN_NodeTypeTreatment1Expression_Mapper" + "end2");
			
			_end2 = "end2";
			Snodes[3] = new CompositeNode(key + "HN_NodeTypeTreatment1Expression_Mapper" +_end2, "End 2"
			, _end2Children);

			
			return Snodes;
			


		}
		
		
		public unsafe void GetObject(H_NodeTypeTreatment1Expression* expr, ICompositeNode node)
		{
			
			HN_NodeTypePlane3Expression_Mapper planeMapper = new HN_NodeTypePlane3Expression_Mapper();
			var _Separate = (ICompositeNode)node.FindNode("Separate1");
			// Each group's first child must carry a pointer to an H_NodeTypePlane3Expression,
			// because the value is cast to that type before it reaches Module1.foh.
			var Separate = _Separate.Children[0].ObjectPointer;
			
			Module1.gcm(expr, Module1.foh((H_NodeTypePlane3Expression*)Separate.ToPointer()));
			var _Separate2 = (ICompositeNode)node.FindNode("Separate2");
			var Separate2 = _Separate2.Children[0].ObjectPointer;
			
			Module1.gcn(expr, Module1.foh((H_NodeTypePlane3Expression*)Separate2.ToPointer()));
			var _end1 = (ICompositeNode)node.FindNode("end1");
			var end1 = _end1.Children[0].ObjectPointer;
			
			Module1.gco(expr, Module1.foh((H_NodeTypePlane3Expression*)end1.ToPointer()));
			var _end2 = (ICompositeNode)node.FindNode("end2");
			var end2 = _end2.Children[0].ObjectPointer;
			
			Module1.gcp(expr, Module1.foh((H_NodeTypePlane3Expression*)end2.ToPointer()));
			// The nested updates follow the four Module1 calls, so each plane is read through
			// Module1.fzl, fzm, fzn or fzo only after those calls have run.
			planeMapper.GetObject(*Module1.fzl(expr), (ICompositeNode)_Separate.Children[0]);

			planeMapper.GetObject(*Module1.fzm(expr), (ICompositeNode)_Separate2.Children[0]);

			planeMapper.GetObject(*Module1.fzn(expr), (ICompositeNode)_end1.Children[0]);
			planeMapper.GetObject(*Module1.fzo(expr), (ICompositeNode)_end2.Children[0]);
		}
	}
}
