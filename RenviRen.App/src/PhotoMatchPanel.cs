using System.Windows.Forms;
using RenviRen.Common.Panels.PhotoMatch;
using RenviRen.Common.ProjectViews;
using Welnevan.AppFwExt.Workflow;

namespace RenviRen.App
{
    /// <summary>
    /// The photo-match phase: a photo behind the 3-D view, the camera matched to it in the simple
    /// or the complex sub-phase, the photo views kept with the project's views.
    /// </summary>
    public class PhotoMatchPanel : PhotoPanel
    {
        private readonly RenviRenApplication _application;

        public PhotoMatchPanel(RenviRenApplication application)
            : base(application, new StructurePhotoMatchContext(application))
        {
            _application = application;
        }

        private static PhotoMatchPhases Phases(Common.ContentApplication application)
        {
            return ((RenviRenPhases)application.RootPhaseGroup).PhotoMatch.Phases;
        }

        protected override ProjectViewCollection ProjectViewCollection { get { return _contentApp.ProjectViews; } }

        protected override ProjectViewCollection PhotoViews { get { return _contentApp.ProjectViews; } }

        // Read by the base constructor, before this one has run.
        protected override PhaseGroup PhotoPhaseGroup { get { return Phases(_contentApp); } }

        protected override Phase SimplePhotoMatchPhase { get { return Phases(_contentApp).Simple; } }

        protected override Phase ComplexPhotoMatchPhase { get { return Phases(_contentApp).Complex; } }

        protected override void SubPanel_OnChangeToModel()
        {
            ((Common.ContentContainer)_application.Content).SwitchToModel();
        }

        protected override void SubPanel_OnChangeToRetouch(Panel retouchPanel)
        {
            ((Common.ContentContainer)_application.Content).SwitchToContentPanel(retouchPanel);
        }

        protected override void ShowOrHideGroundAndWorkplane(bool show)
        {
            _application.BlockManager.Workplane.IsVisible = show;
            _application.UpdateScene();
        }
    }
}
