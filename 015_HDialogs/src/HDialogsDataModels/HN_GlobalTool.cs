using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// Tools the program hands to the dialogs; the program installs its implementation at start
    /// (SetInstance) and the drawing dialogs take the hatch patterns of their gallery from it.
    /// </summary>
    public abstract class HN_GlobalTool
    {
        private static HN_GlobalTool _instance;

        public static HN_GlobalTool GetInstance()
        {
            return _instance;
        }

        public static void SetInstance(HN_GlobalTool instance)
        {
            _instance = instance;
        }

        public abstract List<HN_HatchItem> CreateListOfHatches();
    }
}
