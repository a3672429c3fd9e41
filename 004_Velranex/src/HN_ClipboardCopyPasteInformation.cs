/// <summary>
/// Carries clipboard payloads as (int, byte[]) pairs plus a version byte. Through ISerializable,
/// only the version and the pair list are written and read back, under the keys VERSION and
/// OBJECTS.
/// </summary>
[System.Serializable]
public class HN_ClipboardCopyPasteInformation : System.Runtime.Serialization.ISerializable, System.IDisposable
{
    private byte[] _buffer;

    private System.Collections.Generic.List<System.Tuple<int, byte[]>> _objects;

    private System.ValueType _version;

    public HN_ClipboardCopyPasteInformation()
    {
        _objects = new System.Collections.Generic.List<System.Tuple<int, byte[]>>();
        _version = (byte)1;
        _buffer = null;
    }

    protected HN_ClipboardCopyPasteInformation(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        // _buffer is never serialized, so a deserialized instance leaves it null.
        _version = (byte)info.GetValue("VERSION", typeof(byte));
        _objects = (System.Collections.Generic.List<System.Tuple<int, byte[]>>)info.GetValue("OBJECTS", typeof(System.Collections.Generic.List<System.Tuple<int, byte[]>>));
    }

    public virtual void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue("VERSION", _version);
        info.AddValue("OBJECTS", _objects);
    }

    /// <summary>
    /// Subclasses can override this to release resources; the public Dispose passes true.
    /// </summary>
    protected virtual void Dispose(bool disposing)
    {
    }

    public void Dispose()
    {
        Dispose(true);
        System.GC.SuppressFinalize(this);
    }
}
