/*
 * Maps a coordinate relation to one leaf whose value is "Global" when the native entity byte is 0
 * and "Local" otherwise. GetObject turns that text back into the byte.
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_CoordinateRelation_Mapper
    {
        public HN_CoordinateRelation_Mapper() { }

        public ILeafNode GetComposite(H_CoordinateRelation* expr, string key, string name)
        {
            string ldim_Side;
            {

                if (*expr->Entity() == 0)
                {
                    ldim_Side = "Global";
                }
                else
                {
                    ldim_Side = "Local";
                }
            }

            return new LeafNode(key + ".HN_CoordinateRelation_Mapper", name, ldim_Side);

        }
        public void GetObject(H_CoordinateRelation* expr, ILeafNode node)
        {

            // With a null node, the entity is left unchanged.
            if ((node != null))
            {

                int temp;
                // Any text other than exactly "Global" writes 1. So an entity of 5, shown as
                // "Local", comes back as 1.
                if (!"Global".Equals(node.Value))
                {
                    temp = 1;
                }
                else
                {
                    temp = 0;
                }
                sbyte hostlevel = (sbyte)temp;
                *expr->Entity() = hostlevel;



            }
        }
    }
}
