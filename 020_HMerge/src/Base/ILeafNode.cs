/*
 * Node kind that carries a single value as an untyped object.
 */
using System;

namespace HMerge.Base
{
    public interface ILeafNode : INode
    {
        Object Value { get; }
    }
}
