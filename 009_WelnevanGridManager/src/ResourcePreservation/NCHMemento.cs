/*
 * Captures a handle's orientation and position. Equality and hashing use only these two values,
 * compared exactly, so mementos at the same place and orientation act as one dictionary key, as in
 * NCHMap.
 */
using System;

using Welnevan.Math.Geometry;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ResourcePreservation {
	internal class NCHMemento : ResourcePreservationMemento, IEquatable<NCHMemento>, IOneDimPositionObject {
		public Orientation Orientation {
			get;
			private set;
		}

		public double Position {
			get;
			private set;
		}

		public NCHMemento(NetComponentHandle nch, GridPolygonGroupSnapshot snapshot)
			: base(nch, snapshot) {
			Orientation = nch.Orientation;
			Position = nch.Position;
		}

		public override bool Equals(object obj) {
			return obj is NCHMemento && Equals((NCHMemento) obj);
		}

		public bool Equals(NCHMemento other) {
			return other != null && Position == other.Position && Orientation == other.Orientation;
		}

		public override int GetHashCode() {
			return (Orientation.GetHashCode() * 31) + Position.GetHashCode();
		}
	}
}
