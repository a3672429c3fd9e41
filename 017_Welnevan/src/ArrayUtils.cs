using System;
using System.Runtime.InteropServices;

namespace Welnevan
{
    /// <summary>
    /// Array helpers: struct arrays to and from their raw bytes (as they lie in memory), and copies
    /// in reverse order.
    /// </summary>
    public static class ArrayUtils
    {
        public static byte[] ToByteArray<T>(this T[] array) where T : struct
        {
            var bytes = new byte[array.Length * Marshal.SizeOf(typeof(T))];
            var handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(handle.AddrOfPinnedObject(), bytes, 0, bytes.Length);
            }
            finally
            {
                handle.Free();
            }
            return bytes;
        }

        /// <summary>
        /// Bytes after the last whole element are left out.
        /// </summary>
        public static T[] ToGenericArray<T>(this byte[] bytes) where T : struct
        {
            var array = new T[bytes.Length / Marshal.SizeOf(typeof(T))];
            var handle = GCHandle.Alloc(array, GCHandleType.Pinned);
            try
            {
                Marshal.Copy(bytes, 0, handle.AddrOfPinnedObject(), array.Length * Marshal.SizeOf(typeof(T)));
            }
            finally
            {
                handle.Free();
            }
            return array;
        }

        /// <summary>
        /// Writes the whole source, last element first, to the start of the destination.
        /// </summary>
        public static void ReverseCopyInto<T>(this T[] source, T[] destination)
        {
            ReverseCopyInto(source, destination, 0, source.Length);
        }

        /// <summary>
        /// Writes the first count elements of the source, last one first, to the destination from
        /// destinationIndex on.
        /// </summary>
        public static void ReverseCopyInto<T>(this T[] source, T[] destination, int destinationIndex, int count)
        {
            for (int i = 0; i < count; i++)
                destination[destinationIndex + i] = source[count - 1 - i];
        }
    }
}
