using System.Collections.Generic;
using System.Linq;
using Welnevan.ProductModeling;

namespace Welnevan.VisualModeler3.Appearance
{
	/// <summary>
	/// Base class for an appearance modifier
	/// </summary>
	public abstract class AppearanceModifier : IAppearanceModifier, IDuplicatable
	{

		#region internal members

		internal event System.Action<AppearanceModifier> Changed;

		private readonly List<IAppearanceModifier> _parents =
			new List<IAppearanceModifier>();

		private readonly List<AppearanceModifier> _children =
			new List<AppearanceModifier>();

		/// <summary>
		/// Priority of the appearance modifier
		/// </summary>
		/// <remarks>
		/// Determines the relative order in which this modifier
		/// should be applied.
		/// </remarks>
		public int Priority { get; }


		/// <summary>
		/// List of IAppearanceModifiers which this modifier is dependent on.
		/// </summary>
		public IEnumerable<IAppearanceModifier> Parents => _parents;

		protected AppearanceModifier(int priority)
		{
			Priority = priority;
		}

		/// <summary>
		/// Add a parent to this modifier.
		/// </summary>
		/// <param name="modifier">The modifier to add</param>
		public void AddParent(IAppearanceModifier modifier)
		{
			// Conflicts are judged by the new modifier's ConfictsWith, and ToList copies the
			// matches so they can be removed from the list being enumerated.
			foreach (var oldParent in
				_parents.Where(modifier.ConfictsWith).ToList())
			{
				_parents.Remove(oldParent);
				(oldParent as AppearanceModifier)?._children.Remove(this);
			}
			var appearanceModifier = modifier as AppearanceModifier;
			_parents.Add(modifier);
			// Only AppearanceModifier parents keep a child list, so change notification reaches
			// this modifier only from them.
			appearanceModifier?._children.Add(this);
			NotifyChanged();
		}

		/// <summary>
		/// Remove parent from this modifier
		/// </summary>
		/// <param name="modifier">The modifier to remove</param>
		public void RemoveParent(IAppearanceModifier modifier)
		{
			_parents.Remove(modifier);
			(modifier as AppearanceModifier)?._children.Remove(this);
			NotifyChanged();
		}

		/// <summary>
		/// Remove all parents
		/// </summary>
		public void ClearParents()
		{
			foreach (var parent in _parents)
				(parent as AppearanceModifier)?._children.Remove(this);
			_parents.Clear();
			NotifyChanged();
		}

		private bool _parentsSorted;

		private void SortParents()
		{
			if (!_parentsSorted)
			{
				// Ascending priority, so lower priorities are applied first and higher ones are
				// applied after them.
				_parents.Sort((a, b) => a.Priority - b.Priority);
				_parentsSorted = true;
			}
		}

		//this way subclasses can implement this without making it public
		//because we can't redefine with different accessibility.
		void IAppearanceModifier.ApplyToChild(IAppearanceModifier child) 
		{ 
			ApplyToChild(child); 
		}

		/// <summary>
		/// Forces the system to recalculate appearance 
		/// from this modifier for all children
		/// </summary>
		protected void NotifyChanged()
		{
			// Any parent change invalidates the order, so the next Calculate or Duplicate sorts
			// again.
			_parentsSorted = false;
			Changed?.Invoke(this);
			foreach (var child in _children)
				child.NotifyChanged();
		}

		//abstract and protected means that you can't use this as IAppearanceModifier
		//outside this class and its subclasses.
		protected abstract void ApplyToChild(IAppearanceModifier child);

		#endregion

		#region public members

		/// <summary>
		/// Calculates the output of this appearance modifier
		/// </summary>
		/// <param name="cache">Cache to be filled</param>
		public void Calculate(AppearanceUpdateCache cache)
		{
			//try to find this before anything else
			if(TryFind(cache)) return;

			// Reached only when TryFind misses; each parent is calculated into the cache before it
			// is applied to this modifier.
			SortParents();
			foreach (var parent in _parents)
			{
				parent.Calculate(cache);
				parent.ApplyToChild(this);
			}
			StoreIn(cache);
		}

		protected virtual void StoreIn(AppearanceUpdateCache cache) { }

		protected virtual bool TryFind(AppearanceUpdateCache cache)
		{
			return false;
		}

		/// <summary>
		/// Whether this modifier may conflict with another IAppearanceModifier,
		///  and when this is the case, be discarded.
		/// </summary>
		/// <param name="other">The other IAppearanceModifier</param>
		/// <returns>Whether this AppearanceModifier may conflict with another</returns>
		public virtual bool ConfictsWith(IAppearanceModifier other)
		{
			return false;
		}

		protected abstract AppearanceModifier DuplicateLocalData(DuplicationContext context);

		object IDuplicatable.Duplicate(DuplicationContext context)
		{
			SortParents();
			var result = DuplicateLocalData(context);
			// The clone is registered before parents and children are duplicated, so the context
			// holds it while they are.
			context.StoreClone(this, result);
			result._parents.AddRange(
				_parents.Select(context.Duplicate<IAppearanceModifier>));
			result._children.AddRange(
				_children.Select(context.Duplicate<AppearanceModifier>));
			// Parents are already in sorted order here; this sets the clone's sorted flag.
			result.SortParents();
			return result;
		}
		#endregion


	}
}
