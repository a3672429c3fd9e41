/*
 * Maps the variable list of a variable list definition to one "Variable" composite per entry. The
 * entries are built by Module1.ListToNodes under a key ending in the mapper's name.
 */
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public partial class HN_VariableVeListDefinition_Mapper
    {
        public HN_VariableVeListDefinition_Mapper() { }

        public HMerge.Base.INode[] GetComposite(H_VariableVeListDefinition* expr,string key)
        {
            
              return  GetCompositeFromVariableList(expr, key);

        }
        
        /// <summary>
        /// One composite per variable of the definition's list.
        /// </summary>
        private INode[] GetCompositeFromVariableList(H_VariableVeListDefinition* expr, string key)
        {
            // VariableList is cast to H_List* so the shared list helper can walk its entries as
            // H_VariableExpression.
            return Module1.ListToNodes((H_List*)expr->VariableList(), typeof(H_VariableExpression), key + "HN_VariableVeListDefinition_Mapper", "Variable");
        }
    }
}
