/*
 * Writes an edited display tree back into the error held inside a native construction error. There
 * is no GetComposite in this class.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ConstructionError_Mapper
    {
        public HN_ConstructionError_Mapper()
        { }
        /// <summary>
        /// Fields are written in order: message, show-immediately flag, then type. The flag comes
        /// from the "show_im" node's ContainedObjectClassId cast to a byte, and the type goes
        /// through the Choice8 mapper.
        /// </summary>
        unsafe public void GetObject(H_ConstructionError* expr, ICompositeNode node)
        {
            //ErrorType*
            HN_Choice8_Mapper chfmap = new HN_Choice8_Mapper();

            //m*: Assign the message retrieved from merge.
            System.IntPtr m = node.FindNode("message").ObjectPointer;
            // The message is copied from the native string that the "message" leaf points at.
            HNative.H_String_assign(HNative.H_Error_get_message(HNative.H_ConstructionError_get_error(expr)), (H_String*)m.ToPointer());
            //S*
            HNative.H_UInt8_set(HNative.H_Error_get_showImmediately(HNative.H_ConstructionError_get_error(expr)), (byte)node.FindNode("show_im").ContainedObjectClassId);
            //t*
            chfmap.GetObject(HNative.H_Error_get_type(HNative.H_ConstructionError_get_error(expr)), (ICompositeNode)node.FindNode("type"));
        }
    }
}
