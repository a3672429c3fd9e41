/*
 * Adapts a delegate to the view factory interface, so each element's view is whatever the function
 * returns for it.
 */
using System;

namespace Welnevan.AppFwExt.ProjectFramework {
	public class LambdaViewFactory : IViewFactory {
		
		internal Func<ProjectElement, ProjectElementView> _factoryFunc;

		public LambdaViewFactory( Func<ProjectElement, ProjectElementView> factoryFunc ) {
			_factoryFunc = factoryFunc;
		}

		public ProjectElementView CreateView( ProjectElement element ) {
			return _factoryFunc( element );
		}
	}
}
