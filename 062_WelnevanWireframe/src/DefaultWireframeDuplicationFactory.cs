/*
 * Builds empty instances of wireframe types for duplication. CreateInstance routes each requested
 * type through an ordered chain of IsAssignableFrom checks, and each matching branch calls an
 * overridable Create method. Types that match no branch go to Activator. A subclass can change
 * what is built for one family of types by overriding just that Create method.
 */
using System;

namespace Welnevan.Wireframe
{
	public class DefaultWireframeDuplicationFactory : IWireframeDuplicationFactory
	{
		public object CreateInstance(Type type)
		{
			return FactoryCreateInstance(type);
		}

		/// <summary>
		/// Checks run in order and the first match wins. EdgeCollection and FaceCollection derive
		/// from WireframeElementCollection, so they must be tested before it, or they would get a
		/// plain element collection. A subclass of any listed type that is not itself listed gets
		/// the listed base instance. For example, a type derived from WireframeModel yields a plain
		/// WireframeModel.
		/// </summary>
		protected virtual object FactoryCreateInstance(Type type)
		{
			if (typeof(WireframeModel).IsAssignableFrom(type))
			{
				return CreateWireframeModel();
			}
			if (typeof(EdgeCollection).IsAssignableFrom(type))
			{
				return CreateEdgeCollection();
			}
			if (typeof(FaceCollection).IsAssignableFrom(type))
			{
				return CreateFaceCollection();
			}
			if (typeof(WireframeElementCollection).IsAssignableFrom(type))
			{
				return CreateWireframeElementCollection();
			}
			if (typeof(WireframePrism).IsAssignableFrom(type))
			{
				return CreateWireframePrism();
			}
			if (typeof(WireframePolygon).IsAssignableFrom(type))
			{
				return CreateWireframePolygon();
			}

			if (typeof(WireframeObject).IsAssignableFrom(type))
			{
				return CreateWireframeObject();
			}
			if (typeof(WireframeGroup).IsAssignableFrom(type))
			{
				return CreateWireframeGroup();
			}
			if (typeof(WireframeVertex).IsAssignableFrom(type))
			{
				return CreateWireframeVertex();
			}
			if (typeof(WireframeEdge).IsAssignableFrom(type))
			{
				return CreateWireframeEdge();
			}
			if (typeof(WireframeFace).IsAssignableFrom(type))
			{
				return CreateWireframeFace();
			}

			// Passing true lets Activator use a non-public parameterless constructor. A type with
			// no parameterless constructor makes this call throw.
			return Activator.CreateInstance(type, true);
		}

		#region Wireframe

		protected virtual WireframeModel CreateWireframeModel()
		{
			return new WireframeModel();
		}

		protected virtual EdgeCollection CreateEdgeCollection()
		{
			return new EdgeCollection();
		}

		protected virtual FaceCollection CreateFaceCollection()
		{
			return new FaceCollection();
		}

		protected virtual WireframeElementCollection CreateWireframeElementCollection()
		{
			// The element collection is created with a null constructor argument, as
			// EdgeCollection and FaceCollection pass to their base.
			return new WireframeElementCollection(null);
		}

		protected virtual WireframePrism CreateWireframePrism()
		{
			return new WireframePrism();
		}

		protected virtual WireframePolygon CreateWireframePolygon()
		{
			return new WireframePolygon();
		}

		protected virtual WireframeObject CreateWireframeObject()
		{
			return new WireframeObject();
		}

		protected virtual WireframeGroup CreateWireframeGroup()
		{
			return new WireframeGroup();
		}

		protected virtual WireframeVertex CreateWireframeVertex()
		{
			return new WireframeVertex();
		}

		protected virtual WireframeEdge CreateWireframeEdge()
		{
			return new WireframeEdge();
		}

		protected virtual WireframeFace CreateWireframeFace()
		{
			return new WireframeFace();
		}

		/// <summary>
		/// Copies the element's resource collection through the context's own Duplicate call
		/// instead of building it with this factory.
		/// </summary>
		public virtual WireframeResourceCollection GetDuplicateResource(WireframeElement element, Welnevan.ProductModeling.DuplicationContext ctx)
		{
			return ctx.Duplicate(element.ResourceCollection);
		}
		#endregion
	}
}
