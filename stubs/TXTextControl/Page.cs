// TX Text Control stand-in (stubs/TXTextControl): page size and margins (1/100 inch), kept as set.
namespace TXTextControl
{
    /// <summary>
    /// Sizes, margins and settings just store values; Copy gives a new instance whose changes leave
    /// the original untouched.
    /// </summary>
    public class PageSize
    {
        public PageSize(double width, double height) { Width = width; Height = height; }

        public double Width { get; set; }
        public double Height { get; set; }

        internal PageSize Copy() => new PageSize(Width, Height);
    }

    public class PageMargins
    {
        public PageMargins(double left, double top, double right, double bottom)
        {
            Left = left; Top = top; Right = right; Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }

        internal PageMargins Copy() => new PageMargins(Left, Top, Right, Bottom);
    }

    public class LoadSettings
    {
        public PageSize PageSize { get; set; }
        public PageMargins PageMargins { get; set; }
    }

    public class SaveSettings
    {
        public PageSize PageSize { get; set; }
        public PageMargins PageMargins { get; set; }
        public ImageSaveMode ImageSaveMode { get; set; }
        public int ImageCompressionQuality { get; set; }
        public int ImageExportFilterIndex { get; set; }
    }
}
