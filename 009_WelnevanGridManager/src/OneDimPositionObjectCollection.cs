/*
 * Keeps objects of one orientation keyed by their one-dimensional position. The keys live in a
 * SortedDictionary whose ApproximateComparer is built from the configurator's grid tolerance, so
 * enumeration runs in ascending position order. A HashSet alongside it answers identity questions
 * such as Contains and the duplicate check in Add, while lookups, Count and enumeration go through
 * the sorted dictionary. Subclasses supply CreateObject, which FindOrAddNew calls to fill an empty
 * position. Duplicate creates an instance of the runtime type and lets CopyTo fill it from the
 * DuplicationContext.
 */
namespace Welnevan.GridManager
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Welnevan.ProductModeling;
    using Welnevan.GridManager.Configuration;
    using Welnevan.GridManager.GridObjects;
    using Welnevan.Math;
    using Welnevan.Math.Geometry;

    /// <summary>
    /// Dynamicka mnozina objektov, ktora ich indexuje podla ich pozicie v jednoznacnom zmysle. Pozicie sa porovnavaju v ramci definovanej tolerancie.
    /// </summary>
    public abstract class OneDimPositionObjectCollection<T> : ICollection<T>, IDuplicatable where T : class, IOneDimPositionObject
    {
        /// <summary>
        /// Called only by FindOrAddNew, after a lookup at pPosition has failed; the result is
        /// stored under pPosition.
        /// </summary>
        protected abstract T CreateObject(double pPosition);

        protected GridObjectConfigurator ObjectFactory { get; set; }
        public Orientation Orientation { get; protected set; }

        /// <summary>
        /// Keys are the positions objects had when inserted; nothing in this class re-keys an entry
        /// when an object's Position changes later.
        /// </summary>
        protected SortedDictionary<double, T> _coordCollection;
        protected HashSet<T> _objectCollection = new HashSet<T>();

        /// <summary>
        /// Leaves _coordCollection null; CopyTo assigns it when this constructor is reached through
        /// Duplicate.
        /// </summary>
        protected OneDimPositionObjectCollection()
        {

        }
        protected OneDimPositionObjectCollection(Orientation orientation, GridObjectConfigurator factory)
        {
            _coordCollection = new SortedDictionary<double, T>(new ApproximateComparer(factory.GridTolerance));
            ObjectFactory = factory;
            Orientation = orientation;
        }

        /// <summary>
        /// Vráti true ak v kolekcii je prvok na pozícii v rámci aktuálnej tolerancie.
        /// </summary>
        public bool ContainsAtPosition(double position)
        {
            return _coordCollection.ContainsKey(position);
        }

        /// <summary>
        /// Vráti prvok, ktorý je na pozícii v rámci aktuálnej tolerancie. Keď taký prvok nie je, vráti sa null.
        /// </summary>
        public T this[double position]
        {
            get
            {
                T cHandle;
                if (_coordCollection.TryGetValue(position, out cHandle) == true)
                    return cHandle;
                else
                    return null;
            }
        }

        public void FirstLast(out T first, out T last)
        {
            // Values come out in ascending key order, so first gets the lowest-positioned object
            // and last the highest; with one object both refer to it, and with none both stay
            // null.
            bool iteratingFirst = true;

            first = null;
            last = null;

            foreach (T c in _coordCollection.Values)
            {
                if (iteratingFirst)
                {
                    first = c;
                    iteratingFirst = false;
                }
                last = c;
            }
        }


        public T GetOnPosition(double position)
        {
            // Same lookup as the indexer: a match under the tolerance comparer, otherwise null.
            T item;
            if (_coordCollection.TryGetValue(position, out item) == true)
                return item;
            else
                return null;
        }

        /// <summary>
        /// Vráti prvok, ktorý je na pozícii v rámci aktuálnej tolerancie. Keď taký prvok nie je, vytvorí sa nový.
        /// isNew oznamuje, ci bol vytvoreny novy prvok.
        /// </summary>
        public T FindOrAddNew(double position, out bool isNew)
        {
            T item;
            if (_coordCollection.TryGetValue(position, out item) == true)
            {
                isNew = false;
                return item;
            }
            else
            {
                isNew = true;
                // The new object goes into both the keyed dictionary and the identity set, so a
                // later call at a position within tolerance returns it with isNew false.
                var newItem = CreateObject(position);
                _coordCollection.Add(position, newItem);
                _objectCollection.Add(newItem);
                return newItem;
            }
        }
        public T FindOrAddNew(double position)
        {
            // Overload that discards isNew.
            bool isNew;
            return FindOrAddNew(position, out isNew);
        }

        /// <summary>
        /// Vráti prvok, ktorý bol nájdený v rámci zadanej tolerancie.
        /// </summary>
        public T PickOne(double position, double eps)
        {
            // Scans in ascending order and returns the first object whose current Position lies in
            // (position - eps, position + eps], stopping at the first object past the upper bound.
            // For position 10 and eps 0.5 with objects at 9.6 and 10.1, it returns 9.6 even though
            // 10.1 is closer.
            var lower = position - eps;
            var upper = position + eps;

            foreach (var item in _coordCollection.Values)
            {
                if (item.Position > upper)
                    return null;
                else if (item.Position > lower)
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Vráti najbližší prvok pred zadanou pozíciou a najbližší prvok za ňou.
        /// (Prvok na tejto pozícii neberie).
        /// </summary>
        public void GetNeighbours(double position, out T prev, out T next)
        {
            prev = null;
            next = null;

            bool equalFound = false;

            // For keys 1, 2 and 3: position 2 gives prev 1 and next 3, position 2.5 gives prev 2
            // and next 3, and position 0 gives prev null and next 1.
            foreach (var item in _coordCollection)
            {
                // Equality here uses ApproximateComparer.Default rather than the collection's own
                // comparer, and a key matching the position becomes neither neighbour.
                if (ApproximateComparer.Default.Equals(item.Key, position))
                {
                    equalFound = true;
                }
                else if (equalFound == false && item.Key < position)
                {
                    prev = item.Value;
                }
                else if (item.Key > position)
                {
                    next = item.Value;
                    // Keys ascend, so the first larger key is the nearest one and the scan can
                    // stop.
                    break;
                }
            }
        }


        #region ICollection Member

        public void Add(T netComponent)
        {
            if (netComponent.Orientation != Orientation)
            {
                throw new ArgumentException("Wrong orientation!", "netComponent");
            }
            else if (_objectCollection.Contains(netComponent))
            {
                throw new ArgumentException("The collection already has an element with the same Id!", "netComponent");
            }
            try
            {
                // The keyed insert runs first, so if it throws, for example because a key at an
                // equal position already exists, the identity set stays unchanged; any exception
                // in this block is rethrown as the position ArgumentException.
                _coordCollection.Add(netComponent.Position, netComponent);
                _objectCollection.Add(netComponent);
            }
            catch
            {
                throw new ArgumentException("The collection already has an element on this position!", "netComponent");
            }
        }

        public void Clear()
        {
            _coordCollection.Clear();
            _objectCollection.Clear();
        }

        public bool Contains(T nc)
        {
            return _objectCollection.Contains(nc);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            // Copies in ascending position order from the keyed dictionary, not from the identity
            // set.
            _coordCollection.Values.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _coordCollection.Count; }
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Remove(T nc)
        {
            // The return value reports only whether nc was in the identity set; the keyed entry
            // removed is whichever one sits at nc's current Position under the tolerance comparer.
            bool removed = _objectCollection.Remove(nc);
            _coordCollection.Remove(nc.Position);
            return removed;
        }

        #endregion

        #region IEnumerable<T> Member

        public IEnumerator<T> GetEnumerator()
        {
            // Enumerates in ascending position order.
            return _coordCollection.Values.GetEnumerator();
        }
        #endregion

        #region IEnumerable Member

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _coordCollection.Values.GetEnumerator();
        }
        #endregion

        protected virtual object CreateClone(DuplicationContext ctx)
        {
            // Activator.CreateInstance(Type) needs a public parameterless constructor on the
            // runtime type, as NCHandleCollection provides.
            return Activator.CreateInstance(GetType());
        }

        #region IDuplicatable Members

        public virtual object Duplicate(DuplicationContext ctx)
        {
            var newCollection = CreateClone(ctx);
            // The clone is registered with the context before its fields are copied.
            ctx.StoreClone(this, newCollection);
            this.CopyTo(newCollection, ctx);
            return newCollection;
        }

        public virtual void CopyTo(object oneDimPosCollection, DuplicationContext ctx)
        {
            OneDimPositionObjectCollection<T> o = (OneDimPositionObjectCollection<T>)oneDimPosCollection;

            // Orientation and ObjectFactory are assigned as they are, while both collections are
            // duplicated through the context.
            o.Orientation = this.Orientation;
            o.ObjectFactory = this.ObjectFactory;
            o._coordCollection = ctx.Duplicate(this._coordCollection);
            o._objectCollection = ctx.Duplicate(this._objectCollection);
        }

        #endregion
    }
}
