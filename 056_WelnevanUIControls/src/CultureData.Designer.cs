namespace Welnevan.UIControls {
    /// <summary>
    ///   A strongly-typed resource class for the strings of the UI controls (CultureData.resx).
    /// </summary>
    internal class CultureData {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Welnevan.UIControls.CultureData", typeof(CultureData).Assembly);
                }
                return resourceMan;
            }
        }

        internal static string ViewLargeIcon => ResourceManager.GetString("ViewLargeIcon");

        internal static string ViewTile => ResourceManager.GetString("ViewTile");

        internal static string ViewList => ResourceManager.GetString("ViewList");
    }
}
