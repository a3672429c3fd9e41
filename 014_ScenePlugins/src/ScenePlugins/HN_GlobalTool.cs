using System.Collections.Generic;

namespace HDialogsDataModels
{
    /// <summary>
    /// The program's tools that the dialogs ask for (the hatch patterns of the drawing editor).
    /// The program installs its implementation at the start.
    /// </summary>
    public abstract class HN_GlobalTool
    {
        private static HN_GlobalTool s_Instance;

        public static HN_GlobalTool GetInstance()
        {
            return s_Instance;
        }

        public static void SetInstance(HN_GlobalTool instance)
        {
            s_Instance = instance;
        }

        /// <summary>The hatch patterns the permanent data holds.</summary>
        public abstract List<HN_HatchItem> CreateListOfHatches();
    }
}
