namespace FwkEditor3D
{
    /// <summary>
    /// Shows the node type under the pointer over the 3-D view.
    /// </summary>
    public class OnScreenNodeInfo : OnScreenElementInfo
    {
        public OnScreenNodeInfo()
            : base("Node", "Id", "Subtype")
        {
        }

        public string Node
        {
            get { return GetValue("Node"); }
            set { SetValue("Node", value); }
        }
    }
}
