using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.GraphicPanel.Collaborative.View3d;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Presentation.StaticConstruction.View3d {
	/// <summary>
	/// Represent the load size manager. Managed the loads and calculate the new factor based on the static calculation
	/// </summary>
	public class StaticLoadToSizeManager {
		/// <summary>
		/// The greatest load force is drawn at this size, and all other loads scale by the same
		/// ratio.
		/// </summary>
		private readonly double MAX_SIZE = 300D;

		/// <summary>
		/// Represent the loads each as <c>IStaticLoadSynchronizableSize</c>. It is a concurrent dictionary
		/// </summary>
		private ConcurrentDictionary<int, IStaticLoadSynchronizableSize> _loads = new ConcurrentDictionary<int, IStaticLoadSynchronizableSize>();
		/// <summary>
		/// Reference to static framework
		/// </summary>
		private Static3DFramework _framework;
		/// <summary>
		/// Represent the load size factor
		/// </summary>
		private double _loadSizeFactor;

		/// <summary>
		/// Sets the static framework
		/// </summary>
		/// <param name="framework"></param>
		public void SetFramework(Static3DFramework framework) {
			_framework = framework;
		}

		/// <summary>
		/// Adds an load to the manager
		/// </summary>
		/// <param name="load">The added load</param>
		/// <param name="updateSize">Indicates whether it should directly recalculate the size. Default value is true</param>
		public void AddLoad(IStaticLoadSynchronizableSize load, bool updateSize = true) {
			// A load whose ID is already present is ignored, and the first one stays registered.
			_loads.TryAdd(load.GetID(), load);
			if (updateSize) {
				// true is passed on, so loads are refreshed only if the factor actually changed.
				UpdateSize(updateSize);
			}
		}

		/// <summary>
		/// Removes a certain load from the manager
		/// </summary>
		/// <param name="load">The removed load</param>
		/// <param name="updateSize">Indicates whether it should directly recalulate the size</param>
		public void RemoveLoad(IStaticLoadSynchronizableSize load, bool updateSize = true) {
			IStaticLoadSynchronizableSize removedLoad;
			// Removing an ID that is not registered does nothing.
			_loads.TryRemove(load.GetID(), out removedLoad);
			if (updateSize) {
				UpdateSize(updateSize);
			}
		}
		/// <summary>
		/// Clears the manager
		/// </summary>
		public void CleanUp() {
			_loads.Clear();
			// Resetting the factor to 0 makes the next UpdateSize see a change and refresh,
			// because a computed factor is always above 0.
			_loadSizeFactor = 0;
		}

		/// <summary>
		/// Calculates the new factor based on the loads calculation.
		/// MAX_SIZE is the maximal size of loads. Therefore the factor is calculted based on the
		/// value and MAX_SIZE. If the biggest value of load is MAX_SIZE than the factor is one,
		/// if the biggest is MAX_SIZE/2 than the factory multiplies with 2. The remanning calculation
		/// is based on this ratio
		/// </summary>
		/// <returns>Calculated factor</returns>
		public double CalculateNewFactor() {
			// Starting at 1 avoids division by zero and caps the factor at MAX_SIZE. With no
			// loads, or forces of 1 or less, the factor is 300. A greatest force of 600 gives 0.5,
			// and one of 150 gives 2.
			double maxVal = 1;
			foreach (KeyValuePair<int, IStaticLoadSynchronizableSize> kvp in _loads) {
				if (kvp.Value.GetGreatestForce() > maxVal) {
					maxVal = kvp.Value.GetGreatestForce();
				}
			}
			return MAX_SIZE / maxVal;
		}
		/// <summary>
		/// Updates the size factor of the loads and refreshes them when the factor has changed
		/// or when no change check is requested
		/// </summary>
		/// <param name="ifFactorChanged">Indicates wheter the loads are only refreshed when the factor has changed. Default value is true</param>
		public void UpdateSize(bool ifFactorChanged = true) {
			double newFactor = CalculateNewFactor();
			// Changes of 1e-5 or less count as unchanged. The else branch still pushes the current
			// factor to every load, without a Refresh, so newly added loads get it as well.
			if (!ifFactorChanged || Math.Abs(_loadSizeFactor - newFactor) > 1e-5) {
				_loadSizeFactor = newFactor;
				foreach (KeyValuePair<int, IStaticLoadSynchronizableSize> kvp in _loads) {
					kvp.Value.SetSizeFactor(_loadSizeFactor);
					kvp.Value.Refresh();
				}
			} else {
				foreach (KeyValuePair<int, IStaticLoadSynchronizableSize> kvp in _loads) {
					kvp.Value.SetSizeFactor(_loadSizeFactor);
				}
			}
		}
	}
}
