/*
 * Reads an H3D stream back into objects. Deserialize checks the three-character header and version
 * byte, lets BinaryFormatter restore the H3DRoot and loads its attachments into a dictionary. It
 * then turns the root proxy into the requested type through ToObject. Proxies call ToObject and
 * GetAttachment on this context for their parts. GetAttachment finds entries only while
 * Deserialize runs, because both caches are emptied when it ends.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using Welnevan.Utils;

// ReSharper disable CompareNonConstrainedGenericWithNull

namespace Welnevan.H3D
{
    public class H3DSerializationException : Exception
    {
        public H3DSerializationException(string message)
            : base(message)
        {

        }
    }

    [Serializable]
    public class H3DDeserializationContextBase : IEqualityComparer<IH3DProxy>
    {
        /// <summary>
        /// Caches the object built from each proxy, so a proxy reached twice in the graph yields
        /// one shared object.
        /// </summary>
        private readonly Dictionary<IH3DProxy, IH3DSerializable> _map =
            new Dictionary<IH3DProxy, IH3DSerializable>();

        private Dictionary<string, object> _attachments = new Dictionary<string, object>();

        public int VersionNumber { get; private set; }

        public bool DeserializingRoot { get; set; }

        private static readonly BinaryFormatter _formatter = new BinaryFormatter();

        /// <summary>
        /// Value-type results are rebuilt on every call rather than cached, since a boxed copy has
        /// no shared identity to keep. Reference results are cached in _map, so the child ToObject
        /// calls a proxy makes reuse earlier results.
        /// </summary>
        public TObject ToObject<TObject>(IH3DProxy proxy) where TObject : IH3DSerializable
        {
            IH3DSerializable obj;

            if (proxy == null)
                obj = null;
            else if (typeof (TObject).IsValueType)
                obj = proxy.ToObject(this);
            else
            {
                if (!_map.TryGetValue(proxy, out obj))
                {
                    obj = proxy.ToObject(this);

                    _map[proxy] = obj;
                }
            }

            return (TObject)obj;
        }

        private int _idCounter;

        /// <summary>
        /// Returns 0, 1, 2 and so on in call order. Deserialize never resets the counter, so
        /// numbering continues across calls on the same context.
        /// </summary>
        public int GenerateNextSubobjectId()
        {
            return _idCounter++;
        }

        /// <summary>
        /// Uses the Dictionary indexer, so an unknown id throws KeyNotFoundException. After
        /// Deserialize clears the attachments, every lookup fails.
        /// </summary>
        public object GetAttachment(string id)
        {
            return _attachments[id];
        }

        public TObject Deserialize<TObject>(Stream stream) where TObject : IH3DSerializable
        {
            ReadHeader(stream);
            DeserializingRoot = true;

            // The formatter is static and shared by all contexts. These settings make it match
            // assemblies by simple name and route type lookup through
            // VersionIndependentSerializationBinder.
            _formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;
            _formatter.Binder = new VersionIndependentSerializationBinder();

            var root = (H3DRoot)_formatter.Deserialize(stream);

            // Loaded before the root proxy is converted, so GetAttachment can find the entries
            // during conversion.
            _attachments = root.Attachments.ToDictionary();

            var result = ToObject<TObject>(root.Data);

            // Clearing drops the references to the converted objects and attachments, so the next
            // Deserialize starts empty.
            _map.Clear();
            _attachments.Clear();

            return result;
        }

        /// <summary>
        /// Expects the three characters of HeaderStart and then one byte, as WriteHeader in
        /// H3DSerializationContextBase writes them. The reader is not disposed, because disposing a
        /// BinaryReader closes the stream the formatter still needs.
        /// </summary>
        private void ReadHeader(Stream stream)
        {
            var reader = new BinaryReader(stream);

            char[] headerChars = new char[3];

            if (reader.Read(headerChars, 0, 3) != 3)
                throw new H3DSerializationException("H3D header not found in stream!");

            if (new string(headerChars) != H3DSerializationContextBase.HeaderStart)
                throw new H3DSerializationException("H3D header not found in stream!");

            byte[] versionNumber = new byte[1];

            if (reader.Read(versionNumber, 0, 1) != 1)
                throw new H3DSerializationException("Unexpected end of file!");

            // Stored as read; any byte value from 0 to 255 is accepted.
            VersionNumber = versionNumber[0];
        }

        bool IEqualityComparer<IH3DProxy>.Equals(IH3DProxy x, IH3DProxy y)
        {
            return (x == y);
        }

        /// <summary>
        /// Identity hash that ignores any overridden GetHashCode, matching the reference comparison
        /// in Equals.
        /// </summary>
        int IEqualityComparer<IH3DProxy>.GetHashCode(IH3DProxy obj)
        {
            return RuntimeHelpers.GetHashCode(obj);
        }
    }
}
