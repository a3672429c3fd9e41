/*
 * Turns a native edge type into a composite node of seven children, whose IDs all start with the
 * mapper's name, as in "HN_EdgeType_MapperDefaultLength".
 */
using System;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    /// <summary>
    /// Fills seven fixed slots; the model-type node is built first but placed third, after base
    /// information and metadata.
    /// </summary>
    internal static unsafe ICompositeNode __ToNodes(HN_EdgeType_Mapper* @this, HM_EdgeType* nodeType)
    {
      INode[] nodes = new INode[7];
      HN_ModelType_Mapper mapper = new HN_ModelType_Mapper();
      HN_InfillToEdgeVariableList_Mapper editedEdgeVariableList_Mapper;
      HN_EdgeTypeCommandList_Mapper typeCommandListMapper = new HN_EdgeTypeCommandList_Mapper();
      editedEdgeVariableList_Mapper = new HN_InfillToEdgeVariableList_Mapper();
      // The edge type is cast to HM_ModelType* so the model-type mapper reads its shared
      // model-type part for the first three slots.
      nodes[2] = mapper.ToNodes((HM_ModelType*) nodeType);
      nodes[0] = mapper.BaseInformationToNode((HM_ModelType*) nodeType);
      nodes[1] = mapper.MetaDataToNode((HM_ModelType*) nodeType);
      // The command list and the infill-to-edge variables become sub-composites whose IDs end in
      // "CommandList" and "InfillToEdge".
      nodes[3] = typeCommandListMapper.GetComposite(__HM_EdgeType_Get_ModelTypeCommandList(nodeType), nameof (HN_EdgeType_Mapper) + "CommandList");
      nodes[4] = editedEdgeVariableList_Mapper.GetComposite(__HM_EdgeType_Get_InfillEdgeVariableList(nodeType), nameof (HN_EdgeType_Mapper) + "InfillToEdge");
      // Any non-zero value counts as symmetrical.
      string symmetricalText = __HM_EdgeType_Get_Symetrical(nodeType) != 0 ? "True" : "False";
      string data1 = "Symetrical";
      nodes[5] = new LeafNode(nameof (HN_EdgeType_Mapper) + data1, data1, symmetricalText);
      double* defaultLength = __HM_EdgeType_Get_DefaultLength(nodeType);
      // The default length arrives as a pointer that is dereferenced here, so it must not be null;
      // the double is boxed as the leaf's value.
      nodes[6] = new LeafNode(nameof (HN_EdgeType_Mapper) + "DefaultLength", "Default length", (object) *defaultLength);
      IntPtr edgeTypePointer = new IntPtr((void*) nodeType);
      // The composite keeps the native edge type's address as an IntPtr beside its children.
      return new CompositeNode(nameof (HN_EdgeType_Mapper), "Edge", edgeTypePointer, nodes);
    }
}
