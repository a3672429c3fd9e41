/*
 * Round-trips one field sequence through the memory buffer. A sizer measures it, a writer of that
 * size writes it and compresses it into a blob addressed by pointer, and a reader decompresses
 * that blob and reads the fields back in write order. The second test checks the limits: an
 * overfull writer sets its error flag and will not compress, and a reader refuses the blob left
 * empty.
 */
using Kernel.dotnet;
using Kernel.dotnet.MemoryBuffer;
using Xunit;

namespace Velranex.Tests.MemoryBuffer
{
    public unsafe class MemoryBufferTests
    {
        /// <summary>
        /// Sizer and writer must see identical calls, or the measured size would not match what is
        /// written. The reader reads without names, so only the order and types of the fields must
        /// match.
        /// </summary>
        private static void WriteSample(IHN_MemoryWriter buffer)
        {
            buffer.writeByte(1, "version");
            buffer.writeInt32(-42, "count");
            buffer.writeDouble(2.5, "width");
            buffer.writeBool(true, "NeedsUpdate");
            buffer.writeSByte(-3, "Orientation");
            buffer.writeString("Fläche 7", "CoveringPlaneID");
        }

        [Fact]
        public void BlobCompressedByTheWriterComesBackEqualThroughTheReader()
        {
            // As the framework saves: the sizer measures, the writer of that size writes the same data.
            HN_MemorySizer sizer = new HN_MemorySizer();
            WriteSample(sizer);
            HN_MemoryBufferWriter writer = new HN_MemoryBufferWriter(sizer.getSize());
            WriteSample(writer);
            Assert.False(writer.error());

            HP_Blob stored = default(HP_Blob);
            Assert.True(writer.CompressTo(new HN_Blob(&stored), COMPRESS_TYPE.COMPRESS_DEFAULT));
            // The sizer holds no bytes, so its compression fails, and stored must still hold the
            // writer's data for the reads below.
            Assert.False(sizer.CompressTo(new HN_Blob(&stored), COMPRESS_TYPE.COMPRESS_DEFAULT));

            HN_MemoryBufferReader reader = new HN_MemoryBufferReader();
            Assert.True(reader.DecompressFrom(new HN_Blob(&stored)));
            reader.reset();
            Assert.Equal(1, reader.readByte());
            Assert.Equal(-42, reader.readInt32());
            Assert.Equal(2.5, reader.readDouble());
            Assert.True(reader.readBool());
            Assert.Equal(-3, reader.readSByte());
            Assert.Equal("Fläche 7", reader.readString());
            Assert.False(reader.error());
            // Reading past the last field yields 0 and sets the error flag. Reset then rewinds, so
            // the first field reads as 1 again.
            Assert.Equal(0, reader.readInt32());
            Assert.True(reader.error());
            reader.reset();
            Assert.Equal(1, reader.readByte());
            writer.Dispose();
            reader.Dispose();
        }

        [Fact]
        public void WriterRefusesMoreThanItsSizeAndReaderRefusesAnEmptyBlob()
        {
            // Four bytes hold exactly the one Int32, so the following byte write fails.
            HN_MemoryBufferWriter writer = new HN_MemoryBufferWriter(4);
            Assert.True(writer.writeInt32(7, "a"));
            Assert.False(writer.writeByte(1, "b"));
            Assert.True(writer.error());
            HP_Blob blob = default(HP_Blob);
            Assert.False(writer.CompressTo(new HN_Blob(&blob), COMPRESS_TYPE.COMPRESS_DEFAULT));

            HN_MemoryBufferReader reader = new HN_MemoryBufferReader();
            Assert.False(reader.DecompressFrom(new HN_Blob(&blob)));
        }
    }
}
