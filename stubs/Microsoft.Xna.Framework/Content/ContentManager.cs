// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the content manager 033 subclasses; it opens assets
// through OpenStream.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager : IDisposable
    {
        public ContentManager(IServiceProvider serviceProvider) { ServiceProvider = serviceProvider; }

        public IServiceProvider ServiceProvider { get; }

        protected virtual Stream OpenStream(string assetName) => File.OpenRead(assetName);

        public void Dispose() { }
    }
}
