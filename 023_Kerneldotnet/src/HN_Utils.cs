namespace Kernel.dotnet
{
    /// <summary>
    /// Conversions between native kernel values and managed ones.
    /// </summary>
    public static class HN_Utils
    {
        /// <summary>
        /// The text of a native string.
        /// </summary>
        public static unsafe string StdString_To_String(void* nativeString)
        {
            return new string(Module1.StdString_CStr(nativeString));
        }

        /// <summary>
        /// The name of the brand the program is sold under.
        /// </summary>
        public static unsafe string GetBrand()
        {
            return new string(Module1.Utils_GetBrand());
        }

        /// <summary>
        /// The colour of the brand, that the program's windows are themed with.
        /// </summary>
        public static System.Drawing.Color GetBrandColor()
        {
            return System.Drawing.Color.FromArgb(Module1.Utils_GetBrandColor());
        }

        /// <summary>
        /// The brand's icon, shown by the program's windows.
        /// </summary>
        public static System.Drawing.Icon GetBrandIcon()
        {
            return System.Drawing.Icon.FromHandle(Module1.Utils_GetBrandIcon());
        }

        /// <summary>
        /// The brand's icon for a WPF window.
        /// </summary>
        public static System.Windows.Media.ImageSource GetBrandIconAsImageSource()
        {
            return System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(Module1.Utils_GetBrandIcon(), System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
        }

        /// <summary>
        /// The folder the program is installed in (its data folders are below it).
        /// </summary>
        public static unsafe string GetVelranexDirectory()
        {
            return new string(Module1.Utils_GetProgramDirectory());
        }
    }
}
