/*
 * Exposes a list of TObject while storing a different representation, TProxy, in _data; subclasses
 * supply the two conversions. Every read converts a stored proxy back to an object, and every
 * write, search or removal converts the object to a proxy first, so equality checks run on
 * proxies.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Welnevan.ProductModeling.LegacyCMF
{
	/// <summary>
	/// Base class for all legacy list types
	/// </summary>
	public abstract class ListProxy<TObject, TProxy> : ManagedObjectBase, IList<TObject> where TObject : class
	{
		/// <summary>
		/// Internal; ManagedCollection and ManagedReferenceCollection write proxies into it
		/// directly, without conversion.
		/// </summary>
		internal List<TProxy> _data = new List<TProxy>();

		public ListProxy()
		{
		}

		public ListProxy(IEnumerable<TObject> elements)
		{
			_data.AddRange(elements.Select(obj => Object2Proxy(obj)));
		}

		public virtual void AddRange(IEnumerable<TObject> elements)
		{
			foreach (var el in elements)
			{
				CheckObject(el);
				var proxy = Object2Proxy(el);
				_data.Add(proxy);
			}
		}

		private void CheckObject(TObject obj)
		{
			// When a non-null object converts to a null proxy, this breaks into the debugger and
			// then repeats the conversion.
			if (obj != null && Object2Proxy(obj) == null)
			{
				Debugger.Break();
				Object2Proxy(obj);
			}
		}

		public virtual int IndexOf(TObject item)
		{
			return _data.IndexOf(Object2Proxy(item));
		}

		public virtual void Insert(int index, TObject item)
		{
			_data.Insert(index, Object2Proxy(item));
		}

		public virtual void RemoveAt(int index)
		{
			_data.RemoveAt(index);
		}

		public virtual TObject this[int index]
		{
			get { return Proxy2Object(_data[index]); }
			set { _data[index] = Object2Proxy(value); }
		}

		public virtual void Add(TObject item)
		{
			var proxy = Object2Proxy(item);
			CheckProxy(proxy);
			_data.Add(proxy);
		}

		/// <summary>
		/// Because of the Conditional attribute, calls to this method are dropped unless DEBUG is
		/// defined in the calling build.
		/// </summary>
		[Conditional("DEBUG")]
		private void CheckProxy(TProxy proxy)
		{
			if (proxy != null && Proxy2Object(proxy) == null)
			{
				Debugger.Break();
				Proxy2Object(proxy);
			}
		}

		public virtual void Clear()
		{
			_data.Clear();
		}

		public virtual bool Contains(TObject item)
		{
			return _data.Contains(Object2Proxy(item));
		}

		public virtual void CopyTo(TObject[] array, int arrayIndex)
		{
			_data.Select(p => Proxy2Object(p)).ToArray().CopyTo(array, arrayIndex);
		}

		public virtual int Count
		{
			get { return _data.Count; }
		}

		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		public virtual bool Remove(TObject item)
		{
			return _data.Remove(Object2Proxy(item));
		}

		/// <summary>
		/// Lazy: each proxy is converted only when the enumerator reaches it, so changing _data
		/// during enumeration makes the List enumerator throw.
		/// </summary>
		public virtual IEnumerator<TObject> GetEnumerator()
		{
			return _data.Select(p => Proxy2Object(p)).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		protected abstract TProxy Object2Proxy(TObject obj);

		protected abstract TObject Proxy2Object(TProxy proxy);
	}
}
