/*
 * One-dimensional collection of handle mementos that returns the nearest memento to a position,
 * skipping any that an exclusion predicate rejects.
 */
using System;

using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Configuration;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.ResourcePreservation {
	internal class NCHMementoGrid : OneDimPositionObjectCollection<NCHMemento> {
		public NCHMementoGrid(Orientation orientation, GridObjectConfigurator factory)
			: base(orientation, factory) {
		}

		protected override NCHMemento CreateObject(double pPosition) {
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Tries an exact hit first, then scans and stops once the distance stops shrinking. That
		/// gives the nearest only when items enumerate in position order: for position 5 and items
		/// 1, 4, 7 it returns 4.
		/// </summary>
		public NCHMemento FindNearest(double position, Func<NCHMemento, bool> exlusion = null) {
			var stub = this[position];

			if(stub != null && exlusion != null && exlusion(stub)) {
				stub = null;
			}

			if(stub == null) {
				double loweset = double.MaxValue;

				foreach(var s in this) {
					if(exlusion == null || !exlusion(s)) {
						double d = System.Math.Abs(position - s.Position);

						if(d >= loweset) {
							break;
						}

						stub = s;
						loweset = d;
					}
				}
			}

			return stub;
		}
	}
}
