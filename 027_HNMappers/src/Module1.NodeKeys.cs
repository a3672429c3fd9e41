/*
 * Helpers for picking a key that is not yet used among a node's children and for finding a child
 * by exact key.
 */
using HMerge;
using HMerge.Base;

internal unsafe partial class Module1
{
    internal static string CreateUniqueKeyInNode(string key, ICompositeNode node)
    {
      string uniqueKey = key;
      // One pass appends "_copy" on each match with the current candidate: children "a" then
      // "a_copy" turn "a" into "a_copy_copy".
      foreach (INode child in node.Children)
      {
        if (child.Key == uniqueKey)
          uniqueKey += "_copy";
      }
      return uniqueKey;
    }

    internal static string CreateUniqueKeyInNode(string key, INode[] nodes, int count)
    {
      string uniqueKey = key;
      int index = 0;
      if (0 < count)
      {
        do
        {
          if (nodes[index].Key == uniqueKey)
            uniqueKey += "_copy";
          ++index;
        }
        while (index < count);
      }
      return uniqueKey;
    }

    internal static INode FindChild(ICompositeNode parent, string key)
    {
      foreach (INode child in parent.Children)
      {
        if (child.Key == key)
          return child;
      }
      return null;
    }
}
