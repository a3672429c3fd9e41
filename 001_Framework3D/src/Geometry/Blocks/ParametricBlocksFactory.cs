/*
 * Creates a block from its class name, passing the view context as the only constructor argument.
 */
namespace Framework3D.Geometry.Blocks
{
    public class ParametricBlocksFactory : Welnevan.ParametricBlocks.IParametricBlocksFactory
    {
        public object CreateClassInstance(string pClassName, Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null)
        {
            // A class in this namespace wins over its namesake in ParametricBlocks, so PB024
            // yields the subclass, and a name found in neither place throws.
            System.Type type = System.Type.GetType(string.Format("Framework3D.Geometry.Blocks.{0}", pClassName));
            if (type == null)
            {
                type = System.Type.GetType(string.Format("Welnevan.ParametricBlocks.{0}, ParametricBlocks", pClassName));
            }
            if (type == null)
            {
                throw new System.Exception(string.Format("Type {0} not found.", pClassName));
            }
            return System.Activator.CreateInstance(type, new object[]
            {
                pViewContext
            });
        }
    }
}
