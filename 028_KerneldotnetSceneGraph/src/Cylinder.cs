namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A cylinder of the scene graph.
    /// </summary>
    public class Cylinder : Mesh
    {
        public unsafe Cylinder(global::SceneGraph.Mesh* pointer)
            : base(pointer)
        {
        }

        /// <summary>
        /// A cylinder of the radius and height with the given number of slices.
        /// </summary>
        public unsafe Cylinder(int slices, float radius, int height)
            : this(Module1.Cylinder_New(slices, radius, height))
        {
        }

        /// <summary>
        /// A cylinder of the radius and length (rounded to whole units) with the given number of
        /// slices.
        /// </summary>
        public Cylinder(float radius, float length, int slices)
            : this(slices, radius, (int)System.Math.Round(length))
        {
        }
    }
}
