using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.Serialization.Attributes;

using Welnevan.Serialization;

namespace Welnevan.AppFwExt.ProjectFramework {
	/// <summary>
	/// Base for tree nodes; children are exposed only through Children, and freezing walks that
	/// enumeration.
	/// </summary>
	public abstract class CoreProjectElement : SerializationCallbackAdapter, ICoreProjectElement {

		public abstract IEnumerable<ICoreProjectElement> Children { get; }

		/// <summary>
		/// Gets the number of children. Default implementation uses <see cref="System.Linq.Enumerable"/>.Count(). However, 
		/// derived classes may override it for better efficiency. 
		/// </summary>
		public virtual int ChildCount {
			get {
				return Children.Count();
			}
		}

		[Skip]
		public IProjectElementIndex Index { get; set; }

		public bool IsFrozen { get; private set; }

		/// <summary>
		/// Recursively makes the whole subtree frozen and immutable.
		/// </summary>
		public void Freeze() {
			// Setting the flag before recursing stops a node reached twice from freezing its
			// subtree again.
			if ( IsFrozen ) {
				return;
			}
			IsFrozen = true;
			// FreezeImpl runs before the children are frozen, so an override sees this node frozen
			// but its children not yet.
			FreezeImpl();
			foreach ( var child in Children ) {
				child.Freeze();
			}
		}

		protected virtual void FreezeImpl() {
			// Do nothing.
		}

		public string ToDetailedString() {
			var bld = new StringBuilder();
			WriteDetailedString( bld );
			// Falls back to ToString when WriteDetailedString writes nothing.
			return bld.Length > 0 ? bld.ToString() : ToString();
		}

		protected virtual void WriteDetailedString( StringBuilder bld ) {
		}


        /// <summary>
        /// A class, which has no children and does nothing. Derive from this class if you need a leaf.
        /// </summary>
        public class Leaf : CoreProjectElement {
			public override IEnumerable<ICoreProjectElement> Children {
				get {
					// A leaf always reports zero children.
					return Enumerable.Empty<ICoreProjectElement>();
				}
			}
		}
	}
}
