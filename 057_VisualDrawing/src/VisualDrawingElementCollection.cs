using System.Collections.Generic;
using System.Linq;
using VisualDrawing.Elements;

namespace VisualDrawing
{
    /// <summary>
    /// VisualDrawingElementCollection extends VisualDrawingElementList by adding a dictionary of elements.
    /// Unlike the VisualDrawingElementList, it is efficient at checking whether an element is contained
    /// within a collection. The VisualDrawingElementCollection is throwing an exception when duplicates are
    /// added to it - use Merge to eliminate duplicates.
    /// Please note that the dictionary will not stay in sync when elements are manipulated directly
    /// through container functions. Use functions provided by this class for element manipulation.
    /// </summary>
    public class VisualDrawingElementCollection : VisualDrawingElementList
    {
        /// <summary>
        /// Holds top-level elements only; elements nested in symbols are found by searching each
        /// symbol.
        /// </summary>
        private Dictionary<System.Guid, VisualDrawingElement> mElementDictionary;
        /// <summary>
        /// Returns element for id. The search is being performed on elements and on symbol collections.
        /// </summary>
        /// <param name="index"></param>
        /// <returns></returns>
        public VisualDrawingElement this[System.Guid index]
        {
            get
            {
                VisualDrawingElement element;
                // A direct lookup comes first; the symbol search below is linear in the number of
                // top-level symbols.
                if (mElementDictionary.TryGetValue(index, out element))
                {
                    return element;
                }
                else
                {
                    // else serach all symbols
                    foreach (var symbol in mElementDictionary.Values.OfType<VisualSymbol>())
                    {
                        // Only the symbol's own collection indexer is asked; the first symbol that
                        // returns an element wins.
                        element = symbol.Collection[index];
                        if (element != null)
                        {
                            return element;
                        }
                    }

                    // else return null
                    return null;
                }
            }
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="VisualDrawing.VisualDrawingElementCollection"/> class.
        /// </summary>
        /// <param name="pId">A unique id.</param>
        public VisualDrawingElementCollection(System.Guid pId) : base(pId, true)
        {
            // Starts empty, matching the empty base list.
            mElementDictionary = new Dictionary<System.Guid, VisualDrawingElement>();
        }

        /// <summary>
        /// Constructs a new instance of the <see cref="VisualDrawing.VisualDrawingElementCollection"/> class.
        /// </summary>
        /// <param name="pId">A unique id.</param>
        /// <param name="pElements">A list of one or more elements.</param>
        public VisualDrawingElementCollection(System.Guid pId, List<VisualDrawingElement> pElements) : base(pId, pElements, true)
        {
            // base() constructor ensures also pElements != null. Therefore we don't need to check whether
            // pElements != null here.
            mElementDictionary = new Dictionary<System.Guid, VisualDrawingElement>();
            foreach (var element in pElements)
            {
                // Dictionary.Add throws on a repeated Id, so duplicate elements in pElements make
                // construction fail.
                mElementDictionary.Add(element.Id, element);
            }
        }

        /// <summary>
        /// Checks whether a drawing element with a given id is contained on the top level or within a symbol.
        /// </summary>
        public bool Contains(System.Guid pId)
        {
            // Symbols are checked only when the top-level lookup misses.
            return mElementDictionary.ContainsKey(pId) || mElementDictionary.Values.OfType<VisualSymbol>().Any(symbol => symbol.ContainsElement(pId));
        }

        /// <summary>
        /// Adds an Element.
        /// </summary>
        /// <param name="pElement"></param>
        public override void AddElement(VisualDrawingElement pElement)
        {
            // The base add comes first; if the dictionary Add then throws on a duplicate Id, the
            // list already holds the element.
            base.AddElement(pElement);
            mElementDictionary.Add(pElement.Id, pElement);
        }

        /// <summary>
        /// Removes an Element. Returns false when the element was not included in the collection.
        /// </summary>
        /// <param name="pElement"></param>
        public override bool RemoveElement(VisualDrawingElement pElement)
        {
            // The && means the dictionary is only touched if the base removal succeeded, and the
            // result is false if either step fails.
            return base.RemoveElement(pElement) && mElementDictionary.Remove(pElement.Id);
        }

        /// <summary>
        /// Merges the elements of another collection into this one and adds the elements that are not yet
        /// contained to the dictionary.
        /// </summary>
        /// <param name="pCollection"></param>
        public override void Merge(VisualDrawingElementCollection pCollection)
        {
            base.Merge(pCollection);
            // Contains also searches inside symbols, so an element already nested in a symbol is
            // left out of the top-level dictionary.
            foreach (var element in mElements.Where(element => !Contains(element.Id)))
            {
                mElementDictionary.Add(element.Id, element);
            }
        }

        /// <summary>
        /// Clears the collection.
        /// </summary>
        public override void Clear()
        {
            // Both stores are cleared so that lookups match the list.
            base.Clear();
            mElementDictionary.Clear();
        }

        /// <summary>
        /// Copies the content of this collection into a second distinct collection that inherits all properties but not the Id.
        /// </summary>
        public override object ShallowCopy()
        {
            // The copy gets a new Id from the shared provider, not this collection's Id.
            var copy = new VisualDrawingElementCollection(IdProvider.Provider.NewGuid());
            copy.ShallowSet(this);
            return copy;
        }

        /// <summary>
        /// Copies the content of this collection into an existing collection.
        /// </summary>
        public override void ShallowSet(VisualDrawingElementList pList)
        {
            base.ShallowSet(pList);
            // The cast throws InvalidCastException if pList is not a
            // VisualDrawingElementCollection.
            var coll = (VisualDrawingElementCollection)pList;
            // A new dictionary is built from the source's entries, so later adds or removes on
            // either side don't affect the other.
            mElementDictionary = new Dictionary<System.Guid, VisualDrawingElement>(coll.mElementDictionary);
        }

        /// <summary>
        /// Copy this class as deep copy. This is not copying any events that may be registered on the instance.
        /// </summary>
        public override object DeepCopy()
        {
            var copy = new VisualDrawingElementCollection(IdProvider.Provider.NewGuid());
            copy.DeepSet(this);
            return copy;
        }

        /// <summary>
        /// Copy this class as deep copy into an existing container. This is not copying any events that may be registered on the instance.
        /// </summary>
        public override void DeepSet(VisualDrawingElementList pList)
        {
            base.DeepSet(pList);
            // The dictionary is rebuilt from the deep-copied mElements, so its entries point to
            // the new copies, not the source's elements.
            mElementDictionary = new Dictionary<System.Guid, VisualDrawingElement>();
            foreach (var element in mElements)
            {
                mElementDictionary.Add(element.Id, element);
            }
        }
    }
}
