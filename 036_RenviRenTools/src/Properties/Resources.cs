/*
 * Gives typed access to three bitmaps stored in the assembly's embedded resources, through one
 * ResourceManager created on first use.
 */
namespace ParametricBlockTools.Properties {
  
  
  /// <summary>
  ///   The images of the block tool bar (blank placeholders), read from Resources.resx.
  /// </summary>
  internal class Resources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    internal Resources() {
    }
    
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        if (object.ReferenceEquals(resourceMan, null)) {
          // Created on the first read and reused afterwards; the name must match the embedded
          // resource's full name.
          resourceMan = new global::System.Resources.ResourceManager("ParametricBlockTools.Properties.Resources", typeof(Resources).Assembly);
        }
        return resourceMan;
      }
    }
    
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        // While this is null, lookups use the current UI culture.
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
    
    internal static System.Drawing.Bitmap arrow {
      get {
        // GetObject returns null when no resource of that name exists, and the cast then passes
        // the null through.
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap delete {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap explode_custom {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("explode_custom", resourceCulture)));
      }
    }
  }
}
