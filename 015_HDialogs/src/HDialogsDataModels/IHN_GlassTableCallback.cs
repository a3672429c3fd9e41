using System;

namespace HDialogsDataModels
{
    /// <summary>
    /// What the glass table asks of the program: the help on a choice table, and the picker of a
    /// colour id.
    /// </summary>
    public interface IHN_GlassTableCallback
    {
        void ShowHelpDialog(string choiceTableCode, IntPtr owner);
        void OpenColorIdPicker(IHN_DbIdModel colorId, IntPtr owner);
    }
}
