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
    /// Matching the 3-D view's camera to a photo of the site, simply or with more points.
    /// </summary>
    public class PhotoMatch : Phase
    {
        public PhotoMatch()
        {
            RegisterSubPhaseGroup(Phases);
        }

        public PhotoMatchPhases Phases { get; } = new PhotoMatchPhases();
    }

    /// <summary>
    /// The camera matched from the block's corner and three edges.
    /// </summary>
    public class SimplePhotoMatch : Phase { }

    /// <summary>
    /// The camera matched from points picked on the model and placed on the photo.
    /// </summary>
    public class ComplexPhotoMatch : Phase { }

    public class PhotoMatchPhases : PhaseGroup
    {
        public PhotoMatchPhases()
        {
            AddPhase(Simple);
            AddPhase(Complex);
        }

        public SimplePhotoMatch Simple { get; } = new SimplePhotoMatch();

        public ComplexPhotoMatch Complex { get; } = new ComplexPhotoMatch();
    }

    /// <summary>
    /// Drawing lines, polygons, texts and dimensions on the 2-D drawing.
    /// </summary>
    public class Drawing2D : Phase { }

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
            AddPhase(PhotoMatch);
            AddPhase(Drawing2D);
            AddPhase(Documentation);
        }

        public Blocks Blocks { get; } = new Blocks();

        public Divisions Divisions { get; } = new Divisions();

        public PhotoMatch PhotoMatch { get; } = new PhotoMatch();

        public Drawing2D Drawing2D { get; } = new Drawing2D();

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
