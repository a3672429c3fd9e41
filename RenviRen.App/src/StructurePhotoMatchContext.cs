/*
 * Gives photo matching what it needs of the application: the 3-D view's panel and size, the scene,
 * the project views, localisation and the structure's corners. Every value is read through the
 * application on each access rather than cached, so a replaced scene or structure is seen at once.
 * Phase tests compare against the photo-match phases of the root phase group. The two transitions
 * run as SequentialTransitCommand objects on the application's command stack.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using RenviRen.Common;
using RenviRen.Common.PhotoMatch;
using RenviRen.Common.ProjectViews;
using Welnevan.AppFwExt.Workflow;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;

namespace RenviRen.App
{
    /// <summary>
    /// What photo matching reads of the application: the panel of the 3-D view, the scene, the
    /// project's views, the structure's corners, and the two photo-match phases.
    /// </summary>
    public class StructurePhotoMatchContext : PhotoMatchContext
    {
        private readonly RenviRenApplication _application;

        public StructurePhotoMatchContext(RenviRenApplication application)
        {
            _application = application;
        }

        /// <summary>
        /// Both this cast and the one in Phases throw InvalidCastException if the application's
        /// content or root phase group is of another type.
        /// </summary>
        private ContentContainer Content { get { return (ContentContainer)_application.Content; } }

        private PhotoMatchPhases Phases { get { return ((RenviRenPhases)_application.RootPhaseGroup).PhotoMatch.Phases; } }

        public override Panel ContainerPanel { get { return Content.ContainerPanel; } }
        public override int ContentWidth { get { return Content.PanelWidth; } }
        public override int ContentHeight { get { return Content.PanelHeight; } }

        public override VisualScene Scene { get { return _application.Scene; } }
        public override ProjectViewCollection PhotoViews { get { return _application.ProjectViews; } }
        public override Localization Localization { get { return FrameworkLocalization.Instance; } }

        public override AABB3F BuildingBlockWorldBoundingBox
        {
            // Builds the box from the wireframe corners after converting each one to single
            // precision.
            get { return new AABB3F(GetBuildingBlockWorldCornerVertices().Select(v => (Vect3F)v)); }
        }

        /// <summary>
        /// The vertices of the structure's wireframe: the corners of its blocks.
        /// </summary>
        public override IEnumerable<Vect3> GetBuildingBlockWorldCornerVertices()
        {
            // Select is deferred, so the wireframe is read when the result is enumerated, not when
            // this returns. Each enumeration sees the structure as it is at that moment.
            return _application.Structure.Wireframe.Verts.Select(v => v.Coords);
        }

        public override void UpdateVisualization()
        {
            _application.UpdateScene();
        }

        public override bool IsSimplePhotoMatchPhase(Phase phase) { return phase == Phases.Simple; }
        public override bool IsComplexPhotoMatchPhase(Phase phase) { return phase == Phases.Complex; }

        public override void TransitToSimplePhase()
        {
            _application.CommandStack.Execute(new SequentialTransitCommand(Phases.Simple, false));
        }

        public override void TransitToComplexPhase()
        {
            _application.CommandStack.Execute(new SequentialTransitCommand(Phases.Complex, false));
        }
    }
}
