namespace Kernel.dotnet.SceneGraph
{
    public unsafe partial class Sphere
    {
        /// <summary>
        /// A unit sphere with the given numbers of slices and stacks.
        /// </summary>
        public Sphere(int slices, int stacks)
            : this(Module1.Sphere_New(slices, stacks))
        {
        }
    }
}
