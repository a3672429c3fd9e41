/*
 * Maps a corner dimension to four leaves: two side flags shown as "Left" or "Right", and two
 * distances shown as text. GetObject parses them back into the native record. It finds each leaf
 * through FindNode with the same suffixes that GetComposite appends to the key: ldim_side,
 * wDimensionSide, lDistance and hdistance. Those suffixes must stay the same in both methods.
 */
using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_CornerDimension_Mapper
    {
        public HN_CornerDimension_Mapper() { }
        public INode[] GetComposite(H_CornerDimension* expr,string key)
        {
            INode[] index =new INode[4];
            {
                string ldim_Side;
                // Only lrside_type.L shows as "Left"; every other side value shows as "Right".
                if (*expr->LDimSide() == lrside_type.L)
                {
                    ldim_Side = "Left";
                }
                else
                {
                    ldim_Side = "Right";
                }

                index[0] = new LeafNode(key + "HN_CornerDimension_Mapper" + "ldim_side", "Ldim side", ldim_Side);
            }
            {
                string ldim_Side;
                if (*expr->WDimensionSide() == lrside_type.L)
                {
                    ldim_Side = "Left";
                }
                else
                {
                    ldim_Side = "Right";
                }

                index[1] = new LeafNode(key + "HN_CornerDimension_Mapper" + "wDimensionSide", "Ldim side", ldim_Side);
            }
                // Distances use the double's default ToString, and GetObject reads them with
                // double.Parse. Both follow the current culture, so a value such as 2.5
                // round-trips only while that culture stays the same.
                index[2] = new LeafNode(key+"HN_CornerDimension_Mapper" +"lDistance","L distance",(*expr->LDistance()).ToString());
                index[3] = new LeafNode(key+"HN_CornerDimension_Mapper" +"hdistance","H distance",(*expr->HDistance()).ToString());
            return index;
        }
        public void GetObject(H_CornerDimension* expr,ICompositeNode node)
        {
            {
                int temp;
                // The side is rebuilt by casting 0 for "Left" and 1 for any other text to
                // lrside_type.
                if(!(node.FindNode("ldim_side").ToString().Equals("Left")))
                {
                temp=1;
                }
                else
                {
                    temp = 0;
                }
                lrside_type ldimSide = (lrside_type)temp;

                *expr->LDimSide() = ldimSide;
                
            }
             {
                int temp;
                // The same rule as for ldim_side: "Left" gives 0, anything else gives 1.
                if(!(node.FindNode("wDimensionSide").ToString().Equals("Left")))
                {
                temp=1;
                }
                else
                {
                    temp = 0;
                }
                lrside_type windSide = (lrside_type)temp;

                *expr->WDimensionSide() = windSide;
                
            }

                *expr->LDistance() = double.Parse(((ILeafNode)node.FindNode("lDistance")).Value.ToString());
                *expr->HDistance() = double.Parse(((ILeafNode)node.FindNode("hdistance")).Value.ToString());
        }
    }
}
