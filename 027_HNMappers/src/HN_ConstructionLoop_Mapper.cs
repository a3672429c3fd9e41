/*
 * Builds the display tree for a native construction loop as six entries in a fixed order: name,
 * comments, start, end, step and the list of commands. This class only builds the tree and has no
 * write-back method.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ConstructionLoop_Mapper
    {
        public HN_ConstructionLoop_Mapper()
        { }

        unsafe public INode[] GetComposite(H_ConstructionLoop* expr, string key)
        {
            INode[] exp_list = new INode[6];
            key += "HN_ConstructionLoop_Mapper";
            // Name

            {
                // new string(char*) copies characters up to the first null character, so the leaf
                // holds a managed copy of the name.
                string s = new string(HNative.H_String_get_chars(HNative.H_ConstructionLoop_get_e2(expr)));
                exp_list[0] = new LeafNode(key + "Name", "Name", s);

            }
            // Comments
            {
                string s = new string(HNative.H_String_get_chars(HNative.H_ConstructionLoop_get_e4(expr)));
                exp_list[1] = new LeafNode(key + "Commentary", "Comments", s);
            }
            {
                // Start, End and Step are each Int32 expressions. A fresh Int32 expression mapper
                // expands each one into a composite under its own key suffix.
                HN_Int32Expression_Mapper dmap = new HN_Int32Expression_Mapper();
                exp_list[2] = new CompositeNode(key + "Start", "Start", dmap.GetComposite(HNative.H_ConstructionLoop_get_e6(expr), key + "Start"));
            }
            {
                //e7
                HN_Int32Expression_Mapper dmap = new HN_Int32Expression_Mapper();
                exp_list[3] = new CompositeNode(key + "End", "End", dmap.GetComposite(HNative.H_ConstructionLoop_get_e7(expr), key + "End"));
            }
            {
                HN_Int32Expression_Mapper dmap = new HN_Int32Expression_Mapper();
                exp_list[4] = new CompositeNode(key + "Step", "Step", dmap.GetComposite(HNative.H_ConstructionLoop_get_e8(expr), key + "Step"));
            }
            {
                // The command list mapper returns a complete node, so it fills the last slot
                // directly instead of being wrapped in a new composite. Its key suffix is
                // ".Commands".
                HN_ConstructionCommandList_Mapper comap = new HN_ConstructionCommandList_Mapper();
                // e9
                exp_list[5] = comap.GetComposite(HNative.H_ConstructionLoop_get_e9(expr), key + ".Commands");
            }
            return exp_list;
        }
    }
}
