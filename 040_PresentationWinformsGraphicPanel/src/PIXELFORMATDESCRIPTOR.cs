/*
 * Mirrors the Win32 PIXELFORMATDESCRIPTOR field for field, so it can be marshalled to the native
 * pixel format calls.
 */
using System.Runtime.InteropServices;

namespace Presentation.Winforms.GraphicPanel
{
    /// <summary>
    /// The Win32 pixel format description (40 bytes) that Context hands to ChoosePixelFormat and
    /// SetPixelFormat.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct PIXELFORMATDESCRIPTOR
    {
        /// <summary>
        /// Field order and widths must match the native layout exactly. Two ushorts and a uint take
        /// 8 bytes, twenty single bytes follow, and the three uint masks start at offset 28, a
        /// multiple of 4, so no padding enters and the total is 40 bytes.
        /// </summary>
        public ushort nSize;
        public ushort nVersion;
        public uint dwFlags;
        public byte iPixelType;
        public byte cColorBits;
        public byte cRedBits;
        public byte cRedShift;
        public byte cGreenBits;
        public byte cGreenShift;
        public byte cBlueBits;
        public byte cBlueShift;
        public byte cAlphaBits;
        public byte cAlphaShift;
        public byte cAccumBits;
        public byte cAccumRedBits;
        public byte cAccumGreenBits;
        public byte cAccumBlueBits;
        public byte cAccumAlphaBits;
        public byte cDepthBits;
        public byte cStencilBits;
        public byte cAuxBuffers;
        public byte iLayerType;
        public byte bReserved;
        public uint dwLayerMask;
        public uint dwVisibleMask;
        public uint dwDamageMask;
    }
}
