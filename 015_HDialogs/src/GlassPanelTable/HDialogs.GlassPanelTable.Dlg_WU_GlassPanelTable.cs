/*
 * Part of a Windows Forms user control for editing a glass or panel table entry. It switches the
 * article type through radio buttons and builds the compositions tree, where each component row
 * hosts editor controls bound to the component and material models. It keeps the outside,
 * insulation, inside and overall thickness totals in step with the component expressions, and
 * writes color, spacer, armour, low-emission and price choices into the shared `_dataModel`. Work
 * on the model is delegated to `_presenter`, options and callbacks come from `_initialData`, and
 * `_blockEvent` lets the control change its own layout without running the presenter-side
 * reactions.
 */
namespace HDialogs.GlassPanelTable
{
    using EvnoroComponents;
    using DevComponents.AdvTree;
    using DevComponents.DotNetBar;
    using DevComponents.Editors;
    using HDialogs.Utils;
    using HDialogsDataModels;
    using HPermissionManagement;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    public partial class Dlg_WU_GlassPanelTable : UserControl, HIPermission
    {
        /// <summary>
        /// Runs when the door-panel radio button is checked and also when it is unchecked. The
        /// label, amount, surcharge and panel-group settings are applied in both cases and even
        /// while `_blockEvent` is set. The switch of the presenter type and the view refresh happen
        /// only when the button is checked and events are not blocked.
        /// </summary>
        private void rbDoorPanel_CheckedChanged(object sender, EventArgs e)
        {
            if (rbDoorPanel.Checked)
            {
                lAmountOfPanes.Text = AmountOfDoorPanel;
            }

            // The amount stays editable for door panels, while the aluminium-sheet handler makes
            // it read-only.
            ntbAmount.ReadOnly = false;

            slSurfaceSurcharge.Enabled = false;
            slWHSurcharges.Enabled = false;

            ctSurchSurface.AllowEditValue = false;
            ctSurchHWRatio.AllowEditValue = false;

            var useAutomaticPsiValue = _initialData.UValueConfig_UseAutomaticPsi;
            // `gbPanel` is always shown here, but it is enabled only when the automatic psi option
            // is on and the door panel is checked. For example, with automatic psi off the group
            // is visible but disabled.
            var RegularGlassPanelOrDoorPanel = useAutomaticPsiValue && this.rbDoorPanel.Checked;

            gbPanel.Visible = true;
            gbPanel.Enabled = RegularGlassPanelOrDoorPanel;

            // Layout changes above still apply while `_blockEvent` is set. Only the model switch
            // and the redraw below are suppressed.
            if (this._blockEvent)
            {
                return;
            }

            if (rbDoorPanel.Checked)
            {
                // The presenter switches the model type first, and the door-panel layout is
                // applied after it. The three viewers are then redrawn and the solar factor and Uw
                // values are reset, so the views show the new type.
                _presenter.SwitchTypeTo(3);
                SwitchToDoorPanelType(true);
                gvGeneralView.RefreshScene();
                gvPanelsVerticalViewer.RefreshScene();
                gvPanelsViewer.RefreshScene();
                dlgSolarFactorUw.ResetValues();
            }
        }

        /// <summary>
        /// Mirrors the door-panel handler for aluminium sheets. Here the amount is read-only and
        /// both the panel and glass groups are hidden.
        /// </summary>
        private void rbAluminiumSheet_CheckedChanged(object sender, EventArgs e)
        {
            if (rbAluminiumSheet.Checked)
            {
                lAmountOfPanes.Text = AmountOfAluminiumSheet;
            }

            ntbAmount.ReadOnly = true;

            slSurfaceSurcharge.Enabled = false;
            slWHSurcharges.Enabled = false;

            ctSurchSurface.AllowEditValue = false;
            ctSurchHWRatio.AllowEditValue = false;

            var useAutomaticPsiValue = _initialData.UValueConfig_UseAutomaticPsi;
            // Enabling depends on `rbPanel`, not on the aluminium-sheet button, so the group keeps
            // an enabled state that fits the panel case while it is hidden.
            var glassPanelTypeEnabled = useAutomaticPsiValue && this.rbPanel.Checked;

            gbPanel.Enabled = glassPanelTypeEnabled;
            gbPanel.Visible = false;
            gbGlass.Visible = false;

            if (this._blockEvent)
            {
                return;
            }

            if (rbAluminiumSheet.Checked)
            {
                // Type code 4 is passed to the presenter before the aluminium-sheet layout is
                // applied, in the same order as the door-panel handler.
                _presenter.SwitchTypeTo(4);
                SwitchToAluminiumSheetType(true);
                gvGeneralView.RefreshScene();
                gvPanelsVerticalViewer.RefreshScene();
                gvPanelsViewer.RefreshScene();
                dlgSolarFactorUw.ResetValues();
            }
        }

        /// <summary>
        /// Refills a combo box with one item per material. Each item carries the material in its
        /// Tag and a 40x20 scaled copy of the material bitmap when one exists. The item whose
        /// `MaterialId` equals `selectedMaterialId` is selected, or else the first item when that
        /// id is not found. The caller must set the combo box Tag to the owning component before
        /// the user changes the selection, because the handler added here casts that Tag.
        /// </summary>
        private void FillComboBoxByMaterials(ComboBox materialComboBox, List<IHN_MaterialModel> materialList, String selectedMaterialId)
        {
            ComboItem selectedComboItem = null;

            materialComboBox.Items.Clear();

            foreach (IHN_MaterialModel materialItem in materialList)
            {
                ComboItem comboItem = new ComboItem(materialItem.Name);

                if (materialItem.GetBitmap() != null)
                {
                    Bitmap flagsImage = materialItem.GetBitmap();
                    comboItem.Image = new Bitmap(flagsImage, new Size(40, 20));
                }

                comboItem.Tag = materialItem;

                materialComboBox.Items.Add(comboItem);

                if (materialItem.MaterialId.Equals(selectedMaterialId))
                {
                    selectedComboItem = comboItem;
                }
            }

            // With an empty material list no item is selected and the combo keeps no selection.
            if (selectedComboItem != null)
            {
                materialComboBox.SelectedItem = selectedComboItem;
            }
            else if (materialComboBox.Items.Count > 0)
            {
                materialComboBox.SelectedIndex = 0;
            }

            // On a selection change, the chosen material's id and weight are copied into the
            // component's existing Material object rather than replacing it. The glass summary is
            // then recomputed. Bindings that target that Material object, such as the weight box,
            // therefore stay attached.
            materialComboBox.SelectedIndexChanged += (Object o, EventArgs e) =>
            {
                var cb = (ComboBox)o;

                if (cb == null)
                {
                    return;
                }

                var selectedItem = (ComboItem)cb.SelectedItem;

                if (selectedItem == null)
                {
                    return;
                }

                ((IHN_GlassTableModel_Component)cb.Tag).Material.MaterialId = ((IHN_MaterialModel)selectedItem.Tag).MaterialId;
                ((IHN_GlassTableModel_Component)cb.Tag).Material.Weight = ((IHN_MaterialModel)selectedItem.Tag).Weight;

                this._presenter.EvaluateGlassSummary();
            };
        }

        /// <summary>
        /// Rebuilds the compositions tree with one node per compound and one child row per
        /// component. Each row hosts a thickness editor, an extension-type combo, a material combo,
        /// a weight box and a color cell. Handlers attached to each component keep the row, the
        /// totals and the 3D view in step with later model changes. The tree is rebuilt between
        /// BeginUpdate and EndUpdate so it redraws once at the end.
        /// </summary>
        public void FillCompositionsGrid(IHN_GlassTableModel_Compositions compositions)
        {
            tCompositions.Nodes.Clear();

            // Total thickness is shown only if not all the thicknesses are expressions
            this.lTotalThickness.Visible = !compositions.ThicknessAreExpressions;
            this.dtbTotalThickness.Visible = !compositions.ThicknessAreExpressions;

            // The same expression flag is passed for all four total-thickness parts.
            var visibility = compositions.ThicknessAreExpressions;
            this.SetTotalThicknessVisibility(visibility, visibility, visibility, visibility);

            this.tCompositions.Nodes.Clear();

            if (this.mainCompoundNode != null)
            {
                this.mainCompoundNode.Nodes.Clear();
            }

            // The first compound added below becomes `mainCompoundNode`.
            this.mainCompoundNode = null;

            // `firstLabel` is true only for the first component of the whole list, across all
            // compounds. `outterLabelShows` is true only while the last compound is being built,
            // which together pick the two outer components.
            var firstLabel = true;

            var outterLabelShows = false;

            this.tCompositions.BeginUpdate();

            this._firstAndLastLabelOnCompositionsList.Clear();

            // The label text begins with the technical-tab text and is replaced by the
            // surface-finish text when surface finish is used. A non-null surface finish that does
            // not use an expression overrides both with the variable-surface-finish text, because
            // that check runs last.
            var labelText = ColorDefinedInTechnicalTabText;

            if (this._dataModel.TechnicalPart != null)
            {
                if (this._dataModel.TechnicalPart.UseSurfaceFinish)
                {
                    labelText = ColorFromSurfaceFinishText;
                }

                if (this._dataModel.TechnicalPart.SurfaceFinish != null && !this._dataModel.TechnicalPart.SurfaceFinish.UseExpression)
                {
                    labelText = DefaultColorBecauseSurfaceFinishIsVariableText;
                }
            }

            foreach (IHN_GlassTableModel_Compound compound in compositions.Compounds)
            {
                // These flags are reset for every compound, so each compound decides on its own
                // whether it holds an "@" component of each extension type.
                Boolean insideExpanded = false;
                Boolean insulationExpanded = false;
                Boolean ouputExpanded = false;
                Node compoundNode = new Node();

                compoundNode.Text = compound.Name;
                compoundNode.Tag = compound;

                this.tCompositions.Nodes.Add(compoundNode);

                compoundNode.Expand();

                if (this.mainCompoundNode == null)
                {
                    this.mainCompoundNode = compoundNode;
                }

                outterLabelShows = compound == compositions.Compounds.Last();

                foreach (IHN_GlassTableModel_Component component in compound.Components)
                {
                    Node componentNode = new Node();

                    componentNode.Tag = component;
                    componentNode.Cells[0].Text = component.Name;

                    // Keeps the row caption in step when the component is renamed after the tree
                    // has been built.
                    component.PropertyChanged += (object o, PropertyChangedEventArgs e) =>
                    {
                        if (e.PropertyName == nameof(IHN_GlassTableModel_Component.Name))
                        {
                            componentNode.Cells[0].Text = ((IHN_GlassTableModel_Component)o).Name;
                        }
                    };

                    // Create cells for the component
                    Cell thicknessCell = new Cell();
                    Cell extensionTypeCell = new Cell();
                    Cell materialCell = new Cell();
                    Cell weightCell = new Cell();
                    Cell colorCell = new Cell();

                    // Control to edit the Thickness
                    TextBox thicknessTextBox = null;

                    // In expression mode the thickness is free text bound to
                    // `ThicknessExpression`. Every property change of the component then refreshes
                    // the section totals through `ThicknessExpression_PropertyChanged`.
                    if (compositions.ThicknessAreExpressions)
                    {
                        // Set th bind to the cell as a TextBox
                        thicknessTextBox = new TextBox();

                        thicknessTextBox.DataBindings.Add(
                         "Text",
                         component,
                         nameof(IHN_GlassTableModel_Component.ThicknessExpression),
                         true,
                         DataSourceUpdateMode.OnPropertyChanged);
                        thicknessTextBox.KeyPress += this.ThicknessTextBox_KeyPress;
                        component.PropertyChanged += this.ThicknessExpression_PropertyChanged;
                    }
                    else
                    {
                        // In numeric mode the value is bound to `Thickness` with one decimal. A
                        // null value shows as 0.0.
                        VelranexDecimalTextBox thicknessControl = new VelranexDecimalTextBox();

                        thicknessControl.DataBindings.Add(
                            "Value",
                            component,
                            nameof(HN_GlassTableModel_Component.Thickness),
                            true,
                            DataSourceUpdateMode.OnPropertyChanged,
                            0.0);

                        thicknessControl.DecimalFormat = "N1";

                        // Any property change of the component recalculates the composition
                        // weight. The total thickness is recalculated only when `Thickness` itself
                        // changes, and the general view is zoomed to fit each time.
                        component.PropertyChanged += (object o, PropertyChangedEventArgs e) =>
                        {
                            compositions.CalculateWeight();

                            if (e.PropertyName == nameof(HN_GlassTableModel_Component.Thickness))
                            {
                                compositions.CalculateThickness();
                            }

                            this.gvGeneralView.ZoomAll();
                        };

                        thicknessTextBox = thicknessControl;
                    }

                    // extended icons
                    if (component.ThicknessExpression.Trim() == "@")
                    {
                        if (component.SelectedExtensionType == COMPONENT_EXTENSION_TYPE.INSIDE)
                        {
                            insideExpanded = true;
                        }
                        else if (component.SelectedExtensionType == COMPONENT_EXTENSION_TYPE.INSULATION)
                        {
                            insulationExpanded = true;
                        }
                        else
                        {
                            ouputExpanded = true;
                        }
                    }

                    thicknessCell.HostedControl = thicknessTextBox;

                    // Control to edit the Extension Type
                    ComboBox extensionTypes = new ComboBox();

                    // The list is a snapshot of `ExtensionTypes` using its Key and Value members.
                    // The property-change handler below replaces the snapshot whenever
                    // `ExtensionTypes` is raised.
                    extensionTypes.DataSource = component.ExtensionTypes.ToList();
                    extensionTypes.DisplayMember = "Value";
                    extensionTypes.ValueMember = "Key";
                    extensionTypes.DataBindings.Add(
                        "SelectedValue",
                        component,
                        nameof(IHN_GlassTableModel_Component.SelectedExtensionType),
                        true,
                        DataSourceUpdateMode.OnPropertyChanged,
                        0);

                    // The Tag lets `extensionTypes_SelectionChangeCommitted` find the component to
                    // update.
                    extensionTypes.Tag = component;

                    extensionTypes.SelectionChangeCommitted += this.extensionTypes_SelectionChangeCommitted;

                    extensionTypes.DropDown += Cb_DropDown;

                    extensionTypeCell.HostedControl = extensionTypes;

                    // A change to `IsExtended` revalidates the extend field across the
                    // composition. A change to `ExtensionTypes` reloads the combo, and a new
                    // picked color redraws the general view.
                    component.PropertyChanged += (object o, PropertyChangedEventArgs e) =>
                    {
                        if (e.PropertyName == nameof(IHN_GlassTableModel_Component.IsExtended))
                        {
                            _presenter.ValidateExtendFieldInComposition();
                        }

                        if (e.PropertyName == nameof(IHN_GlassTableModel_Component.ExtensionTypes))
                        {
                            extensionTypes.DataSource = ((IHN_GlassTableModel_Component)o).ExtensionTypes.ToList();
                        }

                        if (e.PropertyName == nameof(IHN_GlassTableModel_Component.PickedColor))
                        {
                            this.gvGeneralView.RefreshScene();
                        }
                    };

                    // Control to edit the Material
                    ComboBox materialComboBox = new ComboBox();

                    // The Tag must be set before `FillComboBoxByMaterials`, whose selection
                    // handler casts it to the component.
                    materialComboBox.Tag = component;
                    materialComboBox.Dock = DockStyle.Fill;
                    materialComboBox.DropDown += Cb_DropDown;

                    this.FillComboBoxByMaterials(materialComboBox, this._initialData.GetMaterialListByParentType(component.Material.ParentType), component.Material.MaterialId);

                    // When the material's parent type changes, the combo is refilled with that
                    // type's materials and keeps the current material id selected if it is among
                    // them. Tree and combo updates are suspended during the refill.
                    component.Material.PropertyChanged += (object o, PropertyChangedEventArgs e) =>
                    {
                        if (e.PropertyName != nameof(IHN_MaterialModel.ParentType))
                        {
                            return;
                        }

                        var materialModel = (IHN_MaterialModel)o;

                        if (materialModel == null)
                        {
                            return;
                        }

                        this.tCompositions.BeginUpdate();
                        materialComboBox.BeginUpdate();
                        this.FillComboBoxByMaterials(materialComboBox, this._initialData.GetMaterialListByParentType(materialModel.ParentType), materialModel.MaterialId);
                        materialComboBox.EndUpdate();
                        this.tCompositions.EndUpdate();
                    };

                    materialCell.HostedControl = materialComboBox;

                    // Control to edit the Weight
                    VelranexDecimalTextBox weightControl = new VelranexDecimalTextBox();

                    // The weight is bound to the component's Material object. Materials chosen in
                    // the combo copy their weight into it, so this box shows the new value.
                    weightControl.DataBindings.Add(
                       "Value",
                       component.Material,
                       nameof(IHN_MaterialModel.Weight),
                       true,
                       DataSourceUpdateMode.OnPropertyChanged,
                       0.0);

                    // Weights use four decimals while thickness uses one.
                    weightControl.DecimalFormat = "N4";

                    component.Material.PropertyChanged += (object o, PropertyChangedEventArgs e) =>
                    {
                        if (e.PropertyName == nameof(IHN_MaterialModel.Weight))
                        {
                            compositions.CalculateWeight();
                        }
                    };

                    weightCell.HostedControl = weightControl;

                    // Control to Show the Surface Finish
                    var showSurfaceFinish = this._dataModel.TechnicalPart.SurfaceFinish != null;

                    // Control to Show the color selector
                    var showColorSeletor = false;

                    if (firstLabel)
                    {
                        // First one always shows
                        showColorSeletor = true;
                        firstLabel = false;
                    }

                    // Both conditions are needed because `outterLabelShows` is true for every row
                    // of the last compound, not just its final one.
                    if (outterLabelShows && component == compound.Components.Last())
                    {
                        // Lasts label always shows
                        showColorSeletor = true;
                    }

                    if (showColorSeletor & showSurfaceFinish)
                    {
                        // Show the label only for Surface Finish
                        var label = new VelranexLabel();

                        label.Text = labelText;
                        colorCell.HostedControl = label;
                        // The label's bottom border shows the component's external color. The
                        // handler below keeps it current, and the label is kept in
                        // `_firstAndLastLabelOnCompositionsList` for later recoloring from the
                        // technical color.
                        label.BackgroundStyle.BorderBottomColor = component.ExternalColor;
                        label.BackgroundStyle.BorderBottomWidth = 3;
                        label.BackgroundStyle.BorderBottom = DevComponents.DotNetBar.eStyleBorderType.Solid;
                        this._firstAndLastLabelOnCompositionsList.Add(label);

                        component.PropertyChanged += (object s, PropertyChangedEventArgs e) =>
                        {
                            if (e.PropertyName == nameof(IHN_GlassTableModel_Component.ExternalColor))
                            {
                                IHN_GlassTableModel_Component comp = (IHN_GlassTableModel_Component)s;
                                label.BackgroundStyle.BorderBottomColor = comp.ExternalColor;
                            }
                        };
                    }
                    else
                    {
                        // Show the ColorSelector
                        DLG_WU_ColorPickerForComponent dialog = new DLG_WU_ColorPickerForComponent();

                        // Components between the two outer ones get only the color picker. Outer
                        // components reach this branch only when there is no surface finish and
                        // get the full dialog.
                        if (!showColorSeletor)
                        {
                            dialog.OnlyColorPicker(true);
                        }

                        dialog.BindData(this._initialData.GetDbIdPrefixesList(), component);

                        // Opening the id picker goes through the host callback with this control's
                        // window handle.
                        dialog.OnOpenObjectPicker += (IHN_DbIdModel dbId) =>
                        {
                            this._initialData.GlassTableCallback.OpenColorIdPicker(dbId, this.Handle);
                        };

                        colorCell.HostedControl = dialog;
                    }

                    // Add all the cells
                    componentNode.Cells.Add(thicknessCell);
                    componentNode.Cells.Add(extensionTypeCell);
                    componentNode.Cells.Add(materialCell);
                    componentNode.Cells.Add(weightCell);
                    componentNode.Cells.Add(colorCell);

                    compoundNode.Nodes.Add(componentNode);
                    this.FitNameColumnToParentNodeTextLenght(compoundNode);
                }

                // Sets the the use of the Inside text box depending upon the presence of the "@" character into the components
                if (!insideExpanded)
                {
                    this.tbTotalThicknessInputInside.Enabled = false;
                }

                // Sets the the use of the Insulation text box depending upon the presence of the "@" character into the components
                if (!insulationExpanded)
                {
                    this.tbTotalThicknessInputInsulation.Enabled = false;
                }
                else
                {
                    // An auto-sized insulation component also puts "@" into the insulation total
                    // box.
                    this.tbTotalThicknessInputInsulation.Text = "@";
                }

                // Sets the the use of the Output text box depending upon the presence of the "@" character into the components
                if (!ouputExpanded)
                {
                    this.tbTotalThicknessInputOutside.Enabled = false;
                }
            }

            this.tCompositions.EndUpdate();
        }

        /// <summary>
        /// Attached only to expression-mode thickness boxes, so typing "2,5" produces "2.5" in the
        /// expression text.
        /// </summary>
        private void ThicknessTextBox_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // It replaces the dot for the comma in OnKeyPress event when thickness textbox is a formula
            char decimalChar = e.KeyChar;

            if (decimalChar == ',')
            {
                e.KeyChar = '.';
                // Leaving `Handled` false lets the replaced character reach the text box.
                e.Handled = false;
            }
        }

        /// <summary>
        /// Widens the drop-down list to fit the longest item text, measured in the combo's font,
        /// but never narrower than the combo itself. When the summed item heights exceed the
        /// drop-down height, a scroll bar will appear, so its width is added. For example, items
        /// measuring 120 and 180 pixels in a 150-pixel combo give a 180-pixel list.
        /// </summary>
        private void Cb_DropDown(Object sender, EventArgs e)
        {
            if (!(sender is ComboBox comboBox))
            {
                return;
            }

            using (Graphics g = comboBox.CreateGraphics())
            {
                var longest = 0;
                var totalHeight = 0;

                foreach (object entry in comboBox.Items)
                {
                    var value = comboBox.GetItemText(entry);
                    SizeF s = g.MeasureString(value, comboBox.Font);

                    longest = Math.Max(longest, Convert.ToInt32(s.Width));
                    totalHeight += Convert.ToInt32(Math.Max(s.Height, comboBox.ItemHeight));
                }

                if (totalHeight > comboBox.DropDownHeight)
                {
                    longest += SystemInformation.VerticalScrollBarWidth;
                }

                comboBox.DropDownWidth = Math.Max(comboBox.Width, longest);
            }
        }

        /// <summary>
        /// Reconciles one total-thickness text with the sum of its section. The total is stored as
        /// text formatted "N1" in `cultureInfo` and is passed in and out by reference. The text box
        /// is left enabled only when the section is auto-sized.
        /// </summary>
        private void UpdateTotalThicknessField(
            Boolean autoInside,
            Double insideThickness,
            ref String totalThicknessForExpression,
            VelranexTextBox textBox)
        {
            String mask = "N1";

            textBox.Enabled = true;

            // A total of "@" stays "@" while the section has an auto component. Otherwise it
            // becomes the fixed sum and the box is locked.
            if (totalThicknessForExpression == "@")
            {
                if (!autoInside)
                {
                    totalThicknessForExpression = insideThickness.ToString(mask, cultureInfo);
                    textBox.Enabled = false;
                }
            }
            else
            {
                // A total that does not parse counts as 0, so it is replaced whenever the sum is
                // positive.
                Double thicknessValue = 0;
                Double.TryParse(totalThicknessForExpression, System.Globalization.NumberStyles.Float, cultureInfo.NumberFormat, out thicknessValue);

                // With an auto component the user's total may exceed the fixed part but not fall
                // below it. For example, a total of "10" with a sum of 12.5 becomes "12.5", while
                // "15" is kept. Without an auto component the total always equals the sum and the
                // box is locked.
                if (autoInside)
                {
                    if (thicknessValue < insideThickness)
                    {
                        totalThicknessForExpression = insideThickness.ToString(mask, cultureInfo);
                    }
                }
                else
                {
                    totalThicknessForExpression = insideThickness.ToString(mask, cultureInfo);
                    textBox.Enabled = false;
                }
            }
        }

        /// <summary>
        /// Recomputes the outside, insulation, inside and overall totals from the flat component
        /// list. The list is read in order as a run of extended components (outside), then a run of
        /// non-extended ones (insulation), then the extended components after that (inside). For
        /// example, [E 2, E @, N 10, N 5, E 3] gives outside 2 with auto, insulation 15, inside 3
        /// and an auto total of 20. It runs on every property change of an expression-mode
        /// component, not only on changes to its expression.
        /// </summary>
        private void ThicknessExpression_PropertyChanged(Object sender, PropertyChangedEventArgs e)
        {
            var components = this._dataModel.Compositions.GetFlatComponentsList();
            var outsideAuto = false;
            Double outsideThickness = 0;
            var insulationAuto = false;
            Double insulationThickness = 0;
            var insideAuto = false;
            Double insideThickness = 0;
            String totalExpr;

            foreach (IHN_GlassTableModel_Component component in components)
            {
                if (!component.IsExtended)
                {
                    // outside components have to appear before others
                    break;
                }

                // An "@" component sets the section total to "@" before the reconcile step, so an
                // auto section keeps "@" unless the user has typed a value.
                if (component.ThicknessExpression.Trim() == "@")
                {
                    outsideAuto = true;
                    this._dataModel.Compositions.TotalThicknessForExpressionOutside = "@";
                }
                else
                {
                    Double thick = 0;

                    // Expressions that are not plain numbers in `cultureInfo` add nothing to the
                    // section sum.
                    if (Double.TryParse(
                        component.ThicknessExpression.Trim(),
                        System.Globalization.NumberStyles.Float,
                        this.cultureInfo.NumberFormat,
                        out thick))
                    {
                        outsideThickness += thick;
                    }
                }
            }

            totalExpr = this._dataModel.Compositions.TotalThicknessForExpressionOutside.Trim();

            this.UpdateTotalThicknessField(
                outsideAuto,
                outsideThickness,
                ref totalExpr,
                this.tbTotalThicknessInputOutside);

            this._dataModel.Compositions.TotalThicknessForExpressionOutside = totalExpr;

            var skipOutside = true;

            // Skips the leading extended run, then sums non-extended components until the next
            // extended one. When the list starts with a non-extended component, the outside
            // section is empty and is set to "0.0" and locked.
            foreach (IHN_GlassTableModel_Component component in components)
            {
                if (skipOutside)
                {
                    if (component.IsExtended)
                    {
                        continue;
                    }
                    else
                    {
                        skipOutside = false;
                    }
                }

                if (component.IsExtended)
                {
                    // Outside and insulation components appear before inside ones
                    break;
                }

                if (component.ThicknessExpression.Trim() == "@")
                {
                    insulationAuto = true;
                    this._dataModel.Compositions.TotalThicknessForExpressionInsulation = "@";
                }
                else
                {
                    Double thick = 0;

                    if (Double.TryParse(
                        component.ThicknessExpression.Trim(),
                        System.Globalization.NumberStyles.Float,
                        this.cultureInfo.NumberFormat,
                        out thick))
                    {
                        insulationThickness += thick;
                    }
                }
            }

            totalExpr = this._dataModel.Compositions.TotalThicknessForExpressionInsulation.Trim();

            this.UpdateTotalThicknessField(
                insulationAuto,
                insulationThickness,
                ref totalExpr,
                this.tbTotalThicknessInputInsulation);

            this._dataModel.Compositions.TotalThicknessForExpressionInsulation = totalExpr;

            skipOutside = true;

            // After the leading extended run, non-extended components are skipped and every later
            // extended component is added to the inside sum.
            foreach (IHN_GlassTableModel_Component component in components)
            {
                if (skipOutside)
                {
                    if (component.IsExtended)
                    {
                        continue;
                    }
                    else
                    {
                        skipOutside = false;
                    }
                }

                if (!component.IsExtended)
                {
                    continue;
                }

                if (component.ThicknessExpression.Trim() == "@")
                {
                    insideAuto = true;
                    this._dataModel.Compositions.TotalThicknessForExpressionInside = "@";
                }
                else
                {
                    Double thick = 0;

                    if (Double.TryParse(
                        component.ThicknessExpression.Trim(),
                        System.Globalization.NumberStyles.Float,
                        this.cultureInfo.NumberFormat,
                        out thick))
                    {
                        insideThickness += thick;
                    }
                }
            }

            totalExpr = this._dataModel.Compositions.TotalThicknessForExpressionInside.Trim();

            this.UpdateTotalThicknessField(
                insideAuto,
                insideThickness,
                ref totalExpr,
                this.tbTotalThicknessInputInside);

            this._dataModel.Compositions.TotalThicknessForExpressionInside = totalExpr;

            // The overall total is auto when any section is auto, and its fixed part is the sum of
            // all three sections.
            var autoTotal = insideAuto || insulationAuto || outsideAuto;

            var total = insideThickness + insulationThickness + outsideThickness;

            totalExpr = this._dataModel.Compositions.TotalThicknessForExpression.Trim();

            this.UpdateTotalThicknessField(
                autoTotal,
                total,
                ref totalExpr,
                this.tbTotalThicknessInput);

            this._dataModel.Compositions.TotalThicknessForExpression = totalExpr;
        }

        /// <summary>
        /// Writes the committed extension type into the component explicitly, so the model holds it
        /// before validation. The thickness expression is then recalculated with error messages
        /// suppressed.
        /// </summary>
        private void extensionTypes_SelectionChangeCommitted(Object sender, EventArgs e)
        {
            var control = (ComboBox)sender;

            var comp = (IHN_GlassTableModel_Component)control.Tag;

            comp.SelectedExtensionType = (COMPONENT_EXTENSION_TYPE)control.SelectedValue;

            this._presenter.ValidateExtendFieldByComponent(comp);

            this.CallCalculateThicknessExpression(true);
        }

        /// <summary>
        /// Rebuilds the model's compound and component lists from the tree, so the node order in
        /// the tree becomes the model order. Only nodes tagged with `HN_GlassTableModel_Compound`
        /// are kept. Each component tag is cast to `HN_GlassTableModel_Component`, and a tag of
        /// another type throws.
        /// </summary>
        public void SetCompositionsToModel()
        {
            this._dataModel.Compositions.Compounds.Clear();

            foreach (Node compoundNode in this.tCompositions.Nodes)
            {
                if (compoundNode.Tag is HN_GlassTableModel_Compound)
                {
                    var compoundModel = (HN_GlassTableModel_Compound)compoundNode.Tag;

                    this._dataModel.Compositions.Compounds.Add(compoundModel);
                    // The compound is added first and its component list is cleared and refilled
                    // from its child nodes, reusing the same compound object.
                    compoundModel.Components.Clear();

                    foreach (Node componentNode in compoundNode.Nodes)
                    {
                        var componentModel = (HN_GlassTableModel_Component)componentNode.Tag;
                        compoundModel.Components.Add(componentModel);
                    }
                }
            }
        }

        public string GetDialogName()
        {
            return "Glass panel table";
        }

        public bool HasVariables()
        {
            return false;
        }

        public void InitializeEditPermissionMode()
        {
        }

        public void ClearLanguageText()
        {
        }

        /// <summary>
        /// Seeds the dialog with the technical color and the shared custom colors. Both are stored
        /// only on OK, but the outer component labels are refreshed after the dialog in either
        /// case.
        /// </summary>
        private void bColorChooser_Click(Object sender, EventArgs e)
        {
            using (ColorDialog colorDialog = new ColorDialog())
            {
                colorDialog.AllowFullOpen = true;
                colorDialog.Color = this._dataModel.TechnicalPart.Color;
                colorDialog.CustomColors = CustomColorRepository.CustomColors;

                if (colorDialog.ShowDialog() == DialogResult.OK)
                {
                    this._dataModel.TechnicalPart.Color = colorDialog.Color;
                    CustomColorRepository.CustomColors = colorDialog.CustomColors;
                }

                this.UpdateFirstAndLastComponentsColorsFromTechnicalColor();
            }
        }

        /// <summary>
        /// The two color-source buttons are unchecked against each other in code. Label refresh is
        /// skipped while `_blockEvent` is set.
        /// </summary>
        private void rbFromSystemForGlass_CheckedChanged(Object sender, EventArgs e)
        {
            colorPreviewForGlass.Enabled = rbFromSystemForGlass.Checked;
            bColorChooserForGlass.Enabled = rbFromSystemForGlass.Checked;

            if (rbFromSystemForGlass.Checked)
            {
                rbFromTableForGlass.Checked = false;
            }

            if (!_blockEvent)
            {
                this.UpdateFirstAndLastComponentsColorsFromTechnicalColor();
            }
        }

        private void rbFromTableForGlass_CheckedChanged(Object sender, EventArgs e)
        {
            dbColorIdFromTable.Enabled = rbFromTableForGlass.Checked;
            // `UseColorId` follows this button in both directions, including when it is cleared by
            // the other button.
            _dataModel.TechnicalPart.UseColorId = rbFromTableForGlass.Checked;

            if (rbFromTableForGlass.Checked)
            {
                rbFromSystemForGlass.Checked = false;
            }

            if (!_blockEvent)
            {
                this.UpdateFirstAndLastComponentsColorsFromTechnicalColor();
            }
        }
        #region Spacers and armored
        /// <summary>
        /// Both spacer combos write the same `SpacerType` field, so the one left last wins. Nothing
        /// is written while a combo has no selection.
        /// </summary>
        private void cbSpacerPanel_Leave(Object sender, EventArgs e)
        {
            if (cbSpacerPanel.SelectedItem == null)
            {
                return;
            }

            this._dataModel.TechnicalPart.SpacerType = ((IHN_ChoiceItem)cbSpacerPanel.SelectedItem).ChoiceIndex;
        }

        private void cbSpacerGlass_Leave(Object sender, EventArgs e)
        {
            if (cbSpacerGlass.SelectedItem == null)
            {
                return;
            }

            this._dataModel.TechnicalPart.SpacerType = ((IHN_ChoiceItem)cbSpacerGlass.SelectedItem).ChoiceIndex;
        }

        private void cbArmored_Leave(Object sender, EventArgs e)
        {
            if (cbArmored.SelectedItem == null)
            {
                return;
            }

            // The selected choice's index, not its text, is stored as the armour class.
            this._dataModel.TechnicalPart.ArmourClass = ((IHN_ChoiceItem)cbArmored.SelectedItem).ChoiceIndex;
        }

        private void cbLowEmission_CheckedChanged(Object sender, EventArgs e)
        {
            this._dataModel.TechnicalPart.IsLowEmmision = cbLowEmission.Checked;
        }

        private void cbBreathingGlass_CheckedChanged(Object sender, EventArgs e)
        {
            this._dataModel.TechnicalPart.IsBreathingGlass = cbBreathingGlass.Checked;
        }
        #endregion

        /// <summary>
        /// Only a checked state writes to the model. Unchecking leaves
        /// `PriceTypeCalculationPerSquare` as it is until `rbPriceTable` sets it to false.
        /// </summary>
        private void rbPricePerSquare_CheckedChanged(Object sender, EventArgs e)
        {
            if (this.rbPricePerSquare.Checked)
            {
                this._dataModel.CommercialPart.PriceTypeCalculationPerSquare = true;
            }

            this.UpdatePaleteAndPriceTableVisibility();

            // For a panel priced per square on surface, the surface-finish group is hidden and
            // surface finish is forced on. Fixed glass always hides the group, and every other
            // case shows it.
            if (this._dataModel.CommercialPart.PriceTypeSurface && _dataModel.CommercialPart.PriceTypeCalculationPerSquare && _dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.PANEL)
            {
                this.gbSurfaceFinishAndColor.Visible = false;
                this._dataModel.TechnicalPart.UseSurfaceFinish = true;
            }
            else if (_dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FIXED_GLASS)
            {
                this.gbSurfaceFinishAndColor.Visible = false;
            }
            else
            {
                this.gbSurfaceFinishAndColor.Visible = true;
            }
        }

        private void rbPriceTable_CheckedChanged(Object sender, EventArgs e)
        {
            if (this.rbPriceTable.Checked)
            {
                this._dataModel.CommercialPart.PriceTypeCalculationPerSquare = false;
            }

            // Applies the same visibility rule as `rbPricePerSquare_CheckedChanged`, after
            // per-square pricing has been turned off for a checked table price.
            if (this._dataModel.CommercialPart.PriceTypeSurface && _dataModel.CommercialPart.PriceTypeCalculationPerSquare && _dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.PANEL)
            {
                this.gbSurfaceFinishAndColor.Visible = false;
                this._dataModel.TechnicalPart.UseSurfaceFinish = true;
            }
            else if (_dataModel.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.FIXED_GLASS)
            {
                this.gbSurfaceFinishAndColor.Visible = false;
            }
            else
            {
                this.gbSurfaceFinishAndColor.Visible = true;
            }
        }

        private void dtbMinSurface_Leave(Object sender, EventArgs e)
        {
            if (this._blockEvent)
            {
                return;
            }

            // The inclusive-price check runs only when the minimum surface differs from the cached
            // value or is empty. For example, with 1.5 cached, leaving the field at 1.5 does
            // nothing. An empty field caches 0 and always triggers the check.
            var minimumSurfaceValue = _dataModel.GeneralPart.MinimumSurface;

            if (!minimumSurfaceValue.HasValue
                || this._oldMinimumSurface != minimumSurfaceValue.GetValueOrDefault())
            {
                this._oldMinimumSurface = minimumSurfaceValue.GetValueOrDefault(0);
                this.ChangeInclusivePrice();
            }
        }

        /// <summary>
        /// The price table is updated only when the presenter reports that the inclusive price
        /// changed and the user agrees. The table is written to the model before the presenter's
        /// update, and the grid is rebound only when that update succeeds.
        /// </summary>
        private void ChangeInclusivePrice()
        {
            if (this._presenter.ChangeInclusivePrice() && this.AskAboutUpdatePriceTable())
            {
                this.ApplyPriceTableToModel();

                if (this._presenter.UpdatePriceTable(this.Handle))
                {
                    this.RebindPriceTable();
                }
            }
        }

        private void dtbComprehensivePrice_Leave(Object sender, EventArgs e)
        {
            if (this._blockEvent)
            {
                return;
            }

            var comprehensivePriceValue = _dataModel.CommercialPart.MinPriceValue;

            // Uses the same change detection as the minimum surface, with its own cached value.
            if (!comprehensivePriceValue.HasValue
                || this._oldComprehensivePrice != comprehensivePriceValue.GetValueOrDefault())
            {
                this._oldComprehensivePrice = comprehensivePriceValue.GetValueOrDefault(0);
                this.ChangeInclusivePrice();
            }
        }

        /// <summary>
        /// Asks the presenter to re-evaluate the thickness expressions, passing the error-message
        /// flag through. On success all three viewers are zoomed to fit and redrawn. The result is
        /// returned so callers can react to a failed evaluation.
        /// </summary>
        public bool CallCalculateThicknessExpression(Boolean blockErrorMessages)
        {
            var success = this._presenter.RecalculateThicknessExpression(blockErrorMessages);

            if (success)
            {
                this.gvGeneralView.ZoomAll();
                this.gvGeneralView.RefreshScene();
                this.gvPanelsVerticalViewer.ZoomAll();
                this.gvPanelsVerticalViewer.RefreshScene();

                this.gvPanelsViewer.ZoomAll();
                this.gvPanelsViewer.RefreshScene();
            }

            return success;
        }
    }
}
