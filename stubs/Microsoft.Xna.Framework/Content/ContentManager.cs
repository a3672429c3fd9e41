// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the content manager 033 subclasses; it opens assets
// through OpenStream. Content is not decoded: a loaded sprite font holds no glyphs.
using System;
using System.IO;
using Microsoft.Xna.Framework.Graphics;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentManager : IDisposable
    {
        public ContentManager(IServiceProvider serviceProvider) { ServiceProvider = serviceProvider; }

        public IServiceProvider ServiceProvider { get; }

        protected virtual Stream OpenStream(string assetName) => File.OpenRead(assetName);

        /// <summary>The asset of that name; throws ContentLoadException when there is none.</summary>
        public virtual T Load<T>(string assetName)
        {
            using (var stream = OpenStream(assetName))
            {
                if (stream == null)
                    throw new ContentLoadException("The content \"" + assetName + "\" was not found.");
                if (typeof(T) == typeof(SpriteFont))
                    return (T)(object)new SpriteFont();
                throw new ContentLoadException("The content \"" + assetName + "\" is of a type this stand-in does not read: " + typeof(T).Name);
            }
        }

        public void Dispose() { }
    }
}
