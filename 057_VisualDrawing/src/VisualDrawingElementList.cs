/*
 * Keeps an ordered list of drawing elements, with a separate list of the selected ones, and offers
 * add/remove, selection, hit picking, snapping, extent and copy operations over it. When created
 * sorted, elements are inserted by DrawingPriority through DrawingPriorityComparer, and the same
 * ordering lets removal search by priority instead of scanning. Every constructor subscribes the
 * list's own handlers to ElementAdded and ElementRemoved, so each add or remove also updates
 * mSelectedElements. Drawing runs front to back through the list while picking runs back to front,
 * so the element drawn last is tested first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VisualDrawing.Events;
using VisualDrawing.Elements;
using Welnevan.AppFwExt;
using VisualDrawing.Graphics;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;

namespace VisualDrawing
{

    public class VisualDrawingElementList : IEnumerable<VisualDrawingElement>, System.Collections.IEnumerable
    {

        # region Member Variables

        /// <summary>
        /// Identity of the list; set once by the constructors and not replaced by ShallowSet or
        /// DeepSet.
        /// </summary>
        protected Guid mId;

        /// <summary>
        /// When true, AddElement inserts by priority and RemoveElement uses FastRemove; when false,
        /// elements keep insertion order and removal is a linear search.
        /// </summary>
        protected bool mIsSorted;

        // The Collection of visual elements
        protected List<VisualDrawingElement> mElements;

        /// <summary>
        /// Kept by hand next to mElements: incremented in AddElement, decremented on successful
        /// removal, zeroed in Clear and copied by ShallowSet/DeepSet.
        /// </summary>
        protected int mCount;

        /// <summary>
        /// Filled by the ElementAdded handler, which looks at IsSelected only at the moment of
        /// adding, and emptied element by element by the ElementRemoved handler.
        /// </summary>
        protected List<VisualDrawingElement> mSelectedElements = new List<VisualDrawingElement>();

        # endregion

        # region Properties
        public Guid Id { get { return mId; } }


        public VisualDrawingElement this[int index]
        {
            // Indexes the underlying list directly, so an index outside 0..Count-1 throws as
            // List<T> does.
            get { return mElements[index]; }
        }
        public VisualDrawingElement GetElement(int pIndex)
        {
            return mElements[pIndex];
        }

        public List<VisualDrawingElement> Elements
        {
            // Returns a new list on each call, so changing the result does not change this
            // collection.
            get { return new List<VisualDrawingElement>(mElements); }
        }

        public int Count { get { return mCount; } }

        public int SelectedCount { get { return mSelectedElements.Count; } }

        public IEnumerable<VisualDrawingElement> SelectedElements
        {
            // Returns the live selection list, so adding or removing elements while enumerating it
            // invalidates the enumeration.
            get { return mSelectedElements; }
        }

        #region Copies of the Selection

        [Obsolete("Use the member 'SelectedElements' if you can, because this one needlessly copies the list. Make sure, however, that during enumerating through it, you do not modify the selection list!")]
        public List<VisualDrawingElement> SelectedElementsCopy
        {
            get { return new List<VisualDrawingElement>(mSelectedElements); }
        }

        [Obsolete("Use the member 'SelectedElements' if you can, because this one needlessly copies the list. Make sure, however, that during enumerating through it, you do not modify the selection list!")]
        public VisualDrawingElementList SelectedElementsList
        {
            // Builds an unsorted list with a fresh Guid; its selection list is rebuilt from each
            // element's IsSelected flag as it is added.
            get { return new VisualDrawingElementList(SelectedElementsCopy); }
        }

        # endregion

        public List<Guid> SelectedElementsById 
        { 
            // Reads each element's current IsSelected flag in list order rather than consulting
            // mSelectedElements.
            get { return mElements.Where(element => element.IsSelected).Select(element => element.Id).ToList(); } 
        }

        #endregion

        # region Events

        public event VisualElementEventHandler ElementAdded;
        public event VisualElementEventHandler ElementRemoved;

        # endregion

        # region Constructors

        /// <summary>
        /// Leaves mElements null; callers using only this constructor must assign it, as ShallowSet
        /// and DeepSet do, before any other member is used.
        /// </summary>
        protected VisualDrawingElementList(Guid pId)
        {
            Validator.Check(pId, "pId");
            mId = pId;
            mCount = 0;

            // Subscribing here makes every public constructor and every copy keep the selection
            // list in step with additions and removals.
            ElementAdded += VisualDrawingElementList_ElementAdded;
            ElementRemoved += VisualDrawingElementList_ElementRemoved;
        }

        public VisualDrawingElementList(Guid pId, bool pIsSorted)
            : this(pId)
        {
            mIsSorted = pIsSorted;
            mElements = new List<VisualDrawingElement>();
        }

        public VisualDrawingElementList(bool pIsSorted)
            :this(Guid.NewGuid(), pIsSorted)
        { }        

        public VisualDrawingElementList(List<VisualDrawingElement> pElements, bool pIsSorted)
            :this(Guid.NewGuid(), pElements, pIsSorted)
        { }

        public VisualDrawingElementList(IEnumerable<VisualDrawingElement> pElements)
            : this(Guid.NewGuid(), pElements, false)
        { }

        public VisualDrawingElementList(Guid pId, IEnumerable<VisualDrawingElement> pElements, bool pIsSorted)
            : this(pId, pIsSorted)
        {
            // Each element goes through AddElement, so sorted placement, selection tracking and
            // the count apply exactly as for single adds.
            foreach (VisualDrawingElement e in pElements)
                AddElement(e);
        }

        # endregion

        # region Editing Elements

        /// <summary>
        /// The standard way of adding an element to the list, that will work well with every kind of VisualDrawingElementList.
        /// </summary>
        /// <param name="pElement"></param>
        public virtual void AddElement(VisualDrawingElement pElement)
        {
            // On a hit, the loop steps right past the run of equal priority so the new element
            // goes after all existing elements of that priority; e.g. priorities [1,2,2,2,5] plus
            // a 2: the search may return 2, the loop stops at index 4 (5 > 2) and the new element
            // lands at 4. On a miss, e.g. [1,3] plus a 2, the search returns ~1 and the insertion
            // point is 1.
            Validator.Check(pElement, "pElement");
            // Add Element but sorted
            
            if (mIsSorted)
            {
                // Do a binary search
                int index = mElements.BinarySearch(pElement, DrawingPriorityComparer.Comparer);

                // If element was not found, the returned value will be negative.
                if (index < 0)
                {
                    index = ~index;
                }
                else
                {
                    while (++index < mElements.Count && mElements[index].DrawingPriority <= mElements[index - 1].DrawingPriority)
                        continue;
                }
                mElements.Insert(index, pElement);
            }
            else
                mElements.Add(pElement);

            // Raised before mCount is incremented, so handlers still see the old Count.
            ElementAdded(pElement);
            mCount++;
        }

        public void AddElements(IEnumerable<VisualDrawingElement> pList)
        {
            foreach (VisualDrawingElement e in pList)
                AddElement(e);
        }

        public void RemoveElements(IEnumerable<VisualDrawingElement> pElements)
        {
            foreach(VisualDrawingElement e in pElements)
                RemoveElement(e);
        }

        public void AddElements(VisualDrawingElementList pList)
        {
            foreach (VisualDrawingElement e in pList)
                AddElement(e);
        }

        /// <summary>
        /// Returns false without raising ElementRemoved or changing the count when the element is
        /// not in the list.
        /// </summary>
        public virtual bool RemoveElement(VisualDrawingElement pElement)
        {
            Validator.Check(pElement, "pElement");
            // Sorted lists locate the element by priority instead of a linear search; that path
            // returns false when the element is absent.
            bool removed = mIsSorted ? FastRemove(pElement, mElements) : mElements.Remove(pElement);
            if (removed)
            {
                if (ElementRemoved != null) ElementRemoved(pElement);
                mCount--;
            }
            return removed;
        }

        public void RemoveSelectedElements()
        {
            // Enumerates a copy because each RemoveElement raises ElementRemoved, whose handler
            // removes the element from mSelectedElements.
            foreach (VisualDrawingElement element in mSelectedElements.ToList())
                RemoveElement(element);
        }

        public virtual void Clear()
        {
            // The list is emptied before the events are raised, so handlers already see an empty
            // list; the selection list is cleared through those handler calls, one element at a
            // time.
            if (ElementRemoved != null)
            {
                var copy = mElements.ToList();
                mElements.Clear();
                foreach (VisualDrawingElement ele in copy)
                    ElementRemoved(ele);
            }
            else
                mElements.Clear();
            mCount = 0;
        }

        /// <summary>
        /// Merges an element collection into this (does not alter pCollection). The collection has to be sorted by priority. It does NOT merge lists with each other (since not all elements in pCollection have to belong to the list ALL the time and therefore have to be added or removed.)
        /// </summary>
        /// <param name="pCollection"></param>
        public virtual void Merge(VisualDrawingElementCollection pCollection)
        {
            Validator.Check(pCollection, "pCollection");
            // Adds each element through AddElement, so a sorted list places each one by priority
            // regardless of the collection's own order.
            foreach (VisualDrawingElement e in pCollection)
                AddElement(e);
        }

        # endregion

        # region Event Handling

        private void VisualDrawingElementList_ElementAdded(VisualDrawingElement pElement)
        {
            // The Contains check keeps an element from appearing twice in the selection list when
            // it is added more than once.
            if (pElement.IsSelected && !mSelectedElements.Contains(pElement))
            {
                mSelectedElements.Add(pElement);
            }
        }

        private void VisualDrawingElementList_ElementRemoved(VisualDrawingElement pElement)
        {
            mSelectedElements.Remove(pElement);
        }

        # endregion




        # region Copying

        public virtual object ShallowCopy()
        {
            // Uses the protected constructor, so the clone gets a new id from IdProvider and an
            // empty selection list, and its element list comes only from ShallowSet.
            var clone = new VisualDrawingElementList(IdProvider.Provider.NewGuid());
            clone.ShallowSet(this);
            return clone;
        }

        /// <summary>
        /// Copies the element list into a new List that shares the same element objects; mId and
        /// the selection list are not copied.
        /// </summary>
        public virtual void ShallowSet(VisualDrawingElementList pList)
        {
            mCount = pList.mCount;
            mElements = new List<VisualDrawingElement>(pList.mElements);
            mIsSorted = pList.mIsSorted;

            // Make sure to copy any other members implicitly added by subclasses

        }

        public virtual object DeepCopy()
        {

            var clone = new VisualDrawingElementList(IdProvider.Provider.NewGuid());
            clone.DeepSet(this);
            return clone;
        }

        public virtual void DeepSet(VisualDrawingElementList pList)
        {
            mCount = pList.mCount;
            // Element copying is left to VisualUtilities.DeepCopy; count and sort flag are copied
            // as values.
            mElements = VisualUtilities.DeepCopy(pList.mElements);
            mIsSorted = pList.mIsSorted;
            // make sure to copy any other members implicitly added by subclasses        
        }

        


        # endregion

        # region Collection Property

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return mElements.GetEnumerator();
        }

        public IEnumerator<VisualDrawingElement> GetEnumerator()
        {
            return mElements.GetEnumerator();
        }

        # endregion
        
        # region Select and Hover State Methods

        /// <summary>
        /// Selects or deselects all elements in the list depending on the value of pVal. This method considers only chosable elements.
        /// </summary>
        /// <param name="pVal"></param>
        public virtual void SelectAll(bool pVal)
        {
            // Only elements whose IsSelectable is true are changed; the selection list is not
            // updated here.
            foreach (VisualDrawingElement element in mElements.Where(e => e.IsSelectable))
                element.Select(pVal);
        }

        public virtual void SelectAll(bool selected, Guid layerId)
        {
            // Same as SelectAll(bool) but limited to elements whose LayerId equals layerId.
            foreach (VisualDrawingElement element in mElements.Where(e => e.IsSelectable && e.LayerId == layerId))
                element.Select(selected);
        }

        /// <summary>
        /// Sets all elements that are set hoverable in the list to the hover state specified in pVal. This method considers only chosable elements.
        /// </summary>
        /// <param name="pVal"></param>
        public virtual void HoverAll(bool pVal)
        {
            foreach (VisualDrawingElement element in mElements.Where(element => element.IsSelectable))
                element.Hover(pVal);
        }

        /// <summary>
        /// Checks if an element is selected. This method considers only chosable elements.
        /// </summary>
        /// <param name="elementID"></param>
        /// <returns></returns>
        public bool IsElementSelected(Guid elementID)
        {
            // Looks only in mSelectedElements, so an element selected after it was added is not
            // found unless it is also in that list.
            return mSelectedElements.Any(e => e.Id == elementID);
        }

        # endregion

        # region Selecting Elements from List

        public Hit PickFirst(Vect2 pP, VisualDrawingDevice pDevice)
        {
            
            // Walks from the end because Draw paints in list order, so the last element is drawn
            // on top and is hit first; hits whose Top is not selectable are skipped.
            for (int i = mElements.Count-1; i>=0; i--)
            {
                Hit hit = mElements[i].Pick(pP, pDevice);
                if (hit != null && hit.Top.IsSelectable) return hit;
            }
            return null;
        }

        /// <summary>
        /// Collects every selectable hit, ordered from the element drawn last to the one drawn
        /// first.
        /// </summary>
        public List<Hit> Pick(Vect2 pP, VisualDrawingDevice pDevice)
        {
            List<Hit> picked = new List<Hit>();

            for (int i = mElements.Count - 1; i >= 0; i--)
            {
                Hit hit = mElements[i].Pick(pP, pDevice);
                if (hit != null && hit.Top.IsSelectable) picked.Add(hit);
            }
            return picked;
        }

        /// <summary>
        /// Like PickFirst but returns the first hit regardless of whether its Top is selectable.
        /// </summary>
        public Hit PickFirstAlsoNotSelectable(Vect2 pP, VisualDrawingDevice pDevice)
        {

            for (int i = mElements.Count - 1; i >= 0; i--)
            {
                Hit hit = mElements[i].Pick(pP, pDevice);
                if (hit != null) return hit;
            }
            return null;
        }

        /// <summary>
        /// Same back-to-front order and selectability filter as the point pick; pStrict is passed
        /// unchanged to each element.
        /// </summary>
        public List<Hit> Pick(Rectangle pRect, bool pStrict, VisualDrawingDevice pDevice)
        {
            List<Hit> picked = new List<Hit>();
            for (int i = mElements.Count - 1; i >= 0; i--)
            {
                Hit hit = mElements[i].Pick(pRect, pStrict, pDevice);
                if (hit != null && hit.Top.IsSelectable) picked.Add(hit);
            }
            return picked;
        }

        /// <summary>
        /// pDevice defaults to null and is passed as is to each element's polygon pick.
        /// </summary>
        public List<Hit> Pick(List<Vect2> pPolyVertices, VisualDrawingDevice pDevice = null)
        {
            List<Hit> picked = new List<Hit>();
            for (int i = mElements.Count - 1; i >= 0; i--)
            {
                Hit hit = mElements[i].Pick(pPolyVertices, pDevice);
                if (hit != null && hit.Top.IsSelectable) picked.Add(hit);
            }
            return picked;
        }

        # endregion

        # region Miscellaneous

        public void Draw(VisualDrawingDevice pDevice)
        {
            // List order is painting order; in a sorted list that means priority order.
            foreach (VisualDrawingElement element in mElements)
                element.Draw(pDevice);
        }

        public AABB2 BoundingBox { get{ return GetExtent(); } }

        public SnapResult Snap(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
        {
            // Unlike picking, snapping walks front to back and returns the first element's
            // non-null result.
            foreach(VisualDrawingElement element in mElements)
            {
                SnapResult sr = element.Snap(pPoint, pSnapRange, pDevice);
                if (sr.IsNotNull) return sr;
            }
            return SnapResult.Null;
        }

        /// <summary>
        /// pSnapPoint is handed by reference to each element in turn; pId is set only when one of
        /// them reports success, and is left unchanged when this returns false.
        /// </summary>
        public bool Snap(Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint, ref Guid pId ) 
        {
            foreach (VisualDrawingElement vel in mElements)
            {
                if (vel.Snap(pLine, pTarget, pSnapRange, ref pSnapPoint))
                {
                    pId = vel.Id;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same first-match order as Snap, but against each element's hot spots.
        /// </summary>
        public SnapResult SnapHotSpots(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
        {
            foreach(VisualDrawingElement element in mElements)
            {
                SnapResult sr = element.SnapHotSpots(pPoint, pSnapRange, pDevice);
                if (sr.IsNotNull) return sr;
            }
            return SnapResult.Null;
        }

        public AABB2 GetExtent()
        {
            
            // An empty list yields a zero-size box at the origin rather than an empty extent.
            if (mElements.Count == 0)
            {
                return new AABB2(new Vect2(0, 0), new Vect2(0, 0));
            }
            AABB2[] extentList = new AABB2[mElements.Count];
            for (int i = 0; i < mElements.Count; i++)
            {
                extentList[i] = mElements[i].BoundingBox;
            }
            // The extent is the union of every element's own BoundingBox.
            return AABB2.Union(extentList);
        }


        public void MoveLocalOrigin(Vect2 pOriginOffset)
        {
            foreach (VisualDrawingElement m in mElements)
            {
                // Translates each element by the negated offset, so an offset of (10,5) moves a
                // point at (10,5) to (0,0).
                m.ExecuteTransform(Matrix3x3.CreateTranslation(-pOriginOffset));

                // Remove offset to local origin of element
            }
        }
        
        # endregion

        # region Helper Methods

        /// <summary>
        /// Relies on the element's current DrawingPriority matching the place where it sits in the
        /// list; BinarySearch returns some element of equal priority, and a negative result means
        /// no element has that priority.
        /// </summary>
        private bool FastRemove(VisualDrawingElement pElement, List<VisualDrawingElement> mList)
        {
            // middle element ------
            //

            int middleIndex = mElements.BinarySearch(pElement, DrawingPriorityComparer.Comparer);

            // BinarySearch returns some element of equal priority, not necessarily this one, so a
            // miss here is resolved by scanning neighbours with the same priority. If no element
            // of that priority exists, the result is negative and the element is not in the list.
            if (middleIndex < 0) return false;
            if (mElements[middleIndex] == pElement)
            {
                mElements.RemoveAt(middleIndex);
                return true;
            }

            // iterate to the right
            // -------------------------
            for (int i = middleIndex; i < mList.Count; i++)
            {

                /// true for lists with sorted elements
                if (mElements[i] == pElement)
                {
                    mElements.RemoveAt(i);
                    return true;
                }

                /// exit if dp more than dp of element to remove is reached
                if (mElements[i].DrawingPriority > pElement.DrawingPriority) break;
            }

            // iterate to left
            // -------------------
            for (int i = middleIndex - 1; i >= 0; i--)
            {
                /// true for lists with sorted elements
                if (mElements[i] == pElement)
                {
                    mElements.RemoveAt(i);
                    return true;
                }

                /// exit if dp less than dp of element to remove is reached
                if (mElements[i].DrawingPriority < pElement.DrawingPriority) break;
            }
            // Reached when the element is not inside the run of its priority on either side.
            return false;
        }

        /// <summary>
        /// Calls to this method are kept only in builds that define the DEBUG symbol.
        /// </summary>
        [System.Diagnostics.Conditional("DEBUG")]
        public void DebugUtilCheckParentLinks()
        {

            foreach (var m in mElements)
            {
            }
        }
        # endregion
    }
}
