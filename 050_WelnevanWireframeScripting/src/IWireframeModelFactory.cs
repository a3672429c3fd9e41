/*
 * Creates wireframe models; WireframeFunctionality calls it once per instance.
 */
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.Wireframe.Scripting
{
    public interface IWireframeModelFactory
    {
        WireframeModel CreateWireframe();
    }
}
