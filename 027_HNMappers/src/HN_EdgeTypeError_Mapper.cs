/*
 * Writes an edited node tree back into an H_EdgeTypeError structure. The message is copied from
 * the string object the "message" leaf points to, the show flag is taken from a node's class id,
 * and the "type" subtree goes to the Choice8 mapper.
 */
using System;
using HMerge;
using HMerge.Base;


namespace HN_Mappers
{
    public class HN_EdgeTypeError_Mapper
    {
        public unsafe void GetObject(H_EdgeTypeError* expr, ICompositeNode node)
        {
            HN_Choice8_Mapper bodyhE_Choice8_Mapper = new HN_Choice8_Mapper();
            IntPtr messagePtr = ((ILeafNode)node.FindNode("message")).ObjectPointer;
            Module1.dxa(Module1.enm(Module1.fbc(expr)), (H_String*)messagePtr.ToPointer());
            // The class id is cast to a byte to fit the native field.
            Module1.ech(Module1.eno(Module1.fbc(expr)), (byte)node.FindNode("show_im").ContainedObjectClassId);
            bodyhE_Choice8_Mapper.GetObject(Module1.enn(Module1.fbc(expr)), (ICompositeNode)node.FindNode("type"));
        }
    }
}
