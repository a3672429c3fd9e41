/*
 * Deserialization state for a file, holding the root object parameters and the texture cache.
 * `GetTextureUrl` turns texture attachment ids into texture cache URLs.
 */
using System;
using System.Collections.Generic;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.H3D
{
    class H3DDeserializationContext : H3DDeserializationContextBase
    {
        public H3DImportParameters RootObjectParameters { get; private set; }
        public TextureCache TextureCache { get; }

        public H3DDeserializationContext(H3DImportParameters rootObjectParameters, TextureCache textureCache)
        {
            RootObjectParameters = rootObjectParameters;
            TextureCache = textureCache;
        }

        public readonly Dictionary<string, string> _attachmentId2TextureUrl = new Dictionary<string, string>();

        /// <summary>
        /// On the first request for an id, the attachment is loaded and its int `Format` is
        /// converted to `TextureFormat`. The data is then added to the texture cache, and the
        /// returned URL is remembered. Later requests return that URL, so each attachment is added
        /// at most once per context.
        /// </summary>
        public string GetTextureUrl(string attachmentId)
        {
            string textureUrl;
            if (!_attachmentId2TextureUrl.TryGetValue(attachmentId, out textureUrl))
            {
                TextureAttachment att = (TextureAttachment)GetAttachment(attachmentId);
                TextureFormat format = (TextureFormat)(Enum.ToObject(typeof(TextureFormat), att.Format));
                textureUrl = TextureCache.AddTextureFromSerializedData(att.Data, format, null, false).Url;
                _attachmentId2TextureUrl[attachmentId] = textureUrl;
            }
            return textureUrl;
        }
    }
}
