/*
 * Maps an end node type in both directions by reaching its shared definition type and handing it
 * to HN_DefinitionType_Mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_DefinitionEndNodeType_Mapper
    {
        public HN_DefinitionEndNodeType_Mapper()
        { }

        unsafe public INode[] GetComposite(H_DefinitionEndNodeType* expr, string key)
        {
            key += "HN_DefinitionEndNodeType_Mapper";

            // The pointer is treated as a construction definition type so that its e0 getter
            // yields the shared definition type.
            H_DefinitionType* dt = HNative.H_ConstructionDefinitionType_get_e0((H_ConstructionDefinitionType*)expr);
            HN_DefinitionType_Mapper dtm = new HN_DefinitionType_Mapper();
            return dtm.GetComposite(dt, key);
        }

        unsafe public void GetObject(H_DefinitionEndNodeType* expr, ICompositeNode node)
        {
            H_DefinitionType* dt = HNative.H_ConstructionDefinitionType_get_e0((H_ConstructionDefinitionType*)expr);
            HN_DefinitionType_Mapper dtm = new HN_DefinitionType_Mapper();
            // No key is needed here, because the fields are found by their ".name" and ".type"
            // suffixes.
            dtm.GetObject(dt, node);
        }
    }
}
