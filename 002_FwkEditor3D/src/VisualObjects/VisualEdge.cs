/*
 * Wraps a single object in Data, as IBindedObject requires, with no logic.
 */
namespace FwkEditor3D.VisualObjects
{
    public class VisualEdge : IBindedObject
    {
        #region IBindedObject Member
        public object Data
        {
            get;
            set;
        }
        #endregion
    }
}
