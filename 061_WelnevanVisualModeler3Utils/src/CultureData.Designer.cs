namespace Welnevan.VisualModeler3.Utils {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    internal class CultureData {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal CultureData() {
        }
        
        /// <summary>
        ///   Returns the cached ResourceManager instance used by this class.
        /// </summary>
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Welnevan.VisualModeler3.Utils.CultureData", typeof(CultureData).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   Overrides the current thread's CurrentUICulture property for all
        ///   resource lookups using this strongly typed resource class.
        /// </summary>
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Graphics Settings.
        /// </summary>
        internal static string GraphicsSettings {
            get {
                return ResourceManager.GetString("GraphicsSettings", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Render System.
        /// </summary>
        internal static string RenderSystem {
            get {
                return ResourceManager.GetString("RenderSystem", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Enable verbose logging.
        /// </summary>
        internal static string VerboseLogging {
            get {
                return ResourceManager.GetString("VerboseLogging", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Performance vs Stability.
        /// </summary>
        internal static string GraphicsMode {
            get {
                return ResourceManager.GetString("GraphicsMode", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prefer maximum performance.
        /// </summary>
        internal static string GraphicsModePreferMaximumPerformance {
            get {
                return ResourceManager.GetString("GraphicsModePreferMaximumPerformance", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Balanced.
        /// </summary>
        internal static string GraphicsModeBalanced {
            get {
                return ResourceManager.GetString("GraphicsModeBalanced", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Prefer maximum stability.
        /// </summary>
        internal static string GraphicsModePreferMaximumStability {
            get {
                return ResourceManager.GetString("GraphicsModePreferMaximumStability", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Image Quality.
        /// </summary>
        internal static string ImageQuality {
            get {
                return ResourceManager.GetString("ImageQuality", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to High (4 MP).
        /// </summary>
        internal static string ImageQualityHigh {
            get {
                return ResourceManager.GetString("ImageQualityHigh", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Medium (2.5 MP).
        /// </summary>
        internal static string ImageQualityMedium {
            get {
                return ResourceManager.GetString("ImageQualityMedium", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Low (1 MP).
        /// </summary>
        internal static string ImageQualityLow {
            get {
                return ResourceManager.GetString("ImageQualityLow", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ok.
        /// </summary>
        internal static string Ok {
            get {
                return ResourceManager.GetString("Ok", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Cancel.
        /// </summary>
        internal static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
    }
}
