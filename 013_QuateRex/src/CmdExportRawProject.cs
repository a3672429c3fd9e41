/*
 * Revit command that binds a new export form to the active UI document and shows it; any exception
 * is shown to the user, copied into message and returned as Failed.
 */
using System;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace QuateRex
{
    /// <summary>
    /// Handles entry point for application
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    class CmdExportRawProject : IExternalCommand
    {
        /// <summary>
        /// Opens the export form for the active document
        /// </summary>
        public Result Execute(ExternalCommandData commandData,
                              ref string message, ElementSet elements)
        {
            // Starting at Failed means only a path that reaches the assignment after Show reports
            // success.
            Result result = Result.Failed;
            try
            {
                FormExport frm_Export = new FormExport();
                frm_Export.RevitDoc = commandData.Application.ActiveUIDocument;

                frm_Export.Show();
                result = Result.Succeeded;

            }
            catch (System.Exception ex)
            {
                DRAVATRORevitApp.Show(ex);
                // The ref message parameter hands the full exception text back to Revit with the
                // Failed result.
                message = ex.ToString();
                result = Result.Failed;
            }
            return result;
        }
    }
}
