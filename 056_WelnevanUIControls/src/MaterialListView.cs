/*
 * Wraps the inherited list view for one material group: every constructor passes its size,
 * spacing, view and combo-box options to the base, records the group and then hands item drawing
 * to the inner list view, whose DrawItem events go back to the base class handler. The selection
 * is read and written through the inner list view's SelectedMaterial.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace Welnevan.UIControls
{
	public class MaterialListView : CustomListViewUC
	{
		/// <summary>
		/// The shorter overloads fill in 64 by 64 images and a spacing of 5.
		/// </summary>
		public MaterialListView(string path, string root, string materialGroup) : 
			this(path, root, materialGroup, new Size(64, 64), 5){}
		public MaterialListView(string path, string root, string materialGroup, View pView) : 
			this(path, root, materialGroup, new Size(64, 64), 5, pView){}
		public MaterialListView(string path, string root, string materialGroup, View pView, bool pComboBoxVisible) : 
			this(path, root, materialGroup, new Size(64, 64), 5, pView, pComboBoxVisible){}
		#region Constructor
		private string _materialGroup = "";
		public MaterialListView(string path, string root, string materialGroup, Size imageSize, int spacing)
			: base("", imageSize, spacing)
		{
			_materialGroup = materialGroup;
			Init(path, root);
		}

		public MaterialListView(string path, string root, string materialGroup, Size imageSize, int spacing, View view)
			: base("", imageSize, spacing, view)
		{
			_materialGroup = materialGroup;
			Init(path, root);
		}

		public MaterialListView(string path, string root, string materialGroup, Size imageSize, int spacing, View view, bool pComboBoxVisible)
			: base("", imageSize, spacing, view, pComboBoxVisible)
		{
			_materialGroup = materialGroup;
			Init(path, root);
		}

		/// <summary>
		/// The control itself is not owner drawn; only the inner list view is, so its DrawItem
		/// events reach the handler hooked here.
		/// </summary>
		private void Init(string path, string root)
		{
			this.OwnerDraw = false;			
			
			this.mListView.OwnerDraw = true;
			this.mListView.DrawItem += new DrawListViewItemEventHandler(ListView_DrawItem);
			FillListView();
		}
		#endregion
		#region Properties
		public string SelectedElement
		{
			get
			{
				return this.mListView.SelectedMaterial;
			}

			set
			{
				this.mListView.SelectedMaterial = value;
			}
		}
		#endregion
		#region Functions
		private void FillListView()
		{
		} 
		#endregion
		#region EventHandler
		private void ListView_DrawItem(object sender, DrawListViewItemEventArgs e)
		{
			base.ListView_DrawItem(sender, e);		
		}		

		/// <summary>
		/// Paints the item's background colour into the image rectangle first, then lays the
		/// selection or hover brush over the whole item bounds; a selected item takes precedence
		/// over a hovered one.
		/// </summary>
		private void DrawItem(DrawListViewItemEventArgs e, Rectangle pImageRect)
		{
			if (e.Item.Selected)
			{
				mBackgroundBrush.Color = GetBackgroundColor(e.Item);
				e.Graphics.FillRectangle(mBackgroundBrush, pImageRect);
				e.Graphics.FillRectangle(mSelectionBrush, e.Bounds);
				e.DrawFocusRectangle();

				return;
			}

			if (mHoveredItem != null && e.Item.Index == mHoveredItem.Index)
			{
				mBackgroundBrush.Color = GetBackgroundColor(e.Item);
				e.Graphics.FillRectangle(mBackgroundBrush, pImageRect);
				e.Graphics.FillRectangle(mHoverBrush, e.Bounds);
				return;
			}

			mBackgroundBrush.Color = GetBackgroundColor(e.Item);
			e.Graphics.FillRectangle(mBackgroundBrush, pImageRect);
		}
		#endregion
		#region Event
		/// <summary>
		/// Each small thumbnail is added to the large list as a new Bitmap, so the two lists do not
		/// share image objects.
		/// </summary>
		protected override void RecreateListView()
		{
			foreach (Image image in this.imageListSmallThumbs.Images)
			{
				this.imageListLargeThumbs.Images.Add(new Bitmap(image));
			}
		}
		#endregion
	}
}
