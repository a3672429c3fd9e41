using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Welnevan.UIControls.Properties;

namespace Welnevan.UIControls
{
    /// <summary>
    /// A tile showing the icon of a library element, which it keeps in Tag. A click selects the
    /// tile and is reported through OnMouseClicked; the background shows the selection.
    /// </summary>
    public class ImageListItem : UserControl, IImageListItem
    {
        protected PictureBox pictureBox;
        private bool _selected;

        public event ImageListItemClickedHandler OnMouseClicked;

        public Color SelectionColor { get; set; } = SystemColors.Highlight;
        public Color NormalColor { get; set; } = Color.White;

        public ILibraryElement LibraryElement => Tag as ILibraryElement;

        public bool Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                if (value)
                    SetSelectionBackground();
                else
                    SetNormalBackground();
            }
        }

        public ImageListItem()
        {
            pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
            Controls.Add(pictureBox);
            BackColor = NormalColor;
            Click += (s, e) => OnClicked();
            pictureBox.Click += (s, e) => OnClicked();
        }

        public ImageListItem(ILibraryElement element, string imagePath, int padding)
            : this(element, imagePath, DockStyle.Fill)
        {
            Padding = new Padding(padding);
        }

        /// <summary>
        /// The icon is element.Icon under imagePath; a missing file shows the ImageNotFound image.
        /// </summary>
        public ImageListItem(ILibraryElement element, string imagePath, DockStyle dock)
            : this()
        {
            Tag = element;
            pictureBox.Dock = dock;
            string file = Path.Combine(imagePath ?? string.Empty, element.Icon ?? string.Empty);
            pictureBox.Image = File.Exists(file) ? Image.FromFile(file) : Resources.ImageNotFound;
        }

        protected void OnClicked()
        {
            Selected = true;
            OnMouseClicked?.Invoke(this);
        }

        protected virtual void SetSelectionBackground()
        {
            BackColor = SelectionColor;
        }

        protected virtual void SetNormalBackground()
        {
            BackColor = NormalColor;
        }
    }
}
