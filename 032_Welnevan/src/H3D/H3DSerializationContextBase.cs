/*
 * Writes an object graph as H3D. Serialize emits the header, converts the root through ToProxy,
 * wraps the proxy and every attachment stored during conversion in an H3DRoot, and hands it to
 * BinaryFormatter. Objects call ToProxy and StoreAttachment on this context for their parts, and
 * both caches are emptied when Serialize ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace Welnevan.H3D
{
    [Serializable]
    public class H3DSerializationContextBase : IEqualityComparer<IH3DSerializable>
    {
        public const string HeaderStart = "H3D";
        public const int VersionNumber = 1;

        private static readonly BinaryFormatter _formatter = new BinaryFormatter();

        private readonly Dictionary<IH3DSerializable, IH3DProxy> _map;
        private Dictionary<string, object> _attachments = new Dictionary<string, object>();

        public H3DSerializationContextBase()
        {
            // Objects are told apart by reference (this comparer): transforms compare equal by value.
            _map = new Dictionary<IH3DSerializable, IH3DProxy>(this);
        }

        /// <summary>
        /// Boxed value types are converted on every call, because each box is a separate reference.
        /// Reference objects are cached, so an object reached twice maps to one proxy and the graph
        /// keeps its sharing.
        /// </summary>
        public TProxy ToProxy<TProxy>(IH3DSerializable obj) where TProxy : IH3DProxy
        {
            IH3DProxy proxy;

            if (obj == null)
                proxy = null;
            else if (obj.GetType().IsValueType)
                proxy = obj.ToProxy(this);
            else
            {
                if (!_map.TryGetValue(obj, out proxy))
                {
                    proxy = obj.ToProxy(this);

                    _map[obj] = proxy;
                }
            }

            return (TProxy)proxy;
        }

        /// <summary>
        /// The first store wins: storing id "a" twice keeps the first data.
        /// </summary>
        public void StoreAttachment(string id, object data)
        {
            if (!_attachments.ContainsKey(id))
                _attachments[id] = data;
        }

        bool IEqualityComparer<IH3DSerializable>.Equals(IH3DSerializable x, IH3DSerializable y)
        {
            return (x == y);
        }

        int IEqualityComparer<IH3DSerializable>.GetHashCode(IH3DSerializable obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }

        public void Serialize(IH3DSerializable obj, Stream stream)
        {
            WriteHeader(stream);

            var proxy = ToProxy<IH3DProxy>(obj);
            // Built after ToProxy so that attachments stored while converting the graph are
            // included.
            var root = new H3DRoot { Data = proxy, Attachments = new AttachmentCollection(_attachments) };
            _formatter.Serialize(stream, root);

            _map.Clear();
            _attachments.Clear();
        }

        private static void WriteHeader(Stream stream)
        {
            // BinaryWriter's default UTF-8 encoding writes the three ASCII characters as three
            // bytes, followed by the version as one byte. The writer is not disposed, because that
            // would close the stream.
            char[] headerChars = HeaderStart.ToArray();
            var writer = new BinaryWriter(stream);

            writer.Write(headerChars);
            writer.Write((byte)VersionNumber);
        }
    }
}
