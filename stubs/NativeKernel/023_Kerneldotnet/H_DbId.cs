// Native-kernel stand-in (not the project's code): the native allocation, construction and
// deletion of a database id, which other parts call on H_DbId.
public unsafe partial struct H_DbId
{
    /// <summary>Zeroed memory for a database id (operator new).</summary>
    public static H_DbId* The_new()
    {
        return NativeHeap.New<H_DbId>();
    }

    /// <summary>Constructs the id in the memory: an empty id.</summary>
    public static H_DbId* New(H_DbId* memory)
    {
        return memory;
    }

    public static void delete(H_DbId* id)
    {
        NativeHeap.Free(id);
    }
}
