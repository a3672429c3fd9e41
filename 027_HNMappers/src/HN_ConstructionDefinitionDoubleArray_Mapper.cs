/*
 * Wraps a construction definition's double array in one display node and maps an edited node back
 * into it. All handling of the elements is left to the variable double-array definition mapper.
 */
using HMerge.Base;

namespace HN_Mappers
{
    unsafe public class HN_ConstructionDefinitionDoubleArray_Mapper
    {
        public HN_ConstructionDefinitionDoubleArray_Mapper()
        { }

        unsafe public INode[] GetComposite(H_ConstructionDefinitionDoubleArray* expr, string key)
        {
            INode[] Nodes = new INode[1];
            System.IntPtr expression = new System.IntPtr(HNative.H_ConstructionDefinitionDoubleArray_get_doubleArray(expr));
            HN_VariableDoubleArrayDefinition_Mapper vmap = new HN_VariableDoubleArrayDefinition_Mapper();
            // This composite carries the array's native address as well as its children. Its key
            // ends in "DoubleArray", which is the name GetObject searches for.
            Nodes[0] = new CompositeNode(key + "HN_ConstructionDefinitionDoubleArray_Mapper" + "DoubleArray", "Array", expression, vmap.GetComposite(HNative.H_ConstructionDefinitionDoubleArray_get_doubleArray(expr), key + "HN_ConstructionDefinitionDoubleArray_Mapper" + "DoubleArray"));
            return Nodes;
        }

        unsafe public void GetObject(H_ConstructionDefinitionDoubleArray* expr, ICompositeNode node)
        {
            HN_VariableDoubleArrayDefinition_Mapper ved = new HN_VariableDoubleArrayDefinition_Mapper();
            ved.GetObject(HNative.H_ConstructionDefinitionDoubleArray_get_doubleArray(expr), (ICompositeNode)node.FindNode("DoubleArray"));
        }
    }
}
