using System;
using System.Drawing;

namespace Welnevan.UIControls
{
    /// <summary>
    /// A list of thumbnail tiles for library elements, as the product configurator fills it.
    /// </summary>
    public interface IImageList
    {
        int TextRowCount { get; set; }
        int ItemPadding { get; set; }
        Size ItemSize { get; set; }
        string ResourcePath { get; set; }
        int ShowScrollBar { get; set; }
        ILibraryElement SelectedLibraryElement { get; set; }
        Action SelectionChanged { get; set; }
        Size Size { get; set; }
        Point Location { get; set; }
        bool Visible { get; set; }
        void AddItem(ILibraryElement element);
    }
}
