using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// The support rows a shape's panels are held by: the rows inside each panel and, for a
    /// facade, the types along its top and bottom edges.
    /// </summary>
    public class StaticSupportsFixations
    {
        public StaticSupportsFixations()
        {
            TopSupportsType = BeamLoadSupportType.None;
            BottomSupportsType = BeamLoadSupportType.None;
            Panel1InternalSupports = new List<StaticInternalSupportFixation>();
            Panel2InternalSupports = new List<StaticInternalSupportFixation>();
        }

        public BeamLoadSupportType TopSupportsType { get; set; }
        public BeamLoadSupportType BottomSupportsType { get; set; }
        public List<StaticInternalSupportFixation> Panel1InternalSupports { get; set; }
        public List<StaticInternalSupportFixation> Panel2InternalSupports { get; set; }
    }
}
