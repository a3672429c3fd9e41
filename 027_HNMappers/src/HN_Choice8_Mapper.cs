using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a Choice8 value: one leaf with the chosen index.
    /// </summary>
    public class HN_Choice8_Mapper
    {
        public unsafe INode[] GetComposite(H_Choice8* expr, string key)
        {
            byte value = *HNative.H_Choice_get_value(expr);
            INode[] index = new INode[1];
            // The choice is kept as the class id and shown as decimal text.
            index[0] = new LeafNode(key + "HN_Choice8_Mapper" + ".value", "Value", value, value.ToString());
            return index;
        }

        public unsafe void GetObject(H_Choice8* expr, ICompositeNode node)
        {
            *HNative.H_Choice_get_value(expr) = (byte)node.FindNode(".value").ContainedObjectClassId;
        }
    }
}
