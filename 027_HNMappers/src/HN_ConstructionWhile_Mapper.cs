/*
 * Builds the display tree for a native while loop from three entries in order: a comment leaf, an
 * Int32 condition expression and the loop's command list. This class has no write-back method.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ConstructionWhile_Mapper
    {
        public HN_ConstructionWhile_Mapper()
        { }

        unsafe public INode[] GetComposite(H_ConstructionWhile* expr, string key)
        {
            INode[] exp_list = new INode[3];
            key += "HN_ConstructionLoop_Mapper";
            // e2*
            {
                // The comment text is copied up to its first null character into a managed string.
                string s = new string(HNative.H_String_get_chars(HNative.H_ConstructionWhile_get_e2(expr)));
                exp_list[0] = new LeafNode(key + "Commentary", "Comments", s);
            }
            {
                // e3*
                HN_Int32Expression_Mapper dmap = new HN_Int32Expression_Mapper();
                exp_list[1] = new CompositeNode(key + "Condition", "Start", dmap.GetComposite(HNative.H_ConstructionWhile_get_e3(expr), key + "Condition"));
            }
            {
                // As in the loop mapper, the command list arrives as a finished node and fills the
                // last slot unwrapped.
                HN_ConstructionCommandList_Mapper comap = new HN_ConstructionCommandList_Mapper();
                exp_list[2] = comap.GetComposite(HNative.H_ConstructionWhile_get_e4(expr), key + ".command_list");
            }
            return exp_list;
        }
    }
}
