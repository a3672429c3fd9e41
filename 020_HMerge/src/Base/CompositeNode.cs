using System;
using System.Collections.Generic;

namespace HMerge.Base
{
    /// <summary>
    /// Composite node can have child nodes.
    /// </summary>
    public class CompositeNode : Node, ICompositeNode
    {
        /// <summary>
        /// Children are held in a UniqueNodeList.
        /// </summary>
        private UniqueNodeList _children = new UniqueNodeList();
        

        /// <summary>
        /// Key is used to match nodes.
        /// </summary>
        public CompositeNode(string key, params INode[] children)
        {
            this.Key = key;
            // A null params array is allowed and leaves the node with no children.
            if (children != null)
                this.Children.AddRange(children);
        }

        public CompositeNode(string key, string name, params INode[] children) :
            this(key, children)
        {
            this.Name = name;
        }

        public CompositeNode(string key, string name, IntPtr pointer, params INode[] children) :
            this(key, name, children)
        {
            this.objectPointer = pointer;
        }

        /// <summary>
        /// When canBeNull is true the node will be weighted as a small difference whether or not this node exists.
        /// This is useful when the application has should be able to return null data from the collection.
        /// </summary>
        public CompositeNode(string key, bool canBeNull, params INode[] children) :
            this(key, children)
        {
            this.ValueCanBeNull = canBeNull;
        }
        public CompositeNode(string key, string name, bool canBeNull, params INode[] children) :
            this(key, canBeNull, children)
        {
            this.Name = name;
        }
        public CompositeNode(string key, string name, bool canBeNull, IntPtr pointer, params INode[] children) :
            this(key, name, canBeNull, children)
        {
            this.objectPointer = pointer;
        }

        /// <summary>
        /// Both variables of the constructor are set and are ValueCanBeNull = false.
        /// </summary>
        public CompositeNode(string key, string name, IntPtr pointer, bool notMatch, int classId, params INode[] children) :
            this(key, name, pointer, children)
        {
            this.ContainedObjectClassId = classId;
            this.OnlyOneSelected = notMatch;
        }

        public override NodeType Type
        {
            get { return NodeType.Composite; }
        }

        public UniqueNodeList Children
        {
            get { return _children; }
        }

        public override INode Clone(bool deep)
        {
            // A shallow clone has no children; Name, flags, class id and pointer are copied in
            // both cases.
            return new CompositeNode(this.Key, this.Name, deep ? this._children.ConvertAll<INode>((c => c.Clone(true))).ToArray() : null)
            {
                ContainedObjectClassId = this.ContainedObjectClassId,
                objectPointer = this.objectPointer,
                ManageObjectPointer = this.ManageObjectPointer,
                OnlyOneSelected = this.OnlyOneSelected,
                ValueCanBeNull = this.ValueCanBeNull
            };
        }

        /// <summary>
        /// Is equal if the key matches, ignore the name.
        /// </summary>
        public override bool Equals(object obj)
        {
            CompositeNode node = obj as CompositeNode;

            if (node == null)
                return false;

            if (this.Key != node.Key)
                return false;

            // Never matches on the name as it doesn't exist
            // in all XML backups.

            return true;
        }

        public override int GetHashCode()
        {
            // Hashes on Key alone, matching Equals; a null Key throws here.
            return this.Key.GetHashCode();
        }

        public override string ToString()
        {
            return this.Key + " (" + this.Children.Count + ")";
        }

        /// <summary>
        /// The lookup is done by the children list, not by this node.
        /// </summary>
        public INode FindNode(string keyEndsWith)
        {
            return Children.FindNode(keyEndsWith);
        }
    }
}
