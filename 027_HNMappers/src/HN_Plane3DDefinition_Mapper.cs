using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Builds the "Base" node holding the plane flags.
    /// </summary>
    unsafe public class HN_Plane3DDefinition_Mapper
    {
        unsafe HMerge.Base.INode GetCompositeBase(H_Plane3DDefinition* expr,string key)
        {
            // "base" is added here and again below, so the leaf key ends in "basebaseflags".
            key=key+"HN_Plane3DDefinition_Mapper" + "base";
            INode[] index=new INode[1];
            {
                int value = expr->pFlags()->ivar;
                index[0] = new LeafNode(key + "base" + "flags", "Flags", expr->pFlags()->ivar, value.ToString());
                
            }
            return new CompositeNode(key + "base", "Base", index);
            
      }
        public HN_Plane3DDefinition_Mapper() { }
        
    }
}
