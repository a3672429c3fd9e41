/*
 * Arranges one tile per library element in a grid inside a docked panel, with a separate vertical
 * scroll bar docked on the right. AddItem builds a tile, subscribes to its click, records it in
 * _items and positions it with AddControl beside the last tile or at the start of a new row. The
 * panel's ControlAdded handler then grows the scroll range and, in automatic mode, shows the bar
 * once the last tile reaches below the control. ItemSize, ItemGap and TextRowCount are read when
 * each tile is added, so set them before adding items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace Welnevan.UIControls
{
    public partial class ImageListControl : UserControl, IImageList
    {
        /// <summary>
        /// -2 is none of the modes the setter acts on, so the bar keeps its designer-hidden state
        /// and ControlAdded makes no automatic check until a mode is assigned.
        /// </summary>
        private int _showScrollBar = -2;

        public int TextRowCount { get; set; }
        public Size ItemSize { get; set; }
        public int ItemPadding { get; set; }
        public int ItemGap { get; set; }
        public string ResourcePath { get; set; }
        public bool ImageFill { get; set; }
        public Action SelectionChanged { get; set; }

        public IImageListItem SelectedElement
        {
            // First selected tile in insertion order, or null when none is selected or the list is
            // empty.
            get { return _items.FirstOrDefault(e => e.Selected); }
        }

        public ILibraryElement SelectedLibraryElement
        {
            get { return SelectedElement == null ? null : ((ImageListItem)SelectedElement).Tag as ILibraryElement; }
            // Clears every selection, then selects the tile whose LibraryElement.ID equals
            // value.ID. With a null or unmatched value nothing stays selected. Nothing here
            // updates _previousSelectedItem or calls SelectionChanged.
            set
            {
                foreach (var item in _items.Where(e => e.Selected))
                    item.Selected = false;
                if (value != null)
                {
                    var element = _items.Where(e => e.LibraryElement.ID == value.ID).FirstOrDefault();
                    if (element != null)
                        element.Selected = true;
                }
            }
        }

        public int ShowScrollBar
        {
            get { return _showScrollBar; }
            set
            {
                // Assigning the current value again returns early, so re-assigning -1 does not
                // re-check the bar.
                if (_showScrollBar == value)
                    return;
                _showScrollBar = value;
                // 1 shows and 0 hides the bar. -1 switches to automatic mode and shows it at once
                // if needed. Automatic mode only ever shows the bar, never hides it. Other values
                // are just stored.
                if (value == 1 || value == 0)
                    vScrollBar.Visible = value == 1;
                else if (value == -1)
                    CheckAndShowVerticalScroll();
            }
        }

        private bool AutoVerticalScroll
        {
            get { return ShowScrollBar == -1; }
        }

        private bool VerticalScrollIsNeeded
        {
            get
            {
                if (Items.Count == 0)
                    return false;
                // The bottom edge of the last tile is compared with the control's height.
                return (Items[Items.Count - 1].Bottom > this.Height);
            }
        }

        private int ItemsInARow
        {
            get
            {
                // The cache is reset in OnSizeChanged. Tiles already placed are not moved; only
                // tiles added later use the new count.
                if (!_itemsInARowCalculated)
                {
                    // Integer division: a width of 174 with tiles 50 wide gives 3 per row. ItemGap
                    // is counted between tiles. At least one tile per row is assumed, so AddControl
                    // never divides by zero.
                    _itemsInARow = System.Math.Max(1, (this.Width + ItemGap) / System.Math.Max(1, ItemSize.Width + ItemGap));
                    _itemsInARowCalculated = true;
                }
                return _itemsInARow;
            }
        }

        /// <summary>
        /// Holds the tiles in the same order as itemContainer's controls. AddImageListItem and
        /// Clear change both lists together.
        /// </summary>
        List<IImageListItem> _items = new List<IImageListItem>();

        private Control.ControlCollection Items
        {
            get
            {
                return itemContainer.Controls;
            }
        }

        bool _itemsInARowCalculated;
        int _itemsInARow;
        ImageListItem _previousSelectedItem;
        public ImageListControl()
        {
            InitializeComponent();
            this.Margin = new Padding(0);
            this.Padding = new Padding(0);
            // Mirrors the bar position into the panel's own scroll. Both maxima are kept equal so
            // the values line up.
            vScrollBar.Scroll += (s, e) =>
                {
                    itemContainer.VerticalScroll.Value = vScrollBar.Value;
                };
            vScrollBar.Maximum += SystemInformation.VerticalScrollBarArrowHeight;
            itemContainer.VerticalScroll.Maximum = vScrollBar.Maximum;
        }

        public ImageListControl(string resourcePath, Size itemSize, int textRowCount, int itemPadding = 5, int itemGap = 0)
            : this()
        {
            this.ResourcePath = resourcePath;
            this.ItemSize = itemSize;
            this.TextRowCount = textRowCount;
            this.ItemPadding = itemPadding;
            this.ItemGap = itemGap;
        }

        public void AddItems(IEnumerable<ILibraryElement> elements)
        {
            foreach (var element in elements)
                AddItem(element);
        }

        public void AddItem(ILibraryElement element)
        {
            // ImageFill is applied only to the text variant. A TextRowCount of zero gives a plain
            // image tile.
            var item = TextRowCount == 0 ? new ImageListItem(element, ResourcePath, ItemPadding) : new ImageListItemWithText(element, ResourcePath, ItemPadding, TextRowCount) { ImageFill = ImageFill };
            AddImageListItem(item);
        }

        private void AddImageListItem(IImageListItem imageListItem)
        {
            imageListItem.OnMouseClicked += ImageListItem_OnMouseClicked;
            imageListItem.Size = ItemSize;
            _items.Add(imageListItem);

            AddControl(imageListItem as Control);
        }

        private void AddControl(Control imageListItem)
        {
            if (Items.Count == 0)
            {
                Items.Add(imageListItem);
                return;
            }

            // With 3 per row, 50x60 tiles and a gap of 4: when five tiles exist, 5 % 3 is 2, so
            // the new tile goes 54 to the right of the last one. When six exist, it starts a new
            // row at (0, 60 * 2 = 120). Rows have no gap between them.
            var row = Items.Count / ItemsInARow;
            var lastControl = Items[Items.Count - 1];

            if (Items.Count % ItemsInARow == 0)
                imageListItem.Location = new Point(0, ItemSize.Height * row);
            else
                imageListItem.Location = new Point(lastControl.Location.X + ItemSize.Width + ItemGap, lastControl.Location.Y);
            Items.Add(imageListItem);
        }

        public void Clear()
        {
            foreach (var item in _items)
                item.OnMouseClicked -= ImageListItem_OnMouseClicked;
            // The controls are copied before Items.Clear empties the collection, so they can still
            // be disposed after removal.
            var controls = Items.Cast<Control>().ToArray();
            _items.Clear();
            Items.Clear();
            foreach (var control in controls)
                control.Dispose();
        }

        private void CheckAndShowVerticalScroll()
        {
            if (VerticalScrollIsNeeded)
                vScrollBar.Visible = true;
        }

        private void ImageListItem_OnMouseClicked(ImageListItem selectedItem)
        {
            // Only the other tiles are deselected; the clicked tile's own Selected state is left
            // unchanged here.
            foreach (var item in _items.Where(e => e != selectedItem))
                item.Selected = false;
            // A repeated click on the same tile does not raise SelectionChanged again.
            if (_previousSelectedItem == selectedItem)
                return;
            _previousSelectedItem = selectedItem;
            if (this.SelectionChanged != null)
                this.SelectionChanged();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            _itemsInARowCalculated = false;
        }

        private void itemContainer_ControlAdded(object sender, ControlEventArgs e)
        {
            // A tile with bottom 180 and an arrow height of 17 gives 197. The maximum only grows,
            // never shrinks.
            var contentHeight = e.Control.Bottom + SystemInformation.VerticalScrollBarArrowHeight;
            if (contentHeight > vScrollBar.Maximum)
            {
                vScrollBar.Maximum = contentHeight;
                itemContainer.VerticalScroll.Maximum = contentHeight;
            }
            if (AutoVerticalScroll)
                CheckAndShowVerticalScroll();
        }

        /// <summary>
        /// These explicit interface members forward to the control's own Size, Location and
        /// Visible.
        /// </summary>
        Size IImageList.Size
        {
            get
            {
                return this.Size;
            }
            set
            {
                this.Size = value;
            }
        }

        Point IImageList.Location
        {
            get
            {
                return this.Location;
            }
            set
            {
                this.Location = value;
            }
        }

        bool IImageList.Visible
        {
            get
            {
                return this.Visible;
            }
            set
            {
                this.Visible = value;
            }
        }
    }
}
