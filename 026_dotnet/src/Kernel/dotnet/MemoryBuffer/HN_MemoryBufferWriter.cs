using System.Runtime.InteropServices;
using System.Text;

namespace Kernel.dotnet.MemoryBuffer
{
    /// <summary>
    /// Construction and the typed writes of the buffer writer. The buffer holds exactly the size
    /// it is made with (HN_MemorySizer measures it first); values are stored little-endian, a
    /// bool as one byte, a string as its Int32 UTF-8 byte count followed by the bytes. The names
    /// only say what a value is and are not stored.
    /// </summary>
    public unsafe partial class HN_MemoryBufferWriter
    {
        public unsafe HN_MemoryBufferWriter(uint size)
        {
            nativeWriter = (H_MemoryBufferWriter*)Module1.ConstructBuffer(Module1.@new((ulong)0x20), size);
        }

        private void ReleaseNative()
        {
            Module1.DestructBuffer(nativeWriter);
            Module1.delete((void*)nativeWriter, (ulong)0x20);
            nativeWriter = null;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public bool error()
        {
            return Module1.BufferError(nativeWriter) != 0;
        }

        private byte* reserve(int size)
        {
            return Module1.WriteBuffer(nativeWriter, (ulong)size);
        }

        public bool writeByte(byte value, string name)
        {
            byte* at = reserve(1);
            if (at != null) *at = value;
            return at != null;
        }

        public bool writeSByte(sbyte value, string name)
        {
            return writeByte((byte)value, name);
        }

        public bool writeBool(bool value, string name)
        {
            return writeByte(value ? (byte)1 : (byte)0, name);
        }

        public bool writeInt32(int value, string name)
        {
            byte* at = reserve(4);
            if (at != null) *(int*)at = value;
            return at != null;
        }

        public bool writeDouble(double value, string name)
        {
            byte* at = reserve(8);
            if (at != null) *(double*)at = value;
            return at != null;
        }

        public bool writeString(string value, string name)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(value ?? "");
            if (!writeInt32(bytes.Length, name)) return false;
            byte* at = reserve(bytes.Length);
            if (at != null) Marshal.Copy(bytes, 0, (System.IntPtr)at, bytes.Length);
            return at != null;
        }
    }
}
