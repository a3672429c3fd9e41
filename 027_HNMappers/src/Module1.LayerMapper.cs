/*
 * Converts a layer into five leaf nodes and applies such a tree back. The two text fields are
 * carried as display strings plus their field addresses. Color, export flag and number are carried
 * as the values themselves, packed into the IntPtr slot. __ToObject relies on the child order
 * Description, LayerName, Color, Export, Number that __ToNodes produces.
 */
using System;
using System.Drawing;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe ICompositeNode __ToNodes(HN_Layer_Mapper* @this, H_Layer* layer)
    {
      INode[] inodes = new INode[0];
      IntPtr layerPointer = new IntPtr((void*) layer);
      ICompositeNode childs = new CompositeNode(nameof (HN_Layer_Mapper), "Layer", layerPointer, inodes);
      IntPtr descriptionPointer = new IntPtr((void*) __Layer_Get_Description(layer));
      childs.Children.Add((INode) new LeafNode(nameof (HN_Layer_Mapper) + ".Description", "Description", (object) new string((char*) alloc_string(__Layer_Get_Description(layer))), descriptionPointer));
      IntPtr layerNamePointer = new IntPtr((void*) __Layer_Get_LayerName(layer));
      childs.Children.Add((INode) new LeafNode(nameof (HN_Layer_Mapper) + ".LayerName", "Layer name", (object) new string((char*) alloc_string(__Layer_Get_LayerName(layer))), layerNamePointer));
      // This IntPtr holds the color value, not an address; for example, color 7 gives a slot of 7.
      IntPtr colorSlot = new IntPtr((int) __Layer_Get_Color(layer));
      int color = (int) __Layer_Get_Color(layer);
      childs.Children.Add((INode) new LeafNode(nameof (HN_Layer_Mapper) + ".Color", "Color", (object) color.ToString(), colorSlot));
      IntPtr exportSlot = new IntPtr(__Layer_Get_Export(layer));
      string data;
      if (__Layer_Get_Export(layer) != 0)
      {
        data = "True";
      }
      else
      {
        data = "False";
      }
      childs.Children.Add(new LeafNode(nameof(HN_Layer_Mapper) + ".Export", "Export", data, exportSlot));
      IntPtr numberSlot = new IntPtr(__Layer_Get_Number(layer));
      short number = __Layer_Get_Number(layer);
      childs.Children.Add(new LeafNode(nameof(HN_Layer_Mapper) + ".Number", "Number", number.ToString(), numberSlot));
      return childs;
    }

    internal static unsafe void __ToObject(HN_Layer_Mapper* @this, ICompositeNode topNode, HP_Layer* layer)
    {
      // The layer at the address recorded by __ToNodes is updated field by field first and is then
      // copied as a whole into the target layer.
      IntPtr objectPointer = topNode.ObjectPointer;
      H_Layer* pointer = (H_Layer*) objectPointer.ToPointer();
      IntPtr descriptionPointer = ((ILeafNode)topNode.Children[0]).ObjectPointer;
      H_String* description = (H_String*) descriptionPointer.ToPointer();
      __String_op_assign(__Layer_Get_Description(pointer), description);
      IntPtr layerNamePointer = ((ILeafNode)topNode.Children[1]).ObjectPointer;
      H_String* layerName = (H_String*) layerNamePointer.ToPointer();
      __String_op_assign(__Layer_Get_LayerName(pointer), layerName);
      IntPtr colorSlot = ((ILeafNode)topNode.Children[2]).ObjectPointer;
      // Slot values are truncated on the way back: color keeps its low byte, so a slot of 300
      // becomes 44, and number keeps its low 16 bits.
      __Layer_Set_Color(pointer, (byte) colorSlot.ToInt32());
      IntPtr exportSlot = ((ILeafNode)topNode.Children[3]).ObjectPointer;
      __Layer_Set_Export(pointer, exportSlot.ToInt32());
      IntPtr numberSlot = ((ILeafNode)topNode.Children[4]).ObjectPointer;
      __Layer_Set_Number(pointer, (short) numberSlot.ToInt32());
      __Layer_op_assign(layer, pointer);
    }
}
