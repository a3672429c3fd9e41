/*
 * Makes wireframe duplication produce the Hydro subclasses. FactoryCreateInstance maps any type
 * assignable to the base model, vertex, edge or face class to the matching Hydro factory method,
 * and passes every other type on to the base factory.
 */
using Framework3D.Geometry;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

namespace Framework3D.VirtualDatabase
{
    public class HydroDuplicationContextFactory : DefaultWireframeDuplicationFactory
    {
        protected override object FactoryCreateInstance(System.Type type)
        {
            // Because the checks use IsAssignableFrom, a request for any subclass of
            // WireframeVertex, not only HydroWireframeVertex, yields a HydroWireframeVertex; the
            // same holds for the other three.
            if (typeof(WireframeModel).IsAssignableFrom(type))
            {
                return this.CreateWireframeModel();
            }
            else if (typeof(WireframeVertex).IsAssignableFrom(type))
            {
                return this.CreateWireframeVertex();
            }
            else if (typeof(WireframeEdge).IsAssignableFrom(type))
            {
                return this.CreateWireframeEdge();
            }
            else if (typeof(WireframeFace).IsAssignableFrom(type))
            {
                return this.CreateWireframeFace();
            }
            return base.FactoryCreateInstance(type);
        }

        protected override WireframeModel CreateWireframeModel()
        {
            return new HydroWireframeModel(null);
        }

        protected override WireframeVertex CreateWireframeVertex()
        {
            return new HydroWireframeVertex();
        }

        protected override WireframeEdge CreateWireframeEdge()
        {
            return new HydroWireframeEdge();
        }

        protected override WireframeFace CreateWireframeFace()
        {
            return new HydroWireframeFace();
        }
    }
}
