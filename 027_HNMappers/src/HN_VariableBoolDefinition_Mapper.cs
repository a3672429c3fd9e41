using System;
using GenericHost;
using HMerge.Base;

namespace HN_Mappers
{
    /// <summary>
    /// Maps a variable bool: child 0 is the variable-expression base, child 1 the bool leaf.
    /// </summary>
    unsafe public class HN_VariableBoolDefinition_Mapper
    {
        public HN_VariableBoolDefinition_Mapper() { }

        public INode[] GetComposite(H_VariableBoolDefinition* expr, string key)
        {
            string mapperKey = key + "HN_VariableBoolDefinition_Mapper";
            INode[] index = new INode[2];
            index[0] = new CompositeNode(mapperKey + ".IH_VariableExpression", "Base", HN_VariableExpression_Mapper.GetBase((H_VariableExpression*)expr, mapperKey + ".IH_VariableExpression"));
            // Any non-zero value is shown as "True"; the leaf keeps the native bool's address.
            string value = HNative.H_Bool_get(expr->Bool()) != 0 ? "True" : "False";
            index[1] = new LeafNode(mapperKey + ".value", "Value", value, new IntPtr(expr->Bool()));
            return index;
        }

        /// <summary>
        /// Restores the base from child 0 and assigns the bool that the ".value" leaf points to.
        /// </summary>
        public void GetObject(H_VariableBoolDefinition* expr, ICompositeNode node)
        {
            HN_VariableExpression_Mapper.RetrieveBase((H_VariableExpression*)expr, (ICompositeNode)node.Children[0]);
            HNative.H_Bool_assign(expr->Bool(), (H_Bool*)node.FindNode(".value").ObjectPointer.ToPointer());
        }
    }

}
