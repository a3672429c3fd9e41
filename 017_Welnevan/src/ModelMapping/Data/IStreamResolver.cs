/*
 * Opens read and write streams by path, flushes output, checks existence and a nullable last write
 * time, and exposes an INameManglingStrategy.
 */
using System;
using System.IO;
using Welnevan.ModelMapping;

namespace Welnevan.ModelMapping.Data
{

    public interface IStreamResolver
    {
        INameManglingStrategy ManglingStrategy { get; }
        Stream OpenRead(string path);
        Stream OpenWrite(string path);
        void FlushOutputStream(Stream stream);
        bool Exists(string path);
        
        DateTime? GetLastWriteTime(string path);
    }
}
