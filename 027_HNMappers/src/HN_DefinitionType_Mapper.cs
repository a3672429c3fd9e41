using System;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps the definition type that end edge, infill and node types share: its name and its kind.
    /// </summary>
    unsafe public class HN_DefinitionType_Mapper
    {
        public HN_DefinitionType_Mapper()
        { }

        unsafe public INode[] GetComposite(H_DefinitionType* expr, string key)
        {
            key += "HN_DefinitionType_Mapper";
            INode[] index = new INode[2];
            index[0] = new LeafNode(key + ".name", "Name", H_String.ToManagedString(expr->Name()), new IntPtr(expr->Name()));
            // The kind of definition is kept as the class id and shown as decimal text.
            index[1] = new LeafNode(key + ".type", "Type", *expr->Type(), (*expr->Type()).ToString());
            return index;
        }

        unsafe public void GetObject(H_DefinitionType* expr, ICompositeNode node)
        {
            H_String.Assign(expr->Name(), (H_String*)node.FindNode(".name").ObjectPointer.ToPointer());
            *expr->Type() = (byte)node.FindNode(".type").ContainedObjectClassId;
        }
    }
}
