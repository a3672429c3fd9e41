/*
 * Maps a construction definition's bool variable to a one-element node array and back, with the
 * variable bool definition mapper doing the work in both directions.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionDefinitionBool_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionBool</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionDefinitionBool* expr, string key)
        {
            INode[] ex = new INode[1];
            // The key uses the text "HN_EdgeTypeDefinitionBool_Mapper" rather than this class's
            // name. With key K, the composite's key is K + "HN_EdgeTypeDefinitionBool_MapperBool".
            string mapKey = key + "HN_EdgeTypeDefinitionBool_Mapper";
            string value = "Bool";
            HN_VariableBoolDefinition_Mapper boolMapper = new HN_VariableBoolDefinition_Mapper();
            ex[0] = new CompositeNode(mapKey + value, value, boolMapper.GetComposite(expr->Bool(), mapKey + "Bool"));
            return ex;
        }

        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionBool</param>
        /// <param name="node">Composite node</param>
        public unsafe void GetObject(H_ConstructionDefinitionBool* expr, ICompositeNode node)
        {
            HN_VariableBoolDefinition_Mapper boolMapper = new HN_VariableBoolDefinition_Mapper();
            // GetObject looks up the composite by "Bool", which is both the display name and the
            // key suffix set in GetComposite.
            boolMapper.GetObject(expr->Bool(), (ICompositeNode)node.FindNode("Bool"));
        }
    }
}
