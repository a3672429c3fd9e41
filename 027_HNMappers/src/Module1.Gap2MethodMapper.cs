/*
 * Builds a fixed five-child node tree for a gap method: an integer code, two strings and two
 * article lists. The gap article list mapper produces the lists under keys ending in ".List1" and
 * ".List2".
 */
using System.Collections.Generic;

using HMerge.Base;
using HN_Mappers;

internal unsafe partial class Module1
{
    internal static unsafe ICompositeNode __ToNodes(HN_Gap2Method_Mapper* @this, HM_Gap2Method* gap)
    {
      INode[] numArray = new INode[5];
      HN_GapArticleList_Mapper gapArticleListMapper = new HN_GapArticleList_Mapper();
      // Unlike the string leaves, this leaf holds the boxed int itself, not its text.
      numArray[0] = (INode) new LeafNode(nameof (HN_Gap2Method_Mapper) + ".IntCode", "Int code", (object) *__HM_Gap2Method_Get_IntCode(gap));
      // new string(char*) reads the result of alloc_string as a null-terminated UTF-16 string and
      // builds a managed copy.
      numArray[1] = (INode) new LeafNode(nameof (HN_Gap2Method_Mapper) + ".shortcode", "Short code", (object) new string((char*) alloc_string(__HM_Gap2Method_Get_ShortName(gap))));
      numArray[2] = (INode) new LeafNode(nameof (HN_Gap2Method_Mapper) + ".strcode", "Strcode", (object) new string((char*) alloc_string(__HM_Gap2Method_Get_strdest(gap))));
      numArray[3] = new CompositeNode(nameof(HN_Gap2Method_Mapper) + ".List1", "List 1", gapArticleListMapper.ToNodes(__HM_Gap2Method_Get_EntryList(gap), nameof(HN_Gap2Method_Mapper) + ".List1"));
      numArray[4] = new CompositeNode(nameof(HN_Gap2Method_Mapper) + ".List2", "List 2", gapArticleListMapper.ToNodes(__HM_Gap2Method_Get_EntryList2(gap), nameof(HN_Gap2Method_Mapper) + ".List2"));
      return new CompositeNode(nameof(HN_Gap2Method_Mapper), "Gap method", numArray);
    }
}
