/*
 * A BindingList whose sort support lets a bound grid sort by clicking a column. The sort reorders
 * the underlying List<T> itself, so the caller's list ends up in the new order. Afterwards a Reset
 * notification makes bound controls reread every row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace HDialogs.Utils
{
    /// <summary>
    /// A binding list over the caller's list that a grid can sort by a column's property: the
    /// caller's list is reordered too.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _isSorted;
        private ListSortDirection _sortDirection;
        private PropertyDescriptor _sortProperty;

        /// <summary>
        /// The base constructor wraps the given list without copying it, so Items is this very
        /// List&lt;T&gt;.
        /// </summary>
        public SortableBindingList(List<T> list)
            : base(list)
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _isSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _sortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _sortProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // The cast holds because the constructor only accepts a List<T>.
            var list = (List<T>)Items;
            // OrderBy is stable, so rows with equal values keep their current order. The values
            // are compared as objects, so each column value must be IComparable or null; null
            // sorts first in ascending order.
            var sorted = direction == ListSortDirection.Ascending
                ? list.OrderBy(x => prop.GetValue(x)).ToList()
                : list.OrderByDescending(x => prop.GetValue(x)).ToList();
            // The sorted copy is written back into the same list, which keeps the caller's
            // reference in step with the grid.
            list.Clear();
            list.AddRange(sorted);
            _sortProperty = prop;
            _sortDirection = direction;
            _isSorted = true;
            // Reset with index -1 makes bound controls discard their positions and reread the
            // whole list.
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            // Only the flags are cleared: the list keeps the order of the last sort.
            _isSorted = false;
            _sortProperty = null;
        }
    }
}
