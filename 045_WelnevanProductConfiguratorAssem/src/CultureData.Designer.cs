namespace Welnevan.ProductConfigurator.Assembling {
    /// <summary>
    ///   A strongly-typed resource class for the strings of the configurator dialogs and messages (CultureData.resx).
    /// </summary>
    internal class CultureData {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Welnevan.ProductConfigurator.Assembling.CultureData", typeof(CultureData).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Cancel => ResourceManager.GetString("Cancel", Culture);

        internal static string Choose => ResourceManager.GetString("Choose", Culture);

        internal static string DeleteMaterial => ResourceManager.GetString("DeleteMaterial", Culture);

        internal static string ExistingMaterialName => ResourceManager.GetString("ExistingMaterialName", Culture);

        internal static string Groups => ResourceManager.GetString("Groups", Culture);

        internal static string Image => ResourceManager.GetString("Image", Culture);

        internal static string InterpreterErrorMsgAtLine => ResourceManager.GetString("InterpreterErrorMsgAtLine", Culture);

        internal static string Load => ResourceManager.GetString("Load", Culture);

        internal static string MaterialFiles => ResourceManager.GetString("MaterialFiles", Culture);

        internal static string Materials => ResourceManager.GetString("Materials", Culture);

        internal static string MirrorOnXAxis => ResourceManager.GetString("MirrorOnXAxis", Culture);

        internal static string MirrorOnYAxis => ResourceManager.GetString("MirrorOnYAxis", Culture);

        internal static string MixColor => ResourceManager.GetString("MixColor", Culture);

        internal static string Name => ResourceManager.GetString("Name", Culture);

        internal static string NewMaterial => ResourceManager.GetString("NewMaterial", Culture);

        internal static string NoMaterialGroups => ResourceManager.GetString("NoMaterialGroups", Culture);

        internal static string NumberOfMaterialsInModel => ResourceManager.GetString("NumberOfMaterialsInModel", Culture);

        internal static string Ok => ResourceManager.GetString("Ok", Culture);

        internal static string Opacity => ResourceManager.GetString("Opacity", Culture);

        internal static string Preview => ResourceManager.GetString("Preview", Culture);

        internal static string ProductCreationError => ResourceManager.GetString("ProductCreationError", Culture);

        internal static string ProductUpdateError => ResourceManager.GetString("ProductUpdateError", Culture);

        internal static string QuestionOverwrite => ResourceManager.GetString("QuestionOverwrite", Culture);

        internal static string Remove => ResourceManager.GetString("Remove", Culture);

        internal static string Rotation => ResourceManager.GetString("Rotation", Culture);

        internal static string Scale => ResourceManager.GetString("Scale", Culture);

        internal static string ScaleX => ResourceManager.GetString("ScaleX", Culture);

        internal static string ScaleY => ResourceManager.GetString("ScaleY", Culture);

        internal static string SizeX => ResourceManager.GetString("SizeX", Culture);

        internal static string SizeY => ResourceManager.GetString("SizeY", Culture);

        internal static string SizeZ => ResourceManager.GetString("SizeZ", Culture);

        internal static string StandardTextures => ResourceManager.GetString("StandardTextures", Culture);

        internal static string TextureFileAlreadyExists => ResourceManager.GetString("TextureFileAlreadyExists", Culture);

        internal static string Textures => ResourceManager.GetString("Textures", Culture);

        internal static string TitleImportModel => ResourceManager.GetString("TitleImportModel", Culture);

        internal static string TitleInputName => ResourceManager.GetString("TitleInputName", Culture);

        internal static string TitleTextureManager => ResourceManager.GetString("TitleTextureManager", Culture);

        internal static string Update => ResourceManager.GetString("Update", Culture);

        internal static string UserTextures => ResourceManager.GetString("UserTextures", Culture);

        internal static string Warning => ResourceManager.GetString("Warning", Culture);
    }
}
