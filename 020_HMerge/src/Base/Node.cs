/*
 * Holds the shared state of a tree node. Key and Name raise PropertyChanged only when their value
 * actually changes, and all other properties are plain storage with no notification.
 */
using System;
using System.ComponentModel;

namespace HMerge.Base
{
    /// <summary>
    /// Base of LeafNode and CompositeNode: the key that matches nodes of two trees, the display
    /// name, the native object the node was mapped from, and the merge flags.
    /// </summary>
    public abstract class Node : INode, INotifyPropertyChanged
    {
        /// <summary>
        /// Protected so that subclasses can set the pointer directly; the ObjectPointer property
        /// reads and writes this same field.
        /// </summary>
        protected IntPtr objectPointer;
        private string _key;
        private string _name;

        public event PropertyChangedEventHandler PropertyChanged;

        public string Key
        {
            get { return _key; }
            set
            {
                // Strings compare by value here, so setting an equal string raises no event.
                if (_key != value)
                {
                    _key = value;
                    OnPropertyChanged("Key");
                }
            }
        }

        public string Name
        {
            get { return _name; }
            set
            {
                if (_name != value)
                {
                    _name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public IntPtr ObjectPointer
        {
            get { return objectPointer; }
            set { objectPointer = value; }
        }

        public object ManageObjectPointer { get; set; }
        public int ContainedObjectClassId { get; set; }
        public bool OnlyOneSelected { get; set; }
        public bool ValueCanBeNull { get; set; }
        public IGraphicsData GraphicsElement { get; set; }
        public bool Choosen { get; set; }

        public abstract NodeType Type { get; }

        public abstract INode Clone(bool deep);

        protected void OnPropertyChanged(string propertyName)
        {
            // The handler is copied first so that an unsubscription on another thread between the
            // null check and the call cannot leave a null to invoke.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
