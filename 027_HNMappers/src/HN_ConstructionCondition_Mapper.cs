/*
 * Builds the node view of a construction condition: an integer expression composite, a comment
 * leaf and a composite listing the condition's commands.
 */
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_ConstructionCondition_Mapper
    {
        /// <summary>
        /// Get Composite Node
        /// </summary>
        /// <param name="expr">H_ConstructionCondition</param>
        /// <param name="key">Composite key</param>
        /// <returns>INode[]</returns>
        public unsafe INode[] GetComposite(H_ConstructionCondition* expr, string key)
        {
            INode[] ex = new INode[3];
            string mapKey = key + nameof(HN_ConstructionCondition_Mapper);
            string commandsValue = "Expression";
            HN_Int32Expression_Mapper exprMapper = new HN_Int32Expression_Mapper();
            ex[0] = new CompositeNode(mapKey + commandsValue, commandsValue, exprMapper.GetComposite(expr->Expression(), mapKey + "Expression"));
            string commentValue = "Comment";
            // The comment key has a space before "Comment", so key K gives K +
            // "HN_ConstructionCondition_Mapper Comment".
            ex[1] = new LeafNode(mapKey + " " + commentValue, commentValue, new string(expr->Comment()->Key()));
            HN_ConstructionCommandList_Mapper cmdsMapper = new HN_ConstructionCommandList_Mapper();
            // The commands key uses lower-case "commands", so key K gives K +
            // "HN_ConstructionCondition_MappercommandsHN_ConstructionCommandList_Mapper".
            ex[2] = cmdsMapper.GetComposite(expr->Commands(), mapKey + "commands");
            return ex;
        }
    }
}
