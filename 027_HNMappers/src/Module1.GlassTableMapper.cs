/*
 * Rebuilds a native glass table element list from a node tree: the first child carries the lights
 * set id, and the second holds one composite per element.
 */
using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe void __ToObject(HN_GlassTable_Mapper* @this, H_GlassTableElementList* glassElementList, ICompositeNode node)
    {
      // Unboxing to short works only if Value holds a boxed short; a boxed int here throws
      // InvalidCastException.
      __GlassTableElementList_Set_RectLightsetsId(glassElementList, (short) ((LeafNode) node.Children[0]).Value);
      HN_Price_Mapper hnPriceMapper = new HN_Price_Mapper();
      foreach (CompositeNode child in ((CompositeNode) node.Children[1]).Children)
      {
        H_GlassTableElement* pointer = (H_GlassTableElement*) new_(184UL);
        H_GlassTableElement* glassTableElement;
        try
        {
          // If the constructor throws, the 184 raw bytes are released and the exception is
          // rethrown. Otherwise the element is priced from the child's second node and appended.
          glassTableElement = pointer != null ? GlassTableElement__INIT_1(pointer, (short) ((LeafNode) child.Children[0]).Value, 0.0) : null;
        }
        catch
        {
          delete((void*) pointer, 184UL);
          throw;
        }
        hnPriceMapper.GetObject(__GlassTableElement_Get_Price(glassTableElement), (CompositeNode) child.Children[1]);
        __List__push_back((H_List*) glassElementList, (void*) glassTableElement);
      }
    }
}
