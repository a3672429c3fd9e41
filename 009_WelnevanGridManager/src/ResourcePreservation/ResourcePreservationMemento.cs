/*
 * Base of all mementos: registers itself in the snapshot under the grid object it copies and keeps
 * a clone of that object's wireframe resources.
 */
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Topology;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.ResourcePreservation {
	public abstract class ResourcePreservationMemento : IWireframeResourceOwner {
		public WireframeResourceCollection WireframeResourceCollection { get; set; }
		public GridPolygonGroupSnapshot Snapshot { get; private set; }

		public ResourcePreservationMemento(GridObject initialObject, GridPolygonGroupSnapshot snapshot) {
			Snapshot = snapshot;
			Snapshot.StoreInitial(initialObject, this);
			IWireframeResourceOwner wrcOwner = initialObject as IWireframeResourceOwner;
			// Objects that own no resources, or a null collection, leave this memento's collection
			// null.
			if (wrcOwner != null && wrcOwner.WireframeResourceCollection != null) { 
				WireframeResourceCollection = wrcOwner.WireframeResourceCollection.Clone();
			} else {
				WireframeResourceCollection = null;
			}
		}

		public override string ToString() {
			return string.Format("({0} wrc: {1})", GetType().Name, WireframeResourceCollection != null ? WireframeResourceCollection.ToString() : "-");
		}
	}
}
