/*
 * Adds the framework's own entries to a preferences file: a language code kept as a plain item,
 * and a block of graphics settings kept in the file's custom part. ReadCustomPart replaces the
 * held settings from a Graphics element, and SaveCustomPart writes them back as one Graphics
 * element with five attributes. Until reading or the setter supplies settings, the defaults are
 * used.
 */
using System.Xml;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Utils;

namespace RenviRen.Common
{
    /// <summary>
    /// The preferences every content application shares: its language and its graphics settings
    /// (the "Graphics" element of the custom part).
    /// </summary>
    public class FrameworkPreferences : Preferences
    {
        private const string LanguageItem = "Language";

        public FrameworkPreferences(string preferencesFile) : base(preferencesFile) { }

        /// <summary>
        /// The two-letter id of the language; English when none is set.
        /// </summary>
        public string Language
        {
            // The fallback is not stored, so a file without the item stays without it until the
            // setter is used.
            get { return HasItem(LanguageItem) ? GetItem(LanguageItem) : "en"; }
            set { SetItem(LanguageItem, value); }
        }

        private GraphicsSettings _graphicsSettings;

        public GraphicsSettings GraphicsSettings
        {
            // Filled with the defaults on first read, so saving works even when nothing was read.
            get { return _graphicsSettings ?? (_graphicsSettings = GraphicsSettings.DefaultSettings); }
            set { _graphicsSettings = value; }
        }

        protected override void ReadCustomPart(XmlNode node)
        {
            XmlNode graphics = node?.SelectSingleNode("Graphics");
            // A missing node or Graphics element keeps whatever settings are held.
            if (graphics == null)
                return;
            // Starting from the defaults means an absent attribute keeps its default: a Graphics
            // element with only imageSizeLimit changes just that limit.
            GraphicsSettings settings = GraphicsSettings.DefaultSettings;
            if (XmlHelper.HasAttribute(graphics, "renderSystem"))
                settings.RenderSystemName = XmlHelper.GetAttribute(graphics, "renderSystem");
            if (XmlHelper.HasAttribute(graphics, "softwareOffscreenRendering"))
                settings.SoftwareOffscreenRendering = XmlHelper.GetBoolAttribute(graphics, "softwareOffscreenRendering");
            if (XmlHelper.HasAttribute(graphics, "forceDisableShadows"))
                settings.ForceDisableShadows = XmlHelper.GetBoolAttribute(graphics, "forceDisableShadows");
            if (XmlHelper.HasAttribute(graphics, "imageSizeLimit"))
                settings.ImageSizeLimit = XmlHelper.GetIntAttribute(graphics, "imageSizeLimit");
            if (XmlHelper.HasAttribute(graphics, "debugLog"))
                settings.DebugLog = XmlHelper.GetBoolAttribute(graphics, "debugLog");
            _graphicsSettings = settings;
        }

        protected override void SaveCustomPart(XmlNode node)
        {
            XmlElement graphics = node.OwnerDocument.CreateElement("Graphics");
            XmlHelper.AddAttribute(graphics, "renderSystem", GraphicsSettings.RenderSystemName);
            // This flag is written as the text of the bool, such as "True"; the other values are
            // passed to AddAttribute as they are.
            XmlHelper.AddAttribute(graphics, "softwareOffscreenRendering", GraphicsSettings.SoftwareOffscreenRendering.ToString());
            XmlHelper.AddAttribute(graphics, "forceDisableShadows", GraphicsSettings.ForceDisableShadows);
            XmlHelper.AddAttribute(graphics, "imageSizeLimit", GraphicsSettings.ImageSizeLimit);
            XmlHelper.AddAttribute(graphics, "debugLog", GraphicsSettings.DebugLog);
            node.AppendChild(graphics);
        }
    }
}
