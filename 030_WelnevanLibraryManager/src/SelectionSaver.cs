/*
 * Saves a SelectionList for each user through .NET application settings, serialized in binary,
 * under the setting name SelectionList.
 */
using System.Configuration;

namespace Welnevan.LibraryManager
{
    internal sealed class SelectionSaver : ApplicationSettingsBase
    {
        [UserScopedSetting,
        SettingsSerializeAs(SettingsSerializeAs.Binary),
        DefaultSettingValue("")]
        public SelectionList SelectionList
        {
            get { return (SelectionList)this["SelectionList"]; }
            set { this["SelectionList"] = value; }
        }
    }
}
