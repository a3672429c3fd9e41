namespace Welnevan.CustomGeometry {
    /// <summary>
    /// Exception costume geometries.
    /// </summary>
    public class CustomGeometryException : System.Exception {
        public CustomGeometryException(string pMessage) : base(pMessage) {
        }
    }
}
