/*
 * Supplies the rows shown for one infill face, passing each caption and its face property to the
 * base's AddParameter.
 */
using Framework3D.Geometry;

namespace FwkEditor3D.Forms
{
    /// <summary>
    /// The parameters of the selected infill: its type, code, thickness and composition.
    /// </summary>
    public class InfillParameterControl : ParameterControl
    {
        public InfillParameterControl(MainForm mainForm)
            : base(mainForm)
        {
        }

        public HydroWireframeFace Infill { get; set; }

        protected override void FillParameters()
        {
            // Infill must be set before the base calls FillParameters. While it is null, no rows
            // are added at all.
            if (Infill == null)
            {
                return;
            }
            AddParameter("Infill", Infill.InfillTypeName);
            AddParameter("Id", Infill.CodeName);
            AddParameter("Thickness", Infill.Thickness);
            AddParameter("Composition", Infill.Composition);
        }
    }
}
