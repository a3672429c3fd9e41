// HN_NodeTypeError_Mapper.cs
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Passes an edited H_NodeTypeError back from its node tree: message, show_im flag and type
    /// choice.
    /// </summary>
    public class HN_NodeTypeError_Mapper
    {
        public HN_NodeTypeError_Mapper()
        {
        }
        public unsafe void GetObject(H_NodeTypeError* expr, ICompositeNode node)
        {
            // The message is not copied as text; the leaf's object pointer is reinterpreted as an
            // H_String and handed to H.dxa.
            H.dxa(H.enm(H.gdd(expr)), (H_String*)((ILeafNode)node.FindNode("message")).ObjectPointer.ToPointer());
            H.ech(H.eno(H.gdd(expr)), (byte)node.FindNode("show_im").ContainedObjectClassId);

            HN_Choice8_Mapper hn_Choice8_Mapper = new HN_Choice8_Mapper();
                hn_Choice8_Mapper.GetObject(H.enn(H.gdd(expr)), (ICompositeNode)node.FindNode("type"));
        }
    }
}
