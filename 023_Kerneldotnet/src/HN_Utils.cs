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
        /// The icon of the program's dialogs: its own image is not among these files, so the plain
        /// application icon stands in.
        /// </summary>
        public static System.Drawing.Icon GetBrandIcon()
        {
            return System.Drawing.SystemIcons.Application;
        }
    }
}
