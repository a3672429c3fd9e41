/*
 * Shows materials as list-view items, each with a texture thumbnail or, when no texture loads, a
 * swatch painted in the material's diffuse colour. Each item is cloned from a template kept in a
 * static cache keyed by material name. Textures are decoded once into a second static cache keyed
 * by texture URL. Both caches are shared by every instance until ClearCache empties them. Custom
 * drawing paints the swatches and lays selection or hover highlighting over them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;

using System.Windows.Forms;
using Welnevan.VisualModeler3.Appearance.Content;

using Welnevan.UIControls;

namespace Welnevan.ProductConfigurator.GUI.WinForm.Controls
{
    public class MaterialListView : CustomListViewUC
    {
        /// <summary>
        /// Template items keyed by material name; the first material seen with a given name fixes
        /// the colour stored in Tag for all later items with that name.
        /// </summary>
        static Dictionary<string, ListViewItem> _itemCache = new Dictionary<string, ListViewItem>();
        /// <summary>
        /// Decoded textures keyed by texture URL; the image lists receive clones of these, so the
        /// cached bitmaps are never handed to a control.
        /// </summary>
        static Dictionary<string, Image> _imageCache = new Dictionary<string, Image>();

        public string MaterialGroup
        {
            get;
            set;
        }

        public string ResourcesPath
        {
            get;
            internal set;
        }

        internal string AppDataResourcesPath
        {
            get;
            set;
        }

        public MaterialListView()
        {
            OperationMode = OperationModes.StandAlone;
        }

        public MaterialListView(string resourcesPath, Size imageSize, int spacing, View view, bool viewVisible)
            : base("", imageSize, spacing, view, viewVisible)
        {
            this.ResourcesPath = resourcesPath;
        }

        public string SelectedElement
        {
            get
            {
                if (SelectedItem == null) return "";
                return SelectedItem.Name;
            }
            set
            {
                // An unknown key falls back to selecting the first item; on an empty list,
                // Items[0] throws ArgumentOutOfRangeException.
                if (Items.ContainsKey(value))
                    Items[value].Selected=true;
                else
                    Items[0].Selected = true;
            }
        }

        #region functions for Custom drawing
        protected override void ListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            base.ListView_DrawItem(sender, e);

            // Only items without a thumbnail and with a Color tag get a swatch, and only in the
            // LargeIcon, Tile and List views; textured items are left to the base drawing.
            if (e.Item.ImageIndex < 0 && e.Item.Tag != null && e.Item.Tag is Color)
            {
                // draw rect without texture
                int[] imageDimensions;

                // The swatch is the thumbnail size minus the spacing: a 64 by 64 image size with
                // spacing 8 gives a 56 by 56 swatch.
                imageDimensions = new int[] { imageListLargeThumbs.ImageSize.Width - this.mSpacing, imageListLargeThumbs.ImageSize.Height - this.mSpacing };

                int edge = 5;
                if (mListView.View == System.Windows.Forms.View.LargeIcon)
                {
                    // The swatch is centred horizontally, with a top offset of a quarter of the
                    // spare width: bounds 80 wide and a 56-wide swatch give 12 pixels left and 6
                    // pixels down.
                    int bgLeft = e.Bounds.Left + (e.Bounds.Width - imageDimensions[0]) / 2;
                    edge = (e.Bounds.Width - imageDimensions[0]) / 4;
                    mBackgroundRect = new Rectangle(bgLeft, e.Bounds.Top + edge, imageDimensions[0], imageDimensions[1]);

                    DrawItem(e, mBackgroundRect);
                    // draw text
                    e.DrawText(TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak | TextFormatFlags.NoPadding);
                }
                else if (mListView.View == System.Windows.Forms.View.Tile)
                {
                    // Tile view uses half the spare width as both the left and the top offset, 12
                    // pixels for an 80-wide bound and a 56-wide swatch.
                    edge = (e.Bounds.Width - imageDimensions[0]) / 2;
                    mBackgroundRect = new Rectangle(e.Bounds.Left + edge, e.Bounds.Top + edge, imageDimensions[0], imageDimensions[1]);
                    DrawItem(e, mBackgroundRect);
                }
                else if (mListView.View == System.Windows.Forms.View.List)
                {
                    // List view draws the label itself, 2 pixels right of the swatch and 5 pixels
                    // above the middle of the row.
                    edge = (e.Bounds.Height - imageDimensions[0]) / 2;
                    mBackgroundRect = new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + edge, imageDimensions[0], imageDimensions[1]);
                    DrawItem(e, mBackgroundRect);
                    TextRenderer.DrawText(e.Graphics, e.Item.Text, mListView.Font, new Point(mBackgroundRect.Right + 2, (e.Bounds.Top + e.Bounds.Bottom) / 2 - 5), Color.Black);
                }
            }
        }

        private void DrawItem(DrawListViewItemEventArgs e, Rectangle pImageRect)
        {
            // The swatch is filled first in every branch; selection and hover brushes are then
            // painted across the whole item bounds, over the swatch.
            if (e.Item.Selected)
            {
                mBackgroundBrush.Color = ((Color)e.Item.Tag);
                e.Graphics.FillRectangle(mBackgroundBrush, pImageRect);
                e.Graphics.FillRectangle(mSelectionBrush, e.Bounds);
                e.DrawFocusRectangle();
            }
            else if (mHoveredItem != null && e.Item.Index == mHoveredItem.Index)
            {
                mBackgroundBrush.Color = ((Color)e.Item.Tag);
                e.Graphics.FillRectangle(mBackgroundBrush, pImageRect);
                e.Graphics.FillRectangle(mHoverBrush, e.Bounds);
            }
            else
            {
                mBackgroundBrush.Color = (Color)e.Item.Tag;
                e.Graphics.FillRectangle(mBackgroundBrush, pImageRect);
            }
        }

        #endregion

        #region MaterialProperties
        private void AddItemToListView(MaterialDefinition MaterialDefinition, string displayName)
        {
            ListViewItem cachedItem;
            // On a cache miss, the template is built from this call's display name. Later calls
            // reuse it and recompute the text and tooltip only when their display name differs.
            if (!_itemCache.TryGetValue(MaterialDefinition.Name, out cachedItem))
            {
                cachedItem = new ListViewItem(displayName)
                {
                    Name = MaterialDefinition.Name,
                    Tag = (Color)MaterialDefinition.DiffuseColor
                };
                UpdateListViewItemTextAndTooltip(cachedItem, displayName);
                _itemCache.Add(MaterialDefinition.Name, cachedItem);
            }

            // Only the clone is added to the control, so the template stays unattached. Name is
            // set on the clone because SelectedElement looks items up by that key.
            var item = (ListViewItem)cachedItem.Clone();
            item.Name = cachedItem.Name;
            if (item.ToolTipText != displayName)
                UpdateListViewItemTextAndTooltip(item, displayName);
            if (MaterialDefinition.TextureEnabled)
            {
                bool success = _imageCache.ContainsKey(MaterialDefinition.TextureUrl);
                if (!success)
                    success = AddImageToCache(MaterialDefinition.TextureUrl);

                if (success)
                {
                    // ImageIndex is the image count before AddImage appends, so it points at the
                    // image added next; this holds only while both thumbnail lists grow together.
                    item.ImageIndex = imageListLargeThumbs.Images.Count;
                    AddImage(_imageCache[MaterialDefinition.TextureUrl]);
                }
            }
            base.AddItem(item);
        }

        private void UpdateListViewItemTextAndTooltip(ListViewItem item, string displayName)
        {
            base.CheckAllowedTextLength(displayName, mListView.Font, ref item);
            item.ToolTipText = displayName;
        }

        private bool AddImageToCache(string textureUrl)
        {
            string finalPath = textureUrl;

            // With a resources path, the file is looked for there first and then under the
            // app-data resources path; without one, the texture URL is used as given.
            if (!String.IsNullOrEmpty(ResourcesPath))
            {
                    finalPath = Path.Combine(ResourcesPath, textureUrl);
                    if (!File.Exists(finalPath))
                        finalPath = Path.Combine(AppDataResourcesPath, textureUrl);
            }

            if (File.Exists(finalPath))
            {
                using (var fs = System.IO.File.Open(finalPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite))
                {
                    // Image.FromStream needs its stream for the image's lifetime, so copying into
                    // a new Bitmap lets the cached image outlive the closed file.
                    using (var img = Image.FromStream(fs))
                        _imageCache[textureUrl] = new Bitmap(img);
                }
                return true;
            }

            // A missing file leaves the item's ImageIndex unset, so the item is drawn as a colour
            // swatch.
            return false;
        }

        private void AddImage(Image image)
        {
            // Each thumbnail list gets its own clone, which keeps their indices aligned and leaves
            // the cached image owned by the cache.
            imageListLargeThumbs.Images.Add((Image)image.Clone());
            imageListSmallThumbs.Images.Add((Image)image.Clone());
        }
        #endregion

        #region erzeuge Element von void Init()...

        public void Init(IEnumerable<KeyValuePair<MaterialDefinition, string>> materials, int columnWidth = 0)
        {
            // The column width is the control width less 5, or a non-zero columnWidth less 5, so
            // passing 200 gives 195.
            ColumnWidth = mListView.Width - 5;
            if (columnWidth != 0)
                ColumnWidth = columnWidth-5;
            base.BeginUpdate();
            foreach (var colorAndText in materials)
            {
                AddItemToListView(colorAndText.Key, colorAndText.Value);
            }
            base.EndUpdate();
        }

        public void Init(IEnumerable<MaterialDefinition> materials)
        {
            ColumnWidth = mListView.Width - 5;
            base.BeginUpdate();
            foreach (var MaterialDefinition in materials)
            {
                AddItemToListView(MaterialDefinition, MaterialDefinition.Name);
            }
            base.EndUpdate();
        }

        #endregion

        protected override void RecreateListView()
        {
            foreach (Image img in imageListSmallThumbs.Images)
            {
                imageListLargeThumbs.Images.Add(new Bitmap(img));
            }
        }

        public static void ClearCache()
        {
            _itemCache.Clear();
            _imageCache.Clear();
        }
    }
}
