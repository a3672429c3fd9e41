/*
 * Base for wireframe elements: it holds a free-form key/value data bag and an optional indexing
 * parent that replaces the inherited one. Cloning asks the duplication factory for a blank
 * instance of the runtime type. CopyTo then runs the base copy and afterwards has the target pull
 * the data bag from this source. The duplication settings decide whether each entry is duplicated,
 * shared by reference or skipped.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.DebugUtils;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;

namespace Welnevan.Wireframe
{
	public abstract class WireframeComponent : ProjectElement
	{
		#region Data
		[WeakCollection(WeaknessMode.Ignorance)]
		protected Dictionary<string, object> _data;

		public override ProjectElement IndexingParent
		{
			get
			{
				// A custom parent set through SetCustomIndexingParent wins. Setting it back to
				// null restores the inherited parent.
				return _customIndexingParent ?? base.IndexingParent;
			}
		}

		ProjectElement _customIndexingParent;
		public void SetCustomIndexingParent(ProjectElement value)
		{
			_customIndexingParent = value;
		}

		public Dictionary<string, object> Data
		{
			get
			{
				if (_data is null)
				{
					// LazyInit is evil, but cheap
					_data = new Dictionary<string, object>();
				}
				return _data;
			}
		} 
		#endregion



		internal protected WireframeComponent() : base() { }
		protected WireframeComponent(IViewContext viewContext = null) : base(viewContext) { }
		protected WireframeComponent(IViewContext viewContext, Enum enabledViewTypes) : base(viewContext, enabledViewTypes) { }

		/// <summary>
		/// Creates an empty object of the exact runtime type. It is filled later by CopyTo.
		/// </summary>
		protected override ProjectElement CreateClone(DuplicationContext ctx)
		{
			var factory = GetWireframeDuplicationFactory(ctx);
			Welnevan.DebugUtils.Expect.ShouldNotBeNull(factory, "");
			return (WireframeComponent)factory.CreateInstance(this.GetType());
		}

		public override void CopyTo(ProjectElement other, DuplicationContext ctx)
		{
			base.CopyTo(other, ctx);

			((WireframeComponent)other).DeepCopyFrom(this, ctx);
		}

		protected virtual void DeepCopyFrom(WireframeComponent other, DuplicationContext context)
		{
			// A source whose data bag was never touched has a null _data, and nothing is copied.
			// Using the field avoids lazily creating an empty bag on the source.
			if (other._data is null)
			{
				return;
			}

			var settings = WireframeDuplicationUtils.GetWireframeDuplicationSettings(context);

			if (settings.SkipComponentDataDuplication)
			{
				return;
			}

			foreach (var i in other._data)
			{
				// Data.Add throws ArgumentException if the target already holds the same key. With
				// the CopyReference mode, source and clone share the same value objects.
				Data.Add(i.Key, settings.DuplicateComponentData ? context.Duplicate(i.Value) : i.Value);
			}
		}

		/// <summary>
		/// Shares value references with no duplication. Reading component.Data creates an empty bag
		/// on the source if it had none.
		/// </summary>
		public void CopyDataFrom(WireframeComponent component)
		{
			foreach (var kvp in component.Data)
			{
				Data.Add(kvp.Key, kvp.Value);
			}
		}

		protected IWireframeDuplicationFactory GetWireframeDuplicationFactory(DuplicationContext ctx)
		{
			// The factory comes from the settings, which may be filled from library services. If
			// neither supplies one, a new default factory is used.
			return ctx.GetWireframeDuplicationSettings().DuplicationFactory ?? new DefaultWireframeDuplicationFactory();
		}
	}
}
