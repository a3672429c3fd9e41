namespace RenviRen.Tools {
    /// <summary>
    ///   The texts of the RenviRen division tools, read from RenviRenToolsLocalization.resx.
    /// </summary>
    internal class RenviRenToolsLocalization {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal RenviRenToolsLocalization() {
        }
        
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("RenviRen.Tools.RenviRenToolsLocalization", typeof(RenviRenToolsLocalization).Assembly);
                }
                return resourceMan;
            }
        }
        
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static string ComplexGridDefinition {
            get {
                return ResourceManager.GetString("ComplexGridDefinition", resourceCulture);
            }
        }
    }
}
