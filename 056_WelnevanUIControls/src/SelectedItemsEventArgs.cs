/*
 * Carries the entries of a checked list box, copied into a private list of strings when the
 * arguments are built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
	public class 	SelectedItemsEventArgs : EventArgs
	{
		private List<string> selectedItems = new List<string>();

		public IEnumerable<String> SelectedItems 
		{
			get
			{
				return selectedItems;
			}
		}

		public SelectedItemsEventArgs( CheckedListBox.CheckedItemCollection pCollection )
		{
			foreach( string element in pCollection )
			{
				selectedItems.Add(element);
			}
		}
	}
}
