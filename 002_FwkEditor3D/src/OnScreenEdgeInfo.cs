namespace FwkEditor3D
{
    /// <summary>
    /// Shows the edge type under the pointer over the 3-D view.
    /// </summary>
    public class OnScreenEdgeInfo : OnScreenElementInfo
    {
        public OnScreenEdgeInfo()
            : base("Edge", "Id", "Subtype", "Main profile")
        {
        }

        public string Edge
        {
            get { return GetValue("Edge"); }
            set { SetValue("Edge", value); }
        }

        public string MainProfile
        {
            get { return GetValue("Main profile"); }
            set { SetValue("Main profile", value); }
        }
    }
}
