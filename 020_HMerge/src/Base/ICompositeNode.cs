/*
 * Node kind that owns a list of child nodes and can find nodes by key.
 */
using System;

namespace HMerge.Base
{
    public interface ICompositeNode : INode
    {
        UniqueNodeList Children { get; }
        INode FindNode(String keyEndsWith);
    }
}
