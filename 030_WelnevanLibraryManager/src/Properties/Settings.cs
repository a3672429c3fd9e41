using System.Configuration;

namespace Welnevan.LibraryManager.Properties
{
    /// <summary>
    /// Per-user settings of the library manager: the tree node and the list item selected when
    /// they were last saved.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        [UserScopedSetting, DefaultSettingValue("")]
        public string SelectedTreeNodeText
        {
            get { return (string)this["SelectedTreeNodeText"]; }
            set { this["SelectedTreeNodeText"] = value; }
        }

        [UserScopedSetting, DefaultSettingValue("-1")]
        public int SelectedListViewItemIndex
        {
            get { return (int)this["SelectedListViewItemIndex"]; }
            set { this["SelectedListViewItemIndex"] = value; }
        }
    }
}
