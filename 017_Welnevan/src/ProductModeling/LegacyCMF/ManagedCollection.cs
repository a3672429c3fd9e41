/*
 * A managed list whose stored items are the objects themselves, with XML round-tripping through
 * the serialization contexts and item-by-item duplication.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public class ManagedCollection<T> : ListProxy<T, T> where T : class
	{
		public ManagedCollection()
		{
		}

		public ManagedCollection(IEnumerable<T> elements) : base(elements)
		{
		}

		public ManagedCollection(params T[] elements)
			: this((IEnumerable<T>) elements)
		{
		}

		protected override T Object2Proxy(T obj)
		{
			return obj;
		}

		protected override T Proxy2Object(T proxy)
		{
			return proxy;
		}

		protected virtual XElement Serialize(ManagedSerializationContext ctx,
		                                     string name, params object[] args)
		{
			// The first argument is required; it is passed to SerializeAll as the key name,
			// together with all the arguments.
			var keyName = args.TryGetString(0);
			if (keyName == null)
				throw new MissingSerializationArgsException(GetType(), true, "elementName");
			return new XElement(name, ctx.SerializeAll(this, keyName, args));
		}

		protected virtual void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
		{
			// An optional first argument filters child elements by name; without it, every child
			// element is deserialized.
			var propName = args.TryGetString(0);
			var elements = propName != null ? xml.Elements(propName) : xml.Elements();
			IEnumerable<T> vals = ctx.DeserializeAll<T>(elements, args);
			AddRange(vals);
		}

		protected internal override XObject _Serialize(ManagedSerializationContext ctx,
		                                               string name, params object[] args)
		{
			return Serialize(ctx, name, args);
		}

		protected internal override void _Deserialize(XObject xml, ManagedDeserializationContext ctx,
		                                              params object[] args)
		{
			Deserialize((XElement)xml, ctx, args);
		}

		public override void AddRange(IEnumerable<T> elements)
		{
			// Items are appended as they are, with no CheckObject pass, because the proxy is the
			// object itself.
			_data.AddRange(elements);
		}

		protected override void CopyDataIntoClone(object clone, DuplicationContext ctx)
		{
			// Each item goes through ctx.Duplicate before it is added to the clone.
			base.CopyDataIntoClone(clone, ctx);
			((ManagedCollection<T>) clone).AddRange(this.Select(e => ctx.Duplicate(e)));
		}
	}
}
