/*
 * Converts an H_EdgeTypeCondition native structure into three tree nodes: an expression subtree, a
 * comment leaf and a command-list subtree. Child mapper instances handle the nested expression and
 * command list. Each node key is the caller's key with the mapper name and a field name appended,
 * so keys grow along the path.
 */
using HMerge;
using HMerge.Base;

namespace HN_Mappers
{
    public class HN_EdgeTypeCondition_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeCondition* expr, string key)
        {
            INode[] nodes = new INode[3];
            HN_Int32Expression_Mapper bodyHN_Int32Expression_Mapper = new HN_Int32Expression_Mapper();
            HN_EdgeTypeCommandList_Mapper bodyHN_EdgeTypeCommandList_Mapper = new HN_EdgeTypeCommandList_Mapper();
            string expressionString = "Expression";
            string expressionExpressionString = "Expression";
            INode expressionHN_Int32Expression_Mapper = new CompositeNode(key + "HN_EdgeTypeCondition_Mapper" + expressionString, expressionExpressionString, bodyHN_Int32Expression_Mapper.GetComposite(Module1.eyy(expr), key + "HN_EdgeTypeCondition_Mapper" + "Expression"));
            nodes[0] = expressionHN_Int32Expression_Mapper;
            string commentString = "Comment";
            // new string(char*) copies characters up to the first null, so the pointer returned by
            // Module1.dxt must point to a terminated buffer.
            string commentValue = new string(Module1.dxt(Module1.eyz(expr)));
            nodes[1] = new LeafNode(key + "HN_EdgeTypeCondition_Mapper " + commentString, commentString, commentValue);
            // The command-list result is stored as it is, not wrapped in a CompositeNode like the
            // expression above.
            INode commandsHN_EdgeTypeCommandList_Mapper = bodyHN_EdgeTypeCommandList_Mapper.GetComposite(Module1.eza(expr), key + "HN_EdgeTypeCondition_Mapper" + "commands");
            nodes[2] = commandsHN_EdgeTypeCommandList_Mapper;
            return nodes;
        }
    }
}
