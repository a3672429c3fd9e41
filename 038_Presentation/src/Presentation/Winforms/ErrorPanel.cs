using Kernel.dotnet;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Presentation.Winforms
{
    /// <summary>
    /// Arguments of ErrorSelectAt object.
    /// </summary>
    public class ErrorSelectedEventArgs : EventArgs
    {
        /// <summary>
        /// Error to get
        /// </summary>
        public Error Error { get; private set; }
        /// <summary>
        /// Create arguments for the ErrorSelectedAt event.
        /// </summary>
        /// <param name="error"></param>
        public ErrorSelectedEventArgs(Error error)
        {
            // Can be null. The panel raises the event with no error when the object filter shows
            // all objects or leaves no rows.
            Error = error;
        }
    }
    /// <summary>
    /// Control that displays of error elements.
    /// </summary>
    public partial class ErrorPanel : UserControl
    {
        /// <summary>
        /// This object contains all the errors that should be displayed in this ErrorPanel.
        /// </summary>
        private List<Error> errors;

        /// <summary>
        /// Yet another collecion of errors, but this one is filtered by the combo and check buttons.
        /// </summary>
        private List<Error> filteredErrors;

        /// <summary>
        /// Allow to hide or display the combobox that allow to filter errors per Object.
        /// </summary>
        private bool _showFilterList = true;
        /// <summary>
        /// Tells if the box contains a combobox containing filtering options.
        /// </summary>
        public bool ShowFilterList
        {
            get
            {
                return _showFilterList;
            }
            set
            {
                _showFilterList = value;
                // Hiding the combobox does not disable it. Filter still reads its selection, which
                // the Errors and Objects setters reset to All Objects.
                cb_selected.Visible = _showFilterList;
            }
        }

        /// <summary>
        /// Allow to hide or display the close button.
        /// </summary>
        private bool _hideClose = true;
        /// <summary>
        /// Tells if the panel contains a close button.
        /// </summary>
        public bool HideClose
        {
            get { return _hideClose; }
            set {
                _hideClose = value;
                // The flag is inverted: true hides the button and false shows it.
                btnClose.Visible = !_hideClose;
            }
        }

        /// <summary>
        /// <para>This event triggers everytime someone selects an error.</para>
        /// </summary>
        public event EventHandler<ErrorSelectedEventArgs> OnErrorSelected;
        /// <summary>
        /// Raised by the close button with null arguments, so handlers must not read the EventArgs.
        /// </summary>
        public event EventHandler<EventArgs> OnCloseCalled;

        /// <summary>
        /// This object contains all the errors.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Error> Errors
        {
            get
            {
                return errors;
            }
            set
            {
                // The list is stored by reference, not copied, so Clear later empties this same
                // list. A null value throws in UpdateIcons.
                errors = value;
                // Icons are set before Filter binds the grid, so every row shows its severity
                // image.
                UpdateIcons();
                // keys holds each distinct object id that raised at least one error. It must be
                // rebuilt before UpdateCombobox, which lists only objects found here.
                keys.Clear();
                foreach(Error err in errors)
                {
                    if (!keys.Contains(err.OId))
                        keys.Add(err.OId);
                }
                // Rebuilding the combobox re-selects row 0, which raises SelectedIndexChanged.
                // Hosts therefore get OnErrorSelected with a null error on every assignment.
                UpdateCombobox();
                Filter();

                // Any object filter chosen before the list was replaced is dropped.
                cb_selected.SelectedIndex = 0;
            }
        }
        /// <summary>
        /// Limits of objects stored in the panel.
        /// First string is the name of the objects, ObjectId is obviously the id and int is the object mode.
        /// </summary>
        private List<Tuple<string, ObjectId, int>> objects = new List<Tuple<string, ObjectId, int>>();
        /// <summary>
        /// List of objects from which errors have been spawned.
        /// Differs from 'objects' by the fact that it categories id by object type rather than by entities.
        /// </summary>
        private SortedSet<ObjectId> keys = new SortedSet<ObjectId>();
        /// <summary>
        /// <para>List of objects in which the panel is active. For ex.: Entities, views, model reports, etc...</para>
        /// <para>The tuple's string argument is the caption displayed in the combobox.</para>
        /// <para>ObjectId is simply its ID</para>
        /// <para>int is ObjectMode's int value (only needed by click events from our grid)</para>
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<Tuple<string, ObjectId, int>> Objects
        {
            get { return objects; }
            set
            {
                // A null list throws in UpdateCombobox. Entries whose id has no error are kept
                // here but not listed, so assigning Objects before or after Errors gives the same
                // combobox.
                objects = value; 
                cb_selected.Items.Clear();
                UpdateCombobox();
                Filter();

                cb_selected.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Create a form that displays errors.
        /// </summary>
        public ErrorPanel()
        {
            // Starts empty so that Filter and Clear can run before Errors is assigned.
            errors = new List<Error>();
            InitializeComponent();
            Translate();
        }

        /// <summary>
        /// Removes all the errors already displayed from the panel.
        /// </summary>
        public void Clear()
        {
            // Empties the list the host assigned to Errors, not a copy. The grid is rebound only
            // through the SelectedIndexChanged raised when UpdateCombobox re-selects row 0.
            errors.Clear();
            keys.Clear();
            UpdateCombobox();
            cb_selected.SelectedIndex = 0;
        }
        /// <summary>
        /// Translates all fixed texts of the shell.
        /// </summary>
        private void Translate()
        {
            // Skipped in the designer so that no HN_Localization is created there, and the
            // designer texts stay.
            if (LicenseManager.UsageMode != LicenseUsageMode.Designtime)
            {
                //translate
                HN_Localization localization = new HN_Localization("ERR_PANEL");
                cb_errors.Text = localization.Translate((int)ERR_PANEL_ELEMENT.EP_CHECKBOX_ERR, "Errors", new object[] { });
                cb_warning.Text = localization.Translate((int)ERR_PANEL_ELEMENT.EP_CHECKBOX_WAR, "Warnings", new object[] { });
                cb_messages.Text = localization.Translate((int)ERR_PANEL_ELEMENT.EP_CHECKBOX_MSG, "Messages", new object[] { });
                localization.Dispose();
            }
        }

        /// <summary>
        /// This method intializes the icons of each errors according to its severity.
        /// </summary>
        private void UpdateIcons()
        {
            // Errors of any other type keep whatever Icon they already had.
            foreach (var item in Errors)
            {
                switch (item.Type)
                {
                    case ErrorType.ERROR:
                        item.Icon = Properties.Resources.Error_24;
                        break;
                    case ErrorType.WARNING:
                        item.Icon = Properties.Resources.Exclamation_Mark_24;
                        break;
                    case ErrorType.MESSAGE:
                        item.Icon = Properties.Resources.Message_24;
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// <para>Filters what will be displayed in the grid depending on the combobox selection and the checkbox states.</para>
        /// </summary>
        private void Filter()
        {
            if (errors != null)
            {
                int errorCount = 0;
                int warnCount = 0;
                int msgCount = 0;
                //count errors, messages and warnings
                foreach (var item in Errors)
                {
                    switch (item.Type)
                    {
                        case ErrorType.ERROR:
                            errorCount++;
                            break;
                        case ErrorType.WARNING:
                            warnCount++;
                            break;
                        case ErrorType.MESSAGE:
                            msgCount++;
                            break;
                        default:
                            break;
                    }
                }

                // ObjectId.Null means no object filter. Index 0 is the All Objects row and -1 is
                // no selection, and both keep errors of every object. Errors of a type other than
                // the three shown never pass, because no checkbox matches them. Example: with
                // Errors checked, Warnings unchecked and object X chosen, only ERROR entries whose
                // OId is X remain.
                ObjectId selected = ObjectId.Null;
                if(!(cb_selected.SelectedIndex == -1 ||
                     cb_selected.SelectedIndex == 0))
                {
                    ComboboxItem item = cb_selected.SelectedItem as ComboboxItem;
                    selected = item.Value.Item2;
                }
                //get filtered errors
                this.filteredErrors = Errors.Where(err => 
                (cb_errors.Checked && err.Type == ErrorType.ERROR ||
                cb_warning.Checked && err.Type == ErrorType.WARNING ||
                cb_messages.Checked && err.Type == ErrorType.MESSAGE) &&
                (selected.CompareTo(ObjectId.Null) == 0 || selected.CompareTo(err.OId) == 0)).ToList();//select all the entities


                //refresh view
                gv_errors.DataSource = filteredErrors;
                HN_Localization localization = new HN_Localization("ERR_PANEL");
            }
        }

        /// <summary>
        /// Errors visibility changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_errors_CheckedChanged(object sender, EventArgs e)
        {
            Filter();
            ActiveControl = null;
        }
        /// <summary> 
        /// Double click on the lower blue bar show or hide the exceptions
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void flp_bar_DoubleClick(object sender, EventArgs e)
        {
            // A height equal to the bar's is the collapsed state. Expanding always restores 256
            // pixels, not the height the panel had before collapsing.
            if (this.Height == p_bar.Height)
            {
                this.Height = 256;
                p_bar.BackColor = Color.Red;
            }
            else
            {
                this.Height = p_bar.Height;
                p_bar.BackColor = System.Drawing.SystemColors.ControlText;
            }
        }
        /// <summary>
        /// Selecting a row invokes an event with the error concerned.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gv_errors_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (OnErrorSelected != null && e.RowIndex >= 0)
            {
                // DataBoundItem is the Error from filteredErrors at that row.
                Error err = gv_errors.Rows[e.RowIndex].DataBoundItem as Error;
                ErrorSelectedEventArgs args = new ErrorSelectedEventArgs(err);
                OnErrorSelected(this, args);
            }
        }

        /// <summary>
        /// Filters what error should be displayed depending on which ObjectId is selected (SelectedIndex of Combobox)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cb_selected_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Filter runs first so that row 0 already belongs to the newly chosen object when it
            // is read.
            Filter();
            if (OnErrorSelected != null)
            {
                Error err = null;
                // A specific object sends its first visible error. All Objects or an empty grid
                // sends null.
                if (cb_selected.SelectedIndex != 0 &&
                    gv_errors.Rows.Count > 0)
                {
                    err = gv_errors.Rows[0].DataBoundItem as Error;
                }
                ErrorSelectedEventArgs args = new ErrorSelectedEventArgs(err);
                OnErrorSelected(this, args);
            }
        }

        /// <summary>
        /// Update the combobo to display items.
        /// </summary>
        private void UpdateCombobox()
        {
            cb_selected.Items.Clear();
            HN_Localization localization = new HN_Localization("ERR_PANEL");
            // Row 0 is always All Objects with ObjectId.Null, and Filter treats index 0 as no
            // object filter.
            cb_selected.Items.Add(new ComboboxItem() { Value = new Tuple<string, ObjectId, int>
                (
                    localization.Translate((int) ERR_PANEL_ELEMENT.EP_CBELEMENT_ALL, "All Objects"),
                    ObjectId.Null,
                    (int) ObjectMode.ALL
                )
            });
            if (keys != null)
            {
                foreach (Tuple<string, ObjectId, int> item in objects)
                {
                    // Entries with ObjectId.Null are skipped so that only the All row carries that
                    // id.
                    if (item.Item2 != ObjectId.Null &&
                        keys.Contains(item.Item2))
                    {
                        cb_selected.Items.Add(new ComboboxItem() { Value = item });
                    }
                }
            }
            cb_selected.SelectedIndex = 0;
        }
        /// <summary>
        /// Used when insering as part of a combobox.
        /// </summary>
        private class ComboboxItem
        {
            public Tuple<string,ObjectId,int> Value { get; set; }

            public override string ToString()
            {
                // The combobox shows this caption because no DisplayMember is set.
                return Value.Item1;
            }
        }
        /// <summary>
        /// When the close button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void onClose(object sender, EventArgs e)
        {
            if (OnCloseCalled != null)
                OnCloseCalled(this, null);
        }
    }
}
