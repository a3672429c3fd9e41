/*
 * Builds a composite for a native material list that keeps the list's address and holds one child
 * per material from Module1.ListToNodes. The short overload names it "Material list".
 */
using System;
using HMerge.Base;

namespace HN_Mappers
{
    public partial class HN_MaterialList_Mapper
    {
        public unsafe INode GetComposite(H_MaterialList* expr, string key)
        {
            return GetComposite(expr, key, "Material list");
        }

        public unsafe INode GetComposite(H_MaterialList* expr, string key, string name)
        {
            key += "HN_MaterialList_Mapper";
            return new CompositeNode(key, name, new IntPtr(expr), Module1.ListToNodes((H_List*)expr, typeof(H_Material), key, "Material"));
        }
    }
}
