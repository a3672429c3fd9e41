using System;
using System.Windows.Forms;
using HDialogsControllers;
using HDialogsDataModels;

/// <summary>
/// The glass tables of the permanent data: opened in the glass table dialog of the dialogs part,
/// and the surface finish picker that the fixed glazing variable opens.
/// </summary>
public static class HN_GlassTable
{
    /// <summary>
    /// Lets the user choose a glass table of the permanent data and opens it in the glass table
    /// dialog; while the permanent data holds none, a new glass table is opened. With Ok the table
    /// is stored. True when it was stored.
    /// </summary>
    public static bool Open(IWin32Window owner)
    {
        string[] codes = global::Module1.PermanentData_Codes((int)VELRANEX_pt_type.VELRANEX_SUPPLIER_GLASS);
        string code = null;
        if (codes.Length != 0)
        {
            code = Velranex.HN_CodePicker.Pick(owner, "__Glass", codes);
            if (code == null)
            {
                return false;
            }
        }
        HN_GlassTableInitialData initialData = new HN_GlassTableInitialData { IsNew = code == null };
        initialData.GlassTableCallback = new HN_GlassTableCallback(initialData);
        HN_GlassTableModel model = new HN_GlassTableModel(new HN_GlassTableModel_Component());
        if (code != null)
        {
            model.Summary = global::Module1.GlassTable_Summary(code);
        }
        if (!new HN_GlassPanelTableController(model, initialData).Open())
        {
            return false;
        }
        global::Module1.GlassTable_Store(code, model.Summary);
        return true;
    }

    /// <summary>
    /// Lets the user choose the surface finish of the id from the permanent data; the chosen code
    /// and its description are written to the id.
    /// </summary>
    public static void OpenDbSurfaceFinishPicker(IHN_DbIdModel dbIdModel, IntPtr owner, bool withOrderCode)
    {
        string code = Velranex.HN_CodePicker.Pick(System.Windows.Forms.Control.FromHandle(owner), dbIdModel.Description, global::Module1.PermanentData_Codes((int)VELRANEX_pt_type.VELRANEX_pt_surface_finish));
        if (code != null)
        {
            dbIdModel.Code = code;
        }
    }
}
