/*
 * A Windows Forms user control that edits the Psi, Ug or Up, Alpha, TI and g values of a solar
 * factor model and keeps them in step with that model. BindData has to run first: it stores the
 * model and the initial data, subscribes to the model's PropertyChanged, binds the two decimal
 * boxes, and calls Rebind. Rebind fills the three combo boxes from choice lists looked up by code
 * and selects the entry matching the model, appending a new entry when none matches. It then
 * shows, hides or disables rows according to glazing type and permission flags. When a combo box
 * loses focus, its text is validated against a limit from the initial data and the value and
 * selection index are written back to the model. The help buttons only raise events for the
 * hosting form to handle.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using HDialogsDataModels;
using Presentation.Winforms;
using Presentation.Winforms.Translation;
using HDialogsControllers; 

namespace HDialogs.CommonControls
{
    public partial class Dlg_WU_SolarFactorUv : UserControl
    {
        #region Private members

        /// <summary>
        /// The model being edited. It stays null until BindData runs, and every handler below reads
        /// it without checking.
        /// </summary>
        private IHN_SolarFactorUwModel _model;
        /// <summary>
        /// Source of the choice lists, the maximum values and the permission flags that decide what
        /// is visible and enabled.
        /// </summary>
        private IHN_GlassTableInitialData _initialData;
        /// <summary>
        /// Built in the constructor from en-US with an empty group separator and a "." decimal
        /// separator, so 1234.5 formatted with "N2" becomes "1234.50" rather than "1,234.50".
        /// </summary>
        private CultureInfo _cultureInfo;   // Culture info for decimal and number group separators which are used in the application 
        private H_Translate _translation;

        #endregion Private members

        #region contructor

        public Dlg_WU_SolarFactorUv()
        {
            InitializeComponent();
            _cultureInfo = new CultureInfo("en-US");
            _cultureInfo.NumberFormat.NumberGroupSeparator = "";
            _cultureInfo.NumberFormat.NumberDecimalSeparator = ".";

            // One translator for the SOLARFACT group serves the tooltips, the Ug or Up label and
            // the validation messages.
            _translation = new H_Translate("SOLARFACT");
            TranslateToolTip(_translation);
        }

        /// <summary>
        /// Any exception thrown while translating is swallowed, so a failed lookup leaves the help
        /// buttons without tooltips but does not stop construction.
        /// </summary>
        private void TranslateToolTip(H_Translate _translation)
        {
            try
            {
                ttToolTip.SetToolTip(bUgHelp, _translation.TranslateMessage("SOLARFACT", 16, "Ug Help"));
                ttToolTip.SetToolTip(bPsiHelp, _translation.TranslateMessage("SOLARFACT", 17, "Psi Help"));
                ttToolTip.SetToolTip(bAlphaHelp, _translation.TranslateMessage("SOLARFACT", 18, "Alpha Help"));
            }
            catch { ; }
        }

        #endregion contructor
        
        #region Public methods

        /// <summary>
        /// The model and initial data must be stored before Rebind runs, because Rebind and
        /// everything it calls read both fields.
        /// </summary>
        public void BindData(IHN_SolarFactorUwModel solarFactor, IHN_GlassTableInitialData initialData)
        {
            _model = solarFactor;
            _initialData = initialData;

            // Subscribing before Rebind means later changes to FixedGlazingType or to the alpha
            // flags reach the layout code.
            _model.PropertyChanged += solarFactor_PropertyChanged;

            // With OnPropertyChanged, each change of the box's Value property is pushed to the
            // model's G or TI at once, not only when focus leaves.
            dtbG.DataBindings.Add("Value", _model, "G", true, DataSourceUpdateMode.OnPropertyChanged);
            dtbTI.DataBindings.Add("Value", _model, "TI", true, DataSourceUpdateMode.OnPropertyChanged);

            Rebind();
        }

        /// <summary>
        /// Row index 3 holds the g label, box and unit. Hiding it sets that row's height to 0 and
        /// hides all three controls; showing it sets 26 and makes them visible again.
        /// </summary>
        private void ShowG(bool visible)
        {
            if (!visible)
            {
                // hide row 4
                tlSolarFactor.RowStyles[3].Height = 0;
                lG.Visible = false;
                dtbG.Visible = false;
                lGUnit.Visible = false;
            }
            else
            {
                // show row 4
                tlSolarFactor.RowStyles[3].Height = 26f;
                lG.Visible = true;
                dtbG.Visible = true;
                lGUnit.Visible = true;
            }
        }


        /// <summary>
        /// Wraps a number in a new choice item with ChoiceIndex -1, appends it to the choice list
        /// found by listCode, and reassigns the DataSource so the combo shows the added entry. For
        /// example, a Psi of 0.04 with "N4" gets the description "0.0400".
        /// </summary>
        private void AddValueToDataSource(double output, String listCode, ComboBox selectedCombobox, string DecimalFormat)
        {
            HN_ChoiceItem newValue = new HN_ChoiceItem();
            newValue.Description = output.ToString(DecimalFormat, _cultureInfo);
            newValue.Value = output;
            newValue.ChoiceIndex = -1;

            IHN_ChoiceList choiceList = _initialData.GetChoiceListByCode(listCode, true);
            choiceList.Choices.Add(newValue);

            selectedCombobox.DataSource = choiceList.Choices;
            selectedCombobox.DisplayMember = "Description";
            selectedCombobox.ValueMember = "Value";
            selectedCombobox.SelectedItem = newValue;
            // Text is set after SelectedItem so that the box shows the number in the same format
            // as the description.
            selectedCombobox.Text = ((double)newValue.Value).ToString(DecimalFormat, _cultureInfo);
        }

        private void Rebind()
        {
            bool bVisible = true; // we want always show this g-value in this window (even for DIN!), not like in general g-value dialog
            ShowG(bVisible);

            // Each list is fetched by a code the model provides, so a model whose codes change
            // gets its lists from a fresh Rebind.
            IHN_ChoiceList psiChoiceList = _initialData.GetChoiceListByCode(_model.PsiTableChoiceCode, true);
            IHN_ChoiceList ugChoiceList = _initialData.GetChoiceListByCode(_model.UgTableChoiceCode, true);
            IHN_ChoiceList alphaChoicelist = _initialData.GetChoiceListByCode(_model.AlphaTableChoiceCode, true);            

            cbPsi.DataSource = psiChoiceList.Choices;
            cbPsi.DisplayMember = "Description";
            cbPsi.ValueMember = "Value";

            cbUg.DataSource = ugChoiceList.Choices;
            cbUg.DisplayMember = "Description";
            cbUg.ValueMember = "Value";

            cbAlpha.DataSource = alphaChoicelist.Choices;
            // DropDownList stops the user from typing an Alpha value. Psi and Ug keep the
            // designer's default style, which accepts typed numbers.
            cbAlpha.DropDownStyle = ComboBoxStyle.DropDownList;
            cbAlpha.DisplayMember = "Description";
            cbAlpha.ValueMember = "Value";

            // Psi and Ug entries are matched by exact numeric equality with the model value, while
            // Alpha is matched by ChoiceIndex against AlphaSelIndex.
            IHN_ChoiceItem psiItem = psiChoiceList.Choices.Find(x => Convert.ToDouble(x.Value.ToString()) == _model.Psi);
            IHN_ChoiceItem ugItem = ugChoiceList.Choices.Find(x => Convert.ToDouble(x.Value.ToString()) == _model.Ug);
            IHN_ChoiceItem alphaItem = alphaChoicelist.Choices.Find(delegate(IHN_ChoiceItem x) { return x.ChoiceIndex == _model.AlphaSelIndex; }); 
                      
            if (psiItem != null)
            {
                cbPsi.SelectedItem = psiItem;
            }
            else
            {
                // If no entry equals the model's Psi, that value becomes a new entry formatted to
                // four decimals. Ug below uses two.
                AddValueToDataSource(_model.Psi, _model.PsiTableChoiceCode, cbPsi, "N4");            
            }
            if (ugItem != null)
            {
                cbUg.SelectedItem = ugItem;
            }
            else
            {
                AddValueToDataSource(_model.Ug, _model.UgTableChoiceCode, cbUg, "N2");                             
            }

            if (alphaItem != null)
            {
                cbAlpha.SelectedItem = alphaItem;
            }
            else
            {
                // Alpha gets no new entry when nothing matches; the selection is simply cleared.
                cbAlpha.SelectedItem = null;
            } 

            ManageVisibilityAndAccessibility();
        }

        /// <summary>
        /// Visibility and enabled state are worked out after the combos are filled, and are
        /// recomputed on every Rebind.
        /// </summary>
        private void ManageVisibilityAndAccessibility()
        {
            bool isPanel = _model.FixedGlazingType == H_COMMON_GLOB_GlazingType.PanelType;

            // depends on "Alpha PS is given ...." in backoffice
            bool aPSuserUserDefinedAlpha = _initialData.PropertiesFromIni.UValueConfig_SolarFactorEnabledIni || _initialData.HasSpecialRights;
            
            // Disabling the whole control disables every child, whatever the flags computed below
            // say.
            bool USolarFactorAccessible = _initialData.UValueConfig_UserUValueEnabled || _initialData.HasSpecialRights;

            Enabled = USolarFactorAccessible;

            #region Alpha

            // The Alpha row appears only for panel glazing.
            lAlpha.Visible = isPanel;
            bAlphaHelp.Visible = isPanel;
            cbAlpha.Visible = isPanel;
            lAlphaUnit.Visible = isPanel;

            lAlpha.Enabled = USolarFactorAccessible && isPanel && aPSuserUserDefinedAlpha;
            // The Alpha help button also needs UValueConfig_GetAlphaPsSel_length to be above zero.
            bAlphaHelp.Enabled = USolarFactorAccessible && isPanel && aPSuserUserDefinedAlpha && _initialData.UValueConfig_GetAlphaPsSel_length > 0;
            cbAlpha.Enabled = USolarFactorAccessible && isPanel && aPSuserUserDefinedAlpha;
            lAlphaUnit.Enabled = USolarFactorAccessible && isPanel && aPSuserUserDefinedAlpha;

            // For panels, read-only alpha fields swap the input row for the explanatory text row.
            if (isPanel)
                ShowAlphaValueUndefinedOrDefined(_model.AlphaFieldsAreReadOnly, _model.AlphaUndefinedBecauseSurfaceFinishIsVariable);


            #endregion //Alpha

            #region Ug

            // Glass gets the "Ug:" label; any other glazing type gets "Up:".
            if (_model.FixedGlazingType == H_COMMON_GLOB_GlazingType.GlassType)
                lUg.Text = _translation.TranslateMessage("SOLARFACT", 2, "Ug:"); // "Ug:"
            else
                lUg.Text = _translation.TranslateMessage("SOLARFACT", 12, "Up:"); // "Up:";
            
                #endregion //Ug


            // g is editable under the same condition as alpha, independent of glazing type.
            lG.Enabled = USolarFactorAccessible && aPSuserUserDefinedAlpha;
            dtbG.Enabled = USolarFactorAccessible && aPSuserUserDefinedAlpha;
            lGUnit.Enabled = USolarFactorAccessible && aPSuserUserDefinedAlpha;


            #region Psi

            // Because && binds tighter than ||, Psi is accessible when (user U values are enabled
            // and automatic Psi is off), or the method is DIN, or the user has special rights.
            bool PsiAccessible = _initialData.UValueConfig_UserUValueEnabled && !_initialData.UValueConfig_UseAutomaticPsi
                                    || _initialData.ComputingMethod_Is_DIN
                                    || _initialData.HasSpecialRights;
            
            
            lPsi.Visible = PsiAccessible;
            bPsiHelp.Visible = PsiAccessible;
            cbPsi.Visible = PsiAccessible;
            lPSIUnit.Visible = PsiAccessible;
            
            // Psi can be visible but read-only. For example, with user U values enabled, automatic
            // Psi off, no DIN and no special rights, the row shows but cbPsi is disabled.
            cbPsi.Enabled = _initialData.ComputingMethod_Is_DIN || _initialData.HasSpecialRights;
            if (!PsiAccessible)
            {
                // Zero height collapses the Psi row so the hidden controls leave no gap.
                tlSolarFactor.RowStyles[0].Height = 0;
            }

           #endregion //Psi
        }

        /// <summary>
        /// Has no body; values reach the model through the data bindings and the Leave handlers.
        /// </summary>
        public void CommitChangesToModel()
        {
        }

        #endregion Public methods

        #region Private methods

        /// <summary>
        /// When showText is true, row 4 (the alpha input) is collapsed and row 5 shows a message.
        /// Otherwise the input row is restored and the message row collapsed.
        /// </summary>
        void ShowAlphaValueUndefinedOrDefined(bool showText, bool alphaUndefined)
        {
            if (showText)
            {
                // hide row 5
                tlSolarFactor.RowStyles[4].Height = 0;
                lAlpha.Visible = false;
                bAlphaHelp.Visible = false;
                cbAlpha.Visible = false;
                lAlphaUnit.Visible = false;

                // show row 6 : text
                tlSolarFactor.RowStyles[5].Height = 26f;
                lAlphaFromSurfaceFinish.Visible = true;
                
                H_Translate ht = new H_Translate("GLASS_TAB"); 
                
                if (alphaUndefined)
                {
                    // No placeholder values are passed, because this message has no @(n) markers.
                    lAlphaFromSurfaceFinish.Text = ht.TranslateMessageWithValues("GLASS_TAB", 619,  // "Alpha is undefined because surface finish is variable";
                        "Alpha is undefined because surface finish is variable", new string[0]);
                }
                else
                {   
                    // @(1) is replaced by the model's Alpha formatted with the thread's current
                    // culture, not with _cultureInfo.
                    lAlphaFromSurfaceFinish.Text = ht.TranslateMessageWithValues("GLASS_TAB", 620,
                        "Alpha value: @(1) comes from surface finish", new[] { _model.Alpha.ToString() });
                }
            }
            else
            {
                // The alpha inputs show for every glazing type except glass.
                bool alphaVisible = false;
                if (_model.FixedGlazingType == H_COMMON_GLOB_GlazingType.GlassType)
                    alphaVisible = false;
                else
                    alphaVisible = true;

                
                // show row 5
                tlSolarFactor.RowStyles[4].Height = 26f;
                lAlpha.Visible = alphaVisible;
                bAlphaHelp.Visible = alphaVisible;
                cbAlpha.Visible = alphaVisible;
                lAlphaUnit.Visible = alphaVisible;


                // hide row 6 : text 
                tlSolarFactor.RowStyles[5].Height = 0;
                lAlphaFromSurfaceFinish.Visible = false;
            }
        }

        /// <summary>
        /// A glazing type change rebuilds everything through Rebind. Alpha flag or value changes
        /// only refresh the alpha rows, so the message text picks up the new alpha.
        /// </summary>
        void solarFactor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "FixedGlazingType")
            {
                Rebind();
            }
            if(e.PropertyName == "AlphaFieldsAreReadOnly" || e.PropertyName == "AlphaUndefinedBecauseSurfaceFinishIsVariable")
            {
                ShowAlphaValueUndefinedOrDefined(_model.AlphaFieldsAreReadOnly, _model.AlphaUndefinedBecauseSurfaceFinishIsVariable);
            }
            if (e.PropertyName == "AlphaSelIndex" || e.PropertyName == "Alpha")
            {
                ShowAlphaValueUndefinedOrDefined(_model.AlphaFieldsAreReadOnly, _model.AlphaUndefinedBecauseSurfaceFinishIsVariable);
            }
        }        

        /// <summary>
        /// Two decimals with the control's culture, for example 0.7 becomes "0.70".
        /// </summary>
        private string DoubleToString(double input)
        {
            return input.ToString("N2", _cultureInfo);
        }

        private void cbPsi_Leave(object sender, EventArgs e)
        {

            double _maxValue;
            // The allowed maximum depends on glazing type: panel uses UValueConfig_MaxPsiPanel,
            // anything else uses the glass limit.
            if (_model.FixedGlazingType  == H_COMMON_GLOB_GlazingType.PanelType)
                _maxValue = _initialData.UValueConfig_MaxPsiPanel;
            else
                _maxValue = _initialData.UValueConfig_MaxPsiGlass;

            // On invalid input the previous state is restored: the entry whose ChoiceIndex equals
            // PsiSelIndex, or else the model's Psi as text.
            if (!Validate(cbPsi, _maxValue))
            {
                //cancel the action 
                IHN_ChoiceItem item = cbPsi.Items.Cast<IHN_ChoiceItem>().FirstOrDefault(x => x.ChoiceIndex == _model.PsiSelIndex);
                if (item != null)
                {
                    cbPsi.SelectedItem = item;
                }
                else
                {
                    cbPsi.Text = _model.Psi.ToString("N4", _cultureInfo);
                }
                return;
            }


            // check wheter user input is in combobox list
            bool newvalue = false;
            
            foreach (IHN_ChoiceItem item in cbPsi.Items.Cast<IHN_ChoiceItem>()) 
            {
                int idx = 0;

                // compare numeric value, not string, because a user could input 42.903 in the combobox (which is not in the list), and if then
                // he chooses  42.9030 in the list he would not get a selection - which is not wanted 

                Double item_Value = (double)item.Value;

                double d;
                // Parsing uses _cultureInfo, so "0,05" fails here. cbPsi_KeyPress turns typed
                // commas into dots beforehand.
                if (Double.TryParse(cbPsi.Text, NumberStyles.Float,
                    _cultureInfo.NumberFormat, out d) && item_Value == d)
                    cbPsi.SelectedItem = item;

                if (idx == cbPsi.Items.Count && item.Description.Trim() == "" && item_Value > 0)
                    newvalue = true;
            } 


            // A negative index means the typed number matched no entry in the list.
            if (cbPsi.SelectedIndex < 0)
            {
                string cbValue = cbPsi.Text;
                double _newvalue;
                // Text that does not parse under _cultureInfo leaves the model's Psi unchanged,
                // and that value is shown again.
                if (Double.TryParse(cbValue, NumberStyles.Float,
                    _cultureInfo.NumberFormat, out _newvalue))
                    _model.Psi = _newvalue;
                else
                    _newvalue = _model.Psi;

                cbPsi.Text = _newvalue.ToString("N4", _cultureInfo);

                if (newvalue)
                {
                    ((IHN_ChoiceItem)cbPsi.Items[cbPsi.Items.Count]).Value = _newvalue;
                    ((IHN_ChoiceItem)cbPsi.Items[cbPsi.Items.Count]).Description = cbPsi.Text;
                }
                else
                {
                    AddValueToDataSource(_newvalue, _model.PsiTableChoiceCode, cbPsi, "N4");                    
                }

                // -1 marks a user-entered value, the same index that AddValueToDataSource gives
                // new entries.
                _model.PsiSelIndex = -1;
                _model.Psi = _newvalue;
            }
            else
            {
                // A list selection copies both the entry's value and its table index to the model.
                _model.Psi = (double)((IHN_ChoiceItem)cbPsi.SelectedItem).Value;
                _model.PsiSelIndex = ((IHN_ChoiceItem)cbPsi.SelectedItem).ChoiceIndex;
            }
        }

        /// <summary>
        /// Works like cbPsi_Leave, but uses the U limits, two decimals and the Ug fields of the
        /// model.
        /// </summary>
        private void cbUg_Leave(object sender, EventArgs e)
        {
            double _maxValue;
            if (_model.FixedGlazingType == H_COMMON_GLOB_GlazingType.PanelType)
                _maxValue = _initialData.UValueConfig_MaxUPanel;
            else
                _maxValue = _initialData.UValueConfig_MaxUGlass;

            // On failure, the entry matching UgSelIndex is reselected, or else the model's Ug is
            // shown again.
            if(!Validate(cbUg, _maxValue))
            {
                //cancel the action 
                IHN_ChoiceItem item = cbUg.Items.Cast<IHN_ChoiceItem>().FirstOrDefault(x => x.ChoiceIndex == _model.UgSelIndex);
                if (item != null)
                {
                    cbUg.SelectedItem = item;
                }
                else
                {
                    cbUg.Text = _model.Ug.ToString("N2", _cultureInfo);
                }
                return;
            }

            // check wheter user input is in combobox  list
            bool newvalue = false;

            foreach (IHN_ChoiceItem item in cbUg.Items.Cast<IHN_ChoiceItem>())
            {
                int idx = 0;
                Double item_Value = (double)item.Value;   

                double d;
                if (Double.TryParse(cbUg.Text, NumberStyles.Float,
                    _cultureInfo.NumberFormat, out d) && item_Value == d)
                    cbUg.SelectedItem = item;

                if (idx == cbUg.Items.Count && item.Description.Trim() == "" && item_Value > 0)
                    newvalue = true;
            } 


            // No entry equals the typed Ug, so the parsed value is stored and added as a user
            // entry with index -1.
            if (cbUg.SelectedIndex < 0)
            {
                string cbValue = cbUg.Text;
                double _newvalue;
                if (Double.TryParse(cbValue, NumberStyles.Float,
                    _cultureInfo.NumberFormat, out _newvalue))
                    _model.Ug = _newvalue;
                else
                    _newvalue = _model.Ug;

                cbUg.Text = _newvalue.ToString("N2", _cultureInfo);

                if (newvalue)
                {
                    ((IHN_ChoiceItem)cbUg.Items[cbUg.Items.Count]).Value = _newvalue;
                    ((IHN_ChoiceItem)cbUg.Items[cbUg.Items.Count]).Description = cbUg.Text;
                }
                else
                {
                    AddValueToDataSource(_newvalue, _model.UgTableChoiceCode, cbUg, "N2");
                }
                
                _model.UgSelIndex = -1;
                _model.Ug = _newvalue;
            }
            else
            {
                _model.Ug = (double)((IHN_ChoiceItem)cbUg.SelectedItem).Value;
                _model.UgSelIndex = ((IHN_ChoiceItem)cbUg.SelectedItem).ChoiceIndex;
            }
        }

        /// <summary>
        /// Alpha skips Validate and adds no list entry. Because the box is DropDownList, the
        /// unselected path is mainly reached from ResetValues.
        /// </summary>
        private void cbAlpha_Leave(object sender, EventArgs e)
        {
            if (cbAlpha.SelectedIndex < 0)
            {
                string cbValue = cbAlpha.Text;
                double _newvalue;
                if (Double.TryParse(cbValue, NumberStyles.Float,
                    _cultureInfo.NumberFormat, out _newvalue))
                    _model.Alpha = _newvalue;
                else
                    _newvalue = _model.Alpha;

                // Unparsable text falls back to the model's Alpha, shown with two decimals.
                cbAlpha.Text = DoubleToString(_newvalue);

                _model.AlphaSelIndex = -1;
            }
            else
            {
                _model.Alpha = (double)((IHN_ChoiceItem)cbAlpha.SelectedItem).Value;
                _model.AlphaSelIndex = ((IHN_ChoiceItem)cbAlpha.SelectedItem).ChoiceIndex;
            }
        }

        #endregion Private methods

        /// <summary>
        /// Raised by the help buttons for the host to show help. With no subscriber, a click does
        /// nothing.
        /// </summary>
        public event Action ButtonPsiHelpWasClicked;
        public event Action ButtonUgHelpWasClicked;
        public event Action ButtonAlphaHelpWasClicked;

        private void dtbTI_TextChanged(Object sender, EventArgs e)
        {
        }

        private void bPsiHelp_Click(object sender, EventArgs e)
        {
            if (ButtonPsiHelpWasClicked != null)
                ButtonPsiHelpWasClicked();
        }

        private void bUgHelp_Click(object sender, EventArgs e)
        {
            if (ButtonUgHelpWasClicked != null)
                ButtonUgHelpWasClicked();
        }

        private void bAlphaHelp_Click(object sender, EventArgs e)
        {
            if (ButtonAlphaHelpWasClicked != null)
                ButtonAlphaHelpWasClicked();
        }
        
        /// <summary>
        /// Widens the open list to its widest description without shrinking it below the combo's
        /// own width. For example, with a 192-pixel combo, a widest text of 250 and items taller
        /// than DropDownHeight, the width becomes 250 plus the scroll bar width.
        /// </summary>
        private void Cb_DropDown(object sender, EventArgs e)
        {
            var comboBox = sender as ComboBox;
            if (comboBox == null)
            {
                return; // Not expected.
            }
            Graphics g = comboBox.CreateGraphics();
            int maxStringWidth = 0;
            int itemsHeight = 0;

            foreach (object item in comboBox.Items)
            {
                var option = item as IHN_ChoiceItem;
                if (option != null)
                {
                    SizeF stringSize = g.MeasureString(option.Description, comboBox.Font);
                    maxStringWidth = Math.Max(maxStringWidth, Convert.ToInt32(stringSize.Width));
                    // Each item counts at least ItemHeight, so the total shows whether a scroll
                    // bar will appear.
                    itemsHeight += Convert.ToInt32(Math.Max(stringSize.Height, comboBox.ItemHeight));
                }
            }

            if (itemsHeight > comboBox.DropDownHeight)
            {
                maxStringWidth += SystemInformation.VerticalScrollBarWidth;
            }

            comboBox.DropDownWidth = Math.Max(comboBox.Width, maxStringWidth);
        }

        /// <summary>
        /// A selected list entry always passes. Typed text must parse under the invariant culture
        /// with NumberStyles.Any and lie in [0, max] inclusive. For example, with max 0.5, "0.5"
        /// passes and "0.6" shows the range warning and fails.
        /// </summary>
        private bool Validate(ComboBox cb, double max)
        {
            if (cb.SelectedIndex != -1) {// selected item from list is always valid
                return true;
            }
        
            double result;
            if (!Double.TryParse(cb.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out result))
            {
                //__Value is not a number
                string messageBoxText = _translation.TranslateMessage("SOLARFACT", 13, "__Value is not a number");
                MessageBox.Show(messageBoxText, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            if (result < 0 || result > max)
            {
                //__Value has to be between 0 and @x
                string messageBoxText = _translation.TranslateMessageWithValues("SOLARFACT", 14, "__Value has to be between @(1) and @(2)", new[]{"0", max.ToString()});
                MessageBox.Show(messageBoxText, "", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
            return true;
        }


        /// <summary>
        /// Sets the initial value for Psi, Ug, Alpha, TI and g.
        /// </summary>
        public void ResetValues()
        {
            // Each combo is reset only if it has items. Its text is set to "0.00" with no
            // selection and its Leave handler runs, so zero goes through the usual validation,
            // becomes a user entry and sets the selection index to -1.
            if (cbPsi.Items.Count > 0)
            {
                cbPsi.SelectedIndex = -1;
                cbPsi.Text = "0.00";
                cbPsi_Leave(null, null);
            }
            if (cbUg.Items.Count > 0)
            {
                cbUg.SelectedIndex = -1;
                cbUg.Text = "0.00";
                cbUg_Leave(null, null);
            }
            if (cbAlpha.Items.Count > 0)
            {
                cbAlpha.SelectedIndex = -1;
                // The model's Alpha is zeroed first, so the handler's fallback also gives 0 if the
                // text cannot be parsed.
                _model.Alpha = 0.0;
                cbAlpha.Text = "0.00";
                cbAlpha_Leave(null, null);
            }

            // TI and g are reset to 0.01, not 0.
            dtbTI.Value = 0.01;
            dtbG.Value = 0.01;
        }



        /// <summary>
        /// Turns a typed comma into a dot, so "1,4" is entered as "1.4" and parses under
        /// _cultureInfo in cbUg_Leave.
        /// </summary>
        private void cbUg_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Replace ',' with '.' as decimal point
            char keyChar = e.KeyChar;
            if (keyChar == ',')
            {
                e.KeyChar = '.';
                e.Handled = false;
            }
        }

        /// <summary>
        /// Same comma-to-dot substitution for Psi, so typed values parse in cbPsi_Leave.
        /// </summary>
        private void cbPsi_KeyPress(object sender, KeyPressEventArgs e)
        {
            char keyChar = e.KeyChar;
            if (keyChar == ',')
            {
                e.KeyChar = '.';
                e.Handled = false;
            }
        }
    }
}
