/*
 * Base for dynamic batch commands that operate on a WireframeModel, exposing that model as
 * Wireframe.
 */
using Welnevan.Commands;

namespace Welnevan.Wireframe
{
    public class WireframeDynamicBatchCommand: DynamicBatchCommand
    {
        public WireframeModel Wireframe { get; private set; }

        public WireframeDynamicBatchCommand(WireframeModel model, bool isSilent = true)
            : base(isSilent)
        {
            Wireframe = model;
        }
    }
}
