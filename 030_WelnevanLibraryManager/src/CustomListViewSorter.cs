/*
 * Orders ListView items by the display name of the LibraryElement stored in each item's Tag,
 * ignoring case. It implements the non-generic IComparer, so both arguments must be ListViewItem
 * instances. OrderOfSort picks ascending, reversed or no ordering.
 */
using System.Windows.Forms;

namespace Welnevan.LibraryManager
{
	class CustomListViewSorter : System.Collections.IComparer
	{
		private SortOrder mOrderOfSort;
		private System.Collections.CaseInsensitiveComparer mObjectCompare;

		public SortOrder OrderOfSort
		{
			get { return this.mOrderOfSort; }
			set { this.mOrderOfSort = value; }
		}

		public CustomListViewSorter()
		{
			this.mObjectCompare = new System.Collections.CaseInsensitiveComparer();
			mOrderOfSort = SortOrder.Ascending;
		}

		public int Compare(object x, object y)
		{
			ListViewItem lSource = (ListViewItem)x;
			ListViewItem lTarget = (ListViewItem)y;

			var lLibraryElementSource = lSource.Tag as LibraryElement;
			var lLibraryElementTarget = lTarget.Tag as LibraryElement;

			// Items whose Tag is not a LibraryElement compare as equal to anything, so they get no
			// defined position.
			if (lLibraryElementSource == null || lLibraryElementTarget == null)
			{
				return 0;
			}

			// This comparison is case-insensitive under the current culture, so "door" against
			// "Door" yields 0.
			int lCompared = this.mObjectCompare.Compare(lLibraryElementSource.DisplayName, lLibraryElementTarget.DisplayName);

			// Ascending
			if (mOrderOfSort == SortOrder.Ascending) 
			{
				return lCompared;
			}
			else if (mOrderOfSort == SortOrder.Descending) // Descending
			{
				return -lCompared;
			}
			else // Sortierreihenfolge wird nicht beachtet
			{
				// SortOrder.None makes every pair compare equal.
				return 0;
			}
		}
	}
}
