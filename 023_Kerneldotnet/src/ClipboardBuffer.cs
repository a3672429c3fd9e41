/*
 * Packs a list of clippable objects into one byte array and rebuilds them from the buffer's data.
 * The layout is an Int32 count, then for each object its type name as a length-prefixed
 * BinaryWriter string, an Int32 byte count, and the bytes that object writes through a native
 * memory writer. ToList reads the same fields in the same order, so the two methods must change
 * together. An empty list packs to just the count 0 and unpacks to an empty list.
 */
using System.Collections.Generic;
using System.IO;

namespace Kernel.dotnet
{
    public partial class ClipboardBuffer
    {
        /// <summary>
        /// Writes the count, then each object's type name and the bytes it writes into native
        /// memory, so ToList can rebuild the objects through the ClippableFactory.
        /// </summary>
        private static unsafe byte[] ListToByte(List<IClippable> clipables)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(clipables.Count);
                foreach (IClippable clippable in clipables)
                {
                    writer.Write(clippable.GetTypeName());
                    // A fresh native writer serves each object. Its bytes are copied into a
                    // managed array one by one, and the writer is deleted before the next object.
                    IH_MemoryWriter* memory = Module1.MemoryWriter_New();
                    clippable.Write(memory);
                    byte[] bytes = new byte[Module1.MemoryWriter_Size(memory)];
                    for (int i = 0; i < bytes.Length; i++)
                    {
                        bytes[i] = Module1.MemoryWriter_Data(memory)[i];
                    }
                    Module1.MemoryWriter_Delete(memory);
                    // The length goes before the bytes so a reader can step over an object without
                    // understanding its contents.
                    writer.Write(bytes.Length);
                    writer.Write(bytes);
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Rebuilds the objects that ListToByte wrote; a type the factory does not know is skipped.
        /// </summary>
        public unsafe List<IClippable> ToList()
        {
            List<IClippable> list = new List<IClippable>();
            using (BinaryReader reader = new BinaryReader(new MemoryStream(data)))
            {
                int count = reader.ReadInt32();
                for (int i = 0; i < count; i++)
                {
                    string typeName = reader.ReadString();
                    // The bytes are read before the factory is asked. An unknown type is therefore
                    // skipped with the stream still positioned at the next object.
                    byte[] bytes = reader.ReadBytes(reader.ReadInt32());
                    IClippable clippable = ClippableFactory.GetInstance().Create(typeName);
                    if (clippable == null)
                    {
                        continue;
                    }
                    // InitElement runs before Read, so Read fills a freshly initialised object.
                    clippable.InitElement();
                    // The fixed block pins the array for as long as the native reader holds its
                    // address, and the reader is deleted before the pin ends.
                    fixed (byte* b = bytes)
                    {
                        IH_MemoryReader* memory = Module1.MemoryReader_New(b, bytes.Length);
                        clippable.Read(memory);
                        Module1.MemoryReader_Delete(memory);
                    }
                    list.Add(clippable);
                }
            }
            return list;
        }
    }
}
