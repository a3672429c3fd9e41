/*
 * Describes how a library list view is drawn: background and selection colours, border width and
 * colours, the default view name, and a table of per-view settings keyed by the WinForms View
 * value. XmlReader.ReadLibraryStyles builds instances from Style nodes through the public
 * constructor. When no style is read it falls back to CreateDefault, which fills the same fields
 * with fixed values and localized view names. Each LibraryStyleView holds one view's display name,
 * spacing and icon size.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Globalization;
using System.Collections;

namespace Welnevan.LibraryManager
{
    public class LibraryStyle
    {
        /// <summary>
        /// Id given to the style built by CreateDefault; XmlReader also uses it as that style's
        /// table key.
        /// </summary>
        internal static string DefaultId = "1";

        public string Id { get; private set; }
        public string DefaultView { get; private set; }
        public string BorderWidth { get; private set; }
        public Color BackgroundColor { get; private set; }
        public Color SelectionBackgroundColor { get; private set; }
        public Color BorderColor { get; private set; }
        public Color BorderSelectionColor { get; private set; }
        
        internal Hashtable Views { get { return mViews; } }
        
        private Hashtable mViews = new Hashtable();

        private LibraryStyle(){}
        /// <summary>
        /// styleViews must not be null, and no two of its entries may share the same View type,
        /// because Hashtable.Add throws ArgumentException on a repeated key.
        /// </summary>
        public LibraryStyle(string id,
            string defaultView,
            Color backgroundColor,
            Color backgroundSelectionColor,
            string borderWidth,
            Color borderColor,
            Color selectionColor,
            IEnumerable<LibraryStyleView> styleViews)
        {
            // A null or empty id leaves Id null, so a style read with an empty ID attribute has no
            // Id.
            if(!string.IsNullOrEmpty(id))
                this.Id = id;

            this.DefaultView = defaultView;
            this.BackgroundColor = backgroundColor;
            this.SelectionBackgroundColor = backgroundSelectionColor;
            this.BorderWidth = borderWidth;
            this.BorderColor = borderColor;
            this.BorderSelectionColor = selectionColor;
            foreach (LibraryStyleView view in styleViews)
            {
                mViews.Add(view.Type, view);
            }
        }

        public static LibraryStyle CreateDefault()
        {
            // Uses the private constructor so the private setters can be filled by an object
            // initializer. Alpha 0x40 is 64 of 255, which makes the selection colour translucent.
            LibraryStyle defaultStyle = new LibraryStyle()
            {
                Id = DefaultId,
                DefaultView = "LargeIcon",
                BackgroundColor = Color.White,
                SelectionBackgroundColor = Color.FromArgb(0x40, 0x00, 0x4e, 0x98),
                BorderWidth = "1",
                BorderColor = Color.Black,
                BorderSelectionColor = Color.Black,
            };

            // Each call adds one view with a localized name, spacing 5 and a square icon: 64x64
            // (0x40) for large icon, details and list views, and 32x32 (0x20) for the tile view.
            defaultStyle.CreateLibraryStyleView("LM_ViewLargeIcon", View.LargeIcon, 0x40);
            defaultStyle.CreateLibraryStyleView("LM_ViewDetails", View.Details, 0x40);
            defaultStyle.CreateLibraryStyleView("LM_ViewTile", View.Tile, 0x20);
            defaultStyle.CreateLibraryStyleView("LM_ViewList", View.List, 0x40);

            return defaultStyle;
        }

        private void CreateLibraryStyleView(string pName, View pView, int size)
        {
            // The display name is looked up by resource key in the current UI culture;
            // ResourceManager.GetString returns null when the key is not found.
            LibraryStyleView lsv = new LibraryStyleView(global::CultureData.ResourceManager.GetString(pName, CultureInfo.CurrentUICulture), 5, size, size, pView);
            mViews.Add(pView, lsv);
        }
        /// <summary>
        /// Settings for one view type. The values are fixed at construction and exposed read-only,
        /// except for the icon size array.
        /// </summary>
        public class LibraryStyleView
        {
        
            private string mDisplayName = "";
            private int mSpacing = 5;
            /// <summary>
            /// Index 0 is the width and index 1 the height. IconSize returns this same array, so
            /// writes through it change the stored size.
            /// </summary>
            private int[] mIconSize = new int[2];
            private View mType;

            public string DisplayName { get { return mDisplayName; } }
            public View Type { get { return mType; } }
            public int[] IconSize { get { return mIconSize; } }
            public int Spacing { get { return mSpacing; } }

            public LibraryStyleView(string pDisplayName, int pSpacing, int iconSizeX, int iconSizeY, View pType)
            {
                mDisplayName = pDisplayName;
                mSpacing = pSpacing;
                mIconSize[0] = iconSizeX;
                mIconSize[1] = iconSizeY;
                mType = pType;
            }
        }
    }
}
