// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the error of a content load.
using System;

namespace Microsoft.Xna.Framework.Content
{
    public class ContentLoadException : Exception
    {
        public ContentLoadException(string message) : base(message) { }
    }
}
