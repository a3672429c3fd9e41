/*
 * Gives typed access to the bitmaps embedded in this assembly under the base name
 * RenviRen.Common.Properties.Resources. One ResourceManager is created on first use and kept in a
 * static field. Each bitmap property asks it for the object stored under the property's own name,
 * using the culture in Culture, and casts the result to Bitmap.
 */
namespace RenviRen.Common.Properties {
  
  
  /// <summary>
  ///   The images of the framework's buttons and tools (blank placeholders), read from Resources.resx.
  /// </summary>
  internal class Resources {
    
    private static global::System.Resources.ResourceManager resourceMan;
    
    private static global::System.Globalization.CultureInfo resourceCulture;
    
    /// <summary>
    /// Internal and empty: every member is static, so no instance is needed.
    /// </summary>
    internal Resources() {
    }
    
    internal static global::System.Resources.ResourceManager ResourceManager {
      get {
        // Created once; later reads return the same manager.
        if (object.ReferenceEquals(resourceMan, null)) {
          // The base name has to match the name the resources were embedded under, or every lookup
          // fails.
          resourceMan = new global::System.Resources.ResourceManager("RenviRen.Common.Properties.Resources", typeof(Resources).Assembly);
        }
        return resourceMan;
      }
    }
    
    internal static global::System.Globalization.CultureInfo Culture {
      get {
        // Null until set. It is passed to every lookup below, where null means the current UI
        // culture.
        return resourceCulture;
      }
      set {
        resourceCulture = value;
      }
    }
    
    /// <summary>
    /// A name with no resource gives null, which the cast passes through; an object that is no
    /// bitmap makes the cast throw.
    /// </summary>
    internal static System.Drawing.Bitmap arrow {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap arrow_left {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_left", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap arrow_right {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("arrow_right", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap delete {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("delete", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap document_dimension {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("document_dimension", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap document_text {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("document_text", resourceCulture)));
      }
    }
    
    /// <summary>
    /// Nothing is cached here: each read goes back to the manager.
    /// </summary>
    internal static System.Drawing.Bitmap fit_b_18 {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("fit_b_18", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap library_button_enabled {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("library_button_enabled", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap mirror {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("mirror", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap move {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("move", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap popup_b_12 {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("popup_b_12", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap rotate {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("rotate", resourceCulture)));
      }
    }
    
    /// <summary>
    /// Keys are the property names as written, underscores included, so renaming a property needs
    /// the resource key renamed as well.
    /// </summary>
    internal static System.Drawing.Bitmap sun_icon_ang {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("sun_icon_ang", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap sun_icon_az {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("sun_icon_az", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap text_size {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("text_size", resourceCulture)));
      }
    }
    
    internal static System.Drawing.Bitmap zoom_in_b_18 {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zoom_in_b_18", resourceCulture)));
      }
    }
    
    /// <summary>
    /// Like every property here, the getter returns whatever the manager gives for the key and the
    /// culture in force at the time of the call.
    /// </summary>
    internal static System.Drawing.Bitmap zoom_out_b_18 {
      get {
        return ((System.Drawing.Bitmap)(ResourceManager.GetObject("zoom_out_b_18", resourceCulture)));
      }
    }
  }
}
