/*
 * Maps a node type to a five-child tree and back. The model type mapper supplies the first three
 * children, reading the node type through an HM_ModelType* cast. The command list and
 * edge-variable list mappers supply the last two.
 */
using System;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe ICompositeNode __ToNodes(HN_NodeType_Mapper* @this, HM_NodeType* nodeType)
    {
      INode[] numArray = new INode[5];
      HN_ModelType_Mapper mapper = new HN_ModelType_Mapper();
      numArray[0] = mapper.BaseInformationToNode((HM_ModelType*) nodeType);
      numArray[1] = mapper.MetaDataToNode((HM_ModelType*) nodeType);
      numArray[2] = mapper.ToNodes((HM_ModelType*) nodeType);
      numArray[3] = new HN_NodeTypeCommandList_Mapper().GetComposite(__HM_NodeType_Get_ModelTypeCommandList(nodeType), nameof (HN_NodeType_Mapper) + "CommandList");
      numArray[4] = new HN_EdgeToNodeVariableList_Mapper().GetComposite(__HM_NodeType_Get_EdgeToNodeVariableList(nodeType), nameof (HN_NodeType_Mapper) + "EdgeVariableList");
      IntPtr data = new IntPtr((void*) nodeType);
      return (ICompositeNode) new CompositeNode(nameof (HN_NodeType_Mapper), "Node", data, numArray);
    }

    internal static unsafe void __ToObject(HN_NodeType_Mapper* @this, ICompositeNode topNode, HM_NodeType* nodeType)
    {
      HN_ModelType_Mapper mapper = new HN_ModelType_Mapper();
      HN_NodeTypeCommandList_Mapper typeCommandListMapper = new HN_NodeTypeCommandList_Mapper();
      HN_EdgeToNodeVariableList_Mapper variableListMapper = new HN_EdgeToNodeVariableList_Mapper();
      // The model-type parts are read back by position, so children 0 to 2 must stay in the order
      // __ToNodes builds them.
      mapper.BaseInformationToObject((ICompositeNode) topNode.Children[0], (HM_ModelType*) nodeType);
      mapper.MetaDataToObject((ICompositeNode) topNode.Children[1], (HM_ModelType*) nodeType);
      mapper.ToObject((ICompositeNode) topNode.Children[2], (HM_ModelType*) nodeType);
      // The two lists are found by key through FindNode rather than by position.
      typeCommandListMapper.GetObject(__HM_NodeType_Get_ModelTypeCommandList(nodeType), (ICompositeNode) topNode.FindNode("commands"));
      variableListMapper.GetObject(__HM_NodeType_Get_EdgeToNodeVariableList(nodeType), (ICompositeNode) topNode.FindNode(nameof (HN_EdgeToNodeVariableList_Mapper)));
    }
}
