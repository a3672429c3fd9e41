/*
 * Exposes localized texts as static string properties, each looking up its own name as the key.
 * All lookups go through one ResourceManager, created on first use over the resources embedded in
 * this class's assembly. Culture applies to every lookup; while it is null, ResourceManager uses
 * the current UI culture. A key absent from the resources gives null.
 */
namespace RenviRen.Tools {
    /// <summary>
    ///   The texts of the RenviRen division tools, read from RenviRenToolsLocalization.resx (039's copies of the tools read them too).
    /// </summary>
    public class RenviRenToolsLocalization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        /// <summary>
        /// The constructor is internal and every member is static, so the class serves only as a
        /// holder of these properties.
        /// </summary>
        internal RenviRenToolsLocalization() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    // The base name must match the namespace-qualified name of the embedded
                    // resource file, or lookups fail with MissingManifestResourceException.
                    resourceMan = new global::System.Resources.ResourceManager("RenviRen.Tools.RenviRenToolsLocalization", typeof(RenviRenToolsLocalization).Assembly);
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        /// Being static, a culture set here changes the texts returned to every caller and thread,
        /// not only the one that set it.
        /// </summary>
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ComplexGridDefinition {
            get {
                return ResourceManager.GetString("ComplexGridDefinition", resourceCulture);
            }
        }
    
        
        public static string Tools {
            get {
                return ResourceManager.GetString("Tools", resourceCulture);
            }
        }
        
        public static string VisibleElements {
            get {
                return ResourceManager.GetString("VisibleElements", resourceCulture);
            }
        }
        
        public static string NumberOfPanels {
            get {
                return ResourceManager.GetString("NumberOfPanels", resourceCulture);
            }
        }
        
        public static string Distance {
            get {
                return ResourceManager.GetString("Distance", resourceCulture);
            }
        }
        
        public static string Infills {
            get {
                return ResourceManager.GetString("Infills", resourceCulture);
            }
        }
        
        public static string Profiles {
            get {
                return ResourceManager.GetString("Profiles", resourceCulture);
            }
        }
        
        public static string Done {
            get {
                return ResourceManager.GetString("Done", resourceCulture);
            }
        }
        
        public static string Cancel {
            get {
                return ResourceManager.GetString("Cancel", resourceCulture);
            }
        }
    }
}
