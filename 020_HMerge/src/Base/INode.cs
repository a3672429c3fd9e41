/*
 * Common node contract covering selection flags, attached graphics, native object pointers, key,
 * name and cloning, with every node being a leaf or a composite.
 */
using System;

namespace HMerge.Base
{
    public enum NodeType
    {
        Leaf,
        Composite,
        /// <summary>
        /// Value is an alias of Leaf, so the two compare equal.
        /// </summary>
        Value = Leaf
    }

    public interface INode
    {
        bool Choosen { get; set; }
        IGraphicsData GraphicsElement { get; set; }
        bool OnlyOneSelected { get; set; }
        Int32 ContainedObjectClassId { get; set; }
        Object ManageObjectPointer { get; set; }
        IntPtr ObjectPointer { get; set; }
        bool ValueCanBeNull { get; set; }

        NodeType Type { get; }
        String Key { get; set; }
        String Name { get; set; }
        INode Clone(bool deep);
    }
}
