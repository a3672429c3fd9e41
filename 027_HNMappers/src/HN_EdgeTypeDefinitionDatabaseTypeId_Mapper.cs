/*
 * Maps a database type id definition and its persistence flag to two nodes, and back again. The id
 * expression is a pointer field handed to the database type id expression mapper. The flag leaf
 * holds the raw byte and shows True only for 1, so 0 and 2 both show False. GetObject finds both
 * children by name and narrows the flag back to a byte.
 */
using HMerge.Base;

namespace HN_Mappers
{
    // uses referenced class: HN_VariableDbTypIdExpression_Mapper
    public class HN_EdgeTypeDefinitionDatabaseTypeId_Mapper
    {
        public unsafe INode[] GetComposite(H_EdgeTypeDefinitionDatabaseTypeId* expr, string key)
        {
            INode[] children = new INode[2]; 
            {
                HN_VariableDbTypIdExpression_Mapper mapper0 = new HN_VariableDbTypIdExpression_Mapper();
                children[0] = new CompositeNode(key + "HN_EdgeTypeDefinitionDatabaseTypeId_Mapper" + "DbTypId", "Database Id", mapper0.GetComposite(expr->DbTypId, key + "HN_EdgeTypeDefinitionDatabaseTypeId_Mapper" + "DbTypId")); //Field 1
                
                string text0;
                if (expr->m_bIsPersistent == 1) { text0 = "True";  } else { text0 = "False"; }
                children[1] = new LeafNode(key + "HN_EdgeTypeDefinitionDatabaseTypeId_Mapper" + "IsPersistent", "Is persistent", expr->m_bIsPersistent, text0); //Field 2
            }

            return children;
        }
        public unsafe void GetObject(H_EdgeTypeDefinitionDatabaseTypeId* expr, ICompositeNode node)
        {
            {
                var mapper0 = new HN_VariableDbTypIdExpression_Mapper();
                mapper0.GetObject(expr->DbTypId, node.FindNode("DbTypId") as ICompositeNode);
                
                var leaf1 = node.FindNode("IsPersistent");
                var td1 = (byte)(leaf1.ContainedObjectClassId); 
                expr->m_bIsPersistent = td1;
            }
        }
    }
}
