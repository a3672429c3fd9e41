/*
 * Edits how a construction's panels are held in place: a top and bottom support type, shown only
 * for facades, and, for each panel, a count of intermediate supports with a grid of gap lengths
 * and support types. FromModel fills the controls from the shape's SupportFixation and turns
 * absolute distances into gaps. ToModel sums the gaps back into distances, and ModelIsValid checks
 * each gap against the panel length. Typing a support count resets that grid to evenly spaced
 * pinned supports, either after a 300 ms pause or when focus leaves. The _loadData flag is raised
 * during every programmatic fill so change handlers skip ResetCalculations, which otherwise pushes
 * the edit through the main controller and refreshes the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DevComponents.DotNetBar.Controls;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Presentation.StaticConstruction.Utilities;
using Presentation.StaticConstruction.View3d.Tool;
using Presentation.Winforms.Translation;

namespace Presentation.StaticConstruction.Dialog.Geometry
{
    public partial class SupportsFixationForm : UserControl
    {
        /// <summary>
        /// Receives ResetCalculation whenever a user edit changes the supports.
        /// </summary>
        private IGeometryForm _owner;
        /// <summary>
        /// Fixed at construction; it decides which panels and groups are visible and which model
        /// subclass ToModel and FromModel cast to.
        /// </summary>
        private ShapeType _shape;
        private Controller.StaticConstructionGeometryController _geometryController;
        private List<SupportType> _supportTypes;

        /// <summary>
        /// Shows errors for the two count text boxes; grid cells report errors through their own
        /// ErrorText instead.
        /// </summary>
        private ErrorProvider errorProvider;
        /// <summary>
        /// Length of each panel, used as the upper bound when validating gaps and as the span split
        /// evenly when a new support count is entered; it stays 0 until FromModel or an
        /// UpdateDimenstons method sets it.
        /// </summary>
        private double _panel1MaxValue;
        private double _panel2MaxValue;

        /// <summary>
        /// Raised while the code itself fills controls, so the TextChanged, CellValueChanged,
        /// CellEnter and highlight handlers ignore the events this causes.
        /// </summary>
        private bool _loadData;
        /// <summary>
        /// Set by a user edit of the matching count box and cleared only once that edit has been
        /// applied, so an invalid entry stays pending and is retried on the next pause or focus
        /// loss.
        /// </summary>
        private bool _tb1ValueChanged;
        private bool _tb2ValueChanged;

        #region Localizable strings -------------------------------------------

        /// <summary>
        /// Default texts that Translate replaces; they must be translated before the constructor
        /// builds the support type list and column headers, which copy them.
        /// </summary>
        private string _trNone = "__None";
        private string _trMove = "__Move";
        private string _trPinned = "__Pinned";
        private string _trSupportType = "__Support Type";
        private string _trDistances = "__Distances";

        private string _trNaN = "__Not a number";
        private string _trValueTooSmall = "__Value is too small";
        private string _trGreaterThanSize = "__Value greater then beam size";

        /// <summary>
        /// Replaces the designer texts and the localizable strings with translations from the
        /// STT_CSR group, passing the current text along with each message id. Both panel labels
        /// use message 51 and are told apart by a "1" or "2" suffix. The Begin and End calls
        /// bracket all lookups.
        /// </summary>
        private void Translate()
        {
            string lng = "STT_CSR";

            Translation tr = Translation.amadeusTranslationInterface;
            tr.Begin(lng);

            gbTopBottom.Text = tr.TranslateMessage(47, gbTopBottom.Text);
            lTop.Text = tr.TranslateMessage(48, lTop.Text);
            lBottom.Text = tr.TranslateMessage(49, lBottom.Text);

            gbIntermediate.Text = tr.TranslateMessage(50, gbIntermediate.Text);
            lPanel1.Text = tr.TranslateMessage(51, lPanel1.Text) + "1";
            lPanel2.Text = tr.TranslateMessage(51, lPanel2.Text) + "2";

            _trNone = tr.TranslateMessage(54, _trNone);
            _trMove = tr.TranslateMessage(55, _trMove);
            _trPinned = tr.TranslateMessage(56, _trPinned);

            _trSupportType = tr.TranslateMessage(57, _trSupportType);
            _trDistances = tr.TranslateMessage(58, _trDistances);

            _trNaN = tr.TranslateMessage(59, _trNaN);
            _trValueTooSmall = tr.TranslateMessage(185, _trValueTooSmall);
            _trGreaterThanSize = tr.TranslateMessage(61, _trGreaterThanSize);

            tr.End();
        }

        #endregion

        #region Constructor

        /// <summary>
        /// The constructor runs InitializeComponent and Translate first, so the controls exist and
        /// the support names are already translated when they are put into the data sources.
        /// </summary>
        public SupportsFixationForm(IGeometryForm owner, ShapeType shape, Controller.StaticConstructionGeometryController geometryController)
        {
            InitializeComponent();
            Translate();

            _owner = owner;
            _shape = shape;
            _geometryController = geometryController;
            // Keeps the SelectedIndexChanged events raised by setting the combo data sources below
            // from calling ResetCalculations while the form is still being built.
            _loadData = true;
            _panel1MaxValue = 0.0;
            _panel2MaxValue = 0.0;

            errorProvider = new ErrorProvider();
            errorProvider.BlinkRate = 100;

            // The grids stay hidden until a model or a support count gives them rows.
            GridViewPanel1.Hide();
            GridViewPanel2.Hide();

            // onePane and facade have a single panel, so they hide panel2 and then share the
            // twoPanes setup. Any shape not listed throws.
            switch (shape)
            {
                case (ShapeType.onePane):
                case (ShapeType.facade):
                    panel2.Hide();
                    goto case (ShapeType.twoPanes);

                default:
                    throw new Exception("SupportsFixationForm: Shape \"" + shape.ToString() + "\" not implemented");

                case (ShapeType.twoPanes):
                case (ShapeType.sloppedFacade):
                case (ShapeType.veranda):

                    // Each combo and column gets its own copy of this list. If they shared one
                    // data source, they would share a single currency position, so one selection
                    // would change the others.
                    _supportTypes = new List<SupportType>();
                    _supportTypes.Add(new SupportType(BeamLoadSupportType.None, _trNone));
                    _supportTypes.Add(new SupportType(BeamLoadSupportType.Move, _trMove));
                    _supportTypes.Add(new SupportType(BeamLoadSupportType.Pinned, _trPinned));

                    cbTop.DataSource = new List<SupportType>(_supportTypes); ;
                    cbTop.DisplayMember = "Name";
                    cbTop.ValueMember = "Type";

                    cbBottom.DataSource = new List<SupportType>(_supportTypes); ;
                    cbBottom.DisplayMember = "Name";
                    cbBottom.ValueMember = "Type";
                    // Only facades edit top and bottom supports; for every other shape the group
                    // is hidden and ToModel writes None for both.
                    if (shape == ShapeType.facade)
                    {
                        cbTop.SelectedValue = BeamLoadSupportType.Pinned;
                        cbBottom.SelectedValue = BeamLoadSupportType.Pinned;
                    }
                    else
                    {
                        gbTopBottom.Hide();
                    }

                    DataGridViewComboBoxExColumn support1 = new DataGridViewComboBoxExColumn();
                    support1.HeaderText = _trSupportType;
                    support1.DataSource = new List<SupportType>(_supportTypes);
                    support1.ValueMember = "Type";
                    support1.DisplayMember = "Name";
                    support1.DataPropertyName = "Type";
                    support1.Width = 120;
                    support1.DropDownStyle = ComboBoxStyle.DropDownList;

                    // The distance column is added first, so the gap text is cell 0 and the
                    // support type is cell 1; ToModel, CellValidate and AddGridValues rely on this
                    // order.
                    DataGridViewColumn dist1 = new DataGridViewColumn();
                    dist1.HeaderText = _trDistances;
                    dist1.CellTemplate = new DataGridViewTextBoxCell();
                    // Fills the grid's remaining width; with the designer width of 228 this is 228
                    // - 120 - 3 = 105 pixels.
                    dist1.Width = GridViewPanel1.Width - support1.Width - 3;

                    GridViewPanel1.RowHeadersVisible = false;
                    GridViewPanel1.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
                    // Scroll bars are turned off and the grid height is grown row by row instead,
                    // so every support row is always visible.
                    GridViewPanel1.ScrollBars = ScrollBars.None;
                    GridViewPanel1.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
                    GridViewPanel1.Columns.Add(dist1);
                    GridViewPanel1.Columns.Add(support1);
                    GridViewPanel1.EditingControlShowing += GridViewPanel_EditingControlShowing;

                    DataGridViewComboBoxExColumn support2 = new DataGridViewComboBoxExColumn();
                    support2.HeaderText = _trSupportType;
                    support2.DataSource = new List<SupportType>(_supportTypes);
                    support2.ValueMember = "Type";
                    support2.DisplayMember = "Name";
                    support2.DataPropertyName = "Type";
                    support2.Width = 120;
                    support2.DropDownStyle = ComboBoxStyle.DropDownList;

                    DataGridViewColumn dist2 = new DataGridViewColumn();
                    dist2.HeaderText = _trDistances;
                    dist2.CellTemplate = new DataGridViewTextBoxCell();
                    dist2.Width = GridViewPanel2.Width - support2.Width - 3;

                    GridViewPanel2.RowHeadersVisible = false;
                    GridViewPanel2.RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing;
                    GridViewPanel2.ScrollBars = ScrollBars.None;
                    GridViewPanel2.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.False;
                    GridViewPanel2.Columns.Add(dist2);
                    GridViewPanel2.Columns.Add(support2);
                    GridViewPanel2.EditingControlShowing += GridViewPanel_EditingControlShowing;

                    // Focus loss applies a typed support count immediately; tb_TextChanged applies
                    // it after a pause.
                    tbPanel1.LostFocus += TbPanel1_LostFocus;
                    tbPanel2.LostFocus += TbPanel2_LostFocus;

                    _loadData = false;

                    break;
            }
        }

        #endregion

        #region Model IO functions

        ///<summary>Validates all gridView cell values and other input</summary>
        ///<param name="cellsOnly">if true, only the cells will be validated, not the panel split inputs</param>
        public bool ModelIsValid(bool cellsOnly = false)
        {
            bool isValid = true;

            foreach (DataGridViewRow row in GridViewPanel1.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (!CellValidate(GridViewPanel1, cell, _panel1MaxValue))
                    {
                        isValid = false;
                    }
                }
            }

            foreach (DataGridViewRow row in GridViewPanel2.Rows)
            {
                foreach (DataGridViewCell cell in row.Cells)
                {
                    if (!CellValidate(GridViewPanel2, cell, _panel2MaxValue))
                    {
                        isValid = false;
                    }
                }
            }

            if (cellsOnly)
            {
                return isValid;
            }

            // Clears old text-box errors before rechecking; cell errors are reset by CellValidate
            // itself.
            errorProvider.Clear();

            if (!FormValidationHelper.IsNumberTextBoxValid(errorProvider, tbPanel1, 0, double.MaxValue, false))
            {
                isValid = false;
            }

            if (!FormValidationHelper.IsNumberTextBoxValid(errorProvider, tbPanel2, 0, double.MaxValue, false))
            {
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Writes the form into the model's SupportFixation. The model must be the subclass that
        /// matches _shape. The top and bottom types come from the combos for facades and are forced
        /// to None otherwise. The grid rows are read from the last row up, adding each gap to a
        /// running total. For example, gaps "30", "20", "50" in rows 0 to 2 give distance 50 for
        /// row 2, 70 for row 1 and 100 for row 0. Each support's id is its row index plus 100 for
        /// panel 1 or 200 for panel 2, which is the id the CellBeginEdit handlers highlight.
        /// </summary>
        public void ToModel(ShapeModel model)
        {
            StaticSupportsFixations frame = null;

            switch (_shape)
            {
                case (ShapeType.onePane):
                    frame = (model as OnePaneModel).SupportFixation;
                    break;

                case (ShapeType.twoPanes):
                    frame = (model as TwoPanesModel).SupportFixation;
                    break;

                case (ShapeType.facade):
                    frame = (model as FacadeModel).SupportFixation;
                    break;

                case (ShapeType.sloppedFacade):
                    frame = (model as SloppedFacadeModel).SupportFixation;
                    break;

                case (ShapeType.veranda):
                    frame = (model as VerandaModel).SupportFixation;
                    break;

                default:
                    throw new Exception("SupportsFixationForm.ToModel : ShapeType not implemented");
            }

            if (_shape == ShapeType.facade)
            {
                frame.TopSupportsType = (BeamLoadSupportType)cbTop.SelectedValue;
                frame.BottomSupportsType = (BeamLoadSupportType)cbBottom.SelectedValue;
            }
            else
            {
                frame.TopSupportsType = BeamLoadSupportType.None;
                frame.BottomSupportsType = BeamLoadSupportType.None;
            }

            List<StaticInternalSupportFixation> panel1 = new List<StaticInternalSupportFixation>();
            List<StaticInternalSupportFixation> panel2 = new List<StaticInternalSupportFixation>();

            double distance = 0.0;
            for (int i = GridViewPanel1.Rows.Count - 1; i >= 0; --i)
            {
                DataGridViewRow row = GridViewPanel1.Rows[i];
                // Gap cells hold strings, as written by AddGridValues, which is why they are cast
                // with "as string" before parsing.
                distance = distance + Double.Parse(row.Cells[0].Value as string);

                panel1.Add(new StaticInternalSupportFixation(
                    (BeamLoadSupportType)row.Cells[1].Value,
                    distance,
                    row.Index + 100));
            }

            // The running total restarts for the second panel, so its distances are measured from
            // its own start.
            distance = 0.0;
            for (int i = GridViewPanel2.Rows.Count - 1; i >= 0; --i)
            {
                DataGridViewRow row = GridViewPanel2.Rows[i];
                distance = distance + Double.Parse(row.Cells[0].Value as string);

                panel2.Add(new StaticInternalSupportFixation(
                    (BeamLoadSupportType)row.Cells[1].Value,
                    distance,
                    row.Index + 200));
            }

            frame.Panel1InternalSupports = panel1;
            frame.Panel2InternalSupports = panel2;
        }

        /// <summary>
        /// Rebuilds the form from the model, which reverses ToModel. It derives each panel's
        /// maximum length, which is the hypotenuse of height and width for sloped panels and the
        /// plain height for vertical ones. It sorts the supports by distance, turns them into gaps
        /// and adds the gaps in reverse order, so the last row holds the support nearest distance
        /// 0. For example, distances 50, 70 and 100 give gaps 50, 20, 30, which become rows 30, 20,
        /// 50; ToModel turns these back into 50, 70 and 100.
        /// </summary>
        public void FromModel(ShapeModel model)
        {
            _loadData = true;
            SuspendLayout();

            GridViewPanel1.Rows.Clear();
            GridViewPanel2.Rows.Clear();
            // Grid heights restart at the header height because AddGridValues adds one row height
            // per row.
            GridViewPanel1.Height = GridViewPanel1.ColumnHeadersHeight;
            GridViewPanel2.Height = GridViewPanel2.ColumnHeadersHeight;

            StaticSupportsFixations fixation = null;
            List<StaticInternalSupportFixation> panel1;
            List<StaticInternalSupportFixation> panel2;

            List<Tuple<double, BeamLoadSupportType>> tempList;
            double distance;

            switch (_shape)
            {
                case (ShapeType.onePane):
                    OnePaneModel m1 = model as OnePaneModel;
                    // Panel length as the hypotenuse: for example, Height 300 and B 400 give
                    // sqrt(90000 + 160000) = 500.
                    _panel1MaxValue = Math.Sqrt(m1.Height * m1.Height + m1.B * m1.B);

                    fixation = m1.SupportFixation;
                    break;

                case (ShapeType.twoPanes):
                    TwoPanesModel m2 = model as TwoPanesModel;
                    _panel1MaxValue = Math.Sqrt(m2.H1 * m2.H1 + m2.B1 * m2.B1);
                    _panel2MaxValue = Math.Sqrt(m2.H2 * m2.H2 + m2.B2 * m2.B2);

                    fixation = m2.SupportFixation;
                    break;

                case (ShapeType.facade):
                    FacadeModel m3 = model as FacadeModel;
                    _panel1MaxValue = m3.Height;

                    fixation = m3.SupportFixation;
                    break;

                case (ShapeType.sloppedFacade):
                    SloppedFacadeModel m4 = model as SloppedFacadeModel;
                    _panel1MaxValue = Math.Sqrt(m4.H1 * m4.H1 + m4.B * m4.B);
                    _panel2MaxValue = m4.H2;

                    fixation = m4.SupportFixation;
                    break;

                case (ShapeType.veranda):
                    VerandaModel m5 = model as VerandaModel;
                    _panel1MaxValue = Math.Sqrt(m5.H1 * m5.H1 + m5.B * m5.B);
                    _panel2MaxValue = m5.H2;

                    fixation = m5.SupportFixation;
                    break;
            }

            cbTop.SelectedValue = fixation.TopSupportsType;
            cbBottom.SelectedValue = fixation.BottomSupportsType;

            panel1 = fixation.Panel1InternalSupports;
            panel2 = fixation.Panel2InternalSupports;

            // These writes happen while _loadData is set, so the count boxes do not mark
            // themselves as changed and the grids are not reset to even spacing.
            tbPanel1.Text = panel1.Count.ToString();
            tbPanel2.Text = panel2.Count.ToString();

            if (panel1.Count == 0)
            {
                GridViewPanel1.Hide();
            }
            else
            {
                GridViewPanel1.Show();
            }

            if (panel2.Count == 0)
            {
                GridViewPanel2.Hide();
            }
            else
            {
                GridViewPanel2.Show();
            }

            tempList = new List<Tuple<double, BeamLoadSupportType>>();
            distance = 0.0;
            foreach (StaticInternalSupportFixation item in panel1.OrderBy(x => x.Distance))
            {
                tempList.Add(new Tuple<double, BeamLoadSupportType>(item.Distance - distance, item.Type));
                distance = item.Distance;
            }

            for (int i = tempList.Count - 1; i >= 0; --i)
            {
                AddGridValues(GridViewPanel1, tempList[i].Item1, tempList[i].Item2);
            }

            tempList.Clear();
            distance = 0.0;
            foreach (StaticInternalSupportFixation item in panel2.OrderBy(x => x.Distance))
            {
                tempList.Add(new Tuple<double, BeamLoadSupportType>(item.Distance - distance, item.Type));
                distance = item.Distance;
            }

            for (int i = tempList.Count - 1; i >= 0; --i)
            {
                AddGridValues(GridViewPanel2, tempList[i].Item1, tempList[i].Item2);
            }

            // _loadData is cleared only after ResumeLayout, so layout events raised while rows are
            // added are still ignored.
            ResumeLayout();

            _loadData = false;
        }

        /// <summary>
        /// Used when the 2D dimensions change. It sets panel 1's maximum length to the given height
        /// and clears its supports back to a count of 0, all under _loadData so no recalculation is
        /// triggered.
        /// </summary>
        public void UpdateDimenstons2D(double panelHeight)
        {
            _loadData = true;
            SuspendLayout();

            tbPanel1.Text = "0";
            GridViewPanel1.Rows.Clear();
            GridViewPanel1.Height = GridViewPanel1.ColumnHeadersHeight;
            _panel1MaxValue = panelHeight;

            ResumeLayout();
            _loadData = false;
        }

        /// <summary>
        /// A panel2Height of -1 means there is a single panel, so panel 2 is left untouched. A
        /// panel2Depth of -1 means panel 2 is vertical, so its length is the height alone.
        /// Otherwise each length is the hypotenuse of height and depth; for example, height 600 and
        /// depth 800 give 1000. Each affected panel is cleared back to a support count of 0.
        /// </summary>
        public void UpdateDimenstons3D(double panel1Height, double panel1Depth, double panel2Height = -1, double panel2Depth = -1)
        {
            _loadData = true;
            SuspendLayout();

            bool isTwoPanes = true;
            if (panel2Height == -1)
            {
                isTwoPanes = false;
            }

            tbPanel1.Text = "0";
            GridViewPanel1.Rows.Clear();
            GridViewPanel1.Height = GridViewPanel1.ColumnHeadersHeight;
            _panel1MaxValue = Math.Sqrt(panel1Height * panel1Height + panel1Depth * panel1Depth);

            if (isTwoPanes)
            {
                tbPanel2.Text = "0";
                GridViewPanel2.Rows.Clear();
                GridViewPanel2.Height = GridViewPanel2.ColumnHeadersHeight;
                if (panel2Depth == -1)
                {
                    _panel2MaxValue = panel2Height;
                }
                else
                {
                    _panel2MaxValue = Math.Sqrt(panel2Height * panel2Height + panel2Depth * panel2Depth);
                }
            }

            ResumeLayout();
            _loadData = false;
        }

        /// <summary>
        /// Propagates a user edit, and does nothing while _loadData is set. It removes supports
        /// that the support edit tool reports as not on the circuit, when that tool exists, and
        /// tells the owner to reset its calculation. It then pushes the dialog into the model,
        /// refreshes from the native model, commits the framework changes and updates the view, in
        /// that order.
        /// </summary>
        private void ResetCalculations()
        {
            if (!_loadData)
            {
                MultiToolHelper.GetSupportEditTool(_geometryController.MainController.ViewToolsManager)?.RemoveAllSupportsNotOnCircuit();
                _owner.ResetCalculation();
                _geometryController.MainController.UpdateToModel();
                _geometryController.MainController.UpdateViewFromNative(false);
                _geometryController.MainController.Model.Framework.CommitChanges();
                _geometryController.MainController.UpdateView();
            }
        }
        #endregion

        #region Eventhandler

        #region Control Input

        /// <summary>
        /// Appends one row with the gap as text in cell 0 and the support type in cell 1, then
        /// grows the grid by that row's height so it stays fully visible without scroll bars.
        /// </summary>
        private void AddGridValues(DataGridView gridView, double position, BeamLoadSupportType support)
        {
            gridView.Rows.Add();
            var row = gridView.Rows[gridView.Rows.Count - 1];

            row.Cells[0].Value = position.ToString();
            row.Cells[1].Value = support;

            gridView.Height = gridView.Height + row.Height;
        }

        ///<summary>Validate number input</summary>
        private void tb_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Drops any key that FormValidationHelper.IsInteger rejects, so the count boxes accept
            // only what that helper allows for whole numbers.
            if (!FormValidationHelper.IsInteger(e))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Waits until typing pauses: it records the text length, waits 300 ms and acts only if the
        /// length is unchanged. It then applies the pending count through the matching LostFocus
        /// handler, checking panel 1's flag first. A change that keeps the same length, such as
        /// replacing one digit, also counts as settled.
        /// </summary>
        private async void tb_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = (TextBox)sender;
            int startLength = tb.Text.Length;

            // The continuation of this async void handler resumes on the UI thread, so the
            // controls can be touched after the await.
            await System.Threading.Tasks.Task.Delay(300);

            if (startLength == tb.Text.Length)
            {
                if (_tb1ValueChanged)
                {
                    TbPanel1_LostFocus(sender, e);
                }
                else if (_tb2ValueChanged)
                {
                    TbPanel2_LostFocus(sender, e);
                }
            }
        }

        ///<summary>Is valid signal for tbPanel_LostFocus</summary>
        private void tbPanel1_TextChanged(object sender, EventArgs e)
        {
            if (!_loadData)
            {
                _tb1ValueChanged = true;
            }
        }

        ///<summary>Is valid signal for tbPanel_LostFocus</summary>
        private void tbPanel2_TextChanged(object sender, EventArgs e)
        {
            if (!_loadData)
            {
                _tb2ValueChanged = true;
            }
        }

        ///<summary>Resets Gridview if input is valid</summary>
        private void TbPanel1_LostFocus(object sender, EventArgs e)
        {
            // Applies a new support count only when the user changed it, no fill is in progress,
            // and the count is between 0 and a tenth of the panel length; for example, a panel of
            // 2000 allows at most 200 supports.
            if (_tb1ValueChanged
                && !_loadData
                && FormValidationHelper.IsNumberTextBoxValid(errorProvider, tbPanel1, 0, _panel1MaxValue / 10)
                )
            {
                _tb1ValueChanged = false;
                // _loadData stays set while the rows are rebuilt, so CellValueChanged does not
                // validate and recalculate once per added row.
                _loadData = true;
                SuspendLayout();
                GridViewPanel1.Rows.Clear();
                // Height starts at 0 rather than the header height because the header height is
                // added back after RefreshLayout below.
                GridViewPanel1.Height = 0;
                int panelSplit = int.Parse(tbPanel1.Text);
                if (panelSplit == 0)
                {
                    GridViewPanel1.Hide();
                }
                else
                {
                    GridViewPanel1.Show();
                }

                // Spreads the supports evenly: n supports split the panel into n + 1 equal gaps,
                // rounded to whole units. For example, 1000 with 3 supports gives gaps of 250,
                // which put the supports at 250, 500 and 750. With 2 supports, 333.33 rounds to
                // 333, so the last stretch to the panel end is 334.
                double newRowSize = _panel1MaxValue / (panelSplit + 1f);
                newRowSize = Math.Round(newRowSize);

                for (int i = 0; i < panelSplit; ++i)
                {
                    AddGridValues(GridViewPanel1, newRowSize, BeamLoadSupportType.Pinned);
                }

                ResumeLayout();
                _geometryController.MainController.RefreshLayout();
                GridViewPanel1.Height = GridViewPanel1.Height + GridViewPanel1.ColumnHeadersHeight;
                _loadData = false;
                // Called after _loadData is cleared, because ResetCalculations does nothing while
                // it is set.
                ResetCalculations();
            }
        }

        ///<summary>Resets Gridview and refreshes if input is valid</summary>
        private void TbPanel2_LostFocus(object sender, EventArgs e)
        {
            // Same as TbPanel1_LostFocus for the second panel, bounded by a tenth of
            // _panel2MaxValue.
            if (_tb2ValueChanged
                && !_loadData
                && FormValidationHelper.IsNumberTextBoxValid(errorProvider, tbPanel2, 0, _panel2MaxValue / 10)
                )
            {
                _tb2ValueChanged = false;
                _loadData = true;
                SuspendLayout();
                GridViewPanel2.Rows.Clear();
                GridViewPanel2.Height = 0;
                int panelSplit = int.Parse(tbPanel2.Text);
                if (panelSplit == 0)
                {
                    GridViewPanel2.Hide();
                }
                else
                {
                    GridViewPanel2.Show();
                }

                double newRowSize = _panel2MaxValue / (panelSplit + 1f);
                newRowSize = Math.Round(newRowSize);

                for (int i = 0; i < panelSplit; ++i)
                {
                    AddGridValues(GridViewPanel2, newRowSize, BeamLoadSupportType.Pinned);
                }

                ResumeLayout();
                _geometryController.MainController.RefreshLayout();
                GridViewPanel2.Height = GridViewPanel2.Height + GridViewPanel2.ColumnHeadersHeight;
                _loadData = false;
                ResetCalculations();
            }
        }

        /// <summary>Trigger to start editing cell when selected</summary>
        private void GridView_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            // Header cells report index -1 and are skipped, as are cells entered while rows are
            // being filled.
            if (e.RowIndex == -1 || e.ColumnIndex == -1 || _loadData)
            {
                return;
            }

            DataGridView gridView = sender as DataGridView;

            // Starts editing as soon as a cell is entered, selecting all its text. For a support
            // type cell it also opens the drop-down, so one click is enough to choose a value.
            gridView.BeginEdit(true);

            if (gridView.Columns[e.ColumnIndex] is DataGridViewComboBoxExColumn)
            {
                (gridView.EditingControl as ComboBoxEx).DroppedDown = true;
            }
        }

        ///<summary>Validate table cells</summary>
        private void GridView_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Only user edits are handled. Any invalid cell in either grid blocks the
            // recalculation and leaves its error text visible until it is corrected.
            if (!_loadData)
            {
                if (ModelIsValid(true))
                {
                    ResetCalculations();
                }
            }
        }

        ///<summary>Validate a table cell value and sets the Errortext if not valid. Returns if cellt is valid </summary>
        private bool CellValidate(DataGridView dataGrid, DataGridViewCell cell, double gridMaxValue, DataGridViewCellValidatingEventArgs e = null)
        {
            // Checks only the gap column; support type cells are always valid. A gap may not
            // exceed the panel length minus the gaps in the rows below it, because those rows lie
            // nearer distance 0. For example, with a length of 1000 and rows 1 and 2 holding 300
            // and 200, row 0 may be at most 500. Below-row values that do not parse are not
            // subtracted. The value must also parse and be at least 1.
            if (cell.ColumnIndex == 0)
            {
                double parsedDbl;
                double currentMaxValue = gridMaxValue;

                for (int i = cell.RowIndex + 1; i < dataGrid.RowCount; ++i)
                {
                    if (Double.TryParse(dataGrid.Rows[i].Cells[0].Value as string, out parsedDbl))
                    {
                        currentMaxValue = currentMaxValue - parsedDbl;
                    }
                }

                string cellText;

                // During a validating event the pending edited text is checked; otherwise the
                // cell's current formatted value is used.
                if (e != null)
                {
                    cellText = e.FormattedValue as string;
                }
                else
                {
                    cellText = cell.FormattedValue as string;
                }

                if (!Double.TryParse(cellText, out parsedDbl))
                {
                    cell.ErrorText = _trNaN;
                    return false;
                }
                else if (parsedDbl < 1)
                {
                    cell.ErrorText = _trValueTooSmall;
                    return false;
                }
                else if (parsedDbl > currentMaxValue)
                {
                    cell.ErrorText = _trGreaterThanSize;
                    return false;
                }
                else
                {
                    cell.ErrorText = string.Empty;
                }
            }

            return true;
        }

        /// <summary>Prevents Enter key default Button event function</summary>
        private void GridView_KeyDown(object sender, KeyEventArgs e)
        {
            Keys key = e.KeyData;
            // Swallows Return so that pressing Enter in a grid does not reach an enclosing form's
            // default button.
            if (key == Keys.Return)
                e.Handled = true;
        }

        /// <summary>Prevents scrolling</summary>
        private void GridView_Scroll(object sender, ScrollEventArgs e)
        {
            // Keeps the scroll position fixed, since the grid is sized to show all rows.
            e.NewValue = e.OldValue;
        }

        /// <summary>
        /// Called for both edge combos; it has no effect during construction or loading because
        /// ResetCalculations checks _loadData.
        /// </summary>
        private void cb_SelectedIndexChanged(object sender, EventArgs e)
        {
            ResetCalculations();
        }
        #endregion

        #region Mouseover

        /// <summary>
        /// Returns false when the row or column index is at or beyond the count; otherwise returns
        /// the cell through the out parameter.
        /// </summary>
        private bool TryGetGridCell(DataGridView gridView, int row, int column, out DataGridViewCell cell)
        {
            cell = null;

            if (row >= gridView.RowCount)
            {
                return false;
            }

            DataGridViewRow dataGridRow = gridView.Rows[row];

            if (column >= dataGridRow.Cells.Count)
            {
                return false;
            }

            cell = dataGridRow.Cells[column];

            return true;
        }

        /// <summary>
        /// Highlights the support being edited, using the same id ToModel gives that row.
        /// </summary>
        private void GridViewPanel1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            HighlightSupportsRow(e.RowIndex + 100); //1. Das passt offset 100 zu beginn des generierens
        }

        private void GridViewPanel2_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {
            HighlightSupportsRow(e.RowIndex + 200); //2. Das passt offset 200 zu beginn des generierens
        }

        /// <summary>
        /// Asks the support edit tool to highlight the supports with this id. If the geometry edit
        /// multi tool, its SupportsEdit element or the SupportEditTool cast is missing, nothing
        /// happens.
        /// </summary>
        private void HighlightSupportsRow(int rowId)
        {
            if (_loadData)
            {
                return;
            }

            MultiTool multiTool = _geometryController.MainController.ViewToolsManager.GetTool(ViewToolType.geometryEdit) as MultiTool;
            MultiToolElement activeTool;

            if (multiTool != null)
            {
                if (multiTool.Tools.TryGetValue(MultiToolElementType.SupportsEdit, out activeTool))
                {
                    SupportEditTool supportTool = activeTool as SupportEditTool;
                    if (supportTool != null)
                    {
                        supportTool.HighlightSupportsRow(rowId);
                    }
                }
            }
        }

        /// <summary>
        /// When focus leaves a grid while the geometry edit tool is active, it clears the highlight
        /// by passing -1. That id matches no row, since row ids start at 100.
        /// </summary>
        private void GridViewPanel_Leave(object sender, EventArgs e)
        {
            if (_loadData)
            {
                return;
            }

            var viewToolManager = _geometryController.MainController.ViewToolsManager;
            if (viewToolManager.GetActiveToolType() != ViewToolType.geometryEdit)
            {
                return;
            }

            var multiTool = viewToolManager.GetTool(ViewToolType.geometryEdit) as MultiTool;
            if (multiTool == null)
            {
                return;
            }

            MultiToolElement activeTool;
            if (!multiTool.Tools.TryGetValue(MultiToolElementType.SupportsEdit, out activeTool))
            {
                return;
            }

            SupportEditTool suppEditTool = activeTool as SupportEditTool;
            if (suppEditTool != null)
            {
                suppEditTool.HighlightSupportsRow(-1);
            }
        }

        private void GridViewPanel_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridView gridView = sender as DataGridView;
            if (gridView == null)
            {
                return;
            }

            // Commits a combo choice right away, so CellValueChanged and the recalculation run on
            // selection rather than when the cell is left. It then restarts editing so the combo
            // stays open for editing.
            if (gridView.CurrentCell is DataGridViewComboBoxCell && gridView.IsCurrentCellDirty)
            {
                gridView.CommitEdit(DataGridViewDataErrorContexts.Commit);
                gridView.BeginEdit(true);
            }
        }

        /// <summary>
        /// DataGridView reuses its editing controls, so each handler is removed before it is added;
        /// this keeps the handler from firing more than once per change. The combo's Tag holds the
        /// grid and the item selected when editing began, and the text box's Tag holds the grid.
        /// </summary>
        private void GridViewPanel_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is ComboBox)
            {
                ComboBox cb = e.Control as ComboBox;
                cb.Tag = new Tuple<DataGridView, object>(sender as DataGridView, cb.SelectedItem);
                cb.SelectionChangeCommitted -= ComboBox_SelectionChangeCommitted;
                cb.SelectionChangeCommitted += ComboBox_SelectionChangeCommitted;
            }

            if (e.Control is TextBox)
            {
                TextBox tb = e.Control as TextBox;
                tb.Tag = sender;
                tb.TextChanged -= TextBox_TextChanged;
                tb.TextChanged += TextBox_TextChanged;
            }
        }

        private async void ComboBox_SelectionChangeCommitted(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return;
            }
            Tuple<DataGridView, object> tag = comboBox.Tag as Tuple<DataGridView, object>;

            // The short delay lets the current event finish before the selection is compared.
            await System.Threading.Tasks.Task.Delay(1);

            // Acts only when the choice differs from the one at the start of editing, no fill is
            // in progress and all cells are valid. It then toggles the combo off and on and
            // restarts editing on the grid without selecting the text.
            if (tag != null
                && tag.Item2 != comboBox.SelectedItem
                && !_loadData
                && ModelIsValid(true))
            {
                comboBox.Enabled = false;
                comboBox.Enabled = true;
                tag.Item1.BeginEdit(false);
            }
        }

        /// <summary>
        /// For a gap cell being typed into, it waits until typing pauses: text that is not a whole
        /// number is ignored, and after 300 ms with an unchanged length the text box is toggled off
        /// and on and editing restarts on the grid.
        /// </summary>
        private async void TextBox_TextChanged(object sender, EventArgs e)
        {
            TextBox tb = sender as TextBox;
            if (tb == null)
            {
                return;
            }

            int number;
            if (!Int32.TryParse(tb.Text, out number))
            {
                return;
            }
            int startLength = tb.Text.Length;

            DataGridView gridView = tb.Tag as DataGridView;

            await System.Threading.Tasks.Task.Delay(300);

            if (startLength == tb.Text.Length)
            {
                tb.Enabled = false;
                tb.Enabled = true;
                gridView.BeginEdit(false);
            }
        }
        #endregion

        #endregion

        /// <summary>
        /// Item shown in the edge combos and the support column; binding reads Name for display and
        /// Type as the value, through the public properties named in DisplayMember and ValueMember.
        /// </summary>
        private class SupportType
        {
            public string Name { get; set; }
            public BeamLoadSupportType Type { get; set; }

            public SupportType(BeamLoadSupportType type, string name)
            {
                Name = name;
                Type = type;
            }
        }
    }
}
