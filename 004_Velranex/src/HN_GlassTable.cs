using System;
using HDialogsDataModels;

/// <summary>The glass table of the permanent data, as far as the fixed glazing variable opens it.</summary>
public static class HN_GlassTable
{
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
