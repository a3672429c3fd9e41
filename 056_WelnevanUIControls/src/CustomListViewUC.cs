using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.UIControls.Properties;

namespace Welnevan.UIControls
{
    using Math = System.Math;

    /// <summary>
    /// Thumbnail list built around a ListViewEx, with a combo box to pick the view style. It also
    /// forwards mouse-wheel messages to the control under the pointer.
    /// </summary>
    public class CustomListViewUC : UserControl, IMessageFilter
    {
        // Reference to the Product Library (ProductModeling.LegacyCMF.XmlLibrary Class)
        private XmlLibrary mLibrary;

        // Path to the container with the images used with this control
        protected string mPathToIcons = string.Empty;

        /// <summary>
        /// The spacing between the images
        /// </summary>
        protected int mSpacing;

        /// <summary>
        /// The width of the rectangular borders around the images
        /// </summary>
        protected int mBorderWidth;

        /// <summary>
        /// The width of the empty column
        /// </summary>
        protected int mColumnWidth;

        /// <summary>
        /// The size of the rectangular areas around the images
        /// </summary>
        private Size mImageSize = Size.Empty;

        /// <summary>
        /// Graphics object for drawing
        /// </summary>
        private Graphics g;

        /// <summary>
        /// The tooltip instance
        /// </summary>
        private readonly ToolTip mToolTip = new ToolTip();

        /// <summary>
        /// The ListViewItem instance, that is hovered by the mouse
        /// </summary>
        protected ListViewItem mHoveredItem;

        /// <summary>
        /// The bordercolor of the item's rectangular area
        /// </summary>
        protected Color mBorderColor;

        /// <summary>
        /// The bordercolor of the selected item's rectangular area
        /// </summary>
        protected Color mBorderSelectionColor;

        /// <summary>
        /// The backgroundcolor of the item's rectangular area
        /// </summary>
        protected Color mBackgroundColor;

        /// <summary>
        /// The backgroundcolor of the selected item's rectangular area
        /// </summary>
        protected Color mBackgroundSelectionColor;

        /// <summary>
        /// The hover color of the item's rectangular area
        /// </summary>
        protected Color mHoverColor;

        /// <summary>
        /// The backgroundbrush of the item's rectangular area
        /// </summary>
        protected SolidBrush mBackgroundBrush;

        /// <summary>
        /// The backgroundbrush of the selected item's rectangular area
        /// </summary>
        protected SolidBrush mSelectionBrush;

        /// <summary>
        /// The hover brush of the item's rectangular area
        /// </summary>
        protected SolidBrush mHoverBrush;

        /// <summary>
        /// The rectangle of the backgroundimage
        /// </summary>
        protected Rectangle mBackgroundRect;

        /// <summary>
        /// The rectangle of the listviewitem in tile viewstyle
        /// </summary>
        protected Rectangle mRectTile;

        /// <summary>
        /// The rectangle of the listviewitem in details viewstyle
        /// </summary>
        protected Rectangle mRectDetails;

        // current Drawn Items List for Painting
        private List<ListViewItem> _drawItems = new List<ListViewItem>();

        private IContainer components;
        private ColumnHeader columnHeaderText;
        protected ImageList imageListLargeThumbs;
        protected ImageList imageListSmallThumbs;
        protected ListViewEx mListView;
        private SplitContainer splitContainer1;
        private ComboBox comboBoxView;

        #region EventHandling

        public event EventHandler SelectedIndexChanged;
        public event MouseEventHandler MouseDoubleClick;
        public event MouseEventHandler MouseClick;
        #endregion

        #region Properties

        /// <summary>
        /// Get/Set the Thumbnail Image List
        /// </summary>
        public ImageList ThumbnailImageList
        {
            get { return imageListLargeThumbs; }
            set
            {
                // The new size is stored first so InitTileSize uses it. Both lists get the same
                // keys in the same order, so one index is valid for both.
                mImageSize = value.ImageSize;
                ClearImageLists();
                imageListLargeThumbs.ImageSize = value.ImageSize;
                imageListSmallThumbs.ImageSize = value.ImageSize;
                int count = 0;
                foreach (Image image in value.Images)
                {
                    imageListLargeThumbs.Images.Add(value.Images.Keys[count], image);
                    // count advances only here, so both lists use the same key.
                    imageListSmallThumbs.Images.Add(value.Images.Keys[count++], image);
                }
                InitTileSize();
            }
        }

        /// <summary>
        /// Get/Set the OwnerDraw-Property of the ListView
        /// </summary>
        public bool OwnerDraw
        {
            get { return mListView.OwnerDraw; }
            set
            {
                // The draw handlers are attached only while owner draw is on; turning it off lets
                // the ListView paint itself.
                mListView.OwnerDraw = value;
                // If OwnerDraw is true, than implement the parontner drawing by subscribing it to the events
                if (value)
                {
                    mListView.DrawItem += ListView_DrawItem;
                    mListView.DrawSubItem += ListView_DrawSubItem;
                    mListView.DrawColumnHeader += ListView_DrawColumnHeader;
                }
                else
                {
                    mListView.DrawItem -= ListView_DrawItem;
                    mListView.DrawSubItem -= ListView_DrawSubItem;
                    mListView.DrawColumnHeader -= ListView_DrawColumnHeader;
                }
            }
        }

        /// <summary>
        /// Get/Set the view style of the ListView
        /// </summary>
        public View View
        {
            get { return mListView.View; }
            set
            {
                // If the listview is not in the value's VIewMode
                if (mListView.View != value)
                {
                    // ... set current ViewStyle
                    mListView.View = value;
                }
            }
        }

        /// <summary>
        /// Get the selected element
        /// </summary>
        public ILibraryElement SelectedElement
        {
            get { return mListView.SelectedElement; }
            set { mListView.SelectedElement = value; }
        }

        /// <summary>
        /// Get the selected element's ID
        /// </summary>
        public string SelectedElementID
        {
            // Returns an empty string, not null, when nothing is selected.
            get { return SelectedElement == null ? string.Empty : SelectedElement.ID; }
            set
            {
                // Selects every element item whose ID matches and deselects the rest. Items
                // without an ILibraryElement tag are left as they are.
                foreach (ListViewItem item in mListView.Items)
                {
                    ILibraryElement element = item.Tag as ILibraryElement;
                    if (element != null)
                    {
                        if (element.ID.Equals(value))
                        {
                            item.Selected = true;
                        }
                        else if (item.Selected) item.Selected = false;
                    }
                }
            }
        }

        /// <summary>
        /// Get the selected items
        /// </summary>
        public ListView.SelectedListViewItemCollection SelectedItems
        {
            get { return mListView.SelectedItems; }
        }

        /// <summary>
        /// Get the selected item
        /// </summary>
        public ListViewItem SelectedItem
        {
            get { return mListView.SelectedItems.Count == 1 ? mListView.SelectedItems[0] : mListView.SelectedItem; }
        }

        /// <summary>
        /// Get the Font
        /// </summary>
        public new Font Font
        {
            get { return mListView.Font; }
        }

        /// <summary>
        /// Get/Set the Spacing
        /// </summary>
        public Size Spacing
        {
            get { return mListView.Spacing; }
            set { mListView.Spacing = value; }
        }

        /// <summary>
        /// Get/Set the Tilesize
        /// </summary>
        public Size TileSize
        {
            get { return mListView.TileSize; }
            set { mListView.TileSize = value; }
        }

        /// <summary>
        /// Get the items; this is the items collection of the ListView
        /// </summary>
        public ListView.ListViewItemCollection Items
        {
            get { return mListView.Items; }
        }

        /// <summary>
        /// Get/Set the Visible-Propery of the ComboBoxView
        /// </summary>
        public bool IsViewTypeVisible
        {
            get { return !splitContainer1.Panel1Collapsed; }
            set { splitContainer1.Panel1Collapsed = !value; }
        }

        /// <summary>
        /// Get/Set the InitialDelay-Property of the tooltip
        /// </summary>
        public int TooltipInitialDelay
        {
            get { return mToolTip.InitialDelay; }
            set { mToolTip.InitialDelay = value; }
        }

        /// <summary>
        /// Get/Set the OperationMode-Property of the ListView
        /// </summary>
        public OperationModes OperationMode
        {
            get { return mListView.OperationMode; }
            set { mListView.OperationMode = value; }
        }

        /// <summary>
        /// Get/Set the SelectionMode of the ListView
        /// </summary>
        public SelectionModes SelectionMode
        {
            get { return mListView.SelectionMode; }
            set { mListView.SelectionMode = value; }
        }

        /// <summary>
        /// Get the Focus
        /// </summary>
        public new bool Focused
        {
            get { return mListView.Focused; }
        }

        /// <summary>
        /// Get/Set the Width of the Column in details viewstyle
        /// </summary>
        public int ColumnWidth
        {
            get { return mColumnWidth; }
            set
            {
                mColumnWidth = value;
                // Column 0 is the designer's columnHeaderText, which always exists.
                mListView.Columns[0].Width = value;
            }
        }

        /// <summary>
        /// Get the value of height of the listview item  
        /// </summary>
        public int RowHeight
        {
            // Uses the first item's height for every row; 0 for an empty list.
            get { return Items.Count <= 0 ? 0 : mListView.Items[0].Bounds.Height; }
        }

        /// <summary>
        /// Get/Set the BorderStyle of the ListView
        /// </summary>
        public BorderStyle ListViewBorderStyle
        {
            get { return mListView.BorderStyle; }
            set { mListView.BorderStyle = value; }
        }

        /// <summary>
        /// Get/Set the HeaderStyle of the ListView
        /// </summary>
        public ColumnHeaderStyle HeaderStyle
        {
            get { return mListView.HeaderStyle; }
            set { mListView.HeaderStyle = value; }
        }

        public string IconPath
        {
            get { return mPathToIcons; }
            set{ mPathToIcons = value; }
        }

        #region PrivateProperties
        /// <summary>
        /// Get the selected item of the ComboBox
        /// </summary>
        private ComboBoxViewItem SelectedComboBoxViewItem
        {
            get { return comboBoxView.SelectedItem as ComboBoxViewItem; }
        }

        /// <summary>
        /// Get/Set the ViewStyle
        /// </summary>
        private View SelectedComboBoxView
        {
            // Tile is the default while nothing is selected.
            get { return SelectedComboBoxViewItem == null ? View.Tile : (View) SelectedComboBoxViewItem.Tag; }
            set
            {
                // A view without an entry, such as Details, leaves the selection unchanged.
                foreach (ComboBoxViewItem item in comboBoxView.Items)
                {
                    if ((View) item.Tag == value)
                    {
                        comboBoxView.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        #endregion

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public CustomListViewUC()
        {
            InitializeComponent();
            Init();
            InitListView();

            // Registers this instance with the application-wide message filter list; every
            // constructor path does this once per instance.
            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPathToIcons">The path to the container with the images</param>
        /// <param name="pImageSize">The size of the container</param>
        /// <param name="pSpacing">The spacing between the images</param>
        public CustomListViewUC(string pPathToIcons, Size pImageSize, int pSpacing)
        {
            InitializeComponent();
            // mImageSize is set before Init so Init can apply it to the image list. Init resets
            // mSpacing to 0, so path and spacing are assigned only after it.
            mImageSize = pImageSize;
            Init();
            mPathToIcons = pPathToIcons;
            mImageSize = pImageSize;
            mSpacing = pSpacing;
            InitListView();

            Application.AddMessageFilter(this);
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPathToIcons">The path to the container with the images</param>
        /// <param name="pImageSize">The size of the container</param>
        public CustomListViewUC(string pPathToIcons, Size pImageSize) : this(pPathToIcons, pImageSize, 10)
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPathToIcons">The path to the container with the images</param>
        /// <param name="pImageSize">The size of the container</param>
        /// <param name="pView">The style, in which the items are displayed</param>
        public CustomListViewUC(string pPathToIcons, Size pImageSize, View pView)
            : this(pPathToIcons, pImageSize)
        {
            // Details has no entry in the combo box. Passing it keeps the Tile view set by
            // InitListView and leaves the combo box shown.
            if (pView != View.Details)
            {
                splitContainer1.Panel1Collapsed = true;
                mListView.View = pView;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPathToIcons">The path to the container with the images</param>
        /// <param name="pImageSize">The size of the container</param>
        /// <param name="pSpacing">The spacing between the images</param>
        /// <param name="pView">The style, in which the items are displayed</param>
        public CustomListViewUC(string pPathToIcons, Size pImageSize, int pSpacing, View pView)
            : this(pPathToIcons, pImageSize, pSpacing)
        {
            if (pView != View.Details)
            {
                splitContainer1.Panel1Collapsed = true;
                mListView.View = pView;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPathToIcons">The path to the container with the images</param>
        /// <param name="pImageSize">The size of the container</param>
        /// <param name="pView">The style, in which the items are displayed</param>
        /// <param name="pComboBoxViewVisible">Defines the visibility of the ComboBoxView</param>
        public CustomListViewUC(string pPathToIcons, Size pImageSize, View pView, bool pComboBoxViewVisible)
            : this(pPathToIcons, pImageSize)
        {
            // Setting SelectedComboBoxView raises comboBoxView_SelectedIndexChanged, which
            // switches the view and rebuilds the items. Details has no combo entry, so it leaves
            // the Tile view from InitListView.
            if (pView != View.Details) SelectedComboBoxView = pView;
            splitContainer1.Panel1Collapsed = !pComboBoxViewVisible;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pPathToIcons">The path to the container with the images</param>
        /// <param name="pImageSize">The size of the container</param>
        /// <param name="pSpacing">The spacing between the images</param>
        /// <param name="pView">The style, in which the items are displayed</param>
        /// <param name="pComboBoxViewVisible">Defines the visibility of the ComboBoxView</param>
        public CustomListViewUC(string pPathToIcons, Size pImageSize, int pSpacing, View pView, bool pComboBoxViewVisible)
            : this(pPathToIcons, pImageSize, pSpacing)
        {
            if (pView != View.Details) SelectedComboBoxView = pView;
            splitContainer1.Panel1Collapsed = !pComboBoxViewVisible;
        }

        public static CustomListViewUC CreateWithLibrary(XmlLibrary pLibrary, string pPathToIcons, Size pImageSize, View pView)
        {
            var result = new CustomListViewUC(pPathToIcons, pImageSize, pView);
            result.mLibrary = pLibrary;
            return result;
        }

        public static CustomListViewUC CreateWithLibrary(XmlLibrary pLibrary, string pPathToIcons, Size pImageSize)
        {
            var result = new CustomListViewUC(pPathToIcons, pImageSize);
            result.mLibrary = pLibrary;
            return result;
        }

        public static CustomListViewUC CreateWithLibrary(XmlLibrary pLibrary, string pPathToIcons, Size pImageSize, int pSpacing)
        {
            var result = new CustomListViewUC(pPathToIcons, pImageSize, pSpacing);
            result.mLibrary = pLibrary;
            return result;
        }

        public static CustomListViewUC CreateWithLibrary(XmlLibrary pLibrary, string pPathToIcons, Size pImageSize, int pSpacing, View pView)
        {
            var result = new CustomListViewUC(pPathToIcons, pImageSize, pSpacing, pView);
            result.mLibrary = pLibrary;
            return result;
        }

        public static CustomListViewUC CreateWithLibrary(XmlLibrary pLibrary, string pPathToIcons, Size pImageSize, View pView, bool pComboBoxViewVisible)
        {
            var result = new CustomListViewUC(pPathToIcons, pImageSize, pView, pComboBoxViewVisible);
            result.mLibrary = pLibrary;
            return result;
        }

        public static CustomListViewUC CreateWithLibrary(XmlLibrary pLibrary, string pPathToIcons, Size pImageSize, int pSpacing, View pView, bool pComboBoxViewVisible)
        {
            var result = new CustomListViewUC(pPathToIcons, pImageSize, pSpacing, pView, pComboBoxViewVisible);
            result.mLibrary = pLibrary;
            return result;
        }
        #endregion

        #region Methods

        #region PrivateMethods
        /// <summary>
        /// Initialisation (of view parameters)
        /// </summary>
        private void Init()
        {
            mSpacing = 0;
            mBorderWidth = 1;
            mBorderColor = Color.Black;
            mBorderSelectionColor = Color.Navy;
            mBackgroundColor = Color.White;
            // Selection is translucent with alpha 64; hover uses the same colour at alpha 32.
            mBackgroundSelectionColor = Color.FromArgb(64, 0, 78, 152);
            mHoverColor = Color.FromArgb(mBackgroundSelectionColor.A/2, mBackgroundSelectionColor); // Half the alpha of the selected color
            mBackgroundBrush = new SolidBrush(mBackgroundColor);
            mSelectionBrush = new SolidBrush(mBackgroundSelectionColor);
            mHoverBrush = new SolidBrush(mHoverColor);

            if (mImageSize != Size.Empty)
            {
                imageListLargeThumbs.ImageSize = mImageSize;
                mListView.LargeImageList = imageListLargeThumbs;
                mListView.SmallImageList = imageListLargeThumbs;
            }

            // Kept for the control's lifetime and used only for MeasureString, so all caption
            // widths are measured against this control's surface.
            g = CreateGraphics();
            Dock = DockStyle.Fill;
            SizeChanged += CustomListViewUC_SizeChanged;
            comboBoxView.DropDownStyle = ComboBoxStyle.DropDownList;
            LocalizeViews();

            // The handler is detached so the initial combo selection does not run the view switch
            // before InitListView has set up the list.
            comboBoxView.SelectedIndexChanged -= comboBoxView_SelectedIndexChanged;
            SelectedComboBoxView = View.Tile;
            comboBoxView.SelectedIndexChanged += comboBoxView_SelectedIndexChanged;

            mToolTip.InitialDelay = 100;
        }

        /// <summary>
        /// Initialize the listview
        /// </summary>
        private void InitListView()
        {
            // Clears both image lists and puts the ImageNotFound bitmap at index 0, which AddItem
            // falls back to. Items.Clear removes the designer's sample items.
            CreateImageList();
            mListView.Items.Clear();

            mListView.HoverSelection = false;
            mListView.AutoArrange = true;
            mListView.Columns[0].AutoResize(ColumnHeaderAutoResizeStyle.None);
            mListView.Columns[0].TextAlign = HorizontalAlignment.Left;
            mListView.Dock = DockStyle.Fill;
            mListView.FullRowSelect = true;
            mListView.View = View.Tile;
            mListView.Visible = true;

            // Add EventHandler
            mListView.MouseMove += mListView_MouseMove;
            mListView.MouseLeave += mListView_MouseLeave;
            mListView.MouseClick += mListView_MouseClick;
            mListView.MouseDoubleClick += mListView_MouseDoubleClick;
            mListView.SelectedIndexChanged += mListView_SelectedIndexChanged;

            // Dont change Selection
            mListView.HideSelection = false;
            mListView.ShowItemToolTips = true;
            InitTileSize();
            // Set through the property so the draw handlers are subscribed; it must come after the
            // image lists and tile size are set.
            OwnerDraw = true;
        }

        /// <summary>
        /// Initialize the size of the tiles in tileviewstyle
        /// </summary>
        private void InitTileSize()
        {
            // Tile size is the slot size times 1.15 plus spacing, and the slot already includes
            // spacing. Example: slot 74 → Convert.ToInt32(85.1) = 85, + 10 = 95.
            int tileWidth = Convert.ToInt32(imageListLargeThumbs.ImageSize.Width*1.15) + mSpacing;
            int tileHeight = Convert.ToInt32(imageListLargeThumbs.ImageSize.Height * 1.15) + mSpacing;
            mListView.TileSize = new Size(tileWidth, tileHeight);
        }

        /// <summary>
        /// Create the imagelists
        /// </summary>
        private void CreateImageList()
        {
            // Each image slot is the image size plus the spacing on each axis, e.g. 64x64 with
            // spacing 10 gives 74x74. ImageList accepts at most 256 pixels per side, so this sum
            // must stay within that.
            Size imageSize;
            if (!mImageSize.IsEmpty)
                imageSize = new Size(mImageSize.Width + mSpacing, mImageSize.Height + mSpacing);
            else
            {
                // With no size given, 64x64 becomes the stored image size too, so later layout
                // uses it.
                mImageSize = new Size(64, 64);
                imageSize = new Size(64 + mSpacing, 64 + mSpacing);
            }
            imageListLargeThumbs.ImageSize = imageSize;
            imageListLargeThumbs.ColorDepth = ColorDepth.Depth32Bit;
            imageListSmallThumbs.ImageSize = imageSize;
            imageListSmallThumbs.ColorDepth = ColorDepth.Depth32Bit;
            imageListLargeThumbs.Images.Clear();
            imageListSmallThumbs.Images.Clear();
            imageListLargeThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
            imageListSmallThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
        }

        /// <summary>
        /// Index 0 is the placeholder, so keys start at 1. That matches image positions only if
        /// both lists were empty before the call. The first load failure ends the loop and keeps
        /// the images added so far.
        /// </summary>
        private void CreateImageList(IEnumerable<string> imageNames)
        {
            imageListLargeThumbs.ColorDepth = ColorDepth.Depth32Bit;
            imageListLargeThumbs.ImageSize = new Size(64, 64);
            imageListSmallThumbs.ColorDepth = ColorDepth.Depth32Bit;
            imageListSmallThumbs.ImageSize = new Size(64, 64);
            imageListLargeThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
            imageListSmallThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));

            if(imageNames == null) return;

            int count = 1;
            try
            {
                foreach (var item in imageNames)
                {
                    string keyString;
                    using (Image image = Image.FromFile(item))
                    {
                        imageListLargeThumbs.Images.Add(image);
                        imageListSmallThumbs.Images.Add(image);
                    }
                    keyString = item.Substring(item.LastIndexOf('\\') + 1);
                    imageListLargeThumbs.Images.SetKeyName(count, keyString);
                    imageListSmallThumbs.Images.SetKeyName(count++, keyString);
                }
            }
            catch (Exception ex)
            {
                Console.Out.WriteLine("Error at creating the imagelist: " + ex.Message);
            }

        }

        /// <summary>
        /// Add an image to the imagelists. This will used at additem in icon or thumbnailviewstyle
        /// </summary>
        /// <param name="pImageName">The name of the image, which should be added</param>
        protected void AddImageToImageLists(string pImageName)
        {
            // With a library the image comes only from that library; without one it is loaded from
            // the icon path joined with pImageName. The name becomes the key so AddItem can find
            // the index with IndexOfKey. Each call adds another copy even when the key exists;
            // IndexOfKey then returns the first match.
            try
            {
                string keyString;
                if (mLibrary != null)
                {
                    ImageReference imageRef = mLibrary.GetManaged<ImageReference>(pImageName);
                    if (imageRef != null)
                    {
                        imageListLargeThumbs.Images.Add(imageRef.Image); // loads from the loaded library container only
                        imageListSmallThumbs.Images.Add(imageRef.Image);
                    }
                    else
                        return;
                }
                else
                {
                    // Load Image using full path
                    using (Image image = Image.FromFile(Path.Combine(mPathToIcons, pImageName)))
                    {
                        // The loaded image is copied into new bitmaps so the file handle from
                        // Image.FromFile can be released when the using block ends.
                        imageListLargeThumbs.Images.Add(new Bitmap(image));
                        imageListSmallThumbs.Images.Add(new Bitmap(image));
                    }
                }
                keyString = pImageName;
                imageListLargeThumbs.Images.SetKeyName(imageListLargeThumbs.Images.Count - 1, keyString);
                imageListSmallThumbs.Images.SetKeyName(imageListSmallThumbs.Images.Count - 1, keyString);
            }
            catch (FileNotFoundException)
            {
                // A missing file still gets an entry, the placeholder under the requested key, so
                // the lookup in AddItem finds an image.
                imageListLargeThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
                imageListSmallThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
                string keyString = pImageName;
                imageListLargeThumbs.Images.SetKeyName(imageListLargeThumbs.Images.Count - 1, keyString);
                imageListSmallThumbs.Images.SetKeyName(imageListSmallThumbs.Images.Count - 1, keyString);
            }
            catch (Exception ex)
            {
                // Other failures are only written to the console. AddItem then finds no key and
                // uses index 0.
                Console.Out.WriteLine("Error adding image to the imagelists: " + ex.Message);
            }
        }

        /// <summary>
        /// Check the allowed length ot the item's text
        /// </summary>
        /// <param name="pText">The text, which length should be checked</param>
        /// <param name="pFont">The font, in which the text should be displayed, that odes the length checking</param>
        /// <param name="pItem">The listview item</param>
        protected void CheckAllowedTextLength(string pText, Font pFont, ref ListViewItem pItem)
        {
            // Details and List show the full text; only icon and tile views are shortened.
            if (View == View.Details || View == View.List)
            {
                pItem.Text = pText;
                return;
            }
            // The limit is the image width plus six spacings, e.g. 64 + 60 = 124 pixels. With a
            // column width set it is that width minus 1.2 image widths, e.g. 300 - 76.8 = 223.2.
            double maxLength = Convert.ToDouble(mImageSize.Width) + (mSpacing*6);
            if (ColumnWidth != 0)
                maxLength = ColumnWidth - (mImageSize.Width*1.2);
            StringBuilder strBuilder = new StringBuilder(pText);
            CheckAllowedTextLength(pText, pFont, maxLength, ref strBuilder);
            pItem.Text = strBuilder.ToString();
        }

        /// <summary>
        /// Check the allowed length ot a given text and give out a new, shortend text (at a valid state with respect to the maximum length) and true, if the text was to long; else "false" and without modification the original text
        /// </summary>
        /// <param name="pText">The text, which length should be checked</param>
        /// <param name="pFont">The font, in which the text should be displayed, that does the length checking</param>
        /// <param name="pMaxLength">The maximum allowed text length</param>
        /// <param name="pOutputText">The StringBuilder, that provides the new text and which is used for the output</param>
        /// <returns>True, if the length of the text is to long, else false</returns>
        public bool CheckAllowedTextLength(string pText, Font pFont, double pMaxLength, ref StringBuilder pOutputText)
        {
            // If the text fits, this returns false and leaves pOutputText untouched. Otherwise it
            // builds at most two lines: words go onto the first line until it overflows, and the
            // overflowing word starts the second line. When the second line overflows it is cut
            // with dots and the remaining words are dropped. A single word is cut on one line.
            SizeF len = g.MeasureString(pText, pFont);
            if (len.Width <= pMaxLength)
                return false;

            string[] parts = pText.Split(' ');
            StringBuilder lragerText = new StringBuilder();
            StringBuilder pOutputTextPart2 = new StringBuilder();

            if (parts.Length == 1)
            {
                int index = GetIndexOfEnabledLength(parts[0], (float)pMaxLength, pFont);
                lragerText.Append(TrimText(parts[0], index));
            }
            else
            {
                foreach (string item in parts)
                {
                    if (pOutputTextPart2.Length == 0)
                        lragerText.AppendFormat("{0} ", item);
                    else
                        pOutputTextPart2.AppendFormat("{0} ", item);

                    if (pOutputTextPart2.Length == 0)
                    {
                        if (g.MeasureString(lragerText.ToString(), pFont).Width > pMaxLength)
                        {
                            // Only the word's characters are removed and its spaces stay. If the
                            // first word alone is too wide, the first line is left blank and the
                            // word moves to the second line.
                            lragerText.Remove(lragerText.Length - item.Length - 1, item.Length);
                            pOutputTextPart2.AppendFormat("{0} ", item);
                        }
                    }
                    if (pOutputTextPart2.Length > 0)
                    {
                        if (g.MeasureString(pOutputTextPart2.ToString(), pFont).Width > pMaxLength)
                        {
                            int index = GetIndexOfEnabledLength(pOutputTextPart2.ToString(), (float) pMaxLength, pFont);
                            string trimmedText = TrimText(pOutputTextPart2.ToString(), index);
                            pOutputTextPart2.Clear();
                            pOutputTextPart2.Append(trimmedText);
                            break;
                        }
                    }
                }
            }
            pOutputText.Clear();
            pOutputText.Append(lragerText);
            if (pOutputTextPart2.Length > 0)
            {
                pOutputText.AppendLine();
                pOutputText.Append(pOutputTextPart2);
            }
            return true;
        }

        /// <summary>
        /// Return the index, at which the string can be cuted to displayed string is shorter as the given length
        /// </summary>
        /// <param name="pText">The testing string</param>
        /// <param name="pMaxLength">The maximum allowed length</param>
        /// <param name="pFont">The font, that does the checking</param>
        /// <returns>The max. valid index</returns>
        private int GetIndexOfEnabledLength(string pText, float pMaxLength, Font pFont)
        {
            // Returns the first prefix length wider than the maximum, or Length - 1 if none is.
            // Example: seven characters that all fit give 6.
            int index = 1;
            while (index < pText.Length - 1)
            {
                if (g.MeasureString(pText.Substring(0, index), pFont).Width > pMaxLength)
                    return index;
                index++;
            }
            return index;
        }

        /// <summary>
        /// Return a trimmed string, for example "trimtex..."
        /// </summary>
        /// <param name="pText">The string, that should be trimmed</param>
        /// <param name="index">The index of the last sign of the trimmed string</param>
        /// <returns>The trimmed string</returns>
        private string TrimText(string pText, int index)
        {
            // Keeps the first index characters and turns the last three into dots, e.g. "Cabine" →
            // "Cab...". With three characters or fewer the first one is kept, e.g. "ab" → "a.".
            char[] chrTemp = pText.Substring(0, index).ToCharArray();
            for (int i = Math.Max(0, chrTemp.Length-4), j = chrTemp.Length - 1; j > i; j--)
                chrTemp[j] = '.';
            return new string(chrTemp);
        }


        /// <summary>
        /// Initialisation for creation of the ListView
        /// </summary>
        protected virtual void RecreateListView()
        {
            // Items are rebuilt from their ILibraryElement tags so each image index matches the
            // rebuilt image list. Items without such a tag are dropped, and the new items do not
            // carry over selection or enabled colours.
            var imageSourceImages = mListView.Items.Cast<ListViewItem>().Select(item => item.Tag).OfType<ILibraryElement>().ToList();
            mListView.Items.Clear();
            foreach (var img in imageSourceImages)
            {
                AddItem(img);
            }
        }
        #endregion
        
        #region PublicMethods

        /// <summary>
        /// Select item with given index
        /// </summary>
        /// <param name="pIndex">The index of the item that should be selected</param>
        internal void SelectItem(int pIndex)
        {            
            if (pIndex < mListView.Items.Count)
                mListView.Items[pIndex].Selected = true;
        }

        /// <summary>
        /// Set in addition further parameters of the view
        /// </summary>
        /// <param name="pSpacing">The spacing between the images</param>
        /// <param name="pBorderWidth">The width of the rectangular borders around the images</param>
        /// <param name="pBorderColor">The color of the item's rectangular area</param>
        /// <param name="pBorderSelectionColor">The color of the selected item's rectangular area</param>
        /// <param name="pBackgroundColor">The backgroundcolor of the item's rectangular area</param>
        /// <param name="pBackgroundSelectionColor">The backgroundcolor of the selected item's rectangular area</param>
        public void SetViewParameters(int pSpacing, int pBorderWidth, Color pBorderColor, Color pBorderSelectionColor, Color pBackgroundColor, Color pBackgroundSelectionColor)
        {
            // Brushes pick up the new colours on the next paint. A new spacing reaches image slots
            // and tiles only on the next view switch. Captions are shortened again from their full
            // ToolTipText.
            mSpacing = pSpacing;
            mBorderWidth = pBorderWidth;
            mBorderColor = pBorderColor;
            mBorderSelectionColor = pBorderSelectionColor;
            mBackgroundColor = pBackgroundColor;
            mBackgroundSelectionColor = pBackgroundSelectionColor;
            mHoverColor = Color.FromArgb(mBackgroundSelectionColor.A/2, mBackgroundSelectionColor); // Half the alpha of the selected color

            for (int i = 0; i < Items.Count; i++)
            {
                if (Items[i].Tag is ILibraryElement)
                {
                    ListViewItem item = Items[i];
                    CheckAllowedTextLength(item.ToolTipText, mListView.Font, ref item);
                }
            }
        }

        public void AddItems(List<ListViewItem> pListViewItems)
        {
            _drawItems.Clear();
            if (pListViewItems == null || pListViewItems.Count <= 0)
                return;

            mListView.BeginUpdate();

            foreach (ListViewItem item in pListViewItems)
            {
                // The full text goes into ToolTipText because List drawing and re-truncation read
                // it.
                if (string.IsNullOrEmpty(item.ToolTipText))
                    item.ToolTipText = item.Text;
                mListView.Items.Add(item);
            }
            mListView.EndUpdate();
            if (!mListView.Visible)
                mListView.Visible = true;
        }

        /// <summary>
        /// Add items to the ListView
        /// </summary>
        /// <param name="pElements">The elements, which should be added</param>
        public void AddItems(List<ILibraryElement> pElements)
        {
            mListView.BeginUpdate();
            foreach (ILibraryElement element in pElements)
                AddItem(element);
            mListView.EndUpdate();
        }

        /// <summary>
        /// Add item to the ListView
        /// </summary>
        /// <param name="item">The item, which should be added</param>
        public void AddItem(ListViewItem item)
        {
            if (string.IsNullOrEmpty(item.ToolTipText))
                item.ToolTipText = item.Text;
            mListView.Items.Add(item);
        }

        /// <summary>
        /// Add item to the ListView
        /// </summary>
        /// <param name="pElement">The element, which should be added</param>
        public void AddItem(ILibraryElement pElement)
        {
            // The icon name is the image key; an icon that could not be added falls back to the
            // placeholder at index 0. ToolTipText keeps the full name, which later re-truncation
            // and List drawing read. Name holds the ID so RemoveItem and EnableItem can find the
            // item by key.
            AddImageToImageLists(pElement.Icon);
            int index = imageListLargeThumbs.Images.IndexOfKey(pElement.Icon);
            if(index == -1) index = 0;
            ListViewItem item = new ListViewItem(pElement.DisplayName, index);
            CheckAllowedTextLength(pElement.DisplayName, mListView.Font, ref item);
            item.ToolTipText = pElement.DisplayName;
            item.Tag = pElement;
            item.Name = pElement.ID;
            mListView.Items.Add(item);
        }

        /// <summary>
        /// Clear all items, that are shown in the listview
        /// </summary>
        public void ClearItems()
        {
            mListView.Items.Clear();
            ClearImageLists();
            // The placeholder goes back at index 0, where AddItem falls back for an icon that
            // could not be added.
            imageListLargeThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
            imageListSmallThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
        }

        private void ClearImageLists()
        {
            imageListLargeThumbs.Images.Clear();
            imageListSmallThumbs.Images.Clear();
        }

        /// <summary>
        /// Get the index of the selected element
        /// </summary>
        /// <returns>The index of the selected element</returns>
        public int GetSelectedItemIndex()
        {
            if (mListView.SelectedIndices.Count > 0)
                return mListView.SelectedIndices[0];
            return -1;
        }

        public int RemoveItem(ILibraryElement pLibraryElement)
        {
            // RemoveByKey removes the first item with that name; the index is -1 when none exists.
            int index = mListView.Items.IndexOfKey(pLibraryElement.ID);
            mListView.Items.RemoveByKey(pLibraryElement.ID);
            return index; // return the deleted item's index, index will be -1 if the item is not found
        }

        /// <summary>
        /// Enables the item
        /// </summary>
        /// <param name="pElement">The element, that should be enabled</param>
        /// <param name="pEnabled">Enables the elemen, if true</param>
        public void EnableItem(ILibraryElement pElement, bool pEnabled)
        {
            EnableItem(pElement.ID, pEnabled);
        }

        /// <summary>
        /// Enables the item
        /// </summary>
        /// <param name="pId">The ID of the item, that should be enabled</param>
        /// <param name="pEnabled">Enables the elemen, if true</param>
        public void EnableItem(string pId, bool pEnabled)
        {
            EnableItem(mListView.Items[pId], pEnabled);
        }

        /// <summary>
        /// Enables the item
        /// </summary>
        /// <param name="pItem">The item, that should be enabled</param>
        /// <param name="pEnabled">Enables the elemen, if true</param>
        public void EnableItem(ListViewItem pItem, bool pEnabled)
        {
            EnableItem(pItem.Index, pEnabled);
        }

        /// <summary>
        /// Enables the item at the defined index
        /// </summary>
        /// <param name="pIndex">The items index, that should be enabled</param>
        /// <param name="pEnabled">Enables the elemen, if true</param>
        public void EnableItem(int pIndex, bool pEnabled)
        {
            // A BackColor of exactly SystemColors.GrayText is the disabled marker.
            // GetBackgroundColor and DrawItem test for this value, so any other way of colouring
            // an item leaves it treated as enabled.
            mListView.Items[pIndex].BackColor = pEnabled ? mBackgroundColor : SystemColors.GrayText;
            mListView.Items[pIndex].ForeColor = pEnabled ? Color.Black : Color.Gray;
        }

        /// <summary>
        /// Display the names of the views in another language
        /// </summary>
        public void LocalizeViews()
        {
            // The handler is detached so refilling the combo box does not switch views. Entries
            // always keep the order LargeIcon, Tile, List, so the old index keeps its meaning; -1
            // on the first call leaves nothing selected.
            comboBoxView.SelectedIndexChanged -= comboBoxView_SelectedIndexChanged;
            int oldIndex = comboBoxView.SelectedIndex;
            comboBoxView.Items.Clear();

            comboBoxView.Items.Add(new ComboBoxViewItem(CultureData.ViewLargeIcon, View.LargeIcon));
            comboBoxView.Items.Add(new ComboBoxViewItem(CultureData.ViewTile, View.Tile));
            comboBoxView.Items.Add(new ComboBoxViewItem(CultureData.ViewList, View.List));

            comboBoxView.SelectedIndex = oldIndex;
            comboBoxView.SelectedIndexChanged += comboBoxView_SelectedIndexChanged;
        }

        #endregion

        #endregion

        #region EventHandling

        #region UserControl

        private void CustomListViewUC_SizeChanged(object sender, EventArgs e)
        {
            // Details: the column fills the list width minus 22 when the rows are taller than the
            // client area, leaving room for a vertical scroll bar, otherwise minus 5. Example:
            // width 300 and 20 rows of 40 against a 350 height give 278.
            if (mListView.Columns.Count <= 0) return;

            if (mListView.View == View.Details)
            {
                if (Items.Count > 0)
                {
                    int itemsHeight = Items[0].Bounds.Height*Items.Count;
                    if (ClientSize.Height < itemsHeight)
                        ColumnWidth = mListView.Width - 22;
                    else
                        ColumnWidth = mListView.Width - 5;
                }
                else
                    ColumnWidth = mListView.Width - 5;
                // The column keeps its width, but ColumnWidth reads 0 again, so icon-view
                // truncation falls back to the image-based limit.
                mColumnWidth = 0;
            }
            else if (mListView.View == View.List && ColumnWidth == 0)
            {
                // In List view CheckAllowedTextLength puts back the full display names.
                for (int i = 0; i < Items.Count; i++)
                {
                    if (Items[i].Tag is ILibraryElement)
                    {
                        if (ColumnWidth == 0)
                            ColumnWidth = mListView.Width - 5;

                        ListViewItem item = Items[i];
                        ILibraryElement element = Items[i].Tag as ILibraryElement;
                        CheckAllowedTextLength(element.DisplayName, mListView.Font, ref item);
                    }
                }
            }
        }

        #endregion

        #region ListView
        private void mListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // The first click sorts descending; later clicks alternate.
            if (mListView.Sorting == SortOrder.None)
                mListView.Sorting = SortOrder.Descending;
            else
                mListView.Sorting = mListView.Sorting == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            mListView.Sort();
        }

        private void mListView_MouseMove(object sender, MouseEventArgs e)
        {
            // Scans all items on every move. Moving onto empty space keeps the last hovered item
            // highlighted until the mouse leaves the list.
            var hoveredItem = (from ListViewItem item in mListView.Items where item.Bounds.Contains(e.Location) select item).FirstOrDefault();
            if (hoveredItem != null && mHoveredItem != hoveredItem)
            {
                mHoveredItem = hoveredItem;
                mListView.Invalidate();
            }
        }

        private void mListView_MouseLeave(object sender, EventArgs e)
        {
            mHoveredItem = null;
            mListView.Invalidate();
        }

        private void mListView_MouseClick(object sender, MouseEventArgs e)
        {
            MouseClick?.Invoke(sender, e);
        }

        private void mListView_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Double clicks are passed on only in the DoubleClick operation mode.
            if (OperationMode == OperationModes.DoubleClick)
                MouseDoubleClick?.Invoke(sender, e);
        }

        private void mListView_SelectedIndexChanged(object sender, EventArgs e)
        {
            // In AlwaysOn mode the event is raised only while an item is selected, so deselection
            // is not reported; OnDemand reports every change. Other modes never raise it.
            if ((SelectionMode == SelectionModes.AlwaysOn &&
                 SelectedItem != null) || SelectionMode == SelectionModes.OnDemand)
                SelectedIndexChanged?.Invoke(sender, e);
        }

        private void mListView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // The selected element itself is the drag payload.
            if (mListView.SelectedElement != null)
                DoDragDrop(mListView.SelectedElement, DragDropEffects.Move);
        }

        #endregion

        #region ComboBoxView

        private void comboBoxView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (mListView.View == SelectedComboBoxView)
                return;

            mListView.BeginUpdate();
            // View is still the old style while RecreateListView runs, so AddItem truncates
            // captions as for icon views. The loop below puts back the full name from ToolTipText
            // before shortening it to the column width. Example: image 64 and spacing 10 give a
            // 42x42 slot.
            if (SelectedComboBoxView == View.List)
            {
                imageListLargeThumbs.Images.Clear();
                GC.Collect();
                imageListLargeThumbs.ImageSize = new Size(mImageSize.Width/2 + mSpacing, mImageSize.Height/2 + mSpacing);
                imageListLargeThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
                RecreateListView();
                mListView.Columns[0].Width = mListView.Columns[0].Width;
                double maxLength = mListView.Columns[0].Width;
                StringBuilder strBuilder = new StringBuilder();
                foreach (ListViewItem item in mListView.Items)
                {
                    item.Text = item.ToolTipText;
                    if (CheckAllowedTextLength(item.ToolTipText, mListView.Font, maxLength, ref strBuilder))
                        item.Text = strBuilder.ToString();
                }
                CustomListViewUC_SizeChanged(this, new EventArgs());
            }
            else if (imageListLargeThumbs.ImageSize !=
                     new Size(mImageSize.Width + mSpacing, mImageSize.Height + mSpacing))
            {
                imageListLargeThumbs.Images.Clear();
                imageListLargeThumbs.ImageSize = new Size(mImageSize.Width + mSpacing, mImageSize.Height + mSpacing);
                imageListLargeThumbs.Images.Add(new Bitmap(Resources.ImageNotFound));
                // Here View may still be List, where CheckAllowedTextLength keeps full text. That
                // is why every caption is shortened again below, using the icon limit of image
                // width plus six spacings.
                RecreateListView();
                int oldColumnWidth = mColumnWidth;
                mColumnWidth = 0;
                double maxLength = Convert.ToDouble(mImageSize.Width) + (mSpacing*6);
                StringBuilder strBuilder = new StringBuilder();
                for (int i = 0; i < mListView.Items.Count; i++)
                {
                    ListViewItem item = mListView.Items[i];
                    if (CheckAllowedTextLength(item.ToolTipText, mListView.Font, maxLength, ref strBuilder))
                    {
                        item.Text = strBuilder.ToString();
                    }
                }
                mColumnWidth = oldColumnWidth;
                CustomListViewUC_SizeChanged(this, new EventArgs());
            }
            // The view is switched only after the image lists and items are rebuilt, inside
            // BeginUpdate, so nothing is painted with mismatched image sizes.
            mListView.View = SelectedComboBoxView;
            mListView.EndUpdate();
            mListView.Focus();
        }
        #endregion

        #region Drawing
        protected virtual void ListView_DrawItem(object sender, DrawListViewItemEventArgs e)
        {
            // The slot size minus spacing gives the picture size. In List view the slot was
            // halved, so images are drawn at half size.
            int[] imageSize = {imageListLargeThumbs.ImageSize.Width - mSpacing, imageListLargeThumbs.ImageSize.Height - mSpacing};
            // Items without an image, such as plain ListViewItems added without one, are not
            // painted at all.
            if(e.Item.ImageIndex < 0) return;
            // Brush colours are synced on each paint, so changes from SetViewParameters show on
            // the next repaint.
            mBackgroundBrush.Color = GetBackgroundColor(e.Item);
            if(!mSelectionBrush.Color.Equals(mBackgroundSelectionColor))
                mSelectionBrush.Color = mBackgroundSelectionColor;

            if (!mHoverBrush.Color.Equals(mHoverColor))
                mHoverBrush.Color = mHoverColor;

            if (mListView.View == View.LargeIcon)
            {
                // Centred horizontally; the top offset is a quarter of the horizontal slack.
                // Example: bounds width 100 and image 64 give left +18 and top +9.
                int leftIndent = e.Bounds.Left + ((e.Bounds.Width - imageSize[0])/2);
                int topIndent = (e.Bounds.Width - imageSize[0])/4;
                mBackgroundRect = new Rectangle(leftIndent, e.Bounds.Top + topIndent, imageSize[0], imageSize[1]);
                DrawItem(e, mBackgroundRect, Rectangle.Empty);
                e.DrawText(TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter | TextFormatFlags.WordBreak |
                           TextFormatFlags.NoPadding);
            }
            else if (mListView.View == View.Tile)
            {
                int paddingLef = (e.Bounds.Width - imageSize[0])/2;
                mBackgroundRect = new Rectangle(e.Bounds.Left + paddingLef, e.Bounds.Top + paddingLef, imageSize[0], imageSize[1]);
                mRectTile = new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + 1, e.Bounds.Width - 2, e.Bounds.Height - 2);
                DrawItem(e, mBackgroundRect, mRectTile);
            }
            else if (mListView.View == View.Details)
            {
                int topIndent = (e.Bounds.Height - imageSize[0])/2;
                mBackgroundRect = new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + topIndent, imageSize[0], imageSize[1]);
                mRectDetails = new Rectangle(e.Bounds.Left, e.Bounds.Top + 5, e.Bounds.Width - 10, e.Bounds.Height - 15);

                DrawItem(e, mBackgroundRect, mRectDetails);
            }
            else if (mListView.View == View.List)
            {
                int topIndent = (e.Bounds.Height - imageSize[0])/2;
                mBackgroundRect = new Rectangle(e.Bounds.Left + 1, e.Bounds.Top + topIndent, imageSize[0], imageSize[1]);
                mRectDetails = new Rectangle(e.Bounds.Left, e.Bounds.Top + 5, e.Bounds.Width - 10, e.Bounds.Height - 15);

                DrawItem(e, mBackgroundRect, mRectDetails);

                // List view draws the full name from ToolTipText 2 pixels right of the image; -5
                // moves the text up by about half a line.
                TextRenderer.DrawText(e.Graphics, e.Item.ToolTipText, mListView.Font, new Point(mBackgroundRect.Right + 2, (e.Bounds.Top + e.Bounds.Bottom)/2 - 5), Color.Black);
            }
        }

        private void ListView_DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawText(TextFormatFlags.VerticalCenter | TextFormatFlags.LeftAndRightPadding);
        }

        private void ListView_DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
        {
            // Only Details draws sub-item text, placed 5 pixels right of an image-wide gap.
            if (mListView.View == View.Details)
            {
                int leftIndent = 5;
                Rectangle imgRect = new Rectangle(e.Bounds.Left + leftIndent, e.Bounds.Top, imageListLargeThumbs.ImageSize.Width, imageListLargeThumbs.ImageSize.Height);
                TextRenderer.DrawText(e.Graphics, e.Item.Text, mListView.Font, new Point(imgRect.Right + 5, (e.Bounds.Top + e.Bounds.Bottom)/2 - 5), Color.Black);
            }
        }

        private void DrawItem(DrawListViewItemEventArgs e, Rectangle pImageRect, Rectangle pBackgroundRect)
        {
            if (e.Item.Selected)
            {
                // Draws the border
                if (!pBackgroundRect.IsEmpty)
                    e.Graphics.FillRectangle(mBackgroundBrush, pBackgroundRect);

                // The selection brush is translucent (alpha 64 by default) and fills the whole
                // bounds over what is already drawn.
                e.Graphics.FillRectangle(mSelectionBrush, e.Bounds);
                e.Graphics.DrawImage(GetImage(e.Item), pImageRect);
                if (e.Item.BackColor != SystemColors.GrayText)
                    e.DrawFocusRectangle(); // unselectable elements should not have any rectangle
            }
            else
            {
                // Compared by index, since the hovered reference is kept across repaints.
                if (mHoveredItem != null && e.Item.Index == mHoveredItem.Index)
                {
                    e.Graphics.FillRectangle(mBackgroundBrush, e.Bounds);
                    e.Graphics.FillRectangle(mHoverBrush, e.Bounds);
                    e.Graphics.DrawImage(GetImage(e.Item), pImageRect);
                }
                else
                {
                    e.Graphics.FillRectangle(mBackgroundBrush, e.Bounds);

                    e.Graphics.DrawImage(GetImage(e.Item), pImageRect);
                }
            }
        }

        /// <summary>
        /// Get the background color of the listview item
        /// </summary>
        /// <param name="pItem">The item which the background color is askes for</param>
        /// <returns>The background color</returns>
        protected Color GetBackgroundColor(ListViewItem pItem)
        {
            // Disabled items are painted light grey.
            return pItem.BackColor != SystemColors.GrayText ? mBackgroundColor : Color.LightGray;
        }

        /// <summary>
        /// Get the image of the list view item
        /// </summary>
        /// <param name="pItem">The item which the image is askes for</param>
        /// <returns>The item's image</returns>
        private Image GetImage(ListViewItem pItem)
        {
            // The large list is always used, whatever the view.
            return imageListLargeThumbs.Images[pItem.ImageIndex];
        }

        /// <summary>
        /// Convert a colored image to grayscale
        /// </summary>
        /// <param name="source">The source bitmap</param>
        /// <returns>The converted bitmap</returns>
        public Bitmap ConvertToGrayscale(Bitmap source)
        {
            Bitmap newBitmap = new Bitmap(source.Width, source.Height);
            for (int y = 0; y < newBitmap.Height; y++)
                for (int x = 0; x < newBitmap.Width; x++)
                {
                    Color color = source.GetPixel(x, y);
                    // The weights add up to 1, so white stays 255. Example: (200, 100, 50) → 124.
                    // Alpha is dropped and the result is opaque.
                    int value = (int)((color.R*0.3) + (color.G*0.59) + (color.B*0.11));
                    newBitmap.SetPixel(x, y, Color.FromArgb(value, value, value));    
                }
            return newBitmap;
        }

        #endregion

        #endregion

        #region IMessageFilter Member

        /// <summary>
        /// Begin && End Update methods of the list view
        /// </summary>
        public void BeginUpdate()
        {
            // Each BeginUpdate must be paired with EndUpdate or the list stops repainting.
            mListView.BeginUpdate();
        }

        public void EndUpdate()
        {
            mListView.EndUpdate();
        }

        #region LRESULT SendMessage(HANDLE hWnd, UINT MSG, WPARAM wParam, LPARAM lParam);
        /// <summary>
        /// http://support.microsoft.com/kb/263332
        /// </summary>
        [DllImport("user32.dll")]
        static extern IntPtr WindowFromPoint(Point pt);
        [DllImport("user32.dll")]
        static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wp, IntPtr lp);
        #endregion

        /// <summary>
        /// Runs for every message the application's message loop dispatches, not only this
        /// control's. For WM_MOUSEWHEEL it resends the message to the control under the pointer, so
        /// the wheel scrolls what the pointer is over rather than what has focus. Returning true
        /// stops normal dispatch, so the focused control does not scroll as well.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if (m.Msg == 0x20A) // WM_MOUSEWHEEL
            {
                // Get the window under the mouse
                var pos = new Point((short)(m.LParam.ToInt32() & 0xFFFF), m.LParam.ToInt32() >> 16);
                var hWnd = WindowFromPoint(pos);
                // When the pointer is already over the window that got the message, nothing is
                // forwarded and normal handling goes on.
                if (hWnd != IntPtr.Zero && hWnd != m.HWnd)
                {
                    var ctrl = Control.FromHandle(hWnd);
                    // Only windows that belong to a Windows Forms control in this process are
                    // targets; others leave the message to normal dispatch.
                    if(ctrl == null)
                        return false;
// Forward it
                    SendMessage(hWnd, m.Msg, m.WParam, m.LParam);
                    return true;
                }
            }
            return false;
        }
        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Application.RemoveMessageFilter(this);
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The sample items and image stream set here are replaced when InitListView clears the
        /// items and CreateImageList clears the images.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(CustomListViewUC));
            ListViewItem listViewItem1 = new ListViewItem("First Item");
            ListViewItem listViewItem2 = new ListViewItem("Second Item");
            imageListLargeThumbs = new ImageList(components);
            imageListSmallThumbs = new ImageList(components);
            splitContainer1 = new SplitContainer();
            comboBoxView = new ComboBox();
            mListView = new ListViewEx();
            columnHeaderText = new ColumnHeader();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            SuspendLayout();
            // 
            // imageListLargeThumbs
            // 
            imageListLargeThumbs.ImageStream = (ImageListStreamer)resources.GetObject("imageListLargeThumbs.ImageStream");
            imageListLargeThumbs.TransparentColor = Color.Transparent;
            imageListLargeThumbs.Images.SetKeyName(0, "");
            imageListLargeThumbs.Images.SetKeyName(1, "");
            imageListLargeThumbs.Images.SetKeyName(2, "");
            imageListLargeThumbs.Images.SetKeyName(3, "");
            imageListLargeThumbs.Images.SetKeyName(4, "");
            imageListLargeThumbs.Images.SetKeyName(5, "");
            imageListLargeThumbs.Images.SetKeyName(6, "");
            imageListLargeThumbs.Images.SetKeyName(7, "");
            imageListLargeThumbs.Images.SetKeyName(8, "");
            imageListLargeThumbs.Images.SetKeyName(9, "");
            imageListLargeThumbs.Images.SetKeyName(10, "");
            imageListLargeThumbs.Images.SetKeyName(11, "");
            imageListLargeThumbs.Images.SetKeyName(12, "");
            imageListLargeThumbs.Images.SetKeyName(13, "");
            // 
            // imageListSmallThumbs
            // 
            imageListSmallThumbs.ColorDepth = ColorDepth.Depth32Bit;
            imageListSmallThumbs.ImageSize = new Size(16, 16);
            imageListSmallThumbs.TransparentColor = Color.Transparent;
            // 
            // splitContainer1
            // 
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.FixedPanel = FixedPanel.Panel1;
            splitContainer1.IsSplitterFixed = true;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Orientation = Orientation.Horizontal;
            splitContainer1.Panel1.Controls.Add(comboBoxView);
            splitContainer1.Panel2.Controls.Add(mListView);
            splitContainer1.Size = new Size(212, 351);
            splitContainer1.SplitterDistance = 25;
            splitContainer1.TabIndex = 2;
            // 
            // comboBoxView
            // 
            comboBoxView.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            comboBoxView.FormattingEnabled = true;
            comboBoxView.Location = new Point(88, 4);
            comboBoxView.Name = "comboBoxView";
            comboBoxView.Size = new Size(121, 21);
            comboBoxView.TabIndex = 0;
            // 
            // mListView
            // 
            mListView.Columns.AddRange(new ColumnHeader[] { columnHeaderText });
            mListView.HideSelection = false;
            listViewItem1.ToolTipText = "First Item's Tooltip";
            listViewItem2.ToolTipText = "Second Item's Tooltip";
            mListView.Items.AddRange(new ListViewItem[] { listViewItem1, listViewItem2 });
            mListView.LargeImageList = imageListLargeThumbs;
            mListView.Location = new Point(21, 27);
            mListView.MultiSelect = false;
            mListView.Name = "mListView";
            mListView.SelectedElement = null;
            mListView.SelectedMaterial = null;
            mListView.ShowItemToolTips = true;
            mListView.Size = new Size(171, 259);
            mListView.SmallImageList = imageListSmallThumbs;
            mListView.Spacing = new Size(0, 0);
            mListView.TabIndex = 1;
            mListView.TileSize = new Size(200, 50);
            mListView.UseCompatibleStateImageBehavior = false;
            mListView.View = View.Details;
            mListView.ColumnClick += mListView_ColumnClick;
            mListView.ItemDrag += mListView_ItemDrag;
            // 
            // columnHeaderText
            // 
            columnHeaderText.Text = "Name";
            columnHeaderText.Width = 50;
            // 
            // CustomListViewUC
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "CustomListViewUC";
            Size = new Size(212, 351);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel2.ResumeLayout(false);
            splitContainer1.ResumeLayout(false);
            ResumeLayout(false);
        }

        #endregion
    }
}
