namespace FwkEditor3D
{
    /// <summary>
    /// Shows the infill type under the pointer over the 3-D view.
    /// </summary>
    public class OnScreenInfillInfo : OnScreenElementInfo
    {
        public OnScreenInfillInfo()
            : base("Infill", "Id", "Subtype", "Angle")
        {
        }

        public string Infill
        {
            get { return GetValue("Infill"); }
            set { SetValue("Infill", value); }
        }

        public string Angle
        {
            get { return GetValue("Angle"); }
            set { SetValue("Angle", value); }
        }
    }
}
