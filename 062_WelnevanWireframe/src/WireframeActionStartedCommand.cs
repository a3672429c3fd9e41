/*
 * Wireframe command whose constructor only passes its model and false to the base.
 */
using Welnevan;

namespace Welnevan.Wireframe
{
    public class WireframeActionStartedCommand : WireframeCommand
    {
        public WireframeActionStartedCommand(WireframeModel wireframe):
            base(wireframe, false)
        {
        }
    }
}
