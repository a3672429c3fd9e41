/*
 * Loads one glass/panel article into the dialog in a single pass. BindModel stores the model,
 * initial data and presenter, subscribes six presenter events, and captions and wires the price
 * table menus. It then hands the general, commercial and technical parts to their own binders and
 * finally picks the article type layout. _blockEvent stays set throughout, so handlers fired by
 * the assignments only set up controls. Most fields are data-bound to the model's parts, while a
 * few are copied once. Two fields keep the starting minimum surface and comprehensive price.
 */
using System;
using System.Windows.Forms;
using HDialogsDataModels;

namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable
    {
        /// <summary>
        /// Shows the article in the dialog: binds every field to its model part, fills the
        /// compositions tree, lists and price table, and subscribes to the presenter. Events stay
        /// blocked meanwhile, so the handlers only set up the controls. Call once per control.
        /// </summary>
        public void BindModel(IHN_GlassTableModel model, IHN_GlassTableInitialData initialData, IHN_GlassPanelTableController presenter)
        {
            // Set before any control is touched, so every handler triggered by the radio, combo
            // and binding assignments below sees the block.
            _blockEvent = true;
            _dataModel = model;
            _initialData = initialData;
            _presenter = presenter;

            // Nothing here removes these subscriptions, so a second BindModel call would run each
            // presenter handler twice.
            _presenter.OpenView += OpenView;
            _presenter.SetCompositionsToModel += SetCompositionsToModel;
            _presenter.SetWeightControlEnable += SetWeightControlEnable;
            _presenter.SelectComponent += SelectComponent;
            _presenter.EnableImageModificationIcons += EnableImageModificationIcons;
            _presenter.SetTotalThicknessVisibility += SetTotalThicknessVisibility;

            // The header menus of the price table.
            AddMenuItem(tsAppendColumn, AppendColumnText, appendColumn_Click);
            AddMenuItem(tsInserColumn, InsertColumnText, insertColumn_Click);
            AddMenuItem(tlDeleteColumn, DeleteColumnText, deleteColumn_Click);
            AddMenuItem(tsEditColumn, EditColumnText, editColumn_Click);
            AddMenuItem(tlAppendLine, AppendLineText, appendLine_Click);
            AddMenuItem(tsInsertLine, InsertLineText, insertLine_Click);
            // tsNewLine reuses the append-line caption but runs addLine_Click, not
            // appendLine_Click.
            AddMenuItem(tsNewLine, AppendLineText, addLine_Click);
            AddMenuItem(tsDeleteLine, DeleteLineText, deleteLine_Click);
            AddMenuItem(tsRepeatLine, RepeatLineText, repeatLine_Click);
            AddMenuItem(tsEditLine, EditLineText, editLine_Click);

            // Each binder works on its own part of the model. The commercial binder also reads
            // GeneralPart limits for its surcharge levels.
            BindGeneralPart(model);
            BindCommercialPart(model, initialData);
            BindTechnicalPart(model, initialData);

            // Editing-specific mode is set up only when the initial data carries
            // SpecificEditingData.
            if (initialData.SpecificEditingData != null)
                InitEditingSpecificityDialogMode();

            // A type matching one of the four values checks exactly one radio. Any other value
            // leaves all four unchecked, yet the switch below still falls through to the aluminium
            // sheet layout.
            rbGlass.Checked = model.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.GLASS;
            rbPanel.Checked = model.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.PANEL;
            rbDoorPanel.Checked = model.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.DOOR_PANEL;
            rbAluminiumSheet.Checked = model.FixedGlazingArticleType == FIXED_GLAZING_ARTICLE_TYPE.ALUMINIUM_SHEET;
            switch (model.FixedGlazingArticleType)
            {
                case FIXED_GLAZING_ARTICLE_TYPE.GLASS: SwitchToGlassType(false); break;
                case FIXED_GLAZING_ARTICLE_TYPE.PANEL: SwitchToPanelType(false); break;
                case FIXED_GLAZING_ARTICLE_TYPE.DOOR_PANEL: SwitchToDoorPanelType(false); break;
                default: SwitchToAluminiumSheetType(false); break;
            }
            // In strict mode the article keeps the type it was created with.
            tableLayoutPanel2.Enabled = !model.StrictModeWithFixedType;
            // Cleared only after every control holds the model's values, so later user changes
            // reach the handlers' normal logic.
            _blockEvent = false;
        }

        /// <summary>
        /// The click handler is added, not replaced, so each call on the same item adds one more
        /// handler.
        /// </summary>
        private static void AddMenuItem(ToolStripMenuItem item, string text, EventHandler click)
        {
            item.Text = text;
            item.Click += click;
        }

        private void BindGeneralPart(IHN_GlassTableModel model)
        {
            var general = model.GeneralPart;
            var compositions = model.Compositions;
            // The description is copied once in the current language rather than bound, with
            // DBFabricatorIsK passed through.
            tbDescription.Text = model.Description.GetTextInCurrentLanguage(model.DBFabricatorIsK);

            // Changes to the pane count are written back on each edit. NtbAmount_TextChanged
            // watches the box, while two PropertyChanged handlers watch the compositions side.
            ntbAmount.DataBindings.Add("Text", compositions, nameof(IHN_GlassTableModel_Compositions.AmountPanes), true, DataSourceUpdateMode.OnPropertyChanged);
            ntbAmount.TextChanged += NtbAmount_TextChanged;
            compositions.PropertyChanged += OnAmountPanesChanged;
            compositions.PropertyChanged += Compositions_PropertyChanged;
            // Weight and total thickness use the default update mode, so they write back on
            // validation rather than on each change.
            dtbWeight.DataBindings.Add("Value", compositions, nameof(IHN_GlassTableModel_Compositions.Weight), true);
            dtbTotalThickness.DataBindings.Add("Value", compositions, nameof(IHN_GlassTableModel_Compositions.TotalThickness), true);

            // Only the minimum and maximum surface bindings get a BindingComplete handler. The
            // minimum surface box also reacts to Leave.
            dtbMinSurface.DataBindings.Add("Value", general, nameof(IHN_GlassTableModel_GeneralPart.MinimumSurface), true).BindingComplete += OnMinSurfaceBindingComplete;
            dtbMinSurface.Leave += dtbMinSurface_Leave;
            dtbMaxSurface.DataBindings.Add("Value", general, nameof(IHN_GlassTableModel_GeneralPart.MaximumSurface), true).BindingComplete += OnMaxSurfaceBindingComplete;
            dtbMaxHeight.DataBindings.Add("Value", general, nameof(IHN_GlassTableModel_GeneralPart.MaxHeight), true);
            dtbMaxWidth.DataBindings.Add("Value", general, nameof(IHN_GlassTableModel_GeneralPart.MaxWidth), true);
            // The ratio parts bind as text with formatting on, so the binding converts between the
            // string and the property type.
            tbHRatio.DataBindings.Add("Text", general, nameof(IHN_GlassTableModel_GeneralPart.HeightRatio), true);
            tbWRatio.DataBindings.Add("Text", general, nameof(IHN_GlassTableModel_GeneralPart.WidthRatio), true);
            // Both handlers receive every property change of the general part, not just the
            // properties their names mention.
            general.PropertyChanged += OnMaximumSurfaceChanged;
            general.PropertyChanged += OnMaxLateralRatioChanged;
            dtbDeflectionAbsolute.DataBindings.Add("Value", general, nameof(IHN_GlassTableModel_GeneralPart.DeflectionAbsolute), true);
            dtbDeflectionRelative.DataBindings.Add("Value", general, nameof(IHN_GlassTableModel_GeneralPart.DeflectionRelative), true);
            // The swap check box is set once here, not bound.
            CHK_Swaping.Checked = general.SawpingDimention;
            // A null minimum surface is stored as 0; for example, null gives 0 and 2.5 stays 2.5.
            _oldMinimumSurface = general.MinimumSurface.GetValueOrDefault();

            // The expression boxes show what their Validated handler stored.
            tbTotalThicknessInput.Validated += SetTotalThicknessText;
            tbTotalThicknessInputOutside.Validated += SetOutsideThicknessText;
            tbTotalThicknessInputInsulation.Validated += SetInsulationThicknessText;
            tbTotalThicknessInputInside.Validated += SetInsideThicknessText;
            // Each Validated handler is also called once by hand, with its own box as sender, so
            // the expression boxes show their stored text before any validation happens.
            SetTotalThicknessText(tbTotalThicknessInput, EventArgs.Empty);
            SetOutsideThicknessText(tbTotalThicknessInputOutside, EventArgs.Empty);
            SetInsulationThicknessText(tbTotalThicknessInputInsulation, EventArgs.Empty);
            SetInsideThicknessText(tbTotalThicknessInputInside, EventArgs.Empty);
            // The output boxes are one-way (Never writes back) and show 0.0 in place of null. They
            // format with N1 in the current culture, so for example 12.36 shows as 12.4.
            tbTotalThicknessOutput.DataBindings.Add("Text", compositions, nameof(IHN_GlassTableModel_Compositions.TotalThickness), true, DataSourceUpdateMode.Never, 0.0, "N1");
            tbTotalThicknessOutputOutside.DataBindings.Add("Text", compositions, nameof(IHN_GlassTableModel_Compositions.TotalThicknessOutside), true, DataSourceUpdateMode.Never, 0.0, "N1");
            tbTotalThicknessOutputInsulation.DataBindings.Add("Text", compositions, nameof(IHN_GlassTableModel_Compositions.TotalThicknessInsulation), true, DataSourceUpdateMode.Never, 0.0, "N1");
            tbTotalThicknessOutputInside.DataBindings.Add("Text", compositions, nameof(IHN_GlassTableModel_Compositions.TotalThicknessInside), true, DataSourceUpdateMode.Never, 0.0, "N1");
            // The summary label binds to the whole model rather than one of its parts, with
            // formatting off.
            lSummaryGlass.DataBindings.Add("Text", model, nameof(IHN_GlassTableModel.Summary));

            // The compositions tree is filled after the bindings. The presenter then checks the
            // extend field across the compositions.
            FillCompositionsGrid(compositions);
            _presenter.ValidateExtendFieldInComposition();
        }

        private void BindCommercialPart(IHN_GlassTableModel model, IHN_GlassTableInitialData initialData)
        {
            var commercial = model.CommercialPart;
            var prefixes = initialData.GetDbIdPrefixesList();

            // The data source is set first so the item Find returns can be selected. Without a
            // model currency, the combo keeps its default selection.
            cbCurrency.DataSource = initialData.Currencies;
            if (commercial.Currency != null)
                cbCurrency.SelectedItem = initialData.Currencies.Find(MatchesCommercialCurrency);

            ctCost.BindData(commercial.CostPrice);
            ctSurface.BindData(commercial.CostSurface);
            ctPerimeter.BindData(commercial.CostPerimeter);
            ctWeight.BindData(commercial.CostWeight);
            // The four base cost types are always bound. Each surcharge cost type is bound only
            // when present, so a null one leaves its control unbound.
            if (commercial.CostSurchargeIrregShapedGlass != null)
                ctSurchShapedGlass.BindData(commercial.CostSurchargeIrregShapedGlass);
            if (commercial.CostSurchargeOnSurface != null)
                ctSurchSurface.BindData(commercial.CostSurchargeOnSurface);
            if (commercial.CostSurchargeHeightWidthRatio != null)
                ctSurchHWRatio.BindData(commercial.CostSurchargeHeightWidthRatio);

            // The radio handlers write the model, so its values are read first.
            var priceTypeSurface = commercial.PriceTypeSurface;
            var perSquare = commercial.PriceTypeCalculationPerSquare;
            var comprehensive = commercial.ComprehensivePriceChoosen;
            // Each pair gets opposite values; for example, priceTypeSurface false checks Piece and
            // unchecks Surface.
            rbPriceTypeSurface.Checked = priceTypeSurface;
            rbPriceTypePiece.Checked = !priceTypeSurface;
            rbPricePerSquare.Checked = perSquare;
            rbPriceTable.Checked = !perSquare;
            rbComprehensivePrice.Checked = comprehensive;
            rbMinSurfaceToBeInvoiced.Checked = !comprehensive;

            // Two boxes are bound to the same PricePerSquare value.
            dtbPriceMeterSquare.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.PricePerSquare), true);
            dtbPricePerSquare.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.PricePerSquare), true);
            // As with the minimum surface, the comprehensive price gets both a BindingComplete
            // handler and a Leave handler.
            dtbComprehensivePrice.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.MinPriceValue), true).BindingComplete += OnComprehensivePriceBindingComplete;
            dtbComprehensivePrice.Leave += dtbComprehensivePrice_Leave;
            dtbMinSurfaceToBeInvoiced.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.MinSurfaceToBeInvoiced), true);
            dtbAdditionalPricePerPiece.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.AdditionalPricePerPiece), true);
            dtbAdditionalPricePerSquare.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.AdditionalPricePerSquare), true);
            dtbAdditionalPricePerWeight.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.AdditionalPricePerWeight), true);
            dtbAdditionalPricePerM.DataBindings.Add("Value", commercial, nameof(IHN_GlassTableModel_CommercialPart.AdditionalPricePerMeter), true);
            tbStep.DataBindings.Add("Text", commercial, nameof(IHN_GlassTableModel_CommercialPart.Step), true);
            tbOrderNumber.DataBindings.Add("Text", commercial, nameof(IHN_GlassTableModel_CommercialPart.OrderNumber), true);
            // Keeps the starting comprehensive price, with null stored as 0.
            _oldComprehensivePrice = commercial.MinPriceValue.GetValueOrDefault();

            dbSupplierPicker.BindData(prefixes, commercial.Supplier);
            dbIrrShapePicker.BindData(prefixes, commercial.IrregularShape);

            // The surcharge lists take their column captions from the surface and cost labels and
            // from the height/width text.
            slSurfaceSurcharge.BindData(lSurface.Text, lCost.Text, commercial.SurchargesOnSurface);
            slWHSurcharges.BindData(HeightWidthText, lCost.Text, commercial.SurchargesOnHeightWidthRatio);
            // Each list gets the general limit its levels must reach and the message to use
            // otherwise. A null maximum surface becomes 0, while MaxLateralRatio is passed as it
            // is.
            slSurfaceSurcharge.SetMaxLevelWhichMustBeAchieved(model.GeneralPart.MaximumSurface.GetValueOrDefault(), SurchargesOnSurfaceNotCorrect);
            slWHSurcharges.SetMaxLevelWhichMustBeAchieved(model.GeneralPart.MaxLateralRatio, SurchargesOnHeightWidthNotCorrect);

            // The palette table binds only when a palette price exists. The price table is filled
            // from the model in every case, and currency formatting applies only when a currency
            // is set.
            if (commercial.PalettePrice != null)
                ptPalettePriceTable.BindData(commercial.PalettePrice, commercial.Currency);
            ModelToPriceTable(model);
            if (commercial.Currency != null)
                FormatPricesWithCurrency(commercial.Currency);
        }

        private void BindTechnicalPart(IHN_GlassTableModel model, IHN_GlassTableInitialData initialData)
        {
            var technical = model.TechnicalPart;
            var prefixes = initialData.GetDbIdPrefixesList();

            // The solar factor control gets its part of the model and the initial data, and its
            // three help buttons are wired to the table help handlers.
            dlgSolarFactorUw.BindData(technical.SolarFactorUw, initialData);
            dlgSolarFactorUw.ButtonPsiHelpWasClicked += ShowPsiTableHelp;
            dlgSolarFactorUw.ButtonUgHelpWasClicked += ShowUgTableHelp;
            dlgSolarFactorUw.ButtonAlphaHelpWasClicked += ShowAlphaTableHelp;

            var useSurfaceFinish = technical.UseSurfaceFinish;
            var useColorId = technical.UseColorId;
            rbFromTable.Checked = useSurfaceFinish;
            rbFromSystem.Checked = !useSurfaceFinish;
            rbFromTableForGlass.Checked = useColorId;
            rbFromSystemForGlass.Checked = !useColorId;
            // Both surface finish pickers bind the same SurfaceFinish object, and its own
            // PropertyChanged is watched as well.
            dbSurfaceFinishFromTable.BindData(prefixes, technical.SurfaceFinish, false, true);
            dbSurfaceFinish.BindData(prefixes, technical.SurfaceFinish, false, true);
            technical.SurfaceFinish.PropertyChanged += SurfaceFinish_PropertyChanged;
            dbColorIdFromTable.BindData(prefixes, technical.ColorId);
            // Both color previews show the same technical Color.
            colorPreview.DataBindings.Add("BackColor", technical, nameof(IHN_GlassTableModel_TechnicalPart.Color));
            colorPreviewForGlass.DataBindings.Add("BackColor", technical, nameof(IHN_GlassTableModel_TechnicalPart.Color));

            // The choice lists are looked up by the codes the technical part holds.
            var armours = initialData.GetChoiceListByCode(technical.ArmourTableChoiceCode, true).Choices;
            var spacers = initialData.GetChoiceListByCode(technical.SpacerTableChoiceCode, true).Choices;
            cbArmored.DataSource = armours;
            cbArmored.SelectedItem = armours.Find(MatchesArmourClass);
            cbArmored.Leave += cbArmored_Leave;
            cbSpacerGlass.DataSource = spacers;
            cbSpacerGlass.SelectedItem = spacers.Find(MatchesSpacerType);
            // The panel combo gets an array copy of the spacer list. This gives it its own binding
            // position, so its selection moves independently of the glass combo.
            cbSpacerPanel.DataSource = spacers.ToArray();
            cbSpacerPanel.SelectedItem = spacers.Find(MatchesSpacerTypeChoice);
            // These two check boxes are set once, not bound.
            cbLowEmission.Checked = technical.IsLowEmmision;
            cbBreathingGlass.Checked = technical.IsBreathingGlass;
        }
    }
}
