/*
 * Groups the planes, reference points and variables of a length article part under one composite
 * that keeps the part's address. Each list becomes a child composite that keeps its list's address
 * and holds the nodes of the matching list mapper. GetComposite takes the three lists as separate
 * arguments. GetObject instead writes into the part's own Planes, ReferencePoints and Variables
 * fields, finding the group by the mapper's name and each list by its dotted suffix.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_LengthArticlePart_PlaneReferenceVariable_Mapper
	{
		public HN_LengthArticlePart_PlaneReferenceVariable_Mapper()
		{
		}

		public unsafe ICompositeNode GetComposite(HP_LengthArticlePart* lengthArticlePart, H_Plane2List* PlanesList, H_ReferencePoint2List* RefPointsList, H_ModVariableList* ModVarList, String key)
		{
			// For key "K", the group key is "KHN_LengthArticlePart_PlaneReferenceVariable_Mapper".
			// The children append ".Planes", ".ReferencePoints" and ".Variables".
			key = key + "HN_LengthArticlePart_PlaneReferenceVariable_Mapper";

			CompositeNode location;
			INode[] nodes = new INode[0];
			IntPtr tmp;
			tmp = new IntPtr( lengthArticlePart);

			location = new CompositeNode(key, "Part of Length Article", tmp, nodes);

			HN_Plane2List_Mapper hN_Plane2List_Mapper = new HN_Plane2List_Mapper();
			HN_ReferencePoint2List_Mapper hN_ReferencePoint2List_Mapper = new HN_ReferencePoint2List_Mapper();
			HN_ModVariableList_Mapper hN_ModVariableList_Mapper = new HN_ModVariableList_Mapper();


			// Parameter:H_Plane2List*
			// Node: CompositeNode
			IntPtr tmp2;
			tmp2 = new IntPtr(PlanesList);
			// The list mapper's nodes get their own key prefix, separate from the child
			// composite's key.
			location.Children.Add(new CompositeNode(key + ".Planes", "Planes", tmp2,
                hN_Plane2List_Mapper.GetComposite(PlanesList, key + ".MainPart.Planes.")));
		


			// Parameter:H_ReferencePoint2List*
			// Node: CompositeNode
			IntPtr tmp3;
			tmp3 = new IntPtr(RefPointsList);
			location.Children.Add(new CompositeNode(key + ".ReferencePoints", "Reference poinrts", tmp3,
                hN_ReferencePoint2List_Mapper.GetComposite(RefPointsList, key + "MainPart.ReferencePoints.")));


			// Parameter:H_ModVariableList*
			// Node: CompositeNode
			IntPtr tmp4;
			tmp4 = new IntPtr(ModVarList);
			location.Children.Add(new CompositeNode(key + ".Variables", "Variables", tmp4, hN_ModVariableList_Mapper.GetComposite(ModVarList,
                key + ".MainPart.Variables.")));
		

			return location;
		}

		public unsafe void GetObject(HP_LengthArticlePart* lengthArticlePart, ICompositeNode node)
		{
			HN_Plane2List_Mapper hN_Plane2List_Mapper = new HN_Plane2List_Mapper();
			HN_ReferencePoint2List_Mapper hN_ReferencePoint2List_Mapper = new HN_ReferencePoint2List_Mapper();
			HN_ModVariableList_Mapper hN_ModVariableList_Mapper = new HN_ModVariableList_Mapper();
			
			
			String key;
			ICompositeNode location;
			key = "HN_LengthArticlePart_PlaneReferenceVariable_Mapper";
			// The group is looked up by the mapper name alone, without the key prefix that
			// GetComposite used.
			location = (ICompositeNode)node.FindNode(key);


			// Parameter:HP_LengthArticlePart*
			// Node: CompositeNode

			IntPtr tmpPtr;
			tmpPtr = location.ObjectPointer;

			// Each list is written in place from the child with the matching suffix.
			hN_Plane2List_Mapper.GetObject(lengthArticlePart->Planes, (ICompositeNode)location.FindNode(".Planes"));
			hN_ReferencePoint2List_Mapper.GetObject(lengthArticlePart->ReferencePoints, (ICompositeNode)location.FindNode(".ReferencePoints"));
			hN_ModVariableList_Mapper.GetObject(lengthArticlePart->Variables, (ICompositeNode)location.FindNode(".Variables"));
		}
	}
}
