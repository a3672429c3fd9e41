/*
 * Pairs a managed List of edge type references with a native array pointer, so that index
 * assignment and removal reach both. Each change first calls Module1 with the native pointer of
 * the item and then updates the managed list. Removal also raises Removed.
 */
using System;
using System.Collections.Generic;
using Welnevan.SerializationBase;
using Kernel.dotnet.Framework;
using Kernel.dotnet;

namespace Kernel.dotnet  {
  public partial class NativeEdgeTypeList : List<EdgeTypeReferencePtr>, IBindable
  {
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

    unsafe public virtual new EdgeTypeReferencePtr this[int index] {
      get { return base[index]; }
      set {
        // The native slot is written before the managed one; the cast to NativePointerBase
        // supplies the pointer that is passed across.
        Module1.fll(native, index, (void*)((NativePointerBase)value).ToPointer());
        base[index] = value;
      }
    }

    public bool IsReadOnly {
      get { return false; }
    }

    /// <summary>
    /// Returns false when IndexOf finds nothing; otherwise the removal goes through RemoveAt.
    /// </summary>
    public virtual new bool Remove(EdgeTypeReferencePtr item) {
      int index = IndexOf(item);
      if (index >= 0) {
        RemoveAt(index);
      }
      return index >= 0;
    }

    unsafe public virtual new void RemoveAt(int index) {
      EdgeTypeReferencePtr item = base[index];
      Module1.flk((H_List*)native, (void*)((NativePointerBase)item).ToPointer());
      raise_Removed(this, new ArrayRemovedEventArgs(index));
      base.Remove(item);
    }

    /// <summary>
    /// Stores the pointer first, so update() runs with native already set.
    /// </summary>
    unsafe public NativeEdgeTypeList(H_Parray* n) {
      native = n;
      update();
    }
  }
}
