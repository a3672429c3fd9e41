using System;
using HDialogs.Hatch;
using HDialogsDataModels;

namespace HDialogsControllers
{
    /// <summary>
    /// Shows a hatch model in the hatch editor for as long as it lives.
    /// </summary>
    public class HN_HatchController : IDisposable
    {
        private readonly Dlg_WU_HatchEditor _editor;

        public HN_HatchController(HN_HatchModel model, Dlg_WU_HatchEditor editor)
        {
            _editor = editor;
            _editor.BindData(model);
        }

        public void Dispose()
        {
            _editor.ReleaseData();
        }
    }
}
