/*
 * Creates parametric block objects by class name through reflection, with a shared default factory
 * in Instance.
 */
using Welnevan.AppFwExt.ProjectFramework;
using System;

namespace Welnevan.ParametricBlocks
{
    public class ParametricBlocksFactory : IParametricBlocksFactory
    {
        public static string BlockNamespace = "Welnevan.ParametricBlocks";
        public static IParametricBlocksFactory Instance = new ParametricBlocksFactory();
        #region IParametricBlocksFactory Members

        /// <summary>
        /// Looks the type up by its full name in the ParametricBlocks assembly and throws if it is
        /// missing; otherwise pViewContext is passed as the single constructor argument.
        /// </summary>
        public object CreateClassInstance(string pClassName, IViewContext pViewContext = null)
        {
            Type objType = Type.GetType(string.Format(@"{0}.{1}, ParametricBlocks", BlockNamespace, pClassName));
            if (objType == null) throw new Exception(string.Format("Type {0}.{1} not found.", BlockNamespace, pClassName));
            return Activator.CreateInstance(objType, pViewContext);
        }
        #endregion
    }
}
