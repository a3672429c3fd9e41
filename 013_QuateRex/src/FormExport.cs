/*
 * Collects a project id, a construction id and a series, then hands them with the Revit document
 * to ExportUtils.ExportConstructionLayout. The constructor fills the series list, each id box
 * cleans and trims its own text as the user types, and the start button runs the export and then
 * closes the form. RevitDoc starts null and is passed on unchanged, so the caller sets it before
 * the button is clicked.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.ApplicationServices;

using RennoTix;



namespace QuateRex
{
    public partial class FormExport : Form
    {

        private UIDocument            m_revitDoc;



        public FormExport()
        {
            InitializeComponent();

            DRAVATROSeries series                 = new DRAVATROSeries();

            foreach (string seriesName in series.seriesList)
            {
                Series.Items.Add(seriesName);

                // This runs for every item and leaves the first one selected; with an empty list
                // nothing is selected.
                Series.SelectedIndex = 0;
            }


            m_revitDoc                       = null;
        }



        public UIDocument RevitDoc
        {
            get { return m_revitDoc; }
            set { m_revitDoc = value; }
        }



        private void ProjectId_TextChanged(object sender, EventArgs e)
        {
            // The caret position is read before Text is reassigned so the caret can be put back
            // afterwards.
            int selectionStart               = ProjectId.SelectionStart;

            ProjectId.Text                   = ExportUtils.RemoveDRAVATROIllegalCharacters(ProjectId.Text);

            if (ProjectId.Text.Length > 10)
                ProjectId.Text               = ProjectId.Text.Remove(10);

            // The caret is clamped to the length cap, so a caret at 14 after a paste ends at 10.
            if (selectionStart > 10)
                selectionStart               = 10;
            
            ProjectId.Select(selectionStart, 0);
        }



        private void ConstructionId_TextChanged(object sender, EventArgs e)
        {
            int selectionStart               = ConstructionId.SelectionStart;

            ConstructionId.Text              = ExportUtils.RemoveDRAVATROIllegalCharacters(ConstructionId.Text);

            if (ConstructionId.Text.Length > 12)
                ConstructionId.Text          = ConstructionId.Text.Remove(12);

            if (selectionStart > 12)
                selectionStart               = 12;

            ConstructionId.Select(selectionStart, 0);
        }



        private void StartExport_Click(object sender, EventArgs e)
        {
            ExportUtils                      utils = new ExportUtils();

            // SelectedItem as string yields null when no series is chosen.
            utils.ExportConstructionLayout(RevitDoc, ProjectId.Text, ConstructionId.Text, Series.SelectedItem as string, this);

            Close();
        }
    }
}
