/*
 * Pairs a wireframe edge with an integer count in a private nested class; the constructor stores
 * both values as given.
 */
using Framework3D.Geometry;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Framework3D.VirtualDatabase
{
    public partial class Framework
    {
         private class GutterReferenceCounter
        {
            public HydroWireframeEdge edge;
            public int count;
            public GutterReferenceCounter(HydroWireframeEdge e, int c)
            {
                edge = e;
                count = c;
            }
        }
    }
}
