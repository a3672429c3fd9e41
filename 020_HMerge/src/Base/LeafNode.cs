/*
 * Holds one keyed value at the bottom of a compared tree. Equality uses the key and the value,
 * while the hash uses only the key, and each change to Value raises PropertyChanged.
 */
using System;

namespace HMerge.Base
{
    /// <summary>
    /// Leaf node has a value, can't have any child nodes.
    /// </summary>
    public class LeafNode : Node, ILeafNode 
    {
        private object _value;

        public LeafNode(string key, object value)
        {
            this.Key = key;
            this.Value = value;
        }

        public LeafNode(string key, string name, object value) :
            this(key, value)
        {
            this.Name = name;
        }

        public LeafNode(string key, string name, object value, IntPtr pointer) :
            this(key, name, value)
        {
            this.objectPointer = pointer;
        }

        public LeafNode(string key, string name, int type, object value):
            this(key, name, value)
        {
            this.ContainedObjectClassId = type;
        }

        public override NodeType Type
        {
            get { return NodeType.Leaf; }
        }

        public object Value
        {
            get { return _value; }
            protected set
            {
                // The != on object compares references, so an equal value in a different boxed
                // object still counts as a change and raises the event.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged("Value");
                }
            }
        }

        public override INode Clone(bool deep)
        {
            // Value is passed on as the same reference, and GraphicsElement is cloned when
            // present. The result does not depend on deep, since a leaf has no children.
            return new LeafNode(this.Key, this.Name, this.Value)
            {
                GraphicsElement = GraphicsElement != null ? GraphicsElement.Clone() : null,
                ManageObjectPointer = this.ManageObjectPointer,
                ContainedObjectClassId = this.ContainedObjectClassId,
                objectPointer = this.objectPointer
            };
        }

        /// <summary>
        /// Is equal if the key matches, one of the keys is 
        /// null or the key is valid and values match.
        /// </summary>
        public override bool Equals(object obj)
        {
            LeafNode node = obj as LeafNode;

            if (node == null)
                return false;

            if (this.Key != node.Key)
                return false;
            
            // Null values: two nulls are equal, and a null here against a value there is unequal.
            // Otherwise this value's own Equals decides.
            if (this.Value == null && node.Value != null)
                return false;

            if (this.Value == null && node.Value == null)
                return true;

            return this.Value.Equals(node.Value);
        }

        public override int GetHashCode()
        {
            // Hashing only the key keeps equal nodes in the same bucket, because Equals already
            // requires equal keys.
            return this.Key.GetHashCode();
        }

        public override string ToString()
        {
            return this.Key + ", " + ((this.Value != null) ? this.Value.ToString() : "null");
        }
    }
}
