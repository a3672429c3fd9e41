using System;
using Welnevan.MathF.Geometry;

namespace Welnevan.VisualModeler3.Presentation
{
    /// <summary>
    /// Describes an update to the scene bounding box...
    /// This command may only be caused by the execution of other commands...
    /// </summary>
    [Serializable]
    public class UpdateSceneBoundingBoxCommand : PresentationCommand
    {
        /// <summary>
        /// The new scene bounding box to set...
        /// </summary>
        public AABB3F SceneBoundingBox
        {
            // Get-only, so it is set only by the constructor.
            get;
        }


        /// <summary>
        /// The new shadown casters bounding box to set...
        /// This is an approximation of the scene bounding box, but takes only
        /// those objects into account which cast shadows...
        /// </summary>
        public AABB3F ShadowCastersBoundingBox
        {
            // Kept separately from the scene box so shadow work can use the smaller extent.
            get;
        }


        /// <summary>
        /// Public ctor.
        /// </summary>
        public UpdateSceneBoundingBoxCommand(AABB3F sceneBB, AABB3F shadowCastersBB)
        {
            SceneBoundingBox = sceneBB;
            ShadowCastersBoundingBox = shadowCastersBB;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
