/*
 * Builds the tree node for a fixed insert. It is a composite that carries the insert's address.
 * Its children are leaves for the code, insertion point, rotation, mirror flag and three
 * automatism flags, followed by composites for the plane, reference point and variable allocation
 * lists. Every leaf and list composite keeps the address of the field it shows, so a merge can
 * write through it. Before the lists are mapped, the automatism flags are cleared and the
 * coordinate transforms updated; afterwards the flags are put back.
 */
using System;
using Common;
using HMerge.Base;
using System.Windows.Forms;

namespace HN_Mappers
{
	public class HN_InsertFixed_Mapper
	{
		private String CompositeItemCode;

		public HN_InsertFixed_Mapper()
		{
		}

		public unsafe ICompositeNode GetComposite(HP_InsertFixed* expr, String key)
		{
			// A null insert gives a null node rather than an empty composite.
			if(expr == null)
				return null;
			
			CompositeNode location;
			INode[] nodes;

			HN_CoTrList_Mapper hN_CoTrList_Mapper = new HN_CoTrList_Mapper();
			CompositeNode subLocation;
			String key1;
			String key2;
			String key3;

			bool GetAutoPlanesRefTmp;
			bool GetInsertYRefTmp;
			bool GetAutoVariablesRefTmp;

			IntPtr insertPointer;

			// The name is appended twice: once here with a dot and once below. For key "A." and
			// name "W1", the key becomes "A.W1.W1".
			key = key + String.Format("{0}.",  new string(HP_InsertFixed.GetName(expr)));
			nodes = new INode[5];


			insertPointer = new IntPtr(expr);


			// Parameter:char
			// Node: LeafNode

			String tmp1;
			Byte tmp2;
			tmp1 = new String(HP_InsertFixed.GetName(expr));
			tmp2 = HP_InsertFixed.GetCode(expr);
			key = key +  tmp1;

			key1 = tmp2.ToString();
			IntPtr tmpPtr;
			tmpPtr = new IntPtr(&expr->Code);
			// With that key and code 5, the code leaf's key is "A.W1.W1.5". The other leaves
			// append their part name with no dot, as in "A.W1.W1InsertionPoint.X".
			nodes[0] = new LeafNode(key + "." + key1, "Code", tmp2.ToString(), tmpPtr);
			


			// Parameter:DOUBLE
			// Node: LeafNode
			key3 = "InsertionPoint.X";

			Double tmp;
			IntPtr tmpPtr2;


			tmp = *HP_InsertFixed.GetXInsertionPoint(expr);
			tmpPtr2 = new IntPtr(&expr->XInsertionPoint);
			nodes[1] = new LeafNode(key + key3, "Insertion point x", tmp.ToString(), tmpPtr2);

			


			// Parameter:DOUBLE
			// Node: LeafNode
			key3 = "InsertionPoint.Y";

		
			tmp = *HP_InsertFixed.GetYInsertionPoint(expr);
			tmpPtr2 = new IntPtr(&expr->YInsertionPoint);
			nodes[2] = new LeafNode(key + key3, "Insertion point y", tmp.ToString(), tmpPtr2);


			// Parameter:DOUBLE
			// Node: LeafNode
			key3 = "Rotation";
	
			tmp = *HP_InsertFixed.GetRotation(expr);
			tmpPtr2 = new IntPtr(&expr->Rotation);
			nodes[3] = new LeafNode(key + key3, "Rotation", tmp.ToString(), tmpPtr2);
			

			// Parameter:char
			// Node: LeafNode
			key3 = "Mirror";
			String imageName;
			// Only a stored 1 shows "yes"; anything else shows "no".
			if (HP_InsertFixed.GetIsMirrored(expr) == 1)
			{
				imageName = "yes";
			}
			else
			{
				imageName = "no";
			}

			tmpPtr2 = new IntPtr(&expr->IsMirrored);
			nodes[4] = new LeafNode(key + key3, "Mirrored", imageName, tmpPtr2);
			

			// The five leaves go in as the composite's initial children. The automatism leaves and
			// the list composites are added after.
			location = new CompositeNode(key, new string(HP_InsertFixed.GetName(expr)), insertPointer, nodes);

			// Parameter:char
			// Node: LeafNode
			key3 = "GetAutoPlanesRef";
		
		
			String temp;
			if (*HP_InsertFixed.GetAutomatism_Planes(expr) == 1)
			{
				temp = "yes";
			}
			else
			{
				temp = "no";
			}
			IntPtr tmpPtr3;
			tmpPtr3 =  new IntPtr(&expr->GetAutoPlanesRef);
			location.Children.Add(new LeafNode(key + key3, "Automatism Planes", temp, tmpPtr3));
		

			// Parameter:char
			// Node: LeafNode
			key3 = "GetInsertYRef";

			IntPtr tmpPtr4;
			if (*HP_InsertFixed.GetAutomatism_ReferencePoints(expr) == 1)
			{
				temp = "yes";
			}
			else
			{
				temp = "no";
			}
			tmpPtr4 = new IntPtr(&expr->GetInsertYRef);
			location.Children.Add(new LeafNode(key + key3, "Automatism Reference Points", temp, tmpPtr4));
			

			// Parameter:char
			// Node: LeafNode
			key3 = "GetAutoVariablesRef";

			IntPtr tmpPtr5;
			if (*HP_InsertFixed.GetAutomatism_Variables(expr) == 1)
			{
				temp = "yes";
			}
			else
			{
				temp = "no";
			}
			tmpPtr5 = new IntPtr(&expr->GetAutoVariablesRef);


			location.Children.Add(new LeafNode(key + key3, "Automatism Variables", temp, tmpPtr5));


			// The flags are saved as booleans so they can be restored after CoTrUpdate runs on the
			// record with all three set to 0.
			GetAutoPlanesRefTmp = (*HP_InsertFixed.GetAutomatism_Planes(expr)) == 1;
			GetInsertYRefTmp = (*HP_InsertFixed.GetAutomatism_ReferencePoints(expr)) == 1;
			GetAutoVariablesRefTmp = (*HP_InsertFixed.GetAutomatism_Variables(expr)) == 1;

			*HP_InsertFixed.GetAutomatism_Planes(expr) = 0;
			*HP_InsertFixed.GetAutomatism_ReferencePoints(expr) = 0;
			*HP_InsertFixed.GetAutomatism_Variables(expr) = 0;

			// CoTrUpdate sees the cleared flags. The allocation lists mapped below are read after
			// this update.
			HP_InsertFixed.CoTrUpdate(expr);

			IntPtr tmpPtr6;
			// Parameter:HP_InsertFixed*
			// Node: CompositeNode
			key2 = "PlanesAllocation";
			
			tmpPtr6 = new IntPtr(&expr->CoordinateTransformPlaneAllocationListPtr);
			// The plane and reference point lists are mapped with true as the last argument; the
			// variable list is mapped with false.
			subLocation = new CompositeNode(key + key2, "Planes Allocation", tmpPtr6,
				hN_CoTrList_Mapper.GetComposite(expr->CoordinateTransformPlaneAllocationListPtr, key + key2, true));
			location.Children.Add(subLocation);



			// Parameter:HP_InsertFixed*
			// Node: CompositeNode
			key2 = "ReferencePoints";

			IntPtr tmpPtr7;
			tmpPtr7 = new IntPtr(&expr->CoordinateTransformReferencePointAllocationListPtr);
			subLocation = new CompositeNode(key + key2, "Reference Points Allocation", tmpPtr7,
				hN_CoTrList_Mapper.GetComposite(expr->CoordinateTransformReferencePointAllocationListPtr, key + key2, true));
			location.Children.Add(subLocation);



			// Parameter:HP_InsertFixed*
			// Node: CompositeNode
			key2 = "VariablesAllocation";
			
			IntPtr tmpPtr8;
			tmpPtr8 = new IntPtr(&expr->CoordinateTransformVariableAllocationListPtr);
			subLocation = new CompositeNode(key + key2, "Variables Allocation", tmpPtr8,
				hN_CoTrList_Mapper.GetComposite(expr->CoordinateTransformVariableAllocationListPtr, key + key2, false));
			location.Children.Add(subLocation);


			*HP_InsertFixed.GetAutomatism_Planes(expr) = (Byte)(GetAutoPlanesRefTmp ? 1 : 0);
			*HP_InsertFixed.GetAutomatism_ReferencePoints(expr) = (Byte)(GetInsertYRefTmp ? 1 : 0);
			*HP_InsertFixed.GetAutomatism_Variables(expr) = (Byte)(GetAutoVariablesRefTmp ? 1 : 0);

			// By here each flag is back to 1 if it was exactly 1 before, and 0 otherwise, so a
			// stored 2 returns as 0.
			location.ValueCanBeNull = true;
			location.OnlyOneSelected = false;

			return location;
		}
	}
}
