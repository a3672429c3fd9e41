/// <summary>
///   A strongly-typed resource class for the strings and images of the library manager (CultureData.resx).
/// </summary>
internal class CultureData {

    private static global::System.Resources.ResourceManager resourceMan;

    internal static global::System.Resources.ResourceManager ResourceManager {
        get {
            if (object.ReferenceEquals(resourceMan, null)) {
                resourceMan = new global::System.Resources.ResourceManager("CultureData", typeof(CultureData).Assembly);
            }
            return resourceMan;
        }
    }

    internal static global::System.Globalization.CultureInfo Culture { get; set; }

    internal static string LM_ViewLargeIcon => ResourceManager.GetString("LM_ViewLargeIcon", Culture);

    internal static string LM_ViewDetails => ResourceManager.GetString("LM_ViewDetails", Culture);

    internal static string LM_ViewList => ResourceManager.GetString("LM_ViewList", Culture);

    internal static string LM_ViewTile => ResourceManager.GetString("LM_ViewTile", Culture);

    internal static string LM_Warning => ResourceManager.GetString("LM_Warning", Culture);

    internal static string LM_DeleteLibrary => ResourceManager.GetString("LM_DeleteLibrary", Culture);

    internal static string LM_DeleteItem => ResourceManager.GetString("LM_DeleteItem", Culture);

    internal static string LM_DoYouWantToContinue => ResourceManager.GetString("LM_DoYouWantToContinue", Culture);

    internal static global::System.Drawing.Bitmap ImageNotFound => (global::System.Drawing.Bitmap)ResourceManager.GetObject("ImageNotFound", Culture);
}
