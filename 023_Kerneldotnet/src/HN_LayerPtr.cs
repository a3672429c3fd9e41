/*
 * Wraps a native layer pointer and reads the layer's name, colour and visibility through Module1
 * calls. Disposing it frees nothing.
 */
using System;
using GlmSharp;
using System.Drawing;

namespace Kernel.dotnet
{
    public class HN_LayerPtr : LayerPointerWrapper, IDisposable
    {
        public unsafe HN_LayerPtr(H_Layer* t) : base(t)
        {
        }

        protected virtual unsafe void Dispose(bool managed)
        {
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public unsafe string GetName()
        {
            return new string((sbyte*)Module1.fnv(Module1.gfv(ToPointer())));
        }
        public unsafe Color GetColor()
        {
            // The low byte becomes red, the next byte green and the third blue, with alpha fixed
            // at 255. For example, 0x00FF8000 gives red 0x00, green 0x80 and blue 0xFF.
            uint color = Module1.gfz(Module1.gfy(), Module1.gfw(ToPointer()));
            return Color.FromArgb(255, (byte)color, (byte)(color >> 8), (byte)(color >> 16));
        }
        public unsafe bool GetVisible()
        {
            return Module1.gfx(ToPointer()) != 0 ? true : false;
        }
    }
}
