/*
 * Holds the data a set of views share: a fresh view registry and an object dictionary, both
 * created by the constructor.
 */
using System;

namespace Welnevan.AppFwExt.ProjectFramework {
	public class BasicViewContext : MarshalByRefObject, IViewContext {

		public ObjectDictionary Data { get; private set; }
		public ViewRegistry ViewRegistry { get; private set; }

		public BasicViewContext() {
			ViewRegistry = new ViewRegistry();
			Data = new ObjectDictionary();
		}
	}
}
