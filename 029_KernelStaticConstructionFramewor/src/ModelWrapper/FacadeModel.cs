namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// A facade. It is held by rows of supports: along its bottom and top edges (pinned unless set
    /// otherwise) and inside.
    /// </summary>
    public class FacadeModel : MullionTransomModel
    {
        private StaticSupportsFixations _supportFixation;

        internal unsafe FacadeModel(H_MullionTransomModel* nativeFacadeModel)
            : base(ShapeType.Facade, nativeFacadeModel)
        {
            _supportFixation = new StaticSupportsFixations();
            _supportFixation.TopSupportsType = BeamLoadSupportType.Pinned;
            _supportFixation.BottomSupportsType = BeamLoadSupportType.Pinned;
        }

        public StaticSupportsFixations SupportFixation { get { return _supportFixation; } set { _supportFixation = value; } }
    }
}
