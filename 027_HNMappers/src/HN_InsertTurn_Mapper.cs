/*
 * Builds the composite for a turn insert by reading it through the HP_InsertFixed accessors on a
 * cast pointer. There are five leaves, for code, insertion point, rotation and mirror flag, under
 * a composite that keeps the insert's address. Unlike the fixed insert mapper, the leaves carry no
 * field addresses and no lists are mapped. GetObject returns null.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InsertTurn_Mapper
	{
		private String CompositeItemCode;

		public HN_InsertTurn_Mapper()
		{
		}

		public unsafe ICompositeNode GetComposite(HP_InsertTurn* expr, String key)
		{
			// A null insert gives a null node.
			if(expr == null)
				return null;

			INode[] nodes;
			String key2;
			

			String tmp;
			Byte tmp2;
			tmp = new String(HP_InsertFixed.GetName((HP_InsertFixed*)expr));
			tmp2 = HP_InsertFixed.GetCode((HP_InsertFixed*)expr);

			// For key "A." and name "W1", the key is "A.HN_InsertFixed_Mapper.W1". Each leaf adds
			// a dotted suffix, such as ".Rotation".
			key = key + ("HN_InsertFixed_Mapper." + tmp);
			nodes = new INode[5];


			// Parameter:char
			// Node: LeafNode
			Byte tmp12 = HP_InsertFixed.GetCode((HP_InsertFixed*)expr);
			nodes[0] = new LeafNode(key + "." + tmp2.ToString(), "Code", tmp12.ToString());



			// Parameter:DOUBLE
			// Node: LeafNode
			key2 = ".InsertionPoint.X";
			
			Double tmp1;
			tmp1 = *HP_InsertFixed.GetXInsertionPoint((HP_InsertFixed*)expr);
			nodes[1] = new LeafNode(key + key2, "Insertion point x", tmp1.ToString());



			// Parameter:DOUBLE
			// Node: LeafNode
			key2 = ".InsertionPoint.Y";
		
			tmp1 = *HP_InsertFixed.GetYInsertionPoint((HP_InsertFixed*)expr); 
			nodes[2] = new LeafNode(key + key2, "Insertion point y", tmp1.ToString());
		

			// Parameter:DOUBLE
			// Node: LeafNode
			key2 = ".Rotation";
			
			tmp1 = *HP_InsertFixed.GetRotation((HP_InsertFixed*)expr);
			nodes[3] = new LeafNode(key + key2, "Rotation", tmp1.ToString());
			

			// Parameter:char
			// Node: LeafNode
			key2 = ".Mirror";
			
			String imageName;
			// Only a stored 1 shows "yes".
			if (HP_InsertFixed.GetIsMirrored((HP_InsertFixed*)expr) == 1)
			{
				imageName = "yes";
			}
			else
			{
				imageName = "no";
			}
			nodes[4] = new LeafNode(key + key2, "Mirrored", imageName);
			

			return new CompositeNode(key, new string(HP_InsertFixed.GetName((HP_InsertFixed*)expr)),
				new IntPtr(expr), nodes);

		}

		public unsafe HP_InsertTurn* GetObject(ICompositeNode node)
		{
			return null;
		}		
	}
}
