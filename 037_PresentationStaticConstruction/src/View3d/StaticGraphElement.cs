using Kernel.dotnet.SceneGraph;

namespace Presentation.StaticConstruction.View3d {
	/// <summary>
	/// Represents a static graphic element. Implemented the behavior of this element
	/// </summary>
	public class StaticGraphElement : GraphElement {
		/// <summary>
		/// Indicates if the element is released
		/// </summary>
		public bool Released { get; private set; }
		/// <summary>
		/// Indicates if the element is visible
		/// </summary>
		public virtual bool IsVisible {
			get { return this.Visible; }
			set { this.Visible = value; }
		}

		/// <summary>
		/// Default constructor with no behavior
		/// </summary>
		public StaticGraphElement() {

		}

		/// <summary>
		/// Adds an element (child) to the current element
		/// </summary>
		/// <param name="child">Added element</param>
		public void Add(GraphElement child) {
			Children.Add(child);
		}

		/// <summary>
		/// Removes an element (child) from the current element
		/// </summary>
		/// <param name="child">The element that should be removed</param>
		public void Remove(GraphElement child) {
			// Once this element is released, Remove and Clear do nothing.
			if (Released) {
				return;
			}
			StaticGraphElement c = child as StaticGraphElement;
			// A child that is already released is only extracted, and Postrender is called only
			// for children that are not released.
			if (c != null && c.Released) {
				Children.Extract(c);
				return;
			}
			child.Postrender();
			Children.Remove(child);
		}

		/// <summary>
		/// Clears all elements in the children of the current element
		/// </summary>
		public void Clear() {
			if (Released) {
				return;
			}
			// The loop always takes index 0. It ends only because both Extract and Remove take the
			// child out of Children.
			while (Children.Count > 0) {
				GraphElement child = Children[0];
				StaticGraphElement c = child as StaticGraphElement;
				if (c != null && c.Released) {
					Children.Extract(child);
				} else {
					child.Postrender();
					Children.Remove(child);
				}
			}
		}

		/// <summary>
		/// Releases all elements in the children of the current element
		/// </summary>
		public override void Release() {
			// Repeated calls are ignored. The flag is set before base.Release, so any Remove or
			// Clear on this element reached during it returns early.
			if (Released) {
				return;
			}
			Released = true;
			base.Release();
		}
	}
}
