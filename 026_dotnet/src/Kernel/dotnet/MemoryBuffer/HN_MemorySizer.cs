using System.Runtime.InteropServices;
using System.Text;

namespace Kernel.dotnet.MemoryBuffer
{
    /// <summary>
    /// The writes of the sizer: each only counts the bytes HN_MemoryBufferWriter would store for
    /// the value, so getSize() gives the size of the writer for the same data.
    /// </summary>
    public unsafe partial class HN_MemorySizer
    {
        [return: MarshalAs(UnmanagedType.U1)]
        public bool error()
        {
            return false;
        }

        private bool count(int size)
        {
            Module1.SizerAdd(nativeSizer, (ulong)size);
            return true;
        }

        public bool writeByte(byte value, string name)
        {
            return count(1);
        }

        public bool writeSByte(sbyte value, string name)
        {
            return count(1);
        }

        public bool writeBool(bool value, string name)
        {
            return count(1);
        }

        public bool writeInt32(int value, string name)
        {
            return count(4);
        }

        public bool writeDouble(double value, string name)
        {
            return count(8);
        }

        public bool writeString(string value, string name)
        {
            return count(4 + Encoding.UTF8.GetByteCount(value ?? ""));
        }
    }
}
