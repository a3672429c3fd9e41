/*
 * Creates views by calling the given view class's parameterless constructor and attaching the
 * element to the new view. Two factories count as equal when they build the same view class.
 */
using System;

namespace Welnevan.AppFwExt.ProjectFramework {
	public class DefaultViewFactory : IViewFactory {
		
		internal Type ViewClass { get; }

		public DefaultViewFactory( Type viewClass ) {
			ViewClass = viewClass;
		}

		public ProjectElementView CreateView( ProjectElement element ) {
			var view = (ProjectElementView)Activator.CreateInstance( ViewClass );
			view.ProjectElement = element;
			return view;
		}

		/// <summary>
		/// Equality and the hash code both depend only on ViewClass, so hashed collections treat
		/// factories for one class as one key.
		/// </summary>
		public override bool Equals( object obj ) {
			var otherFactory = obj as DefaultViewFactory;
			return otherFactory != null && ViewClass == otherFactory.ViewClass;
		}

		public override int GetHashCode() {
			return ViewClass.GetHashCode();
		}
	}
}
