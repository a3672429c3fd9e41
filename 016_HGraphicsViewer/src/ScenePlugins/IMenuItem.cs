using System;

namespace ScenePlugins
{
    /// <summary>
    /// An entry that an active plugin adds to the viewer's context menu: its text (translated
    /// from the dictionary and code, the message being the fallback), the icon name and the
    /// action run on a click.
    /// </summary>
    public interface IMenuItem
    {
        string Message { get; }
        string TranslationDictionary { get; }
        int TranslationCode { get; }
        string Icon { get; }
        Action Action { get; }
    }
}
