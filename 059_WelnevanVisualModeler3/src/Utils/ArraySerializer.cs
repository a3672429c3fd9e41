/*
 * Writes arrays of ints, `Vect3F` and `VertexPNT` to a stream, and reads them back. The format is
 * a 4-byte length prefix in `BitConverter` byte order, followed by the raw element bytes. Element
 * bytes go through a 1024-byte scratch buffer, one chunk at a time: full chunks first, then the
 * leftover elements. Deserialization checks the prefix with `ReadLength` and fills each chunk with
 * `ReadFull`. Each `Serialize` overload must be read back by its matching deserializer. The
 * generic pair instead stores the array as a single byte array in a `SerializationInfo`.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization;
using System.Text;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.NativeUtils;

namespace Welnevan.VisualModeler3.Utils
{
    public class ArraySerializer
    {
        /// <summary>
        /// The field is `ThreadStatic`, so each thread has its own buffer. A field initializer
        /// would run only for the first thread, so the buffer is created lazily through `Buffer`
        /// instead.
        /// </summary>
        [ThreadStatic] private static byte[] _buffer;

        /// <summary>
        /// Created on first use in each thread at 1024 bytes. All chunk sizes below are computed
        /// from this length.
        /// </summary>
        private static byte[] Buffer => _buffer ?? (_buffer = new byte[1024]);

        /// <summary>
        /// Reads the 4-byte element count. It rejects a negative count. On a seekable stream it
        /// also rejects a count whose byte size is larger than the bytes left in the stream. For
        /// example, 1000 ints need 4000 bytes, so the count is rejected if only 3000 bytes remain.
        /// The `long` multiplication keeps a large count from overflowing `int`. A stream that
        /// cannot seek gets only the negative check.
        /// </summary>
        private static int ReadLength(Stream stream, int objSize)
        {
            byte[] lengthBytes = new byte[4];
            ReadFull(stream, lengthBytes, 4);
            int length = BitConverter.ToInt32(lengthBytes, 0);
            if (length < 0 || (stream.CanSeek && (long) length*objSize > stream.Length - stream.Position))
            {
                throw new SerializationException("Invalid array length: " + length);
            }
            return length;
        }

        /// <summary>
        /// `Stream.Read` may return fewer bytes than asked for, so this loops until `count` bytes
        /// are in `buffer`. A return of 0 or less means the stream ended early, and it throws
        /// `SerializationException`.
        /// </summary>
        private static void ReadFull(Stream stream, byte[] buffer, int count)
        {
            int offset = 0;
            while (offset < count)
            {
                int read = stream.Read(buffer, offset, count - offset);
                if (read <= 0)
                {
                    throw new SerializationException("Unexpected end of stream");
                }
                offset += read;
            }
        }

        /// <summary>
        /// Output is the 4-byte length followed by 4 bytes per int, so an empty array writes only
        /// the prefix.
        /// </summary>
        public static unsafe void Serialize(Stream destStream, int[] data)
        {
            byte[] lengthBytes = BitConverter.GetBytes(data.Length);
            destStream.Write(lengthBytes, 0, lengthBytes.Length);

            int objSize = 4;

            // calculate chunks
            int chunkedObjCount = Buffer.Length/objSize;
            // With 4-byte ints, one chunk holds 1024/4 = 256 values. For 600 ints that gives 2
            // full chunks (512 values), then a remainder of 88 values (352 bytes).
            int numChunks = data.Length/chunkedObjCount;

            // Pinning the array keeps the GC from moving it while `Marshal.Copy` reads through the
            // pointer.
            fixed (int* pData = data)
            {
                for (var i = 0; i < numChunks; i++)
                {
                    // copy chunk into buffer
                    Marshal.Copy((IntPtr) (pData + i*chunkedObjCount), Buffer, 0, Buffer.Length);

                    // save buffer
                    destStream.Write(Buffer, 0, Buffer.Length);
                }

                // save remaining part
                int remainingObjCount = data.Length%chunkedObjCount;
                // Only the leftover bytes are written here, not the whole buffer.
                if (remainingObjCount > 0)
                {
                    Marshal.Copy((IntPtr) (pData + numChunks*chunkedObjCount), Buffer, 0, remainingObjCount*objSize);
                    destStream.Write(Buffer, 0, remainingObjCount*objSize);
                }
            }
        }

        /// <summary>
        /// The length is checked before the array is allocated, so a corrupt prefix on a seekable
        /// stream throws instead of allocating a huge array.
        /// </summary>
        public static unsafe int[] Deserialize(Stream stream)
        {
            int objSize = 4;

            int[] result = new int[ReadLength(stream, objSize)];

            // calculate chunks
            int chunkedObjCount = Buffer.Length/objSize;
            int numChunks = result.Length/chunkedObjCount;

            fixed (int* pResult = result)
            {
                // iterate over chunks
                for (var i = 0; i < numChunks; i++)
                {
                    // Pointer arithmetic counts in elements, so this points at element i*256.
                    int* pTarget = pResult + i*chunkedObjCount;

                    // read next chunk into buffer
                    ReadFull(stream, Buffer, Buffer.Length);

                    // copy chunk into target buffer 
                    Marshal.Copy(Buffer, 0, (IntPtr) pTarget, chunkedObjCount*objSize);
                }

                // copy remaining elements
                int remainingObjCount = result.Length%chunkedObjCount;
                if (remainingObjCount > 0)
                {
                    int* pTarget = pResult + numChunks*chunkedObjCount;

                    // The remainder read asks for exactly the leftover bytes, so reading stops at
                    // the end of this array's data.
                    ReadFull(stream, Buffer, remainingObjCount*objSize);
                    Marshal.Copy(Buffer, 0, (IntPtr) pTarget, remainingObjCount*objSize);
                }
            }

            return result;
        }

        /// <summary>
        /// Same layout as the int overload, with element size `sizeof(Vect3F)`. `chunkedObjCount`
        /// is rounded down, so one chunk's elements may not fill the whole buffer.
        /// </summary>
        public static unsafe void Serialize(Stream destStream, Vect3F[] data)
        {
            byte[] lengthBytes = BitConverter.GetBytes(data.Length);
            destStream.Write(lengthBytes, 0, lengthBytes.Length);

            int objSize = sizeof (Vect3F);

            // calculate chunks
            int chunkedObjCount = Buffer.Length/objSize;
            int numChunks = data.Length/chunkedObjCount;

            fixed (Vect3F* pData = data)
            {
                // Each full chunk is written as the whole 1024-byte buffer. `DeserializeVect3F`
                // likewise reads a whole buffer per full chunk and copies only `chunkedObjCount`
                // elements out of it, so the two must keep the same chunking.
                for (var i = 0; i < numChunks; i++)
                {
                    // copy chunk into buffer
                    Marshal.Copy((IntPtr) (pData + i*chunkedObjCount), Buffer, 0, chunkedObjCount*objSize);

                    // save buffer
                    destStream.Write(Buffer, 0, Buffer.Length);
                }

                // save remaining part
                int remainingObjCount = data.Length%chunkedObjCount;
                if (remainingObjCount > 0)
                {
                    Marshal.Copy((IntPtr) (pData + numChunks*chunkedObjCount), Buffer, 0, remainingObjCount*objSize);
                    destStream.Write(Buffer, 0, remainingObjCount*objSize);
                }
            }
        }

        /// <summary>
        /// Reads the format written by `Serialize(Stream, Vect3F[])`, with chunk sizes computed the
        /// same way from `Buffer.Length`.
        /// </summary>
        public static unsafe Vect3F[] DeserializeVect3F(Stream stream)
        {
            int objSize = sizeof (Vect3F);

            Vect3F[] result = new Vect3F[ReadLength(stream, objSize)];

            // calculate chunks
            int chunkedObjCount = Buffer.Length/objSize;
            int numChunks = result.Length/chunkedObjCount;

            fixed (Vect3F* pResult = result)
            {
                // iterate over chunks
                for (var i = 0; i < numChunks; i++)
                {
                    Vect3F* pTarget = pResult + i*chunkedObjCount;

                    // read next chunk into buffer
                    ReadFull(stream, Buffer, Buffer.Length);

                    // copy chunk into target buffer 
                    Marshal.Copy(Buffer, 0, (IntPtr) pTarget, chunkedObjCount*objSize);
                }

                // copy remaining elements
                int remainingObjCount = result.Length%chunkedObjCount;
                if (remainingObjCount > 0)
                {
                    Vect3F* pTarget = pResult + numChunks*chunkedObjCount;

                    ReadFull(stream, Buffer, remainingObjCount*objSize);
                    Marshal.Copy(Buffer, 0, (IntPtr) pTarget, remainingObjCount*objSize);
                }
            }

            return result;
        }

        /// <summary>
        /// Same layout as the int overload, with element size `sizeof(VertexPNT)`. Each full chunk
        /// copies and writes `Buffer.Length` bytes.
        /// </summary>
        public static unsafe void Serialize(Stream destStream, VertexPNT[] data)
        {
            byte[] lengthBytes = BitConverter.GetBytes(data.Length);
            destStream.Write(lengthBytes, 0, lengthBytes.Length);

            int objSize = sizeof (VertexPNT);

            // calculate chunks
            int chunkedObjCount = Buffer.Length/objSize;
            int numChunks = data.Length/chunkedObjCount;

            fixed (VertexPNT* pData = data)
            {
                for (var i = 0; i < numChunks; i++)
                {
                    // copy chunk into buffer
                    Marshal.Copy((IntPtr) (pData + i*chunkedObjCount), Buffer, 0, Buffer.Length);

                    // save buffer
                    destStream.Write(Buffer, 0, Buffer.Length);
                }

                // save remaining part
                int remainingObjCount = data.Length%chunkedObjCount;
                if (remainingObjCount > 0)
                {
                    Marshal.Copy((IntPtr) (pData + numChunks*chunkedObjCount), Buffer, 0, remainingObjCount*objSize);
                    destStream.Write(Buffer, 0, remainingObjCount*objSize);
                }
            }
        }

        /// <summary>
        /// Reads the format written by `Serialize(Stream, VertexPNT[])`. Each full chunk consumes a
        /// whole buffer from the stream, and only `chunkedObjCount` elements are copied out of it.
        /// </summary>
        public static unsafe VertexPNT[] DeserializeVertexPNT(Stream stream)
        {
            int objSize = sizeof (VertexPNT);

            VertexPNT[] result = new VertexPNT[ReadLength(stream, objSize)];

            // calculate chunks
            int chunkedObjCount = Buffer.Length/objSize;
            int numChunks = result.Length/chunkedObjCount;

            fixed (VertexPNT* pResult = result)
            {
                // iterate over chunks
                for (var i = 0; i < numChunks; i++)
                {
                    VertexPNT* pTarget = pResult + i*chunkedObjCount;

                    // read next chunk into buffer
                    ReadFull(stream, Buffer, Buffer.Length);

                    // copy chunk into target buffer 
                    Marshal.Copy(Buffer, 0, (IntPtr) pTarget, chunkedObjCount*objSize);
                }

                // copy remaining elements
                int remainingObjCount = result.Length%chunkedObjCount;
                if (remainingObjCount > 0)
                {
                    VertexPNT* pTarget = pResult + numChunks*chunkedObjCount;

                    ReadFull(stream, Buffer, remainingObjCount*objSize);
                    Marshal.Copy(Buffer, 0, (IntPtr) pTarget, remainingObjCount*objSize);
                }
            }

            return result;
        }

        /// <summary>
        /// Stores the array as one byte array under `name`, for use inside `ISerializable` data.
        /// </summary>
        public static void Serialize<T>(SerializationInfo info, string name, T[] data) where T : struct
        {
            byte[] bytes = data.ToByteArray();
            info.AddValue(name, bytes);
        }

        /// <summary>
        /// Reads back the byte array stored under `name` and turns it into `T[]`. `name` and `T`
        /// must match those used in `Serialize&lt;T&gt;`.
        /// </summary>
        public static T[] Deserialize<T>(SerializationInfo info, string name) where T : struct
        {
            byte[] bytes = (byte[]) info.GetValue(name, typeof (byte[]));
            return bytes.ToGenericArray<T>();
        }
    }
}
