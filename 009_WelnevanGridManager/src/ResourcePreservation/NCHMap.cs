/*
 * Pairs net component handle mementos from a snapshot with the current handles of one orientation,
 * and keeps a lookup in both directions. Mappings are seeded either from an existing net node map
 * or by pinning the first and last entries. Init then links the closest still-unmapped handle and
 * memento, one pair at a time, until none is left. GetMemento reads the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using Welnevan.GridManager.Configuration;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Math.Topology;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ResourcePreservation {
	internal class NCHMap {
		private readonly NCHMementoGrid _mementos;
		private readonly NCHandleCollection _handles;

		private readonly Axis _coordsAxis;

		/// <summary>
		/// For every unmapped handle, finds its nearest memento that is not yet mapped, and keeps
		/// the pair with the smallest gap. Returns false when no pair remains. Each success maps a
		/// new handle, so Init's loop ends.
		/// </summary>
		private bool FindBestAssociation(out NCHMemento stub, out NetComponentHandle handle) {
			double bestDistance = double.MaxValue;

			stub = null;
			handle = null;

			foreach(var current in _handles) {
				if(!_nch2memento.ContainsKey(current)) {
					var currStub = _mementos.FindNearest(current.Position, s => _memento2nch.ContainsKey(s));

					if(currStub != null) {
						double currDistance = System.Math.Abs(current.Position - currStub.Position);

						if(currDistance < bestDistance) {
							stub = currStub;
							handle = current;
							bestDistance = currDistance;
						}
					}
				}
			}

			return stub != null;
		}

		private readonly Dictionary<NCHMemento, NetComponentHandle> _memento2nch = new Dictionary<NCHMemento, NetComponentHandle>();
		private readonly Dictionary<NetComponentHandle, NCHMemento> _nch2memento = new Dictionary<NetComponentHandle, NCHMemento>();

		public NCHMap(NCHMementoGrid mementos, NCHandleCollection handles) {
			this._mementos = mementos;
			this._handles = handles;

			// Handle positions are read across the grid lines: X when the opposite orientation is
			// horizontal, otherwise Y.
			this._coordsAxis = BaseMath.OppositeOrientation(mementos.Orientation) == Orientation.Horizontal ? Axis.X : Axis.Y;
		}

		public void ImportExistingNodeMappings(NetNodeMap nodeMap) {
			foreach(var e in nodeMap.ForwardPairs) {
				var stub = _mementos[e.Key.CoordOnAxis(_coordsAxis)];
				var nch = _handles[e.Value.CoordOnAxis(_coordsAxis)];

				AddMapping(stub, nch);
			}
		}

		/// <summary>
		/// Pass true after ImportExistingNodeMappings to skip pinning the ends. First and Last need
		/// both collections to be non-empty.
		/// </summary>
		public void Init(bool watchExistingMapping = false) {
			if(!watchExistingMapping) {
				AddMapping(_mementos.First(), _handles.First());
				AddMapping(_mementos.Last(), _handles.Last());
			}

			while(FindBestAssociation(out NCHMemento stub, out NetComponentHandle handle)) {
				AddMapping(stub, handle);
			}
		}

		private void AddMapping(NCHMemento memento, NetComponentHandle nch) {
			this._memento2nch[memento] = nch;
			this._nch2memento[nch] = memento;
		}

		public override string ToString() {
			var b = new StringBuilder();

			foreach(var e in _memento2nch) {
				b.AppendFormat("{0} -> {1} |", e.Key.Position, e.Value.Position);
			}

			return b.ToString();
		}

		/// <summary>
		/// Returns null when the handle has no mapping.
		/// </summary>
		public NCHMemento GetMemento(NetComponentHandle handle) {
			NCHMemento result;

			_nch2memento.TryGetValue(handle, out result);

			return result;
		}
	}
}
