namespace Kernel.dotnet.MemoryBuffer
{
    /// <summary>
    /// Binary writer of the memory buffers: values go out one after another, each with a name
    /// that says what it is. Every write returns false once the buffer has failed, and error()
    /// tells so afterwards.
    /// </summary>
    public interface IHN_MemoryWriter
    {
        bool error();
        bool writeByte(byte value, string name);
        bool writeSByte(sbyte value, string name);
        bool writeBool(bool value, string name);
        bool writeInt32(int value, string name);
        bool writeDouble(double value, string name);
        bool writeString(string value, string name);
        bool CompressTo(HN_Blob Dl, COMPRESS_TYPE CompressMethod);
    }
}
