using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// A sloped part (panel 1) that rises H1 over the depth B, on a vertical facade (panel 2) H2
    /// high, both Length wide: the veranda's roof on its front facade, the sloped facade's top on
    /// its facade. The sloped part has rafters and transoms, the facade mullions and transoms;
    /// setting a list of gaps sets the member count.
    /// </summary>
    public abstract class SlopedPartOnFacadeModel : ShapeModel
    {
        private List<int> _raftersDistances;
        private List<int> _transomsTopDistances;
        private List<int> _mullionsDistances;
        private List<int> _transomsDistances;
        private StaticSupportsFixations _supportFixation = new StaticSupportsFixations();

        protected SlopedPartOnFacadeModel(ShapeType shapeType)
            : base(shapeType)
        {
        }

        internal unsafe H_SlopedPartOnFacadeModel* Native
        {
            get { return (H_SlopedPartOnFacadeModel*)GetShapeModel(); }
        }

        public unsafe double Length { get { return Native->Length; } set { Native->Length = value; } }
        public unsafe double H1 { get { return Native->H1; } set { Native->H1 = value; } }
        public unsafe double H2 { get { return Native->H2; } set { Native->H2 = value; } }
        public unsafe double B { get { return Native->B; } set { Native->B = value; } }

        public StaticSupportsFixations SupportFixation { get { return _supportFixation; } set { _supportFixation = value; } }

        public unsafe List<int> RaftersDistances
        {
            get { return _raftersDistances; }
            set { _raftersDistances = value; if (value != null) Native->Rafters = value.Count; }
        }

        public unsafe List<int> TransomsTopDistances
        {
            get { return _transomsTopDistances; }
            set { _transomsTopDistances = value; if (value != null) Native->TransomsTop = value.Count; }
        }

        public unsafe List<int> MullionsDistances
        {
            get { return _mullionsDistances; }
            set { _mullionsDistances = value; if (value != null) Native->Mullions = value.Count; }
        }

        public unsafe List<int> TransomsDistances
        {
            get { return _transomsDistances; }
            set { _transomsDistances = value; if (value != null) Native->Transoms = value.Count; }
        }
    }
}
