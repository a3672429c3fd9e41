using System;
using Welnevan.ProductModeling;

namespace Welnevan.AppFwExt.ProjectFramework
{
	/// <summary>
	///   An index that always points at null.
	///   This index is mainly used by the <see cref="PseudoRoot"/> to signal an invalid <see cref="ProjectElementPath"/>
	///   if one successfully reaches a <see cref="PseudoRoot"/> while traversing the path.
	/// </summary>
	[Serializable]
	public class NullIndex : ProjectElementIndexBase<NullIndex, CoreProjectElement, CoreProjectElement>
	{
		/// <summary>
		/// Returns a new instance on every access, not a shared one.
		/// </summary>
		public static NullIndex Instance => new NullIndex();

		#region ProjectElementIndexBase Members

		/// <summary>
		/// Never equal, even to another NullIndex, so a path containing it never matches another
		/// path.
		/// </summary>
		protected override bool EqualsImpl(NullIndex other) => false;

		/// <summary>
		/// Lookup always fails, so path resolution stops at this step.
		/// </summary>
		protected override CoreProjectElement FindChildImpl(CoreProjectElement queriedParent) => null;

		protected override NullIndex DuplicateImpl(DuplicationContext ctx) => new NullIndex();

		#endregion
	}
}
