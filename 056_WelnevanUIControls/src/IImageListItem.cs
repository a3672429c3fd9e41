/*
 * Declares a tile's selection state, library element, size and a mouse-click event whose handler
 * receives the concrete ImageListItem.
 */
using System.Drawing;

namespace Welnevan.UIControls
{
    public delegate void ImageListItemClickedHandler(ImageListItem item);

    /// <summary>
    /// A tile of an ImageListControl.
    /// </summary>
    public interface IImageListItem
    {
        bool Selected { get; set; }
        ILibraryElement LibraryElement { get; }
        Size Size { get; set; }
        event ImageListItemClickedHandler OnMouseClicked;
    }
}
