using System;

namespace ScenePlugins
{
    /// <summary>
    /// A context-menu entry of a plugin: the message with its translation dictionary and code,
    /// the icon name and the action run on a click.
    /// </summary>
    public class HN_MenuItem : IMenuItem
    {
        public HN_MenuItem(string message, string translationDictionary, int translationCode, string icon, Action action)
        {
            Message = message;
            TranslationDictionary = translationDictionary;
            TranslationCode = translationCode;
            Icon = icon;
            Action = action;
        }

        public string Message { get; }
        public string TranslationDictionary { get; }
        public int TranslationCode { get; }
        public string Icon { get; }
        public Action Action { get; }
    }
}
