/*
 * Treats a node id expression as an id expression. Both methods cast the pointer to
 * H_ModifyIdExpression and delegate to HN_ModifyIdExpression_Mapper, so the nodes and their names
 * are exactly those of that mapper.
 */
using GenericHost;

namespace HN_Mappers
{
    unsafe public class HN_NodeIdExpression_Mapper
    {
        public HN_NodeIdExpression_Mapper() { }

        public HMerge.Base.INode[] GetComposite(H_NodeIdExpression* expr,string key)
        {
            var mapper = new HN_ModifyIdExpression_Mapper();

            return mapper.GetComposite((H_ModifyIdExpression*)expr, key);
           
        }
        public void GetObject(H_NodeIdExpression* expr,HMerge.Base.ICompositeNode node)
        {
            var mapper = new HN_ModifyIdExpression_Mapper();

             mapper.GetObject((H_ModifyIdExpression*)expr, node);
        }
    }
}
