using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// Two panes, Length wide, that meet at a ridge: the left pane (panel 1) rises H1 over the
    /// depth B1 up to it, the right pane (panel 2) falls H2 over B2 from it. The rafters run over
    /// both panes; each pane has its own transoms.
    /// </summary>
    public partial class TwoPanesModel
    {
        private List<int> _raftersDistances;
        private List<int> _transomsLeftDistances;
        private List<int> _transomsRightDistances;
        private StaticSupportsFixations _supportFixation = new StaticSupportsFixations();

        public unsafe double Length { get { return _nativeTwoPanesModel->Length; } set { _nativeTwoPanesModel->Length = value; } }
        public unsafe double H1 { get { return _nativeTwoPanesModel->H1; } set { _nativeTwoPanesModel->H1 = value; } }
        public unsafe double H2 { get { return _nativeTwoPanesModel->H2; } set { _nativeTwoPanesModel->H2 = value; } }
        public unsafe double B1 { get { return _nativeTwoPanesModel->B1; } set { _nativeTwoPanesModel->B1 = value; } }
        public unsafe double B2 { get { return _nativeTwoPanesModel->B2; } set { _nativeTwoPanesModel->B2 = value; } }

        public StaticSupportsFixations SupportFixation { get { return _supportFixation; } set { _supportFixation = value; } }

        public List<int> RaftersDistances
        {
            get { return _raftersDistances; }
            set { _raftersDistances = value; if (value != null) Rafters = value.Count; }
        }

        public List<int> TransomsLeftDistances
        {
            get { return _transomsLeftDistances; }
            set { _transomsLeftDistances = value; if (value != null) TransomsLeft = value.Count; }
        }

        public List<int> TransomsRightDistances
        {
            get { return _transomsRightDistances; }
            set { _transomsRightDistances = value; if (value != null) TransomsRight = value.Count; }
        }
    }
}
