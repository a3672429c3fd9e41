using System;
using System.Runtime.InteropServices;

namespace Welnevan.VisualModeler3.Presentation.Platform.Renderables
{
    internal partial class RenderableOverlayPolyLine2D
    {
        /// <summary>
        /// An array of structs copied byte for byte into an array of another struct of the same
        /// layout (Vect2F into XNA's Vector2).
        /// </summary>
        private static TTo ReinterpretCast<TFrom, TTo>(TFrom source) where TFrom : class where TTo : class
        {
            var from = (Array)(object)source;
            var elementType = typeof(TTo).GetElementType();
            var to = Array.CreateInstance(elementType, from.Length);
            int bytes = from.Length * Marshal.SizeOf(elementType);
            var fromHandle = GCHandle.Alloc(from, GCHandleType.Pinned);
            var toHandle = GCHandle.Alloc(to, GCHandleType.Pinned);
            try
            {
                var buffer = new byte[bytes];
                Marshal.Copy(fromHandle.AddrOfPinnedObject(), buffer, 0, bytes);
                Marshal.Copy(buffer, 0, toHandle.AddrOfPinnedObject(), bytes);
            }
            finally
            {
                fromHandle.Free();
                toHandle.Free();
            }
            return (TTo)(object)to;
        }
    }
}
