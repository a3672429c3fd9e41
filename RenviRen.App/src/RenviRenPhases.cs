using Welnevan.AppFwExt.Workflow;

namespace RenviRen.App
{
    /// <summary>
    /// Placing the building blocks of the facade.
    /// </summary>
    public class Blocks : Phase { }

    /// <summary>
    /// Dividing the covering planes of the facade into panes with bars.
    /// </summary>
    public class Divisions : Phase { }

    /// <summary>
    /// The documentation of the facade, exported to PDF.
    /// </summary>
    public class Documentation : Phase { }

    /// <summary>
    /// The phases of RenviRen, in the order of the accordion.
    /// </summary>
    public class RenviRenPhases : PhaseGroup
    {
        public RenviRenPhases()
        {
            AddPhase(Blocks);
            AddPhase(Divisions);
            AddPhase(Documentation);
        }

        public Blocks Blocks { get; } = new Blocks();

        public Divisions Divisions { get; } = new Divisions();

        public Documentation Documentation { get; } = new Documentation();
    }

    /// <summary>
    /// 036's tool bar as the panel of the blocks phase: it is built without a content application,
    /// which a phase panel clears the status message of when its phase is entered again.
    /// </summary>
    public class BlocksPanel : RenviRen.Tools.BlockToolbar
    {
        public BlocksPanel(RenviRen.Tools.BuildingBlockManager manager, RenviRen.Common.ContentApplication application)
            : base(manager)
        {
            _contentApp = application;
        }
    }
}
