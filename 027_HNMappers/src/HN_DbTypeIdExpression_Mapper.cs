using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a database type id expression: the "Id" leaf and the value-expression base.
    /// </summary>
    unsafe public class HN_DbTypeIdExpression_Mapper
    {
        public HN_DbTypeIdExpression_Mapper() { }
        public void GetObject(H_DbTypeIdExpression* expr,ICompositeNode node)
        {
            {
                IntPtr idPointer = node.FindNode("Id").ObjectPointer;
                // The pointer comes from the node, and Replace takes that id into this expression.
                expr->Id()->Replace((H_DbTypeId*)idPointer.ToPointer());
            }

            HN_ValueExpression_Mapper.GetObject((ICompositeNode)node.FindNode(".IH_ValueExpression"), (H_ValueExpression*)expr);
            
            
        }

        public INode[] GetComposite(H_DbTypeIdExpression* expr, string key)
        {
            string mapperKey = key + "HN_DbTypeIdExpression_Mapper";
            INode[] index = new INode[2];
            H_DbTypeId* id = expr->Id();
            // The id is shown by its number and keeps its address for Replace.
            index[0] = new LeafNode(mapperKey + "Id", "Id", (object)Module1.edg(id).ToString(), new IntPtr(id));
            index[1] = new CompositeNode(mapperKey + ".IH_ValueExpression", "Value base", HN_ValueExpression_Mapper.GetComposite((H_ValueExpression*)expr, mapperKey + ".IH_ValueExpression"));
            return index;
        }
    }
}
