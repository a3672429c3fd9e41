using System;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;

namespace GdiDrawingControl
{
    /// <summary>
    /// Encapsulates some of the commonly used classes and structures for allowing GDI function calls.
    /// Use GDI+ whereever possible to leverage the library's FCL compatibility and object orientation.
    /// </summary>
    /// <remarks>Derived from the MSDN article "Combining GDI and GDI+".</remarks>
    class Gdi
    {
        #region GDI Member Declaration
        /// <summary>
        /// Points in GDI are mapped onto integers.
        /// </summary>
        internal struct POINT
        {
            /// <summary>
            /// Field order and int width must match the native point layout, because arrays of this
            /// struct are marshalled straight to Polygon.
            /// </summary>
            public int x;
            public int y;

            public POINT(int pX, int pY)
            {
                x = pX;
                y = pY;
            }
        }

#region Pen Styles
        /// <summary>
        /// GDI native logical pen style definitions.
        /// </summary>
        internal const int PS_SOLID = 0;
        internal const int PS_DASH = 1;
        internal const int PS_DOT = 2;
        internal const int PS_DASHDOT = 3;
        internal const int PS_DASHDOTDOT = 4;
        internal const int PS_NULL = 5;
        internal const int PS_INSIDEFRAME = 6;
        internal const int PS_USERSTYLE = 7;
        internal const int PS_ALTERNATE = 8;
        /// <summary>
        /// Mask for extracting the style bits from a combined pen style value.
        /// </summary>
        internal const int PS_STYLE_MASK = 15;
#endregion

#region BkMode
        /// <summary>
        /// Values passed to the native background mode setting; they are not bit flags.
        /// </summary>
        internal const int BkModeTransparent = 1;
        internal const int BkModeOpaque = 2;
#endregion

#region DLL Import and Edit Reference
        [DllImport("gdi32.dll")]
        internal static extern bool MoveToEx(IntPtr hdc, int X, int Y, IntPtr lpPoint);

        [DllImport("gdi32.dll")]
        internal static extern bool LineTo(IntPtr hdc, int nXEnd, int nYEnd);

        [DllImport("gdi32.dll")]
        internal static extern bool Rectangle(IntPtr hdc, int ulCornerX, int ulCornerY,
                                          int lrCornerX, int lrCornerY);

        /// <summary>
        /// nCount must not exceed the array length, otherwise the native call reads past the
        /// marshalled array.
        /// </summary>
        [DllImport("gdi32.dll")] 
        internal static extern bool Polygon(IntPtr hdc, POINT[] lpPoints, int nCount);
        
        [DllImport("gdi32.dll")]
        internal static extern int SetBkColor(IntPtr hdc, int iBkMode);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreatePen(int fnPenStyle, int nWidth, int crColor);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreateSolidBrush(int crColor);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr CreatePatternBrush(IntPtr hbmp);

        [DllImport("gdi32.dll")]
        internal static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);

        /// <summary>
        /// Every handle from CreatePen, CreateSolidBrush or CreatePatternBrush must be deselected
        /// from the device context before it is deleted here.
        /// </summary>
        [DllImport("gdi32.dll")]
        internal static extern bool DeleteObject(IntPtr hgdiobj);
#endregion
        #endregion
    }
}
