/*
 * Gives size figures from the bounding box of the root vertices: GetH0 returns the Z extent and
 * GetB0 the larger of the X and Y extents. SameEdgeDir passes on the host framework's flag.
 */
using System;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.Serialization;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.MemoryBuffer;

namespace Framework3D.VirtualDatabase
{
    public partial class Framework : IFramework
    {

        public virtual double GetH0()
        {
            AABB3 boundingBox = new AABB3(Wireframe.RootVerts);

            return boundingBox.SizeZ;
        }

        public virtual double GetB0()
        {
            AABB3 boundingBox = new AABB3(Wireframe.RootVerts);
            return Math.Max(boundingBox.SizeX, boundingBox.SizeY);
        }

        public virtual bool SameEdgeDir()
        {
            return cFramework.SameEdgeDir;
        }

    }
}
