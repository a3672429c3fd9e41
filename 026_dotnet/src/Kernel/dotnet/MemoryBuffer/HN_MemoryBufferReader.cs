using System.Runtime.InteropServices;
using System.Text;

namespace Kernel.dotnet.MemoryBuffer
{
    /// <summary>
    /// Construction and the typed reads of the buffer reader, in the layout HN_MemoryBufferWriter
    /// writes; a wide string is its Int32 character count followed by UTF-16 characters.
    /// DecompressFrom fills the buffer.
    /// </summary>
    public unsafe partial class HN_MemoryBufferReader
    {
        public unsafe HN_MemoryBufferReader()
        {
            nativeReader = (H_MemoryBufferReader*)Module1.ConstructBuffer(Module1.@new((ulong)0x20), 0);
        }

        private void ReleaseNative()
        {
            Module1.DestructBuffer(nativeReader);
            Module1.delete((void*)nativeReader, (ulong)0x20);
            nativeReader = null;
        }

        /// <summary>Goes back to the first value and clears the error.</summary>
        public void reset()
        {
            Module1.ResetBuffer(nativeReader);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool error()
        {
            return Module1.BufferError(nativeReader) != 0;
        }

        private byte* take(int size)
        {
            return size < 0 ? take(int.MaxValue) : Module1.ReadBuffer(nativeReader, (ulong)size);
        }

        public byte readByte()
        {
            byte* at = take(1);
            return at != null ? *at : (byte)0;
        }

        public sbyte readSByte()
        {
            return (sbyte)readByte();
        }

        public bool readBool()
        {
            return readByte() != 0;
        }

        public int readInt32()
        {
            byte* at = take(4);
            return at != null ? *(int*)at : 0;
        }

        public double readDouble()
        {
            byte* at = take(8);
            return at != null ? *(double*)at : 0.0;
        }

        public string readString()
        {
            int count = readInt32();
            byte* at = take(count);
            return at != null ? Encoding.UTF8.GetString(at, count) : "";
        }

        public string readWideString()
        {
            int count = readInt32();
            byte* at = take(count < 0 ? -1 : count * 2);
            return at != null ? new string((char*)at, 0, count) : "";
        }
    }
}
