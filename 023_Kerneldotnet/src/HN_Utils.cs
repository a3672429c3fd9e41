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
        /// The brand's colour, which the program's lists mark selected items with.
        /// </summary>
        public static System.Drawing.Color GetBrandColor()
        {
            return System.Drawing.ColorTranslator.FromWin32(Module1.Utils_GetBrandColor());
        }

        /// <summary>
        /// The brand's icon, shown by the program's windows.
        /// </summary>
        public static System.Drawing.Icon GetBrandIcon()
        {
            return System.Drawing.Icon.FromHandle(Module1.Utils_GetBrandIcon());
        }
    }
}
