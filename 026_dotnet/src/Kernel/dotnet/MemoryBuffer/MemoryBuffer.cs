/*
 * Managed wrappers that each hold a pointer to a native reader, writer or sizer and forward their
 * work to Module1 functions. The reader hands a blob's native pointer to DecompressBlob and the
 * writer hands one to CompressBlob, each reporting success when the native call returns 1. The
 * sizer allocates and constructs its own native object and reports its size. Disposing any of them
 * releases the native object through ReleaseNative.
 */
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System;

namespace Kernel.dotnet.MemoryBuffer
{
    public unsafe partial class HN_MemoryBufferReader : IHN_MemoryReader, System.IDisposable
    {
        protected unsafe H_MemoryBufferReader* nativeReader;
        private void Destroy()
        {
            ReleaseNative();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool DecompressFrom(HN_Blob blob)
        {
            // Success only when the native call returns exactly 1; any other code, including 0 or
            // a negative value, yields false.
            return Module1.DecompressBlob(nativeReader, blob.ToPointer()) == 1;
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            // Runs after cleanup so the runtime skips finalizing an object whose native side is
            // already released.
            System.GC.SuppressFinalize(this);
        }
    }

    public unsafe partial class HN_MemoryBufferWriter : IHN_MemoryWriter, System.IDisposable
    {
        protected unsafe H_MemoryBufferWriter* nativeWriter;
        private void Destroy()
        {
            ReleaseNative();
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool CompressTo(HN_Blob Dl, COMPRESS_TYPE CompressMethod)
        {
            // Same convention as DecompressFrom: only a native return of 1 counts as success, and
            // the compression method is passed through unchecked.
            return Module1.CompressBlob(nativeWriter, Dl.ToPointer(), CompressMethod) == 1;
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }

    public unsafe partial class HN_MemorySizer : IHN_MemoryWriter, System.IDisposable
    {
        protected unsafe H_MemorySizer* nativeSizer;
        public unsafe HN_MemorySizer()
        {
            // 0x10 bytes matches the declared Size of H_MemorySizer.
            H_MemorySizer* memory = (H_MemorySizer*)Module1.@new((ulong)0x10);
            bool constructed = false;
            H_MemorySizer* sizer;
            try
            {
                if (memory != null)
                {
                    sizer = Module1.ConstructSizer(memory);
                }
                else
                {
                    // A failed allocation leaves nativeSizer null rather than throwing.
                    sizer = null;
                }
                // Reached only when construction returns without throwing; if ConstructSizer
                // throws, the finally block frees the raw allocation and the exception propagates
                // out of the constructor.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)memory, (ulong)0x10);
                }
            }

            nativeSizer = sizer;
        }
        private void Destroy()
        {
            Module1.delete((void*)nativeSizer, (ulong)0x10);
        }
        private void ReleaseNative()
        {
            Module1.delete((void*)nativeSizer, (ulong)0x10);
            // Cleared after freeing so the wrapper no longer holds the released address.
            nativeSizer = null;
        }
        public unsafe uint getSize()
        {
            return (uint)Module1.GetSizerSize(nativeSizer);
        }
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool CompressTo(HN_Blob Dl, COMPRESS_TYPE CompressMethod)
        {
            // A sizer never compresses; it always reports failure.
            return false;
        }
        [HandleProcessCorruptedStateExceptions]
        protected virtual unsafe void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                ReleaseNative();
            }
            else
            {
                ReleaseNative();
            }
        }
        public void Dispose()
        {
            Dispose(true);
            System.GC.SuppressFinalize(this);
        }
    }
}
