/*
 * Holds per-context switches for how wireframe objects are duplicated, and extension methods to
 * read or preset them. The settings object is stored in the context through GetOrCreate, so every
 * caller in one duplication shares it. The shallow preset turns off data, view context and
 * resource duplication and shares component data by reference.
 */
using Welnevan.ProductModeling;

namespace Welnevan.Wireframe
{
	public class WireframeDuplicationSettings
	{
		public enum WireframeDataDuplicationSettings
		{
			Duplicate,
			CopyReference,
			Skip,
		};

		#region DuplicateWireframeComponentData
		/// <summary>
		/// Defaults to Duplicate, the enum's first member. CopyReference is neither Skip nor
		/// Duplicate, so DeepCopyFrom copies the value references.
		/// </summary>
		public WireframeDataDuplicationSettings DuplicateWireframeComponentData { get; set; }
		public bool SkipComponentDataDuplication => DuplicateWireframeComponentData == WireframeDataDuplicationSettings.Skip;
		public bool DuplicateComponentData => DuplicateWireframeComponentData == WireframeDataDuplicationSettings.Duplicate;
		#endregion

		#region DuplicateAlu3DData
		public bool DuplicateAlu3DData { get; set; } = true;
		#endregion

		#region DuplicateViewContext
		public bool DuplicateViewContext { get; set; } = true;
		#endregion

		#region DuplicateWireframeResources
		public bool DuplicateWireframeResources { get; set; } = true;
		#endregion

		#region DuplicationFactory
		public IWireframeDuplicationFactory DuplicationFactory { get; set; }
		#endregion

		#region AddCloneChildren
		public bool AddCloneChildren { get; set; } = true;
		#endregion
	}

	public static class WireframeDuplicationUtils
	{
		public static DuplicationContext InitShallowWireframeDuplicationSettings(this DuplicationContext ctx)
		{
			// Returns the context so the call can be chained.
			ctx.Settings.GetOrCreate<WireframeDuplicationSettings>().InitShallowWireframeDuplicationSettings();
			return ctx;
		}

		public static void InitShallowWireframeDuplicationSettings(this WireframeDuplicationSettings settings)
		{
			settings.DuplicateAlu3DData = false;
			settings.DuplicateWireframeComponentData = WireframeDuplicationSettings.WireframeDataDuplicationSettings.CopyReference;
			settings.DuplicateViewContext = false;
			settings.DuplicateWireframeResources = false;
		}

		public static WireframeDuplicationSettings GetWireframeDuplicationSettings(this DuplicationContext ctx)
		{
			// A missing factory is looked up in the library services and stored on the settings.
			// Later calls then reuse it. Without services it stays null, and callers fall back to
			// the default factory.
			var settings = ctx.Settings.GetOrCreate<WireframeDuplicationSettings>();

			if (settings.DuplicationFactory is null)
			{
				if (ctx.Library?.Services is not null)
				{
					settings.DuplicationFactory = ctx.Library.Services.GetInstance<IWireframeDuplicationFactory>();
				}
			}

			return settings;
		}
	}
}
