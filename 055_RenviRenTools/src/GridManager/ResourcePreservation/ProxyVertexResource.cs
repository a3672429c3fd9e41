// The vertex proxy resource of 055's resource preservation. 039's class of this name is bound to 039's VertexMemento and
// WireframeGroupResourceSnapshot; 055's own (first commit) build and read this one with theirs, so 039's cannot serve them.
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;

namespace RenviRen.Tools.GridManager.ResourcePreservation {
	/// <summary>
	/// Stands in for a vertex's resources during the rebuild, so the rebuilt geometry can be traced
	/// back to the memento it came from.
	/// </summary>
	internal class ProxyVertexResource : WireframeResource {
		public VertexMemento VertexMemento { get; private set; }
		public WireframeResourceCollection OriginalResources { get; private set; }

		public ProxyVertexResource(VertexMemento memento, WireframeResourceCollection originalResources) {
			VertexMemento = memento;
			OriginalResources = originalResources;
		}

		public override WireframeResource Clone() {
			return new ProxyVertexResource(VertexMemento, OriginalResources);
		}

		/// <summary>
		/// Equality and the hash depend only on the memento, so two proxies for the same vertex
		/// count as equal even if their copied resource collections differ.
		/// </summary>
		public override bool Equals(WireframeResource other) {
			if(GetType() != other.GetType()) return false;
			var o = (ProxyVertexResource) other;
			return VertexMemento == o.VertexMemento;
		}

		public override int GetHashCode() {
			return GetType().GetHashCode()*31 + VertexMemento.GetHashCode();
		}
	}
}
