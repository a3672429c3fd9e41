using System.Windows.Forms;

namespace HDialogs.GlassPanelTable
{
    partial class Dlg_WU_GlassPanelTable
    {
        #region Kod generowany przez Projektanta składników

        /// <summary> 
        /// Metoda wymagana do obsługi projektanta — nie należy modyfikować 
        /// jej zawartości w edytorze kodu.
        /// </summary>
        private void InitializeComponentPart4()
        {
            // 
            // lTotalThicknessVOutside
            // 
            lTotalThicknessVOutside.Text = "__Total thickness outside:";
            // 
            // lTotalThicknessVInsulation
            // 
            lTotalThicknessVInsulation.BackColor = System.Drawing.Color.Transparent;
            lTotalThicknessVInsulation.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lTotalThicknessVInsulation.Dock = DockStyle.Fill;
            lTotalThicknessVInsulation.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            lTotalThicknessVInsulation.Location = new System.Drawing.Point(13, 243);
            lTotalThicknessVInsulation.MinimumSize = new System.Drawing.Size(0, 15);
            lTotalThicknessVInsulation.Name = "lTotalThicknessVInsulation";
            lTotalThicknessVInsulation.Size = new System.Drawing.Size(130, 22);
            lTotalThicknessVInsulation.TabIndex = 77;
            lTotalThicknessVInsulation.Text = "__Total thickness insulation:";
            // 
            // lTotalThicknessVInside
            // 
            lTotalThicknessVInside.BackColor = System.Drawing.Color.Transparent;
            lTotalThicknessVInside.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lTotalThicknessVInside.Dock = DockStyle.Fill;
            lTotalThicknessVInside.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            lTotalThicknessVInside.Location = new System.Drawing.Point(13, 271);
            lTotalThicknessVInside.MinimumSize = new System.Drawing.Size(0, 15);
            lTotalThicknessVInside.Name = "lTotalThicknessVInside";
            lTotalThicknessVInside.Size = new System.Drawing.Size(130, 22);
            lTotalThicknessVInside.TabIndex = 70;
            lTotalThicknessVInside.Text = "__Total thickness inside:";
            // 
            // tlTotalThickness
            // 
            tlTotalThickness.ColumnCount = 2;
            tlTotalThickness.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlTotalThickness.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 51F));
            tlTotalThickness.Controls.Add(bCalculateThickness, 1, 0);
            tlTotalThickness.Controls.Add(tbTotalThicknessInput, 0, 0);
            tlTotalThickness.Dock = DockStyle.Fill;
            tlTotalThickness.Location = new System.Drawing.Point(146, 296);
            tlTotalThickness.Margin = new Padding(0);
            tlTotalThickness.Name = "tlTotalThickness";
            tlTotalThickness.RowCount = 1;
            tlTotalThickness.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tlTotalThickness.Size = new System.Drawing.Size(97, 28);
            tlTotalThickness.TabIndex = 68;
            // 
            // bCalculateThickness
            // 
            bCalculateThickness.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            bCalculateThickness.BackColor = System.Drawing.Color.Transparent;
            bCalculateThickness.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            bCalculateThickness.Location = new System.Drawing.Point(49, 3);
            bCalculateThickness.MinimumSize = new System.Drawing.Size(0, 20);
            bCalculateThickness.Name = "bCalculateThickness";
            bCalculateThickness.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            bCalculateThickness.Size = new System.Drawing.Size(45, 20);
            bCalculateThickness.TabIndex = 1;
            bCalculateThickness.Text = "=>";
            bCalculateThickness.Click += bCalculateThickness_Click;
            // 
            // tbTotalThicknessInput
            // 
            tbTotalThicknessInput.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessInput.Border.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessInput.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            tbTotalThicknessInput.Border.Class = "TextBoxBorder";
            tbTotalThicknessInput.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            tbTotalThicknessInput.DisabledBackColor = System.Drawing.Color.White;
            tbTotalThicknessInput.Dock = DockStyle.Fill;
            tbTotalThicknessInput.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            tbTotalThicknessInput.Location = new System.Drawing.Point(3, 3);
            tbTotalThicknessInput.MinimumSize = new System.Drawing.Size(0, 20);
            tbTotalThicknessInput.Name = "tbTotalThicknessInput";
            tbTotalThicknessInput.Size = new System.Drawing.Size(40, 22);
            tbTotalThicknessInput.TabIndex = 2;
            tbTotalThicknessInput.WordWrap = false;
            tbTotalThicknessInput.Validated += tbTotalThicknessInput_Validated;
            // 
            // lTotalThicknessV
            // 
            lTotalThicknessV.BackColor = System.Drawing.Color.Transparent;
            lTotalThicknessV.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lTotalThicknessV.Dock = DockStyle.Fill;
            lTotalThicknessV.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            lTotalThicknessV.Location = new System.Drawing.Point(13, 299);
            lTotalThicknessV.MinimumSize = new System.Drawing.Size(0, 15);
            lTotalThicknessV.Name = "lTotalThicknessV";
            lTotalThicknessV.Size = new System.Drawing.Size(130, 22);
            lTotalThicknessV.TabIndex = 67;
            lTotalThicknessV.Text = "__Total thickness:";
            // 
            // tbTotalThicknessOutput
            // 
            tbTotalThicknessOutput.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutput.Border.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutput.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            tbTotalThicknessOutput.Border.Class = "TextBoxBorder";
            tbTotalThicknessOutput.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            tbTotalThicknessOutput.DisabledBackColor = System.Drawing.Color.White;
            tbTotalThicknessOutput.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            tbTotalThicknessOutput.Location = new System.Drawing.Point(246, 299);
            tbTotalThicknessOutput.MinimumSize = new System.Drawing.Size(0, 20);
            tbTotalThicknessOutput.Name = "tbTotalThicknessOutput";
            tbTotalThicknessOutput.Size = new System.Drawing.Size(40, 22);
            tbTotalThicknessOutput.TabIndex = 78;
            tbTotalThicknessOutput.WordWrap = false;
            // 
            // tbTotalThicknessOutputOutside
            // 
            tbTotalThicknessOutputOutside.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutputOutside.Border.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutputOutside.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            tbTotalThicknessOutputOutside.Border.Class = "TextBoxBorder";
            tbTotalThicknessOutputOutside.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            tbTotalThicknessOutputOutside.DisabledBackColor = System.Drawing.Color.White;
            tbTotalThicknessOutputOutside.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            tbTotalThicknessOutputOutside.Location = new System.Drawing.Point(246, 215);
            tbTotalThicknessOutputOutside.MinimumSize = new System.Drawing.Size(0, 20);
            tbTotalThicknessOutputOutside.Name = "tbTotalThicknessOutputOutside";
            tbTotalThicknessOutputOutside.Size = new System.Drawing.Size(40, 22);
            tbTotalThicknessOutputOutside.TabIndex = 79;
            tbTotalThicknessOutputOutside.WordWrap = false;
            // 
            // tbTotalThicknessOutputInsulation
            // 
            tbTotalThicknessOutputInsulation.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutputInsulation.Border.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutputInsulation.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            tbTotalThicknessOutputInsulation.Border.Class = "TextBoxBorder";
            tbTotalThicknessOutputInsulation.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            tbTotalThicknessOutputInsulation.DisabledBackColor = System.Drawing.Color.White;
            tbTotalThicknessOutputInsulation.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            tbTotalThicknessOutputInsulation.Location = new System.Drawing.Point(246, 243);
            tbTotalThicknessOutputInsulation.MinimumSize = new System.Drawing.Size(0, 20);
            tbTotalThicknessOutputInsulation.Name = "tbTotalThicknessOutputInsulation";
            tbTotalThicknessOutputInsulation.Size = new System.Drawing.Size(40, 22);
            tbTotalThicknessOutputInsulation.TabIndex = 80;
            tbTotalThicknessOutputInsulation.WordWrap = false;
            // 
            // tbTotalThicknessOutputInside
            // 
            tbTotalThicknessOutputInside.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutputInside.Border.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbTotalThicknessOutputInside.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            tbTotalThicknessOutputInside.Border.Class = "TextBoxBorder";
            tbTotalThicknessOutputInside.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            tbTotalThicknessOutputInside.DisabledBackColor = System.Drawing.Color.White;
            tbTotalThicknessOutputInside.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            tbTotalThicknessOutputInside.Location = new System.Drawing.Point(246, 271);
            tbTotalThicknessOutputInside.MinimumSize = new System.Drawing.Size(0, 20);
            tbTotalThicknessOutputInside.Name = "tbTotalThicknessOutputInside";
            tbTotalThicknessOutputInside.Size = new System.Drawing.Size(40, 22);
            tbTotalThicknessOutputInside.TabIndex = 81;
            tbTotalThicknessOutputInside.WordWrap = false;
            // 
            // gbGeneralView
            // 
            gbGeneralView.AutoSize = true;
            gbGeneralView.Controls.Add(gvGeneralView);
            gbGeneralView.Dock = DockStyle.Fill;
            gbGeneralView.Location = new System.Drawing.Point(385, 3);
            gbGeneralView.Name = "gbGeneralView";
            gbGeneralView.Padding = new Padding(10);
            tlpGeneralPanel.SetRowSpan(gbGeneralView, 3);
            gbGeneralView.Size = new System.Drawing.Size(447, 298);
            gbGeneralView.TabIndex = 2;
            gbGeneralView.TabStop = false;
            gbGeneralView.Text = "View";
            // 
            // gvGeneralView
            // 
            gvGeneralView.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            gvGeneralView.BackColor = System.Drawing.Color.Gray;
            gvGeneralView.Dock = DockStyle.Fill;
            gvGeneralView.Location = new System.Drawing.Point(10, 25);
            gvGeneralView.Margin = new Padding(4);
            gvGeneralView.Mode3D = true;
            gvGeneralView.Name = "gvGeneralView";
            gvGeneralView.Size = new System.Drawing.Size(427, 263);
            gvGeneralView.TabIndex = 1;
            gvGeneralView.TabStop = false;
            gvGeneralView.MouseDown += gvGeneralView_MouseDown;
            gvGeneralView.Resize += gvGeneralView_Resize;
            // 
            // gbSummary
            // 
            gbSummary.AutoSize = true;
            gbSummary.Controls.Add(tlpSummary);
            gbSummary.Dock = DockStyle.Fill;
            gbSummary.Location = new System.Drawing.Point(5, 232);
            gbSummary.Margin = new Padding(5, 2, 5, 5);
            gbSummary.MinimumSize = new System.Drawing.Size(0, 64);
            gbSummary.Name = "gbSummary";
            gbSummary.Padding = new Padding(5);
            gbSummary.Size = new System.Drawing.Size(372, 67);
            gbSummary.TabIndex = 3;
            gbSummary.TabStop = false;
            gbSummary.Text = "__Summary";
            // 
            // tlpSummary
            // 
            tlpSummary.AutoSize = true;
            tlpSummary.ColumnCount = 1;
            tlpSummary.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tlpSummary.Controls.Add(lSummaryGlass, 0, 0);
            tlpSummary.Controls.Add(lSummaryTypeOfGlass, 0, 1);
            tlpSummary.Dock = DockStyle.Fill;
            tlpSummary.Location = new System.Drawing.Point(5, 20);
            tlpSummary.Name = "tlpSummary";
            tlpSummary.Padding = new Padding(10, 0, 10, 0);
            tlpSummary.RowCount = 2;
            tlpSummary.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpSummary.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
            tlpSummary.Size = new System.Drawing.Size(362, 42);
            tlpSummary.TabIndex = 0;
            // 
            // lSummaryGlass
            // 
            lSummaryGlass.AutoSize = true;
            lSummaryGlass.Dock = DockStyle.Fill;
            lSummaryGlass.Location = new System.Drawing.Point(12, 2);
            lSummaryGlass.Margin = new Padding(2);
            lSummaryGlass.Name = "lSummaryGlass";
            lSummaryGlass.Size = new System.Drawing.Size(338, 17);
            lSummaryGlass.TabIndex = 0;
            lSummaryGlass.Text = "Glass:";
            lSummaryGlass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lSummaryTypeOfGlass
            // 
            lSummaryTypeOfGlass.AutoSize = true;
            lSummaryTypeOfGlass.Dock = DockStyle.Fill;
            lSummaryTypeOfGlass.Location = new System.Drawing.Point(12, 23);
            lSummaryTypeOfGlass.Margin = new Padding(2);
            lSummaryTypeOfGlass.Name = "lSummaryTypeOfGlass";
            lSummaryTypeOfGlass.Size = new System.Drawing.Size(338, 17);
            lSummaryTypeOfGlass.TabIndex = 1;
            lSummaryTypeOfGlass.Text = "Type of glass:";
            lSummaryTypeOfGlass.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel12
            // 
            tableLayoutPanel12.ColumnCount = 1;
            tableLayoutPanel12.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel12.Controls.Add(lOutside, 0, 0);
            tableLayoutPanel12.Controls.Add(tCompositions, 0, 1);
            tableLayoutPanel12.Controls.Add(lInsade, 0, 2);
            tableLayoutPanel12.Dock = DockStyle.Fill;
            tableLayoutPanel12.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel12.Name = "tableLayoutPanel12";
            tableLayoutPanel12.RowCount = 3;
            tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel12.RowStyles.Add(new RowStyle(SizeType.Absolute, 18F));
            tableLayoutPanel12.Size = new System.Drawing.Size(835, 230);
            tableLayoutPanel12.TabIndex = 3;
            // 
            // lOutside
            // 
            lOutside.AutoSize = true;
            lOutside.Dock = DockStyle.Left;
            lOutside.Location = new System.Drawing.Point(3, 0);
            lOutside.Name = "lOutside";
            lOutside.Size = new System.Drawing.Size(73, 18);
            lOutside.TabIndex = 4;
            lOutside.Text = "__Outside";
            lOutside.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tCompositions
            // 
            tCompositions.AccessibleRole = System.Windows.Forms.AccessibleRole.Outline;
            tCompositions.BackColor = System.Drawing.SystemColors.Window;
            tCompositions.BackgroundStyle.Class = "TreeBorderKey";
            tCompositions.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            tCompositions.Columns.Add(chName);
            tCompositions.Columns.Add(chThickness);
            tCompositions.Columns.Add(chExtended);
            tCompositions.Columns.Add(chMaterial);
            tCompositions.Columns.Add(chWeight);
            tCompositions.Columns.Add(chColor);
            tCompositions.ContextMenuStrip = compoundTreePopupMenu;
            tCompositions.Dock = DockStyle.Fill;
            tCompositions.DragDropEnabled = false;
            tCompositions.LicenseKey = "<DOTNETBAR-LICENSE-KEY>";
            tCompositions.Location = new System.Drawing.Point(0, 18);
            tCompositions.Margin = new Padding(0);
            tCompositions.MultiSelect = true;
            tCompositions.Name = "tCompositions";
            tCompositions.NodesConnector = nodeConnector1;
            tCompositions.NodeStyle = elementStyle1;
            tCompositions.PathSeparator = ";";
            tCompositions.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.FullRowSelect;
            tCompositions.Size = new System.Drawing.Size(835, 194);
            tCompositions.Styles.Add(elementStyle1);
            tCompositions.TabIndex = 2;
            tCompositions.SelectionChanged += tCompositions_SelectionChanged;
            // 
            // chName
            // 
            chName.Name = "chName";
            chName.Text = "Name";
            chName.Width.Absolute = 200;
            // 
            // chThickness
            // 
            chThickness.Name = "chThickness";
            chThickness.Text = "Thickness";
            chThickness.Width.Absolute = 80;
            // 
            // chExtended
            // 
            chExtended.Name = "chExtended";
            chExtended.Text = "Extended";
            chExtended.Width.Absolute = 150;
            // 
            // chMaterial
            // 
            chMaterial.Name = "chMaterial";
            chMaterial.StretchToFill = true;
            chMaterial.Text = "Material";
            chMaterial.Width.Absolute = 180;
            // 
            // chWeight
            // 
            chWeight.Name = "chWeight";
            chWeight.StretchToFill = true;
            chWeight.Text = "Weight [kg/m²]";
            chWeight.Width.Absolute = 90;
            // 
            // chColor
            // 
            chColor.Name = "chColor";
            chColor.StretchToFill = true;
            chColor.Text = "Color";
            chColor.Width.Absolute = 220;
            // 
            // compoundTreePopupMenu
            // 
            compoundTreePopupMenu.ImageScalingSize = new System.Drawing.Size(20, 20);
            compoundTreePopupMenu.Name = "popupMenu";
            compoundTreePopupMenu.Size = new System.Drawing.Size(61, 4);
            // 
            // nodeConnector1
            // 
            nodeConnector1.LineColor = System.Drawing.SystemColors.ControlText;
            // 
            // elementStyle1
            // 
            elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            elementStyle1.Name = "elementStyle1";
            elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // lInsade
            // 
            lInsade.AutoSize = true;
            lInsade.Dock = DockStyle.Left;
            lInsade.Location = new System.Drawing.Point(3, 212);
            lInsade.Name = "lInsade";
            lInsade.Size = new System.Drawing.Size(61, 18);
            lInsade.TabIndex = 3;
            lInsade.Text = "__Inside";
            lInsade.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tbMain
            // 
            tbMain.Controls.Add(tbDefinition);
            tbMain.Controls.Add(tpCommercialData);
            tbMain.Controls.Add(tpTechnicalData);
            tbMain.Controls.Add(tbDesigner);
            tbMain.Dock = DockStyle.Fill;
            tbMain.Location = new System.Drawing.Point(0, 88);
            tbMain.MinimumSize = new System.Drawing.Size(810, 0);
            tbMain.Name = "tbMain";
            tbMain.SelectedIndex = 0;
            tbMain.Size = new System.Drawing.Size(849, 573);
            tbMain.TabIndex = 5;
            // 
            // tpTechnicalData
            // 
            tpTechnicalData.Controls.Add(tlpTechnicalData);
            tpTechnicalData.Location = new System.Drawing.Point(4, 25);
            tpTechnicalData.Name = "tpTechnicalData";
            tpTechnicalData.Padding = new Padding(3);
            tpTechnicalData.Size = new System.Drawing.Size(841, 546);
            tpTechnicalData.TabIndex = 2;
            tpTechnicalData.Text = "_Technical data";
            tpTechnicalData.UseVisualStyleBackColor = true;
            // 
            // tlpTechnicalData
            // 
            tlpTechnicalData.AutoSize = true;
            tlpTechnicalData.ColumnCount = 2;
            tlpTechnicalData.ColumnStyles.Add(new ColumnStyle());
            tlpTechnicalData.ColumnStyles.Add(new ColumnStyle());
            tlpTechnicalData.Controls.Add(tableLayoutPanel5, 1, 0);
            tlpTechnicalData.Controls.Add(pLeftTechnicalData, 0, 0);
            tlpTechnicalData.Dock = DockStyle.Fill;
            tlpTechnicalData.Location = new System.Drawing.Point(3, 3);
            tlpTechnicalData.MinimumSize = new System.Drawing.Size(800, 0);
            tlpTechnicalData.Name = "tlpTechnicalData";
            tlpTechnicalData.RowCount = 1;
            tlpTechnicalData.RowStyles.Add(new RowStyle());
            tlpTechnicalData.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tlpTechnicalData.Size = new System.Drawing.Size(835, 540);
            tlpTechnicalData.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            tableLayoutPanel5.AutoSize = true;
            tableLayoutPanel5.ColumnCount = 1;
            tableLayoutPanel5.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel5.Controls.Add(gbSurfaceFinishAndColor, 0, 4);
            tableLayoutPanel5.Controls.Add(gbColor, 0, 3);
            tableLayoutPanel5.Controls.Add(gbPanel, 0, 1);
            tableLayoutPanel5.Controls.Add(gbSurfaceFinishOnly, 0, 2);
            tableLayoutPanel5.Controls.Add(gbGlass, 0, 0);
            tableLayoutPanel5.Controls.Add(pRightTechnicalData, 0, 5);
            tableLayoutPanel5.Dock = DockStyle.Fill;
            tableLayoutPanel5.Location = new System.Drawing.Point(389, 3);
            tableLayoutPanel5.Name = "tableLayoutPanel5";
            tableLayoutPanel5.RowCount = 6;
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle());
            tableLayoutPanel5.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel5.Size = new System.Drawing.Size(665, 534);
            tableLayoutPanel5.TabIndex = 2;
            // 
            // gbSurfaceFinishAndColor
            // 
            gbSurfaceFinishAndColor.AutoSize = true;
            gbSurfaceFinishAndColor.Controls.Add(tableLayoutPanel3);
            gbSurfaceFinishAndColor.Dock = DockStyle.Fill;
            gbSurfaceFinishAndColor.Location = new System.Drawing.Point(3, 354);
            gbSurfaceFinishAndColor.MinimumSize = new System.Drawing.Size(410, 120);
            gbSurfaceFinishAndColor.Name = "gbSurfaceFinishAndColor";
            gbSurfaceFinishAndColor.Padding = new Padding(5);
            gbSurfaceFinishAndColor.Size = new System.Drawing.Size(659, 138);
            gbSurfaceFinishAndColor.TabIndex = 13;
            gbSurfaceFinishAndColor.TabStop = false;
            gbSurfaceFinishAndColor.Text = "__Surface finish or color";
            gbSurfaceFinishAndColor.Visible = false;
            // 
            // tableLayoutPanel3
            // 
            tableLayoutPanel3.AutoSize = true;
            tableLayoutPanel3.ColumnCount = 2;
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel3.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.Controls.Add(dbSurfaceFinishFromTable, 1, 0);
            tableLayoutPanel3.Controls.Add(tableLayoutPanel4, 1, 1);
            tableLayoutPanel3.Controls.Add(rbFromTable, 0, 0);
            tableLayoutPanel3.Controls.Add(rbFromSystem, 0, 1);
            tableLayoutPanel3.Dock = DockStyle.Fill;
            tableLayoutPanel3.Location = new System.Drawing.Point(5, 20);
            tableLayoutPanel3.Name = "tableLayoutPanel3";
            tableLayoutPanel3.RowCount = 2;
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel3.RowStyles.Add(new RowStyle(SizeType.Absolute, 33F));
            tableLayoutPanel3.Size = new System.Drawing.Size(649, 113);
            tableLayoutPanel3.TabIndex = 0;
            // 
            // dbSurfaceFinishFromTable
            // 
            dbSurfaceFinishFromTable.AutoSize = true;
            dbSurfaceFinishFromTable.DbPickerActive = false;
            dbSurfaceFinishFromTable.Dock = DockStyle.Fill;
            dbSurfaceFinishFromTable.ExpressionsListMode = false;
            dbSurfaceFinishFromTable.Location = new System.Drawing.Point(124, 4);
            dbSurfaceFinishFromTable.Margin = new Padding(4);
            dbSurfaceFinishFromTable.Name = "dbSurfaceFinishFromTable";
            dbSurfaceFinishFromTable.OrderCodeMode = false;
            dbSurfaceFinishFromTable.Size = new System.Drawing.Size(521, 72);
            dbSurfaceFinishFromTable.TabIndex = 13;
            // 
            // tableLayoutPanel4
            // 
            tableLayoutPanel4.ColumnCount = 2;
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel4.Controls.Add(colorPreview, 0, 0);
            tableLayoutPanel4.Controls.Add(bColorChooser, 1, 0);
            tableLayoutPanel4.Dock = DockStyle.Fill;
            tableLayoutPanel4.Location = new System.Drawing.Point(120, 80);
            tableLayoutPanel4.Margin = new Padding(0);
            tableLayoutPanel4.Name = "tableLayoutPanel4";
            tableLayoutPanel4.RowCount = 1;
            tableLayoutPanel4.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel4.Size = new System.Drawing.Size(529, 33);
            tableLayoutPanel4.TabIndex = 3;
            // 
            // colorPreview
            // 
            colorPreview.AutoSize = true;
            colorPreview.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            colorPreview.Enabled = false;
            colorPreview.Location = new System.Drawing.Point(3, 3);
            colorPreview.Margin = new Padding(3);
            colorPreview.MaximumSize = new System.Drawing.Size(60, 20);
            colorPreview.MinimumSize = new System.Drawing.Size(40, 20);
            colorPreview.Name = "colorPreview";
            colorPreview.Padding = new Padding(5);
            colorPreview.Size = new System.Drawing.Size(40, 20);
            colorPreview.TabIndex = 1;
            // 
            // bColorChooser
            // 
            bColorChooser.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            bColorChooser.BackColor = System.Drawing.Color.Transparent;
            bColorChooser.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            bColorChooser.Dock = DockStyle.Fill;
            bColorChooser.Enabled = false;
            bColorChooser.Image = HDialogs.Properties.Resources.color;
            bColorChooser.ImageFixedSize = new System.Drawing.Size(16, 16);
            bColorChooser.Location = new System.Drawing.Point(49, 3);
            bColorChooser.MaximumSize = new System.Drawing.Size(20, 20);
            bColorChooser.MinimumSize = new System.Drawing.Size(20, 20);
            bColorChooser.Name = "bColorChooser";
            bColorChooser.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            bColorChooser.Size = new System.Drawing.Size(20, 20);
            bColorChooser.TabIndex = 0;
            bColorChooser.Text = " ";
            bColorChooser.Click += bColorChooser_Click;
            // 
            // rbFromTable
            // 
            rbFromTable.AutoSize = true;
            rbFromTable.BackColor = System.Drawing.Color.Transparent;
            rbFromTable.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            rbFromTable.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            rbFromTable.Dock = DockStyle.Fill;
            rbFromTable.Location = new System.Drawing.Point(3, 3);
            rbFromTable.MinimumSize = new System.Drawing.Size(0, 20);
            rbFromTable.Name = "rbFromTable";
            rbFromTable.Size = new System.Drawing.Size(114, 20);
            rbFromTable.TabIndex = 0;
            rbFromTable.Text = "_Surface finish";
            rbFromTable.TextColor = System.Drawing.Color.FromArgb(67, 67, 67);
            rbFromTable.CheckedChanged += rbFromTable_CheckedChanged_1;
            // 
            // rbFromSystem
            // 
            rbFromSystem.AutoSize = true;
            rbFromSystem.BackColor = System.Drawing.Color.Transparent;
            rbFromSystem.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            rbFromSystem.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            rbFromSystem.Dock = DockStyle.Fill;
            rbFromSystem.Location = new System.Drawing.Point(3, 83);
            rbFromSystem.MinimumSize = new System.Drawing.Size(0, 20);
            rbFromSystem.Name = "rbFromSystem";
            rbFromSystem.Size = new System.Drawing.Size(111, 20);
            rbFromSystem.TabIndex = 2;
            rbFromSystem.Text = "_From system";
            rbFromSystem.TextColor = System.Drawing.Color.FromArgb(67, 67, 67);
            rbFromSystem.CheckedChanged += rbFromSystem_CheckedChanged_1;
            // 
            // gbColor
            // 
            gbColor.AutoSize = true;
            gbColor.Controls.Add(tableLayoutPanel1);
            gbColor.Dock = DockStyle.Fill;
            gbColor.Location = new System.Drawing.Point(3, 261);
            gbColor.MinimumSize = new System.Drawing.Size(329, 80);
            gbColor.Name = "gbColor";
            gbColor.Padding = new Padding(5);
            gbColor.Size = new System.Drawing.Size(659, 87);
            gbColor.TabIndex = 12;
            gbColor.TabStop = false;
            gbColor.Text = "__Color";
            gbColor.Visible = false;
            // 
            // tableLayoutPanel1
            // 
            tableLayoutPanel1.AutoSize = true;
            tableLayoutPanel1.ColumnCount = 2;
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel1.Controls.Add(tableLayoutPanel29, 1, 1);
            tableLayoutPanel1.Controls.Add(dbColorIdFromTable, 1, 0);
            tableLayoutPanel1.Controls.Add(rbFromTableForGlass, 0, 0);
            tableLayoutPanel1.Controls.Add(rbFromSystemForGlass, 0, 1);
            tableLayoutPanel1.Dock = DockStyle.Fill;
            tableLayoutPanel1.Location = new System.Drawing.Point(5, 20);
            tableLayoutPanel1.Name = "tableLayoutPanel1";
            tableLayoutPanel1.RowCount = 2;
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.RowStyles.Add(new RowStyle());
            tableLayoutPanel1.Size = new System.Drawing.Size(649, 62);
            tableLayoutPanel1.TabIndex = 0;
            // 
            // tableLayoutPanel29
            // 
            tableLayoutPanel29.ColumnCount = 2;
            tableLayoutPanel29.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel29.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel29.Controls.Add(bColorChooserForGlass, 1, 0);
            tableLayoutPanel29.Controls.Add(colorPreviewForGlass, 0, 0);
            tableLayoutPanel29.Dock = DockStyle.Fill;
            tableLayoutPanel29.Location = new System.Drawing.Point(117, 32);
            tableLayoutPanel29.Margin = new Padding(0);
            tableLayoutPanel29.Name = "tableLayoutPanel29";
            tableLayoutPanel29.RowCount = 1;
            tableLayoutPanel29.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            tableLayoutPanel29.Size = new System.Drawing.Size(532, 30);
            tableLayoutPanel29.TabIndex = 3;
            // 
            // bColorChooserForGlass
            // 
            bColorChooserForGlass.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            bColorChooserForGlass.BackColor = System.Drawing.Color.Transparent;
            bColorChooserForGlass.ColorTable = DevComponents.DotNetBar.eButtonColor.BlueWithBackground;
            bColorChooserForGlass.Dock = DockStyle.Fill;
            bColorChooserForGlass.Enabled = false;
            bColorChooserForGlass.Image = HDialogs.Properties.Resources.color;
            bColorChooserForGlass.ImageFixedSize = new System.Drawing.Size(16, 16);
            bColorChooserForGlass.Location = new System.Drawing.Point(49, 3);
            bColorChooserForGlass.MaximumSize = new System.Drawing.Size(20, 20);
            bColorChooserForGlass.MinimumSize = new System.Drawing.Size(20, 20);
            bColorChooserForGlass.Name = "bColorChooserForGlass";
            bColorChooserForGlass.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            bColorChooserForGlass.Size = new System.Drawing.Size(20, 20);
            bColorChooserForGlass.TabIndex = 0;
            bColorChooserForGlass.Text = " ";
            bColorChooserForGlass.Click += bColorChooser_Click;
            // 
            // colorPreviewForGlass
            // 
            colorPreviewForGlass.AutoSize = true;
            colorPreviewForGlass.BackColor = System.Drawing.SystemColors.ControlDarkDark;
            colorPreviewForGlass.Dock = DockStyle.Fill;
            colorPreviewForGlass.Enabled = false;
            colorPreviewForGlass.Location = new System.Drawing.Point(3, 3);
            colorPreviewForGlass.Margin = new Padding(3);
            colorPreviewForGlass.MaximumSize = new System.Drawing.Size(60, 20);
            colorPreviewForGlass.MinimumSize = new System.Drawing.Size(40, 20);
            colorPreviewForGlass.Name = "colorPreviewForGlass";
            colorPreviewForGlass.Padding = new Padding(5);
            colorPreviewForGlass.Size = new System.Drawing.Size(40, 20);
            colorPreviewForGlass.TabIndex = 1;
            // 
            // dbColorIdFromTable
            // 
            dbColorIdFromTable.AutoSize = true;
            dbColorIdFromTable.BackColor = System.Drawing.Color.Transparent;
            dbColorIdFromTable.Dock = DockStyle.Fill;
            dbColorIdFromTable.Enabled = false;
            dbColorIdFromTable.Location = new System.Drawing.Point(117, 0);
            dbColorIdFromTable.Margin = new Padding(0);
            dbColorIdFromTable.Name = "dbColorIdFromTable";
            dbColorIdFromTable.Size = new System.Drawing.Size(532, 32);
            dbColorIdFromTable.TabIndex = 1;
            // 
            // rbFromTableForGlass
            // 
            rbFromTableForGlass.AutoSize = true;
            rbFromTableForGlass.BackColor = System.Drawing.Color.Transparent;
            rbFromTableForGlass.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            rbFromTableForGlass.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            rbFromTableForGlass.Dock = DockStyle.Fill;
            rbFromTableForGlass.Location = new System.Drawing.Point(3, 3);
            rbFromTableForGlass.MinimumSize = new System.Drawing.Size(0, 20);
            rbFromTableForGlass.Name = "rbFromTableForGlass";
            rbFromTableForGlass.Size = new System.Drawing.Size(98, 20);
            rbFromTableForGlass.TabIndex = 0;
            rbFromTableForGlass.Text = "_From table";
            rbFromTableForGlass.TextColor = System.Drawing.Color.FromArgb(67, 67, 67);
            rbFromTableForGlass.CheckedChanged += rbFromTableForGlass_CheckedChanged;
            // 
            // rbFromSystemForGlass
            // 
            rbFromSystemForGlass.AutoSize = true;
            rbFromSystemForGlass.BackColor = System.Drawing.Color.Transparent;
            rbFromSystemForGlass.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            rbFromSystemForGlass.CheckBoxStyle = DevComponents.DotNetBar.eCheckBoxStyle.RadioButton;
            rbFromSystemForGlass.Dock = DockStyle.Fill;
            rbFromSystemForGlass.Location = new System.Drawing.Point(3, 35);
            rbFromSystemForGlass.MinimumSize = new System.Drawing.Size(0, 20);
            rbFromSystemForGlass.Name = "rbFromSystemForGlass";
            rbFromSystemForGlass.Size = new System.Drawing.Size(111, 20);
            rbFromSystemForGlass.TabIndex = 2;
            rbFromSystemForGlass.Text = "_From system";
            rbFromSystemForGlass.TextColor = System.Drawing.Color.FromArgb(67, 67, 67);
            rbFromSystemForGlass.CheckedChanged += rbFromSystemForGlass_CheckedChanged;
            // 
            // gbPanel
            // 
            gbPanel.AutoSize = true;
            gbPanel.BackColor = System.Drawing.SystemColors.Window;
            gbPanel.Controls.Add(tableLayoutPanel30);
            gbPanel.Dock = DockStyle.Fill;
            gbPanel.Enabled = false;
            gbPanel.Location = new System.Drawing.Point(3, 96);
            gbPanel.MinimumSize = new System.Drawing.Size(410, 50);
            gbPanel.Name = "gbPanel";
            gbPanel.Padding = new Padding(5);
            gbPanel.Size = new System.Drawing.Size(659, 56);
            gbPanel.TabIndex = 10;
            gbPanel.TabStop = false;
            gbPanel.Text = "-_Panel";
            // 
            // tableLayoutPanel30
            // 
            tableLayoutPanel30.AutoSize = true;
            tableLayoutPanel30.ColumnCount = 5;
            tableLayoutPanel30.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel30.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel30.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel30.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel30.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel30.Controls.Add(cbSpacerPanel, 1, 0);
            tableLayoutPanel30.Controls.Add(lGroove, 2, 0);
            tableLayoutPanel30.Controls.Add(tbGroove, 3, 0);
            tableLayoutPanel30.Controls.Add(lSpacerType, 0, 0);
            tableLayoutPanel30.Controls.Add(label1, 4, 0);
            tableLayoutPanel30.Dock = DockStyle.Fill;
            tableLayoutPanel30.Location = new System.Drawing.Point(5, 20);
            tableLayoutPanel30.MinimumSize = new System.Drawing.Size(400, 0);
            tableLayoutPanel30.Name = "tableLayoutPanel30";
            tableLayoutPanel30.RowCount = 1;
            tableLayoutPanel30.RowStyles.Add(new RowStyle());
            tableLayoutPanel30.Size = new System.Drawing.Size(649, 31);
            tableLayoutPanel30.TabIndex = 0;
            // 
            // cbSpacerPanel
            // 
            cbSpacerPanel.Dock = DockStyle.Fill;
            cbSpacerPanel.FormattingEnabled = true;
            cbSpacerPanel.Location = new System.Drawing.Point(91, 3);
            cbSpacerPanel.Name = "cbSpacerPanel";
            cbSpacerPanel.Size = new System.Drawing.Size(104, 24);
            cbSpacerPanel.TabIndex = 1;
            cbSpacerPanel.Leave += cbSpacerPanel_Leave;
            // 
            // lGroove
            // 
            lGroove.AutoSize = true;
            lGroove.BackColor = System.Drawing.Color.Transparent;
            lGroove.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lGroove.Dock = DockStyle.Fill;
            lGroove.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            lGroove.Location = new System.Drawing.Point(201, 3);
            lGroove.MinimumSize = new System.Drawing.Size(0, 15);
            lGroove.Name = "lGroove";
            lGroove.Size = new System.Drawing.Size(56, 17);
            lGroove.TabIndex = 2;
            lGroove.Text = "_Groove:";
            // 
            // tbGroove
            // 
            tbGroove.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbGroove.Border.BackColor = System.Drawing.Color.FromArgb(251, 252, 248);
            tbGroove.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            tbGroove.Border.Class = "TextBoxBorder";
            tbGroove.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            tbGroove.DisabledBackColor = System.Drawing.Color.White;
            tbGroove.Dock = DockStyle.Fill;
            tbGroove.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            tbGroove.Location = new System.Drawing.Point(263, 3);
            tbGroove.MinimumSize = new System.Drawing.Size(0, 20);
            tbGroove.Name = "tbGroove";
            tbGroove.Size = new System.Drawing.Size(113, 22);
            tbGroove.TabIndex = 3;
            tbGroove.WordWrap = false;
            // 
            // lSpacerType
            // 
            lSpacerType.AutoSize = true;
            lSpacerType.BackColor = System.Drawing.Color.Transparent;
            lSpacerType.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lSpacerType.Dock = DockStyle.Fill;
            lSpacerType.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            lSpacerType.Location = new System.Drawing.Point(3, 3);
            lSpacerType.MinimumSize = new System.Drawing.Size(0, 15);
            lSpacerType.Name = "lSpacerType";
            lSpacerType.Size = new System.Drawing.Size(82, 17);
            lSpacerType.TabIndex = 4;
            lSpacerType.Text = "_Spacer type:";
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Dock = DockStyle.Fill;
            label1.Location = new System.Drawing.Point(382, 0);
            label1.MaximumSize = new System.Drawing.Size(20, 20);
            label1.MinimumSize = new System.Drawing.Size(20, 20);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(20, 20);
            label1.TabIndex = 5;
            // 
            // gbSurfaceFinishOnly
            // 
            gbSurfaceFinishOnly.AutoSize = true;
            gbSurfaceFinishOnly.Controls.Add(dbSurfaceFinish);
            gbSurfaceFinishOnly.Dock = DockStyle.Fill;
            gbSurfaceFinishOnly.Location = new System.Drawing.Point(3, 158);
            gbSurfaceFinishOnly.MinimumSize = new System.Drawing.Size(410, 84);
            gbSurfaceFinishOnly.Name = "gbSurfaceFinishOnly";
            gbSurfaceFinishOnly.Padding = new Padding(5);
            gbSurfaceFinishOnly.Size = new System.Drawing.Size(659, 97);
            gbSurfaceFinishOnly.TabIndex = 11;
            gbSurfaceFinishOnly.TabStop = false;
            gbSurfaceFinishOnly.Text = "__Surface finish";
            gbSurfaceFinishOnly.Visible = false;
            // 
            // dbSurfaceFinish
            // 
            dbSurfaceFinish.AutoSize = true;
            dbSurfaceFinish.DbPickerActive = false;
            dbSurfaceFinish.Dock = DockStyle.Fill;
            dbSurfaceFinish.ExpressionsListMode = false;
            dbSurfaceFinish.Location = new System.Drawing.Point(5, 20);
            dbSurfaceFinish.Margin = new Padding(4);
            dbSurfaceFinish.Name = "dbSurfaceFinish";
            dbSurfaceFinish.OrderCodeMode = false;
            dbSurfaceFinish.Size = new System.Drawing.Size(649, 72);
            dbSurfaceFinish.TabIndex = 12;
            // 
            // gbGlass
            // 
            gbGlass.AutoSize = true;
            gbGlass.BackColor = System.Drawing.SystemColors.Window;
            gbGlass.Controls.Add(tableLayoutPanel27);
            gbGlass.Dock = DockStyle.Fill;
            gbGlass.Enabled = false;
            gbGlass.Location = new System.Drawing.Point(3, 3);
            gbGlass.MinimumSize = new System.Drawing.Size(410, 80);
            gbGlass.Name = "gbGlass";
            gbGlass.Padding = new Padding(5);
            gbGlass.Size = new System.Drawing.Size(659, 87);
            gbGlass.TabIndex = 9;
            gbGlass.TabStop = false;
            gbGlass.Text = "__Glass";
            // 
            // tableLayoutPanel27
            // 
            tableLayoutPanel27.AutoSize = true;
            tableLayoutPanel27.ColumnCount = 3;
            tableLayoutPanel27.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel27.ColumnStyles.Add(new ColumnStyle());
            tableLayoutPanel27.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            tableLayoutPanel27.Controls.Add(cbLowEmission, 0, 0);
            tableLayoutPanel27.Controls.Add(lArmourType, 1, 0);
            tableLayoutPanel27.Controls.Add(lSpacer, 1, 1);
            tableLayoutPanel27.Controls.Add(cbArmored, 2, 0);
            tableLayoutPanel27.Controls.Add(cbBreathingGlass, 0, 1);
            tableLayoutPanel27.Controls.Add(cbSpacerGlass, 2, 1);
            tableLayoutPanel27.Dock = DockStyle.Fill;
            tableLayoutPanel27.Location = new System.Drawing.Point(5, 20);
            tableLayoutPanel27.Name = "tableLayoutPanel27";
            tableLayoutPanel27.RowCount = 2;
            tableLayoutPanel27.RowStyles.Add(new RowStyle());
            tableLayoutPanel27.RowStyles.Add(new RowStyle());
            tableLayoutPanel27.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            tableLayoutPanel27.Size = new System.Drawing.Size(649, 62);
            tableLayoutPanel27.TabIndex = 0;
            // 
            // cbLowEmission
            // 
            cbLowEmission.AutoSize = true;
            cbLowEmission.BackColor = System.Drawing.Color.Transparent;
            cbLowEmission.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            cbLowEmission.Dock = DockStyle.Fill;
            cbLowEmission.Location = new System.Drawing.Point(3, 3);
            cbLowEmission.MaximumSize = new System.Drawing.Size(0, 20);
            cbLowEmission.MinimumSize = new System.Drawing.Size(0, 20);
            cbLowEmission.Name = "cbLowEmission";
            cbLowEmission.Size = new System.Drawing.Size(122, 20);
            cbLowEmission.TabIndex = 0;
            cbLowEmission.Text = "__Low emission";
            cbLowEmission.TextColor = System.Drawing.Color.FromArgb(67, 67, 67);
            cbLowEmission.CheckedChanged += cbLowEmission_CheckedChanged;
            // 
            // lArmourType
            // 
            lArmourType.AutoSize = true;
            lArmourType.BackColor = System.Drawing.Color.Transparent;
            lArmourType.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lArmourType.Dock = DockStyle.Fill;
            lArmourType.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            lArmourType.Location = new System.Drawing.Point(141, 3);
            lArmourType.MinimumSize = new System.Drawing.Size(0, 15);
            lArmourType.Name = "lArmourType";
            lArmourType.Size = new System.Drawing.Size(88, 17);
            lArmourType.TabIndex = 2;
            lArmourType.Text = "__ArmourType";
            // 
            // lSpacer
            // 
            lSpacer.AutoSize = true;
            lSpacer.BackColor = System.Drawing.Color.Transparent;
            lSpacer.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            lSpacer.Dock = DockStyle.Fill;
            lSpacer.ForeColor = System.Drawing.Color.FromArgb(67, 67, 67);
            lSpacer.Location = new System.Drawing.Point(141, 34);
            lSpacer.MinimumSize = new System.Drawing.Size(0, 15);
            lSpacer.Name = "lSpacer";
            lSpacer.Size = new System.Drawing.Size(58, 17);
            lSpacer.TabIndex = 3;
            lSpacer.Text = "__Spacer";
            // 
            // cbArmored
            // 
            cbArmored.Dock = DockStyle.Fill;
            cbArmored.FormattingEnabled = true;
            cbArmored.Location = new System.Drawing.Point(235, 3);
            cbArmored.Name = "cbArmored";
            cbArmored.Size = new System.Drawing.Size(411, 24);
            cbArmored.TabIndex = 4;
        }

        #endregion
    }
}
