/*
 * Keeps a managed List of composition type references alongside a native array pointer and mirrors
 * changes into that array. Writes through the int indexer, and removals, call into Module1 before
 * the managed list changes. Removals also raise Removed for bound listeners.
 */
using System;
using System.Collections.Generic;
using Welnevan.SerializationBase;
using Kernel.dotnet.Framework;
using Kernel.dotnet;

namespace Kernel.dotnet  {
  public partial class NativeCompositionTypeList : List<CompositionTypeReferencePtr>, IBindable
  {
    /// <summary>
    /// The native array that index writes and removals are forwarded to; the constructor sets it
    /// once.
    /// </summary>
    unsafe protected H_Parray* native;

    public virtual event ItemAddedEventHandler Added;

    protected virtual void raise_Added(object sender, ArrayAddedEventArgs e) {
      ItemAddedEventHandler handler = Added;
      if (handler != null) {
        handler(sender, e);
      }
    }

    public virtual event ItemRemovedEventHandler Removed;

    protected virtual void raise_Removed(object sender, ArrayRemovedEventArgs e) {
      ItemRemovedEventHandler handler = Removed;
      if (handler != null) {
        handler(sender, e);
      }
    }

    public virtual event ListClearedEventHandler Cleared;

    protected virtual void raise_Cleared(object sender, EventArgs e) {
      ListClearedEventHandler handler = Cleared;
      if (handler != null) {
        handler(sender, e);
      }
    }

    unsafe public NativeCompositionTypeList(H_Parray* n) {
      native = n;
      update();
    }

    unsafe public virtual new CompositionTypeReferencePtr this[int index] {
      get { return base[index]; }
      set {
        Module1.fll(native, index, (void*)((NativePointerBase)value).ToPointer());
        base[index] = value;
      }
    }

    public bool IsReadOnly {
      get { return false; }
    }

    public virtual new bool Remove(CompositionTypeReferencePtr item) {
      // Uses IndexOf, so an absent item returns false without touching the native array.
      int index = IndexOf(item);
      if (index >= 0) {
        RemoveAt(index);
      }
      return index >= 0;
    }

    unsafe public virtual new void RemoveAt(int index) {
      CompositionTypeReferencePtr item = base[index];
      Module1.flk((H_List*)native, (void*)((NativePointerBase)item).ToPointer());
      // Removed fires after the native call but before the managed removal, so handlers still see
      // the item at the reported index.
      raise_Removed(this, new ArrayRemovedEventArgs(index));
      base.Remove(item);
    }
  }
}
