/*
 * Mirrors a native pointer array as a managed List of infill type references and publishes Added,
 * Removed and Cleared events. The constructor stores the native array and then calls update. The
 * int indexer and RemoveAt change the native side first and the managed list after, so the two
 * stay in step.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Kernel.dotnet.Framework;

namespace Kernel.dotnet
{
    public partial class NativeObservableList : List<InfillTypeReferencePtr>, IBindable
    {
        protected unsafe H_Parray* native;

        private ItemAddedEventHandler addedHandler;

        private ItemRemovedEventHandler removedHandler;

        private ListClearedEventHandler clearedHandler;

        public virtual event ItemAddedEventHandler Added
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                // Synchronized accessors lock on the instance while handlers are combined or
                // removed.
                addedHandler = (ItemAddedEventHandler)System.Delegate.Combine(addedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                addedHandler = (ItemAddedEventHandler)System.Delegate.Remove(addedHandler, value);
            }
        }
        [SpecialName]
        protected virtual void raise_Added(object value0, ArrayAddedEventArgs value1)
        {
            // The handler is copied into a local before the null check. An unsubscribe on another
            // thread then cannot clear it between the check and the call.
            ItemAddedEventHandler added = addedHandler;
            if ((object)added != null) added.Invoke(value0, value1);
        }

        public virtual event ItemRemovedEventHandler Removed
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                removedHandler = (ItemRemovedEventHandler)System.Delegate.Combine(removedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                removedHandler = (ItemRemovedEventHandler)System.Delegate.Remove(removedHandler, value);
            }
        }
        [SpecialName]
        protected virtual void raise_Removed(object value0, ArrayRemovedEventArgs value1)
        {
            ItemRemovedEventHandler removed = removedHandler;
            if ((object)removed != null) removed.Invoke(value0, value1);
        }

        public virtual event ListClearedEventHandler Cleared
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                clearedHandler = (ListClearedEventHandler)System.Delegate.Combine(clearedHandler, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                clearedHandler = (ListClearedEventHandler)System.Delegate.Remove(clearedHandler, value);
            }
        }
        [SpecialName]
        protected virtual void raise_Cleared(object value0, System.EventArgs value1)
        {
            ListClearedEventHandler eventHandler = clearedHandler;
            if ((object)eventHandler != null) eventHandler.Invoke(value0, value1);
        }

        /// <summary>
        /// This indexer hides the one on List&lt;T&gt;, which is not virtual. Code holding the
        /// object as a List&lt;InfillTypeReferencePtr&gt; reaches the base indexer and skips the
        /// native write.
        /// </summary>
        public virtual unsafe InfillTypeReferencePtr this[int index]
        {
            get
            {
                return base[index];
            }
            set
            {
                // The native slot is written before the managed one. If the native call throws,
                // the managed list is left unchanged.
                Module1.fll(native, index, ((NativePointerBase)value).ToPointer());
                base[index] = value;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Finds the first equal item with IndexOf and removes it through RemoveAt, so the native
        /// side and the Removed event follow. An absent item returns false with no side effects.
        /// </summary>
        public virtual bool Remove(InfillTypeReferencePtr item)
        {
            var index = IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return index >= 0;
        }

        public virtual unsafe void RemoveAt(int index)
        {
            // An out-of-range index throws here, before any native change.
            var value = base[index];
            Module1.flk((H_List*)native, ((NativePointerBase)value).ToPointer());
            // Raised after the native removal but before the managed one, so handlers still find
            // the item at that index in the managed list.
            raise_Removed(this, new ArrayRemovedEventArgs(index));
            base.Remove(value);
        }

        public unsafe NativeObservableList(H_Parray* n)
        {
            // The native array must be stored before update runs.
            native = n;
            update();
        }
    }
}
