/*
 * Maps a construction definition's integer variable to a one-element node array and back,
 * delegating both directions to the variable Int32 expression mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionDefinitionInt32_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionInt32</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionDefinitionInt32* expr, string key)
        {
            INode[] ex = new INode[1];
            string mapKey = key + nameof(HN_ConstructionDefinitionInt32_Mapper);
            string value = "Integer";
            HN_VariableInt32Expression_Mapper intMapper = new HN_VariableInt32Expression_Mapper();
            // "Integer" is both the display name and the key suffix, so key K gives K +
            // "HN_ConstructionDefinitionInt32_MapperInteger" for the composite and for its
            // children's prefix.
            ex[0] = new CompositeNode(mapKey + value, value, intMapper.GetComposite(expr->Integer(), mapKey + "Integer"));
            return ex;
        }

        /// <summary>
        /// Get object
        /// </summary>
        /// <param name="expr">H_ConstructionDefinitionInt32</param>
        /// <param name="node">Composite node</param>
        public unsafe void GetObject(H_ConstructionDefinitionInt32* expr, ICompositeNode node)
        {
            HN_VariableInt32Expression_Mapper mapper = new HN_VariableInt32Expression_Mapper();
            // GetObject finds the composite by "Integer", so renaming that literal in GetComposite
            // needs the same change here.
            mapper.GetObject(expr->Integer(), (ICompositeNode)node.FindNode("Integer"));
        }
    }
}
