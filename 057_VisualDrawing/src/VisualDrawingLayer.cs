/*
 * Groups drawing elements under a Guid id, passing add, remove and enumeration through to an
 * element list that is sorted or unsorted per the constructor flag. It also keeps an internal
 * position cursor that caches the element found at that position.
 */
using VisualDrawing.Elements;
using System;
using System.Collections;
using System.Collections.Generic;

namespace VisualDrawing {
  public class VisualDrawingLayer : IEnumerable<VisualDrawingElement> {
    private int mIndex;
    /// <summary>
    /// IndexedElement is only refreshed here, so it keeps pointing at the old element after later
    /// adds or removes until Index is set again. Any value outside 0..Count-1, such as -1, leaves
    /// it null.
    /// </summary>
    internal int Index { get { return mIndex; } set { mIndex = value; IndexedElement = mIndex >= 0 && mIndex < Elements.Count ? Elements[mIndex] : null; } }
    internal VisualDrawingElement IndexedElement { get; private set; }

    public Guid Id { get; }
    public int Count { get { return Elements.Count; } }
    internal VisualDrawingElementList Elements { get; }

    public VisualDrawingLayer(Guid pId, bool pIsSorted) { Id = pId; Elements = new VisualDrawingElementList(pIsSorted); }
    public void AddElement(VisualDrawingElement pElement) { Elements.AddElement(pElement); }
    public bool RemoveElement(VisualDrawingElement pElement) { return Elements.RemoveElement(pElement); }

    public IEnumerator<VisualDrawingElement> GetEnumerator() { return Elements.GetEnumerator(); }
    IEnumerator IEnumerable.GetEnumerator() { return Elements.GetEnumerator(); }
  }
}
