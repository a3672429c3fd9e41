/*
 * Mirrors a native array of node type references in a managed List and keeps the two in step on
 * writes and removals. The int indexer setter and RemoveAt each hand the item's native pointer to
 * Module1 and then change the managed list. RemoveAt raises Removed between those two steps.
 */
using System;
using System.Collections.Generic;
using Welnevan.SerializationBase;
using System.Runtime.CompilerServices;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Kernel.dotnet
{
    public partial class NativeNodeTypeList : List<NodeTypeReferencePtr>, IBindable
    {
        unsafe protected H_Parray* native;

        public virtual event ItemAddedEventHandler Added;

        protected virtual void raise_Added(object sender, ArrayAddedEventArgs e)
        {
            // Copies the delegate to a local before the null check, so a handler removed on
            // another thread between the check and the call cannot cause a call through null.
            ItemAddedEventHandler handler = Added;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual event ItemRemovedEventHandler Removed;

        protected virtual void raise_Removed(object sender, ArrayRemovedEventArgs e)
        {
            ItemRemovedEventHandler handler = Removed;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public virtual event ListClearedEventHandler Cleared;

        protected virtual void raise_Cleared(object sender, EventArgs e)
        {
            ListClearedEventHandler handler = Cleared;
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        unsafe public virtual new NodeTypeReferencePtr this[int index]
        {
            get { return base[index]; }
            set
            {
                Module1.fll(native, index, (void*)((NativePointerBase)value).ToPointer());
                base[index] = value;
            }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public virtual new bool Remove(NodeTypeReferencePtr item)
        {
            int index = IndexOf(item);
            if (index >= 0)
            {
                RemoveAt(index);
            }
            return index >= 0;
        }

        unsafe public virtual new void RemoveAt(int index)
        {
            // The item is read before the native call so that its pointer is known; base.Remove
            // then drops the first equal entry.
            NodeTypeReferencePtr item = base[index];
            Module1.flk((H_List*)native, (void*)((NativePointerBase)item).ToPointer());
            raise_Removed(this, new ArrayRemovedEventArgs(index));
            base.Remove(item);
        }

        /// <summary>
        /// Stores the native pointer before update() is called.
        /// </summary>
        unsafe public NativeNodeTypeList(H_Parray* n)
        {
            native = n;
            update();
        }
    }
}
