/*
 * Writes a node type method back from its nodes. The method slot first gets the class value held
 * in the first 8 bytes of the edited method record. The method mapper is then handed the slot's
 * stored value as a long address. After that the edge number is filled by
 * HN_Int32Expression_Mapper, and the method number is taken from a class id and cast to Byte.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeMethod class mapper
    /// </summary>
    public class HN_NodeTypeMethod_Mapper
    {
        public unsafe void GetObject(H_NodeTypeMethod* expr, ICompositeNode node)
        {
            HN_NodeMethodExpression_Mapper nodeMethodExpressionMapperObj = new HN_NodeMethodExpression_Mapper();
            HN_Int32Expression_Mapper int32ExpressionMapperObj = new HN_Int32Expression_Mapper();

            IntPtr objectPointer = ((ICompositeNode)node.FindNode("method")).Children[0].ObjectPointer;
            H_NodeTypeMethod.SetMethod(expr, HN_NodeMethodExpression_Mapper.GetVTablePtr((H_NodeMethodExpression*)((void*)objectPointer)));
            nodeMethodExpressionMapperObj.GetObject(*H_NodeTypeMethod.Method_Ref(expr), (ICompositeNode)((ICompositeNode)node.FindNode("method")).Children[0]);
            int32ExpressionMapperObj.GetObject((ICompositeNode)node.FindNode("Edge_nr"), H_NodeTypeMethod.Edge_nr(expr));
            // The method number is written straight through the pointer that MethodNumber returns,
            // not through a setter.
            Byte MethodNumber = (Byte)node.FindNode("MethodNumber").ContainedObjectClassId;
            *H_NodeTypeMethod.MethodNumber(expr) = MethodNumber;
        }
    }
}
