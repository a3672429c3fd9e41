/*
 * Writes an append-edge node type back from its nodes. Four small numbers are carried in the
 * nodes' class ids. The edge number, the previous number and the next number are cast to SByte,
 * and the infill flag to Byte, before each is stored through its setter.
 */
using System;
using HMerge.Base;
namespace HN_Mappers
{
    /// <summary>
    /// HN_NodeTypeAppendEdge class mapper
    /// </summary>
    public class HN_NodeTypeAppendEdge_Mapper
    {
        public unsafe void GetObject(H_NodeTypeAppendEdge* expr, ICompositeNode node)
        {
            H_NodeTypeAppendEdge.SetEdge_nr(expr, (SByte)node.FindNode("edge_nr").ContainedObjectClassId);
            H_NodeTypeAppendEdge.SetPreviousNumber(expr, (SByte)node.FindNode("PreviousNumber").ContainedObjectClassId);
            H_NodeTypeAppendEdge.SetNextNumber(expr, (SByte)node.FindNode("NextNumber").ContainedObjectClassId);
            H_NodeTypeAppendEdge.SetInfill_possible(expr, (Byte)node.FindNode("infill_possible").ContainedObjectClassId);
        }
    }
}
