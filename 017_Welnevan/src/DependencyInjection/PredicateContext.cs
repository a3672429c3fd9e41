/*
 * Immutable pair of a handled flag and an implementation type, both fixed at construction.
 */
using System;

namespace Welnevan.DependencyInjection
{
	public class PredicateContext
	{
		public PredicateContext(bool handled, Type implementationType)
		{
			this.Handled = handled;
			this.ImplementationType = implementationType;
		}

		public bool Handled { get; private set; }
		public Type ImplementationType { get; private set; }
	}
}
