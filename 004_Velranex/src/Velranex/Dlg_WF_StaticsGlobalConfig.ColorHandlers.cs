/*
 * These are the handlers behind the dialog's color settings and a few input controls. Most colors
 * come as a pair of methods. The event-handler overload opens a ColorDialog, puts the chosen color
 * on a label's BackColor and on one or more preview controls, then calls InvalidateControls. The
 * parameterless overload copies the label's current BackColor into those same previews without
 * asking the user. So the labels hold the color state, and the previews follow them. The reset
 * button writes default colors into the labels and then calls the parameterless overloads. The
 * remaining handlers switch which text box is enabled, check that grid cells are numeric, and
 * clear cells that fail conversion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using HPermissionManagement;
using System.Drawing.Imaging;

namespace Velranex
{
    public partial class Dlg_WF_StaticsGlobalConfig : Form, HIPermission
    {
        #region Main View ColorSetting Handlers
        #region Supports
        /// <summary>
        /// Any dialog result other than Cancel counts as acceptance. The picked color is stored on
        /// the label, because the label is what the parameterless overload and the reset read back,
        /// and it is also pushed to the bottom preview of the fixed support. The previews are then
        /// redrawn.
        /// </summary>
        private void ClickSupportBottom(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                lblFixedSupportColorBottom.BackColor = ch.Color;
                pbFixedSupportBottom.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        /// <summary>
        /// Copies the middle label's current color to the triangle preview of the fixed support.
        /// The reset handler calls this after it has set the label.
        /// </summary>
        private void ClickSupportMiddle()
        {
            Color c1;
            c1 = lblSupportFixedColorMiddle.BackColor;
            pbFixedSupportTriangle.SetColor(c1);
        }
        /// <summary>
        /// Follows the same dialog flow as the bottom handler. The label and the triangle preview
        /// receive the chosen color.
        /// </summary>
        private void ClickSupportMiddle(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblSupportFixedColorMiddle.BackColor = ch.Color;
                pbFixedSupportTriangle.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        /// <summary>
        /// Both circle previews get the one circles label color, since both locals are read from
        /// the same label.
        /// </summary>
        private void ClickSupportCircles()
        {
            Color cf, c1;
            c1 = lblSupportMovableColorCircles.BackColor;
            cf = lblSupportMovableColorCircles.BackColor;
            pbMovableSupportCircle1.SetColor(c1);
            pbMovableSupportCircle2.SetColor(cf);
        }
        /// <summary>
        /// A single chosen color goes to the circles label and to both circle previews, so the two
        /// circles always match.
        /// </summary>
        private void ClickSupportCircles(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblSupportMovableColorCircles.BackColor = ch.Color;
                pbMovableSupportCircle1.SetColor(ch.Color);
                pbMovableSupportCircle2.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        /// <summary>
        /// Copies the fixed support's top label color to its peak preview.
        /// </summary>
        private void ClickSupportTop()
        {
            Color c1;
            c1 = lblSupportFixedColorTop.BackColor;
            pbFixedSupportPeak.SetColor(c1);
        }
        /// <summary>
        /// Dialog flow for the top of the fixed support. The label and the peak preview change
        /// together.
        /// </summary>
        private void ClickSupportTop(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblSupportFixedColorTop.BackColor = ch.Color;
                pbFixedSupportPeak.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        #endregion
        #region LineLoads
        /// <summary>
        /// All four peak arrow previews for the line load take the single peak label color. The
        /// four locals all hold that same value.
        /// </summary>
        private void ClickLineLoadsPeak()
        {
            Color c1, cf, c11, c17;
            c17 = lblLineLoadColorPeak.BackColor;
            c11 = lblLineLoadColorPeak.BackColor;
            c1 = lblLineLoadColorPeak.BackColor;
            cf = lblLineLoadColorPeak.BackColor;
            pbLineLoadArrowPeak1.SetColor(c17);
            pbLineLoadArrowPeak2.SetColor(c11);
            pbLineLoadArrowPeak.SetColor(c1);
            pbLineLoadArrowPeak4.SetColor(cf);
        }
        /// <summary>
        /// One chosen color is applied to the peak label and to all four peak arrow previews.
        /// </summary>
        private void ClickLineLoadsPeak(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblLineLoadColorPeak.BackColor = ch.Color;
                pbLineLoadArrowPeak1.SetColor(ch.Color);
                pbLineLoadArrowPeak2.SetColor(ch.Color);
                pbLineLoadArrowPeak.SetColor(ch.Color);
                pbLineLoadArrowPeak4.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        /// <summary>
        /// The four arrow-back previews for the line load all receive the one arrow-back label
        /// color.
        /// </summary>
        private void ClickLineLoadArrowBack()
        {
            Color c1, cf, c11, c17;
            c17 = lblLineLoadColorArrowBack.BackColor;
            c11 = lblLineLoadColorArrowBack.BackColor;
            c1 = lblLineLoadColorArrowBack.BackColor;
            cf = lblLineLoadColorArrowBack.BackColor;
            pbLineLoadArrowBack1.SetColor(c17);
            pbLineLoadArrowBack2.SetColor(c11);
            pbLineLoadArrowBack3.SetColor(c1);
            pbLineLoadArrowBack4.SetColor(cf);
        }
        /// <summary>
        /// Dialog flow that updates the arrow-back label and its four previews together.
        /// </summary>
        private void ClickLineLoadArrowBack(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblLineLoadColorArrowBack.BackColor = ch.Color;
                pbLineLoadArrowBack1.SetColor(ch.Color);
                pbLineLoadArrowBack2.SetColor(ch.Color);
                pbLineLoadArrowBack3.SetColor(ch.Color);
                pbLineLoadArrowBack4.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        #endregion
        #region Joints
        /// <summary>
        /// Copies the outer color of the movable joint to both its left and right previews.
        /// </summary>
        private void ClickMovJointOuter()
        {
            Color c1, cf;
            c1 = lblMovJointColorOut.BackColor;
            cf = lblMovJointColorOut.BackColor;
            pbJointMovableLeft.SetColor(c1);
            pbJointMovableRight.SetColor(cf);
        }
        /// <summary>
        /// The left and right previews of the movable joint share the outer color chosen here.
        /// </summary>
        private void ClickMovJointOuter(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblMovJointColorOut.BackColor = ch.Color;
                pbJointMovableLeft.SetColor(ch.Color);
                pbJointMovableRight.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }

        }
        #endregion
        #region Supports Movable

        /// <summary>
        /// Copies the movable support's bottom label color to its bottom preview.
        /// </summary>
        private void ClickMovSupportBottom()
        {
            Color c1;
            c1 = lblSupportMovableColorBottom.BackColor;
            pbMovableSupportBottom.SetColor(c1);
        }
        /// <summary>
        /// Dialog flow for the bottom of the movable support, updating the label and its one
        /// preview.
        /// </summary>
        private void ClickMovSupportBottom(object sender, EventArgs e)
        {
            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblSupportMovableColorBottom.BackColor = ch.Color;
                pbMovableSupportBottom.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }

        }
        /// <summary>
        /// Copies the movable support's middle label color to its triangle preview.
        /// </summary>
        private void ClickMovSupportMiddle()
        {
            Color c1;
            c1 = lblSupportMovableColorMiddle.BackColor;
            pbMovableSupportTriangle.SetColor(c1);
        }
        /// <summary>
        /// Dialog flow for the middle of the movable support. The label and the triangle preview
        /// change together.
        /// </summary>
        private void ClickMovSupportMiddle(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblSupportMovableColorMiddle.BackColor = ch.Color;
                pbMovableSupportTriangle.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }

        }
        /// <summary>
        /// Copies the movable support's top label color to its peak preview.
        /// </summary>
        private void ClickMovSupportTop()
        {
            Color c1;

            c1 = lblSupportMovableColorTop.BackColor;
            pbMovableSupportPeak.SetColor(c1);
        }
        /// <summary>
        /// Dialog flow for the top of the movable support, updating the label and its peak preview.
        /// </summary>
        private void ClickMovSupportTop(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblSupportMovableColorTop.BackColor = ch.Color;
                pbMovableSupportPeak.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }

        }
        #endregion

        #region Panels

        /// <summary>
        /// The unselected-panel color goes to previews 2, 4 and 6. The selected color goes to 1, 3
        /// and 5, so the two sets alternate.
        /// </summary>
        private void ClickPanelUnselected()
        {
            Color cf, c1, c11;
            c11 = lblPanelColorUnSelected.BackColor;
            c1 = lblPanelColorUnSelected.BackColor;
            cf = lblPanelColorUnSelected.BackColor;
            pbPanel2.SetColor(c11);
            pbPanel4.SetColor(c1);
            pbPanel6.SetColor(cf);
        }
        /// <summary>
        /// One chosen color updates the unselected label and the even-numbered panel previews.
        /// </summary>
        private void ClickPanelUnselected(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblPanelColorUnSelected.BackColor = ch.Color;
                pbPanel2.SetColor(ch.Color);
                pbPanel4.SetColor(ch.Color);
                pbPanel6.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }

        }


        /// <summary>
        /// Copies the selected-panel label color into panel previews 1, 3 and 5.
        /// </summary>
        private void ClickPanelSelected()
        {
            Color cf, c1, c11;
            c11 = lblPanelColorSelected.BackColor;
            c1 = lblPanelColorSelected.BackColor;
            cf = lblPanelColorSelected.BackColor;
            pbPanel1.SetColor(c11);
            pbPanel3.SetColor(c1);
            pbPanel5.SetColor(cf);
        }
        /// <summary>
        /// Dialog flow for the selected panels. The label and the odd-numbered previews change
        /// together.
        /// </summary>
        private void ClickPanelSelected(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblPanelColorSelected.BackColor = ch.Color;
                pbPanel1.SetColor(ch.Color);
                pbPanel3.SetColor(ch.Color);
                pbPanel5.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }

        }


        /// <summary>
        /// Copies the line load's bottom label color into its bottom preview.
        /// </summary>
        private void ClickLineLoadBack()
        {
            Color c1;
            c1 = lblLineLoadColorBottom.BackColor;
            pbLineLoadBottom.SetColor(c1);
        }
        /// <summary>
        /// Dialog flow for the line load's bottom band, updating the label and its one preview.
        /// </summary>
        private void ClickLineLoadBack(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblLineLoadColorBottom.BackColor = ch.Color;
                pbLineLoadBottom.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }

        }
        #endregion
        #region Beams
        /// <summary>
        /// The valid-beam color goes to beam previews 1, 4 and 5.
        /// </summary>
        private void ClickBeamsValid()
        {
            Color c1, cf, c11;
            c1 = lblBeamColorValid.BackColor;
            cf = lblBeamColorValid.BackColor;
            c11 = lblBeamColorValid.BackColor;
            pbBeam1.SetColor(c1);
            pbBeam4.SetColor(cf);
            pbBeam5.SetColor(c11);
        }
        /// <summary>
        /// One chosen color updates the valid-beam label and beam previews 1, 4 and 5.
        /// </summary>
        private void ClickBeamsValid(object sender, EventArgs e)
        {
            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblBeamColorValid.BackColor = ch.Color;
                pbBeam1.SetColor(ch.Color);
                pbBeam4.SetColor(ch.Color);
                pbBeam5.SetColor(ch.Color);
                InvalidateControls();

                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        /// <summary>
        /// The nearly-valid color goes to beam previews 11 and 12.
        /// </summary>
        private void ClickBeamsNearlyValid()
        {
            Color c1;
            c1 = lblBeamColorNearlyValid.BackColor;
            pbBeam11.SetColor(c1);
            pbBeam12.SetColor(c1);
        }
        /// <summary>
        /// Dialog flow for nearly-valid beams, updating the label and previews 11 and 12.
        /// </summary>
        private void ClickBeamsNearlyValid(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblBeamColorNearlyValid.BackColor = ch.Color;
                pbBeam11.SetColor(ch.Color);
                pbBeam12.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        /// <summary>
        /// The invalid-beam color goes to beam previews 8, 9 and 2.
        /// </summary>
        private void ClickBeamsInvalid()
        {
            Color c1, cf, c11;
            c1 = lblBeamColorInvalid.BackColor;
            cf = lblBeamColorInvalid.BackColor;
            c11 = lblBeamColorInvalid.BackColor;
            pbBeam8.SetColor(c1);
            pbBeam9.SetColor(cf);
            pbBeam2.SetColor(c11);      
        }
        /// <summary>
        /// One chosen color updates the invalid-beam label and previews 8, 9 and 2.
        /// </summary>
        private void ClickBeamsInvalid(object sender, EventArgs e)
        {

            ColorDialog ch = new ColorDialog();

            if (ch.ShowDialog() != DialogResult.Cancel)
            {
                this.lblBeamColorInvalid.BackColor = ch.Color;
                pbBeam8.SetColor(ch.Color);
                pbBeam9.SetColor(ch.Color);
                pbBeam2.SetColor(ch.Color);
                InvalidateControls();
                if (ch != null)
                {
                    ch.Dispose();
                }
            }
        }
        #endregion

        /// <summary>
        /// Restores the default colors. The labels must be set first, because the parameterless
        /// methods called afterwards read their colors from those labels. For example, the
        /// selected-panel label becomes (255, 255, 0, 0), and ClickPanelSelected then copies that
        /// color to panel previews 1, 3 and 5.
        /// </summary>
        private void btbResetColor_Click(object sender, EventArgs e)
        {
            // Every default is given with an alpha of 255, so all the reset colors are fully
            // opaque.
            this.lblNodeColor.BackColor = Color.FromArgb(255, 255, 255, 0);
            this.lblBeamColorValid.BackColor = Color.FromArgb(255, 0, 255, 0);
            this.lblBeamColorInvalid.BackColor = Color.FromArgb(255, 255, 0, 128);
            this.lblBeamColorNeutral.BackColor = Color.FromArgb(255, 255, 237, 241);
            this.lblBeamColorNearlyValid.BackColor = Color.FromArgb(255, 255, 127, 39);

            this.lblFixedJoinOutColor.BackColor = Color.FromArgb(255, 255, 255, 75);
            this.lblFixedJointColorIn.BackColor = Color.FromArgb(255, 0, 0, 255);
            this.lblMovJointColorIn.BackColor = Color.FromArgb(255, 0, 0, 255);
            this.lblMovJointColorOut.BackColor = Color.FromArgb(255, 255, 255, 75);

            this.lblPanelColorSelected.BackColor = Color.FromArgb(255, 255, 0, 0);
            this.lblPanelColorUnSelected.BackColor = Color.FromArgb(255, 150, 215, 250);

            this.lblPointLoadColorBack.BackColor = Color.FromArgb(255, 255, 255, 0);
            this.lblPointLoadColorPeak.BackColor = Color.FromArgb(255, 255, 255, 0);

            this.lblLineLoadColorArrowBack.BackColor = Color.FromArgb(255, 255, 255, 0);
            this.lblLineLoadColorPeak.BackColor = Color.FromArgb(255, 255, 255, 0);
            this.lblLineLoadColorBottom.BackColor = Color.FromArgb(255, 0, 0, 255);

            this.lblFixedSupportColorBottom.BackColor = Color.FromArgb(255, 10, 30, 50);
            this.lblSupportFixedColorTop.BackColor = Color.FromArgb(255, 255, 0, 0);
            this.lblSupportFixedColorMiddle.BackColor = Color.FromArgb(255, 255, 255, 75);
            this.lblSupportMovableColorBottom.BackColor = Color.FromArgb(255, 10, 30, 50);
            this.lblSupportMovableColorCircles.BackColor = Color.FromArgb(255, 0, 0, 255);
            this.lblSupportMovableColorMiddle.BackColor = Color.FromArgb(255, 255, 255, 75);
            this.lblSupportMovableColorTop.BackColor = Color.FromArgb(255, 255, 0, 0);

            // Brings each group of previews in line with the labels just reset. Without these
            // calls the labels would show the defaults while the previews kept their old colors.
            ClickPanelUnselected();
            ClickPanelSelected();
            ClickNode();
            ClickBeams();
            ClickJointOuter();
            ClickLoadsPeak();
            ClickArrowBack();
            ClickFixedJointInner();
            ClickMovableInner();
            ClickSupportBottom();
            ClickSupportMiddle();
            ClickSupportCircles();
            ClickSupportTop();
            ClickLineLoadsPeak();
            ClickLineLoadArrowBack();
            ClickMovJointOuter();
            ClickMovSupportBottom();
            ClickMovSupportMiddle();
            ClickMovSupportTop();
            ClickLineLoadBack();
            ClickBeamsValid();
            ClickBeamsNearlyValid();
            ClickBeamsInvalid();
            // A single redraw after all the updates, rather than one redraw per group.
            InvalidateControls();
        }
        #endregion

        /// <summary>
        /// Makes the element size the editable mesh input and locks the element-count box.
        /// </summary>
        private void velranexRadioButtonMeshElementSize_CheckedChanged(object sender, EventArgs e)
        {
            this.velranexNumericTextBoxMeshSize.Enabled = true;
            this.velranexNumericTextBoxMesNoElements.Enabled = false;
        }

        /// <summary>
        /// The opposite of the size handler: only the element-count box stays editable.
        /// </summary>
        private void velranexRadioButtonMeshElementsNo_CheckedChanged(object sender, EventArgs e)
        {
            this.velranexNumericTextBoxMeshSize.Enabled = false;
            this.velranexNumericTextBoxMesNoElements.Enabled = true;
        }

        /// <summary>
        /// Checks only columns with an index above 1, and lets empty or null values through. Any
        /// other entry must parse as a double once its separator has been normalized. If it does
        /// not, an error box is shown and the edit is cancelled, so the user stays in the cell.
        /// </summary>
        private void DataGridStaticMaterial_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // A translation helper is created for each validation and disposed at the end. Its
            // TransStatic calls each take a number and a default text.
            HN_Translation utils = new HN_Translation("WU_STATICS");
            if (e.ColumnIndex > 1 && e.FormattedValue != null && !e.FormattedValue.Equals(""))
            {
                string enteredText = e.FormattedValue as string;
                double value = 0;
                // The input goes through PrepareToParse so that both "2.5" and "2,5" are read with
                // the current culture's decimal separator.
                if (!double.TryParse(PrepareToParse(enteredText), out value))
                {
                    MessageBox.Show(utils.TransStatic(107, "__Enter numeric value"), utils.TransStatic(108, "__Error"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // Setting Cancel keeps the invalid value in the cell editor instead of
                    // committing it.
                    e.Cancel = true;
                }
            }
            utils.Dispose();
        }

        /// <summary>
        /// When the grid cannot convert a value, the matching cell of TableLcConf is set to DBNull.
        /// The grid's row and column indices are used directly as table indices, so the grid must
        /// line up with the table.
        /// </summary>
        private void DataGridStaticMaterial_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            this.dataSetLC.Tables["TableLcConf"].Rows[e.RowIndex][e.ColumnIndex] = DBNull.Value;
            // Cancel is left false, so the operation is not cancelled after the cell has been
            // cleared.
            e.Cancel = false;
        }

        /// <summary>
        /// Makes the absolute glazing position editable and disables the relative one, so only one
        /// of the two positions can be entered.
        /// </summary>
        private void rbStaticConfGlazingPosAbsolute_CheckedChanged(object sender, EventArgs e)
        {
            this.txtStaticConfGlazingPosAbsolute.Enabled = true;
            this.txtStaticConfGlazingPosRelative.Enabled = false;
        }

        /// <summary>
        /// The reverse of the absolute handler: the relative box is enabled and the absolute box is
        /// disabled.
        /// </summary>
        private void rbStaticConfGlazingPosRelative_CheckedChanged(object sender, EventArgs e)
        {
            this.txtStaticConfGlazingPosRelative.Enabled = true;
            this.txtStaticConfGlazingPosAbsolute.Enabled = false;
        }

        /// <summary>
        /// Converts every "." or every "," to the current culture's decimal separator, checking "."
        /// first. Under a culture that uses "," for decimals, "3.5" becomes "3,5". When both
        /// characters appear, only the dots are replaced, so "1.234,5" turns into "1,234,5". Text
        /// with neither character is returned unchanged.
        /// </summary>
        private string PrepareToParse(string toParse)
        {
            if (toParse.Contains("."))
            {
                string groupSeparator = ".";
                String decSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                return toParse.Replace(groupSeparator, decSeparator);
            }
            else if (toParse.Contains(","))
            {
                string groupSeparator = ",";
                String decSeparator = System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator;
                return toParse.Replace(groupSeparator, decSeparator);
            }

            return toParse;
        }


        /// <summary>
        /// Repaints the form when the tab control is clicked.
        /// </summary>
        private void tabContConfig_Click_1(object sender, EventArgs e)
        {
            Invalidate();
        }
    }
}
