using System;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;

public static class ObjectCopier
{
    /// <summary>
    /// Perform a deep Copy of the object.
    /// </summary>
    /// <typeparam name="T">The type of object being copied.</typeparam>
    /// <param name="source">The object instance to copy.</param>
    /// <returns>The copied object.</returns>
    public static T Clone<T>(T source)
    {
        // The check is made on the static type T, not on the runtime type of source. A
        // serializable T can still hold a subclass that fails inside Serialize.
        if (!typeof(T).IsSerializable)
        {
            throw new ArgumentException("The type must be serializable.", "source");
        }

        // Don't serialize a null object, simply return the default for that object
        if (Object.ReferenceEquals(source, null))
        {
            // A null source returns default(T) without serializing, but only after the
            // serializable check. A null of a non-serializable T still throws.
            return default(T);
        }

        IFormatter formatter = new BinaryFormatter();

        Stream stream = new MemoryStream();
        using (stream)
        {
            // BinaryFormatter copies the whole object graph reachable from source, so every
            // referenced type must be serializable too.
            formatter.Serialize(stream, source);
            stream.Seek(0, SeekOrigin.Begin);
            // Rewinding is required because Serialize leaves the position at the end, and
            // Deserialize reads from the current position.
            return (T)formatter.Deserialize(stream);
        }
    }
}
