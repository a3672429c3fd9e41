using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// One pane, Length wide, that falls Height over the depth B from the house wall to its front
    /// edge, with rafters running down it and transoms across it. Setting a list of gaps sets the
    /// member count.
    /// </summary>
    public class OnePaneModel : ShapeModel
    {
        unsafe H_OnePaneModel* _nativeOnePaneModel;
        private List<int> _raftersDistances;
        private List<int> _transomsDistances;
        private StaticSupportsFixations _supportFixation = new StaticSupportsFixations();

        internal unsafe OnePaneModel(H_OnePaneModel* nativeOnePaneModel)
            : base(ShapeType.OnePane)
        {
            _nativeOnePaneModel = nativeOnePaneModel;
        }

        internal override unsafe H_ShapeModel* GetShapeModel()
        {
            return (H_ShapeModel*)_nativeOnePaneModel;
        }

        public unsafe double Length { get { return _nativeOnePaneModel->Length; } set { _nativeOnePaneModel->Length = value; } }
        public unsafe double Height { get { return _nativeOnePaneModel->Height; } set { _nativeOnePaneModel->Height = value; } }
        public unsafe double B { get { return _nativeOnePaneModel->B; } set { _nativeOnePaneModel->B = value; } }
        public unsafe int Rafters { get { return _nativeOnePaneModel->Rafters; } set { _nativeOnePaneModel->Rafters = value; } }
        public unsafe int Transoms { get { return _nativeOnePaneModel->Transoms; } set { _nativeOnePaneModel->Transoms = value; } }

        public StaticSupportsFixations SupportFixation { get { return _supportFixation; } set { _supportFixation = value; } }

        public List<int> RaftersDistances
        {
            get { return _raftersDistances; }
            set { _raftersDistances = value; if (value != null) Rafters = value.Count; }
        }

        public List<int> TransomsDistances
        {
            get { return _transomsDistances; }
            set { _transomsDistances = value; if (value != null) Transoms = value.Count; }
        }
    }
}
