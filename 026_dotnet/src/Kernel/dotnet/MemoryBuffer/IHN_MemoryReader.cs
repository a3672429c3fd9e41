namespace Kernel.dotnet.MemoryBuffer
{
    /// <summary>
    /// Binary reader of the memory buffers: reads the values back in the order they were
    /// written. Reading past the end gives zero and sets error().
    /// </summary>
    public interface IHN_MemoryReader
    {
        void reset();
        bool error();
        byte readByte();
        sbyte readSByte();
        bool readBool();
        int readInt32();
        double readDouble();
        string readString();
        string readWideString();
    }
}
