/*
 * Wireframe project element that exposes an attached Alu3DData project element.
 */
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.Wireframe
{
    public interface IAlu3DWireframeElement : ICoreProjectElement
    {
        IProjectElement Alu3DData { get; }
    }
}
