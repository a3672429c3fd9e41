/*
 * Opens, checks and timestamps plain local files, and passes every name through unchanged by means
 * of NoManglingStrategy.
 */
namespace Welnevan.ModelMapping.Data
{
    using System;
    using System.IO;

    public class FileStreamResolver : IStreamResolver
    {
        /// <summary>
        /// FileShare.ReadWrite lets a reader open a file that another handle is writing.
        /// </summary>
        public Stream OpenRead(string path)
            => File.Open(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);

        /// <summary>
        /// FileMode.Create truncates an existing file, so an entity is always rewritten in full.
        /// </summary>
        public Stream OpenWrite(string path)
            => File.Open(path, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);

        public void FlushOutputStream(Stream stream) => stream.Flush();

        public bool Exists(string path) => File.Exists(path);

        /// <summary>
        /// A missing file gives DateTime.MinValue, never null.
        /// </summary>
        public DateTime? GetLastWriteTime(string path)
            => File.Exists(path)
                ? File.GetLastWriteTime(path)
                : DateTime.MinValue;

        public INameManglingStrategy ManglingStrategy { get; } = new NoManglingStrategy();
    }
}
