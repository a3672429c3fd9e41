namespace Welnevan.UIControls.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the images of the UI controls (Resources.resx).
    /// </summary>
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Welnevan.UIControls.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        /// <summary>
        ///   The image shown for a library element whose icon file is missing.
        /// </summary>
        internal static System.Drawing.Bitmap ImageNotFound {
            get {
                return (System.Drawing.Bitmap)ResourceManager.GetObject("ImageNotFound");
            }
        }
    }
}
