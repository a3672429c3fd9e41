/*
 * Serialization state that stores each texture as a file attachment and gives the same texture URL
 * the same attachment id for the life of the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.H3D
{
    class H3DSerializationContext : H3DSerializationContextBase
    {
        public TextureCache TextureCache { get; }

        private readonly Dictionary<string, string> _textureUrl2AttachmentId = new Dictionary<string, string>();
            
        public H3DSerializationContext(TextureCache textureCache)
        {
            TextureCache = textureCache;
        }

        public string GetAttachmentIdForTexture(string textureUrl)
        {
            string attachmentId;
            if (!_textureUrl2AttachmentId.TryGetValue(textureUrl, out attachmentId))
            {
                // Ids are "tex" plus the current map count padded to three digits: the first
                // texture gets "tex000" and the second "tex001". The count grows only when a new
                // URL is added, so ids stay unique; past 999 the number simply gets longer, as in
                // "tex1000".
                attachmentId = String.Format("tex{0:000}", _textureUrl2AttachmentId.Count);
                Texture texture = TextureCache[textureUrl];
                TextureAttachment att = new TextureAttachment()
                {
                    Data = texture.SerializedData,
                    Format = Convert.ToInt32(texture.Format)
                };
                StoreAttachment(attachmentId, att);
                _textureUrl2AttachmentId[textureUrl] = attachmentId;
            }
            return attachmentId;
        }
    }
}
