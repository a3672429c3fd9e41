/*
 * Ribbon command that opens the import form for the active Revit document; any exception is shown
 * in a message box, copied into message for Revit and reported as Failed.
 */
using System;
using System.Windows.Forms;

using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI;

using RennoTix;

namespace QuateRex
{
    [Journaling(JournalingMode.NoCommandData)]
    [Transaction(TransactionMode.Automatic)]
    [Regeneration(RegenerationOption.Automatic)]
	internal class CmdImportProject : IExternalCommand
	{
		public Result Execute(ExternalCommandData commandData, ref String message, ElementSet elements)
		{
			Result ret = Result.Failed;
            try
            {
                FormImportProject frmImportProject = new FormImportProject();
                frmImportProject.RevitDoc = commandData.Application.ActiveUIDocument.Document;
                // Show is modeless and returns at once, so Succeeded is reported as soon as the
                // form appears, while the form stays open with its RevitDoc.
                frmImportProject.Show();
                ret = Result.Succeeded;
            }
            catch (System.Exception ex)
            {
                DRAVATRORevitApp.Show(ex);
                message = ex.ToString();
                ret = Result.Failed;
            }

            return ret;		
		}
    }
}
