/*
 * Defines the base class for primitive parameter objects and a generic wrapper that pairs them
 * with evaluation settings. Evaluate wraps the parameters through the subclass's
 * CreateExtendedParameters. It then asks the context's object context for a Geometry, passing that
 * wrapper as the argument. The wrapper's Equals and GetHashCode cover the parameters together with
 * all three settings.
 */
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using System;
using Welnevan;

namespace Welnevan.VisualModeler3.Primitives
{
	public abstract class PrimitiveParameters : SceneObjectParameters
	{
		protected internal abstract PrimitiveParameters DuplicateCore();

		protected internal abstract object CreateExtendedParameters( PrimitiveEvaluationContext context );

		/// <summary>
		/// The duplication context is ignored here; copying is left entirely to DuplicateCore.
		/// </summary>
		public override Object Duplicate(DuplicationContext context)
		{
			return DuplicateCore();
		}

		public IMaterialMapping GetPrimitiveDefinition()
		{
			// Throws InvalidCastException if the manager does not implement IMaterialMapping.
			return (IMaterialMapping)Manager;
		}

		internal Geometry Evaluate( PrimitiveEvaluationContext context )
		{
			var extendedParameters = CreateExtendedParameters( context );

			return context.ObjectContext.GetObject<Geometry>( extendedParameters, context );
		}
	}

	public sealed class _ExtendedPrimitiveParameters<TParameters> : IDuplicatable where TParameters : PrimitiveParameters
	{
		public TParameters Parameters { get; private set; }
		public ModelElements ModelElements { get; private set; }
		public float RelativeDistanceEps { get; private set; }
		public float PolarEpsRad { get; private set; }

		public _ExtendedPrimitiveParameters()
		{}

		public _ExtendedPrimitiveParameters( TParameters parameters, PrimitiveEvaluationContext ctx )
			: this( parameters, ctx.ModelingLevel, ctx.RelativeDistanceEps, ctx.PolarEpsRad )
		{ }

		public _ExtendedPrimitiveParameters( TParameters parameters, ModelElements modelElements, float relativeDistanceEps, float polarEpsRad )
		{
			Parameters = parameters;
			ModelElements = modelElements;
			RelativeDistanceEps = relativeDistanceEps;
			PolarEpsRad = polarEpsRad;
		}

		public override bool Equals( object obj )
		{
			var other = obj as _ExtendedPrimitiveParameters<TParameters>;
			// The two tolerances are compared exactly, while the parameters use their own Equals,
			// which for PyramidParameters is approximate.
			return other != null && other.Parameters.GetType() == Parameters.GetType() && other.ModelElements == ModelElements
					&& other.Parameters.Equals( Parameters ) && other.RelativeDistanceEps == RelativeDistanceEps && other.PolarEpsRad == PolarEpsRad;
		}

		public override int GetHashCode()
		{
			return HashCodeUtil.Hash( Parameters, ModelElements, RelativeDistanceEps, PolarEpsRad );
		}

		public object Duplicate( DuplicationContext ctx )
		{
			// The parameters go through the context's Duplicate; the other three values are copied
			// as they are.
			return new _ExtendedPrimitiveParameters<TParameters>( ctx.Duplicate( Parameters ), ModelElements, RelativeDistanceEps, PolarEpsRad );
		}
	}
}
