// Native-kernel stand-in (stubs/NativeKernel/026_dotnet): the native functions that the memory-buffer wrappers of
// 026 call. The 32-byte H_MemoryBufferReader/Writer hold a native buffer (data, size, read/write position, error
// flag), the 16-byte H_MemorySizer a byte count; blobs are compressed with Deflate from System.IO.Compression.
using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;

internal static unsafe partial class Module1
{
    /// <summary>Layout of the 32 bytes behind H_MemoryBufferReader and H_MemoryBufferWriter.</summary>
    private struct Buffer
    {
        public byte* data;
        public ulong size;
        public ulong position;
        public int error;
    }

    /// <summary>operator new: zeroed native memory.</summary>
    internal static void* @new(ulong size)
    {
        byte* memory = (byte*)Marshal.AllocHGlobal((IntPtr)(long)Math.Max(size, 1UL));
        for (ulong i = 0; i < size; i++)
        {
            memory[i] = 0;
        }
        return memory;
    }

    internal static void delete(void* memory)
    {
        if (memory != null)
        {
            Marshal.FreeHGlobal((IntPtr)memory);
        }
    }

    internal static void delete(void* memory, ulong size)
    {
        delete(memory);
    }

    /// <summary>Constructs an empty buffer of the given capacity in memory from @new.</summary>
    internal static void* ConstructBuffer(void* memory, ulong size)
    {
        Buffer* buffer = (Buffer*)memory;
        if (buffer != null)
        {
            buffer->data = (byte*)@new(size);
            buffer->size = size;
        }
        return buffer;
    }

    internal static void DestructBuffer(void* memory)
    {
        Buffer* buffer = (Buffer*)memory;
        if (buffer != null)
        {
            delete(buffer->data);
            buffer->data = null;
        }
    }

    internal static void ResetBuffer(void* memory)
    {
        ((Buffer*)memory)->position = 0;
        ((Buffer*)memory)->error = 0;
    }

    internal static int BufferError(void* memory)
    {
        return ((Buffer*)memory)->error;
    }

    /// <summary>
    /// Takes the next count bytes of the buffer, for a read or a write, and moves the position on;
    /// null, with the error flag set, where fewer than count bytes are left.
    /// </summary>
    private static byte* Take(void* memory, ulong count)
    {
        Buffer* buffer = (Buffer*)memory;
        if (buffer->error != 0 || count > buffer->size - buffer->position)
        {
            buffer->error = 1;
            return null;
        }
        byte* at = buffer->data + buffer->position;
        buffer->position += count;
        return at;
    }

    internal static byte* ReadBuffer(void* memory, ulong count)
    {
        return Take(memory, count);
    }

    internal static byte* WriteBuffer(void* memory, ulong count)
    {
        return Take(memory, count);
    }

    /// <summary>Compresses what the writer holds into the blob, replacing its data. 1 on success.</summary>
    internal static int CompressBlob(H_MemoryBufferWriter* writer, HP_Blob* blob, COMPRESS_TYPE method)
    {
        Buffer* buffer = (Buffer*)writer;
        if (buffer == null || blob == null || buffer->error != 0)
        {
            return 0;
        }
        byte[] plain = new byte[buffer->position];
        Marshal.Copy((IntPtr)buffer->data, plain, 0, plain.Length);
        MemoryStream packed = new MemoryStream();
        using (DeflateStream deflate = new DeflateStream(packed, CompressionLevel.Optimal, true))
        {
            deflate.Write(plain, 0, plain.Length);
        }
        delete(blob->data);
        blob->size = (ulong)packed.Length;
        blob->data = (byte*)@new(blob->size);
        Marshal.Copy(packed.GetBuffer(), 0, (IntPtr)blob->data, (int)packed.Length);
        return 1;
    }

    /// <summary>Decompresses the blob into the reader, at position 0. 1 on success, 0 for an empty or damaged blob.</summary>
    internal static int DecompressBlob(H_MemoryBufferReader* reader, HP_Blob* blob)
    {
        Buffer* buffer = (Buffer*)reader;
        if (buffer == null || blob == null || blob->data == null || blob->size == 0)
        {
            return 0;
        }
        MemoryStream plain = new MemoryStream();
        try
        {
            using (DeflateStream inflate = new DeflateStream(new UnmanagedMemoryStream(blob->data, (long)blob->size), CompressionMode.Decompress))
            {
                inflate.CopyTo(plain);
            }
        }
        catch (InvalidDataException)
        {
            return 0;
        }
        DestructBuffer(buffer);
        ConstructBuffer(buffer, (ulong)plain.Length);
        Marshal.Copy(plain.GetBuffer(), 0, (IntPtr)buffer->data, (int)plain.Length);
        buffer->position = 0;
        buffer->error = 0;
        return 1;
    }

    /// <summary>Constructs a sizer that has counted nothing yet.</summary>
    internal static H_MemorySizer* ConstructSizer(H_MemorySizer* sizer)
    {
        *(ulong*)sizer = 0;
        return sizer;
    }

    internal static void SizerAdd(H_MemorySizer* sizer, ulong count)
    {
        *(ulong*)sizer += count;
    }

    internal static ulong GetSizerSize(H_MemorySizer* sizer)
    {
        return *(ulong*)sizer;
    }
}
