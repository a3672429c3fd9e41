namespace Kernel.dotnet
{
    /// <summary>
    /// An object that the clipboard buffer can write into native memory and rebuild by type name.
    /// </summary>
    public unsafe interface IClippable
    {
        int Write(IH_MemoryWriter* mem);

        int Read(IH_MemoryReader* mem);

        string GetTypeName();

        int BufferSize();

        int CountItemsCopy();

        void InitElement();
    }
}
