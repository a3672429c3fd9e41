using System.IO;

namespace RenviRen.Common
{
    /// <summary>
    /// The texts of the framework's own dialogs and messages, read once from
    /// FrameworkLocalization.xml beside this assembly.
    /// </summary>
    public class FrameworkLocalization : Localization
    {
        public const string FileName = "FrameworkLocalization.xml";

        private static FrameworkLocalization _instance;

        public static FrameworkLocalization Instance
        {
            get
            {
                return _instance ?? (_instance = new FrameworkLocalization(
                    Path.Combine(Path.GetDirectoryName(typeof(FrameworkLocalization).Assembly.Location), FileName)));
            }
        }

        private FrameworkLocalization(string xmlDatabasePath) : base(xmlDatabasePath) { }
    }
}
