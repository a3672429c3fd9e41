/*
 * Declares the callback for parameter value changes, which also receives the old value, and the
 * UpdateOptions flags that choose what an update refreshes and how it runs.
 */
using System;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Utils;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.Utils;

namespace Welnevan.ProductConfigurator
{
	public delegate void ParameterUpdateDelegate(
		FunctionalityInstance functionalityInstance,
		ParameterInstance paramter,
		object oldValue);

	[Flags]
	public enum UpdateOptions
	{
		None = 0,
		/// <summary>
		/// These members reuse the FunctionalityFlags bits, so a functionality flag cast to
		/// UpdateOptions gives the matching refresh, e.g. VisualModel (4) equals UpdateVisualModel.
		/// </summary>
		UpdateVisualModel = FunctionalityFlags.VisualModel,
		UpdateGUI = FunctionalityFlags.GUI,
		UpdateDrawing = FunctionalityFlags.Drawing,
		UpdateWireframeModel = FunctionalityFlags.Wireframe,
		UpdateReport = FunctionalityFlags.Report,
		UpdateWireframe = UpdateWireframeModel,

		/// <summary>
		/// The behaviour options start at bit 10, above every functionality bit, so the two groups
		/// never overlap.
		/// </summary>
		Nonrecursive = 1 << 10,
		ForceSequentialEvaluation = 1 << 11,
		ForceInternalProductCaching = 1 << 12,
		DesignSpace = 1 << 13,
		UpdateDimensioning = 1 << 14,
		AllowMove = 1 << 15,
		AllowResize = 1 << 16,
		InterruptWhenBooleanParameterValueIsFalse = 1 << 17,
		ThrowOnUpdateErrors = 1 << 18,
		DebugMode = 1 << 20,

		/// <summary>
		/// Every functionality is updated, with dimensions and the design space.
		/// </summary>
		Full = UpdateVisualModel | UpdateGUI | UpdateDrawing | UpdateWireframeModel | UpdateReport | UpdateDimensioning | DesignSpace
	}
}
