/*
 * Sets layout, colors, text and table cells for the dialog's pricing, surcharge, supplier and
 * calculation controls.
 */
using System.Windows.Forms;
using System;
using System.ComponentModel;
using System.Drawing;
using HPermissionManagement;


namespace HDialogs.GlassPanelTable
{
    public partial class Dlg_WU_GlassPanelTable 
    {

        /// <summary>
        /// Loads the image for bComalu from the form's resources.
        /// </summary>
        private void InitializeComponentPart2()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_GlassPanelTable));
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel21.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel21.Size = new System.Drawing.Size(315, 28);
            this.tableLayoutPanel21.TabIndex = 51;
            // 
            // lStepUnit
            // 
            this.lStepUnit.AutoSize = true;
            this.lStepUnit.BackColor = System.Drawing.Color.Transparent;
            this.lStepUnit.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lStepUnit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lStepUnit.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lStepUnit.Location = new System.Drawing.Point(73, 3);
            this.lStepUnit.MinimumSize = new System.Drawing.Size(0, 15);
            this.lStepUnit.Name = "lStepUnit";
            this.lStepUnit.Size = new System.Drawing.Size(20, 17);
            this.lStepUnit.TabIndex = 51;
            this.lStepUnit.Text = "cm";
            // 
            // tbStep
            // 
            this.tbStep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbStep.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbStep.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbStep.Border.Class = "TextBoxBorder";
            this.tbStep.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbStep.DisabledBackColor = System.Drawing.Color.White;
            this.tbStep.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbStep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbStep.Location = new System.Drawing.Point(3, 3);
            this.tbStep.MinimumSize = new System.Drawing.Size(64, 20);
            this.tbStep.Name = "tbStep";
            this.tbStep.Size = new System.Drawing.Size(64, 22);
            this.tbStep.TabIndex = 50;
            this.tbStep.WordWrap = false;
            // 
            // tlCPrice
            // 
            this.tlCPrice.AutoSize = true;
            this.tlCPrice.ColumnCount = 3;
            this.tlCPrice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlCPrice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlCPrice.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlCPrice.Controls.Add(this.cbNumberPaintedFaces, 1, 2);
            this.tlCPrice.Controls.Add(this.priceSymbol8, 2, 1);
            this.tlCPrice.Controls.Add(this.lNumberPaintedFaces, 0, 2);
            this.tlCPrice.Controls.Add(this.dtbMinSurfaceToBeInvoiced, 1, 1);
            this.tlCPrice.Controls.Add(this.dtbComprehensivePrice, 1, 0);
            this.tlCPrice.Controls.Add(this.priceSymbol1, 2, 0);
            this.tlCPrice.Controls.Add(this.rbMinSurfaceToBeInvoiced, 0, 1);
            this.tlCPrice.Controls.Add(this.rbComprehensivePrice, 0, 0);
            this.tlCPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlCPrice.Location = new System.Drawing.Point(0, 111);
            this.tlCPrice.Margin = new System.Windows.Forms.Padding(0);
            this.tlCPrice.Name = "tlCPrice";
            this.tlCPrice.RowCount = 3;
            this.tlCPrice.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlCPrice.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlCPrice.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlCPrice.Size = new System.Drawing.Size(386, 87);
            this.tlCPrice.TabIndex = 51;
            // 
            // cbNumberPaintedFaces
            // 
            this.cbNumberPaintedFaces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbNumberPaintedFaces.FormattingEnabled = true;
            this.cbNumberPaintedFaces.Location = new System.Drawing.Point(252, 59);
            this.cbNumberPaintedFaces.Name = "cbNumberPaintedFaces";
            this.cbNumberPaintedFaces.Size = new System.Drawing.Size(104, 24);
            this.cbNumberPaintedFaces.TabIndex = 52;
            // 
            // priceSymbol8
            // 
            this.priceSymbol8.AutoSize = true;
            this.priceSymbol8.BackColor = System.Drawing.Color.Transparent;
            this.priceSymbol8.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.priceSymbol8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priceSymbol8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.priceSymbol8.Location = new System.Drawing.Point(362, 31);
            this.priceSymbol8.MinimumSize = new System.Drawing.Size(20, 15);
            this.priceSymbol8.Name = "priceSymbol8";
            this.priceSymbol8.Size = new System.Drawing.Size(20, 17);
            this.priceSymbol8.TabIndex = 26;
            this.priceSymbol8.Text = "m²";

            // 
            // lNumberPaintedFaces
            // 
            this.lNumberPaintedFaces.AutoSize = true;
            this.lNumberPaintedFaces.BackColor = System.Drawing.Color.Transparent;
            this.lNumberPaintedFaces.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lNumberPaintedFaces.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lNumberPaintedFaces.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lNumberPaintedFaces.Location = new System.Drawing.Point(3, 59);
            this.lNumberPaintedFaces.MinimumSize = new System.Drawing.Size(0, 15);
            this.lNumberPaintedFaces.Name = "lNumberPaintedFaces";
            this.lNumberPaintedFaces.Size = new System.Drawing.Size(144, 17);
            this.lNumberPaintedFaces.TabIndex = 51;
            this.lNumberPaintedFaces.Text = "__Number painted faces";
            // 
            // dtbMinSurfaceToBeInvoiced
            // 
            this.dtbMinSurfaceToBeInvoiced.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbMinSurfaceToBeInvoiced.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbMinSurfaceToBeInvoiced.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.dtbMinSurfaceToBeInvoiced.Border.Class = "TextBoxBorder";
            this.dtbMinSurfaceToBeInvoiced.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbMinSurfaceToBeInvoiced.DisabledBackColor = System.Drawing.Color.White;
            this.dtbMinSurfaceToBeInvoiced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbMinSurfaceToBeInvoiced.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbMinSurfaceToBeInvoiced.Location = new System.Drawing.Point(252, 31);
            this.dtbMinSurfaceToBeInvoiced.MinimumSize = new System.Drawing.Size(0, 20);
            this.dtbMinSurfaceToBeInvoiced.Name = "dtbMinSurfaceToBeInvoiced";
            this.dtbMinSurfaceToBeInvoiced.Size = new System.Drawing.Size(104, 22);
            this.dtbMinSurfaceToBeInvoiced.TabIndex = 48;
            this.dtbMinSurfaceToBeInvoiced.Text = "0.00";
            this.dtbMinSurfaceToBeInvoiced.Value = 0D;
            this.dtbMinSurfaceToBeInvoiced.WordWrap = false;
            // 
            // dtbComprehensivePrice
            // 
            this.dtbComprehensivePrice.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbComprehensivePrice.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbComprehensivePrice.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.dtbComprehensivePrice.Border.Class = "TextBoxBorder";
            this.dtbComprehensivePrice.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbComprehensivePrice.DisabledBackColor = System.Drawing.Color.White;
            this.dtbComprehensivePrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbComprehensivePrice.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbComprehensivePrice.Location = new System.Drawing.Point(252, 3);
            this.dtbComprehensivePrice.MinimumSize = new System.Drawing.Size(0, 20);
            this.dtbComprehensivePrice.Name = "dtbComprehensivePrice";
            this.dtbComprehensivePrice.Size = new System.Drawing.Size(104, 22);
            this.dtbComprehensivePrice.TabIndex = 48;
            this.dtbComprehensivePrice.Text = "0.00";
            this.dtbComprehensivePrice.Value = 0D;
            this.dtbComprehensivePrice.WordWrap = false;
            // 
            // priceSymbol1
            // 
            this.priceSymbol1.AutoSize = true;
            this.priceSymbol1.BackColor = System.Drawing.Color.Transparent;
            this.priceSymbol1.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.priceSymbol1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priceSymbol1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.priceSymbol1.Location = new System.Drawing.Point(362, 3);
            this.priceSymbol1.MinimumSize = new System.Drawing.Size(20, 15);
            this.priceSymbol1.Name = "priceSymbol1";
            this.priceSymbol1.Size = new System.Drawing.Size(20, 17);
            this.priceSymbol1.TabIndex = 26;
            this.priceSymbol1.Text = "$";

            // 
            // rbMinSurfaceToBeInvoiced
            // 
            this.rbMinSurfaceToBeInvoiced.AutoSize = true;
            this.rbMinSurfaceToBeInvoiced.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbMinSurfaceToBeInvoiced.Location = new System.Drawing.Point(3, 31);
            this.rbMinSurfaceToBeInvoiced.Name = "rbMinSurfaceToBeInvoiced";
            this.rbMinSurfaceToBeInvoiced.Size = new System.Drawing.Size(243, 22);
            this.rbMinSurfaceToBeInvoiced.TabIndex = 49;
            this.rbMinSurfaceToBeInvoiced.TabStop = true;
            this.rbMinSurfaceToBeInvoiced.Text = "__Minimum surface to be invoiced";
            this.rbMinSurfaceToBeInvoiced.UseVisualStyleBackColor = true;
            this.rbMinSurfaceToBeInvoiced.CheckedChanged += new System.EventHandler(this.rbMinSurfaceToBeInvoiced_CheckedChanged);
            // 
            // rbComprehensivePrice
            // 
            this.rbComprehensivePrice.AutoSize = true;
            this.rbComprehensivePrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbComprehensivePrice.Location = new System.Drawing.Point(3, 3);
            this.rbComprehensivePrice.Name = "rbComprehensivePrice";
            this.rbComprehensivePrice.Size = new System.Drawing.Size(243, 22);
            this.rbComprehensivePrice.TabIndex = 49;
            this.rbComprehensivePrice.TabStop = true;
            this.rbComprehensivePrice.Text = "__ComprehensivePrice";
            this.rbComprehensivePrice.UseVisualStyleBackColor = true;
            this.rbComprehensivePrice.CheckedChanged += new System.EventHandler(this.rbComprehensivePrice_CheckedChanged);
            // 
            // gbAdditionalPrices
            // 
            this.gbAdditionalPrices.AutoSize = true;
            this.gbAdditionalPrices.Controls.Add(this.tableLayoutPanel14);
            this.gbAdditionalPrices.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbAdditionalPrices.Location = new System.Drawing.Point(3, 207);
            this.gbAdditionalPrices.Name = "gbAdditionalPrices";
            this.gbAdditionalPrices.Padding = new System.Windows.Forms.Padding(5);
            this.gbAdditionalPrices.Size = new System.Drawing.Size(386, 133);
            this.gbAdditionalPrices.TabIndex = 1;
            this.gbAdditionalPrices.TabStop = false;
            this.gbAdditionalPrices.Text = "__Additional prices";
            // 
            // tableLayoutPanel14
            // 
            this.tableLayoutPanel14.AutoSize = true;
            this.tableLayoutPanel14.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel14.ColumnCount = 3;
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel14.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel14.Controls.Add(this.priceSymbol5, 2, 3);
            this.tableLayoutPanel14.Controls.Add(this.priceSymbol4, 2, 2);
            this.tableLayoutPanel14.Controls.Add(this.priceSymbol3, 2, 1);
            this.tableLayoutPanel14.Controls.Add(this.priceSymbol2, 2, 0);
            this.tableLayoutPanel14.Controls.Add(this.lAdditionalPriceM, 0, 3);
            this.tableLayoutPanel14.Controls.Add(this.lAdditionalPriceKg, 0, 2);
            this.tableLayoutPanel14.Controls.Add(this.lAdditionalPriceM2, 0, 1);
            this.tableLayoutPanel14.Controls.Add(this.lAdditionalPricePiece, 0, 0);
            this.tableLayoutPanel14.Controls.Add(this.dtbAdditionalPricePerPiece, 1, 0);
            this.tableLayoutPanel14.Controls.Add(this.dtbAdditionalPricePerSquare, 1, 1);
            this.tableLayoutPanel14.Controls.Add(this.dtbAdditionalPricePerWeight, 1, 2);
            this.tableLayoutPanel14.Controls.Add(this.dtbAdditionalPricePerM, 1, 3);
            this.tableLayoutPanel14.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel14.Location = new System.Drawing.Point(5, 20);
            this.tableLayoutPanel14.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel14.Name = "tableLayoutPanel14";
            this.tableLayoutPanel14.RowCount = 5;
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel14.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel14.Size = new System.Drawing.Size(376, 108);
            this.tableLayoutPanel14.TabIndex = 1;
            // 
            // priceSymbol5
            // 
            this.priceSymbol5.AutoSize = true;
            this.priceSymbol5.BackColor = System.Drawing.Color.Transparent;
            this.priceSymbol5.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.priceSymbol5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priceSymbol5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.priceSymbol5.Location = new System.Drawing.Point(252, 84);
            this.priceSymbol5.MinimumSize = new System.Drawing.Size(0, 15);
            this.priceSymbol5.Name = "priceSymbol5";
            this.priceSymbol5.Size = new System.Drawing.Size(10, 17);
            this.priceSymbol5.TabIndex = 47;
            this.priceSymbol5.Text = "$";

            // 
            // priceSymbol4
            // 
            this.priceSymbol4.AutoSize = true;
            this.priceSymbol4.BackColor = System.Drawing.Color.Transparent;
            this.priceSymbol4.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.priceSymbol4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priceSymbol4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.priceSymbol4.Location = new System.Drawing.Point(252, 57);
            this.priceSymbol4.MinimumSize = new System.Drawing.Size(0, 15);
            this.priceSymbol4.Name = "priceSymbol4";
            this.priceSymbol4.Size = new System.Drawing.Size(10, 17);
            this.priceSymbol4.TabIndex = 45;
            this.priceSymbol4.Text = "$";
            // 
            // priceSymbol3
            // 
            this.priceSymbol3.AutoSize = true;
            this.priceSymbol3.BackColor = System.Drawing.Color.Transparent;
            this.priceSymbol3.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.priceSymbol3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priceSymbol3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.priceSymbol3.Location = new System.Drawing.Point(252, 30);
            this.priceSymbol3.MinimumSize = new System.Drawing.Size(0, 15);
            this.priceSymbol3.Name = "priceSymbol3";
            this.priceSymbol3.Size = new System.Drawing.Size(10, 17);
            this.priceSymbol3.TabIndex = 44;
            this.priceSymbol3.Text = "$";
            // 
            // priceSymbol2
            // 
            this.priceSymbol2.AutoSize = true;
            this.priceSymbol2.BackColor = System.Drawing.Color.Transparent;
            this.priceSymbol2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.priceSymbol2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.priceSymbol2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.priceSymbol2.Location = new System.Drawing.Point(252, 3);
            this.priceSymbol2.MinimumSize = new System.Drawing.Size(0, 15);
            this.priceSymbol2.Name = "priceSymbol2";
            this.priceSymbol2.Size = new System.Drawing.Size(10, 17);
            this.priceSymbol2.TabIndex = 43;
            this.priceSymbol2.Text = "$";
            // 
            // lAdditionalPriceM
            // 
            this.lAdditionalPriceM.AutoSize = true;
            this.lAdditionalPriceM.BackColor = System.Drawing.Color.Transparent;
            this.lAdditionalPriceM.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lAdditionalPriceM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lAdditionalPriceM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lAdditionalPriceM.Location = new System.Drawing.Point(3, 84);
            this.lAdditionalPriceM.MinimumSize = new System.Drawing.Size(0, 15);
            this.lAdditionalPriceM.Name = "lAdditionalPriceM";
            this.lAdditionalPriceM.Size = new System.Drawing.Size(124, 17);
            this.lAdditionalPriceM.TabIndex = 42;
            this.lAdditionalPriceM.Text = "__Additional price/m:";
            // 
            // lAdditionalPriceKg
            // 
            this.lAdditionalPriceKg.AutoSize = true;
            this.lAdditionalPriceKg.BackColor = System.Drawing.Color.Transparent;
            this.lAdditionalPriceKg.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lAdditionalPriceKg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lAdditionalPriceKg.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lAdditionalPriceKg.Location = new System.Drawing.Point(3, 57);
            this.lAdditionalPriceKg.MinimumSize = new System.Drawing.Size(0, 15);
            this.lAdditionalPriceKg.Name = "lAdditionalPriceKg";
            this.lAdditionalPriceKg.Size = new System.Drawing.Size(127, 17);
            this.lAdditionalPriceKg.TabIndex = 39;
            this.lAdditionalPriceKg.Text = "__Additional price/kg:";
            // 
            // lAdditionalPriceM2
            // 
            this.lAdditionalPriceM2.AutoSize = true;
            this.lAdditionalPriceM2.BackColor = System.Drawing.Color.Transparent;
            this.lAdditionalPriceM2.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lAdditionalPriceM2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lAdditionalPriceM2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lAdditionalPriceM2.Location = new System.Drawing.Point(3, 30);
            this.lAdditionalPriceM2.MinimumSize = new System.Drawing.Size(0, 15);
            this.lAdditionalPriceM2.Name = "lAdditionalPriceM2";
            this.lAdditionalPriceM2.Size = new System.Drawing.Size(128, 17);
            this.lAdditionalPriceM2.TabIndex = 36;
            this.lAdditionalPriceM2.Text = "__Additional price/m²:";
            // 
            // lAdditionalPricePiece
            // 
            this.lAdditionalPricePiece.AutoSize = true;
            this.lAdditionalPricePiece.BackColor = System.Drawing.Color.Transparent;
            this.lAdditionalPricePiece.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lAdditionalPricePiece.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lAdditionalPricePiece.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lAdditionalPricePiece.Location = new System.Drawing.Point(3, 3);
            this.lAdditionalPricePiece.MinimumSize = new System.Drawing.Size(0, 15);
            this.lAdditionalPricePiece.Name = "lAdditionalPricePiece";
            this.lAdditionalPricePiece.Size = new System.Drawing.Size(143, 17);
            this.lAdditionalPricePiece.TabIndex = 33;
            this.lAdditionalPricePiece.Text = "__Additional price/piece:";
            // 
            // dtbAdditionalPricePerPiece
            // 
            this.dtbAdditionalPricePerPiece.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbAdditionalPricePerPiece.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbAdditionalPricePerPiece.DisabledBackColor = System.Drawing.Color.White;
            this.dtbAdditionalPricePerPiece.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbAdditionalPricePerPiece.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbAdditionalPricePerPiece.Location = new System.Drawing.Point(152, 3);
            this.dtbAdditionalPricePerPiece.MinimumSize = new System.Drawing.Size(0, 20);
            this.dtbAdditionalPricePerPiece.Name = "dtbAdditionalPricePerPiece";
            this.dtbAdditionalPricePerPiece.Size = new System.Drawing.Size(94, 21);
            this.dtbAdditionalPricePerPiece.TabIndex = 49;
            this.dtbAdditionalPricePerPiece.Text = "0.00";
            this.dtbAdditionalPricePerPiece.Value = 0D;
            this.dtbAdditionalPricePerPiece.WordWrap = false;
            // 
            // dtbAdditionalPricePerSquare
            // 
            this.dtbAdditionalPricePerSquare.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbAdditionalPricePerSquare.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbAdditionalPricePerSquare.DisabledBackColor = System.Drawing.Color.White;
            this.dtbAdditionalPricePerSquare.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbAdditionalPricePerSquare.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbAdditionalPricePerSquare.Location = new System.Drawing.Point(152, 30);
            this.dtbAdditionalPricePerSquare.MinimumSize = new System.Drawing.Size(0, 20);
            this.dtbAdditionalPricePerSquare.Name = "dtbAdditionalPricePerSquare";
            this.dtbAdditionalPricePerSquare.Size = new System.Drawing.Size(94, 21);
            this.dtbAdditionalPricePerSquare.TabIndex = 50;
            this.dtbAdditionalPricePerSquare.Text = "0.00";
            this.dtbAdditionalPricePerSquare.Value = 0D;
            this.dtbAdditionalPricePerSquare.WordWrap = false;
            // 
            // dtbAdditionalPricePerWeight
            // 
            this.dtbAdditionalPricePerWeight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbAdditionalPricePerWeight.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbAdditionalPricePerWeight.DisabledBackColor = System.Drawing.Color.White;
            this.dtbAdditionalPricePerWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbAdditionalPricePerWeight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbAdditionalPricePerWeight.Location = new System.Drawing.Point(152, 57);
            this.dtbAdditionalPricePerWeight.MinimumSize = new System.Drawing.Size(0, 20);
            this.dtbAdditionalPricePerWeight.Name = "dtbAdditionalPricePerWeight";
            this.dtbAdditionalPricePerWeight.Size = new System.Drawing.Size(94, 21);
            this.dtbAdditionalPricePerWeight.TabIndex = 51;
            this.dtbAdditionalPricePerWeight.Text = "0.00";
            this.dtbAdditionalPricePerWeight.Value = 0D;
            this.dtbAdditionalPricePerWeight.WordWrap = false;
            // 
            // dtbAdditionalPricePerM
            // 
            this.dtbAdditionalPricePerM.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.dtbAdditionalPricePerM.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.dtbAdditionalPricePerM.DisabledBackColor = System.Drawing.Color.White;
            this.dtbAdditionalPricePerM.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtbAdditionalPricePerM.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.dtbAdditionalPricePerM.Location = new System.Drawing.Point(152, 84);
            this.dtbAdditionalPricePerM.MinimumSize = new System.Drawing.Size(0, 20);
            this.dtbAdditionalPricePerM.Name = "dtbAdditionalPricePerM";
            this.dtbAdditionalPricePerM.Size = new System.Drawing.Size(94, 21);
            this.dtbAdditionalPricePerM.TabIndex = 52;
            this.dtbAdditionalPricePerM.Text = "0.00";
            this.dtbAdditionalPricePerM.Value = 0D;
            this.dtbAdditionalPricePerM.WordWrap = false;
            // 
            // gbIrregularShapedGlass
            // 
            this.gbIrregularShapedGlass.AutoSize = true;
            this.gbIrregularShapedGlass.Controls.Add(this.dbIrrShapePicker);
            this.gbIrregularShapedGlass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbIrregularShapedGlass.Location = new System.Drawing.Point(3, 346);
            this.gbIrregularShapedGlass.Name = "gbIrregularShapedGlass";
            this.gbIrregularShapedGlass.Padding = new System.Windows.Forms.Padding(5);
            this.gbIrregularShapedGlass.Size = new System.Drawing.Size(386, 57);
            this.gbIrregularShapedGlass.TabIndex = 1;
            this.gbIrregularShapedGlass.TabStop = false;
            this.gbIrregularShapedGlass.Text = "__Irregular shaped glass table";
            // 
            // dbIrrShapePicker
            // 
            this.dbIrrShapePicker.AutoSize = true;
            this.dbIrrShapePicker.BackColor = System.Drawing.Color.Transparent;
            this.dbIrrShapePicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbIrrShapePicker.Location = new System.Drawing.Point(5, 20);
            this.dbIrrShapePicker.Margin = new System.Windows.Forms.Padding(4);
            this.dbIrrShapePicker.Name = "dbIrrShapePicker";
            this.dbIrrShapePicker.ShowEditButton = false;
            this.dbIrrShapePicker.Size = new System.Drawing.Size(376, 32);
            this.dbIrrShapePicker.TabIndex = 0;
            // 
            // ptPalettePriceTable
            // 
            this.ptPalettePriceTable.AutoSize = true;
            this.ptPalettePriceTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ptPalettePriceTable.Location = new System.Drawing.Point(4, 596);
            this.ptPalettePriceTable.Margin = new System.Windows.Forms.Padding(4);
            this.ptPalettePriceTable.Name = "ptPalettePriceTable";
            this.ptPalettePriceTable.Size = new System.Drawing.Size(384, 282);
            this.ptPalettePriceTable.TabIndex = 5;
            this.ptPalettePriceTable.UserCanCreateOrRemoveColumn = false;
            // 
            // gbSurcharges
            // 
            this.gbSurcharges.AutoSize = true;
            this.gbSurcharges.Controls.Add(this.tbSurcharges);
            this.gbSurcharges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSurcharges.Location = new System.Drawing.Point(3, 409);
            this.gbSurcharges.MinimumSize = new System.Drawing.Size(300, 180);
            this.gbSurcharges.Name = "gbSurcharges";
            this.gbSurcharges.Size = new System.Drawing.Size(386, 180);
            this.gbSurcharges.TabIndex = 4;
            this.gbSurcharges.TabStop = false;
            this.gbSurcharges.Text = "__Surcharges";
            // 
            // tbSurcharges
            // 
            this.tbSurcharges.Controls.Add(this.tpSurface);
            this.tbSurcharges.Controls.Add(this.tpHeightWidthRatio);
            this.tbSurcharges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tbSurcharges.Location = new System.Drawing.Point(3, 18);
            this.tbSurcharges.MinimumSize = new System.Drawing.Size(0, 148);
            this.tbSurcharges.Name = "tbSurcharges";
            this.tbSurcharges.SelectedIndex = 0;
            this.tbSurcharges.Size = new System.Drawing.Size(380, 159);
            this.tbSurcharges.TabIndex = 2;
            // 
            // tpSurface
            // 
            this.tpSurface.Controls.Add(this.slSurfaceSurcharge);
            this.tpSurface.Location = new System.Drawing.Point(4, 25);
            this.tpSurface.Name = "tpSurface";
            this.tpSurface.Padding = new System.Windows.Forms.Padding(3);
            this.tpSurface.Size = new System.Drawing.Size(372, 130);
            this.tpSurface.TabIndex = 0;
            this.tpSurface.Text = "__Surface";
            this.tpSurface.UseVisualStyleBackColor = true;
            // 
            // slSurfaceSurcharge
            // 
            this.slSurfaceSurcharge.AutoScroll = true;
            this.slSurfaceSurcharge.AutoSize = true;
            this.slSurfaceSurcharge.BackColor = System.Drawing.Color.Transparent;
            this.slSurfaceSurcharge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slSurfaceSurcharge.Location = new System.Drawing.Point(3, 3);
            this.slSurfaceSurcharge.Margin = new System.Windows.Forms.Padding(4);
            this.slSurfaceSurcharge.MinimumSize = new System.Drawing.Size(0, 120);
            this.slSurfaceSurcharge.Name = "slSurfaceSurcharge";
            this.slSurfaceSurcharge.Padding = new System.Windows.Forms.Padding(5);
            this.slSurfaceSurcharge.Size = new System.Drawing.Size(366, 124);
            this.slSurfaceSurcharge.TabIndex = 1;
            // 
            // tpHeightWidthRatio
            // 
            this.tpHeightWidthRatio.Controls.Add(this.slWHSurcharges);
            this.tpHeightWidthRatio.Location = new System.Drawing.Point(4, 25);
            this.tpHeightWidthRatio.Name = "tpHeightWidthRatio";
            this.tpHeightWidthRatio.Padding = new System.Windows.Forms.Padding(3);
            this.tpHeightWidthRatio.Size = new System.Drawing.Size(371, 130);
            this.tpHeightWidthRatio.TabIndex = 1;
            this.tpHeightWidthRatio.Text = "__Height-width ratio";
            this.tpHeightWidthRatio.UseVisualStyleBackColor = true;
            // 
            // slWHSurcharges
            // 
            this.slWHSurcharges.AutoSize = true;
            this.slWHSurcharges.BackColor = System.Drawing.Color.Transparent;
            this.slWHSurcharges.Dock = System.Windows.Forms.DockStyle.Fill;
            this.slWHSurcharges.Location = new System.Drawing.Point(3, 3);
            this.slWHSurcharges.Margin = new System.Windows.Forms.Padding(4);
            this.slWHSurcharges.MinimumSize = new System.Drawing.Size(0, 120);
            this.slWHSurcharges.Name = "slWHSurcharges";
            this.slWHSurcharges.Padding = new System.Windows.Forms.Padding(5);
            this.slWHSurcharges.Size = new System.Drawing.Size(365, 124);
            this.slWHSurcharges.TabIndex = 1;
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.AutoScroll = true;
            this.tableLayoutPanel10.AutoSize = true;
            this.tableLayoutPanel10.ColumnCount = 1;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel10.Controls.Add(this.gbSupplier, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.gbCalculationVariable, 0, 1);
            this.tableLayoutPanel10.Controls.Add(this.gbPriceTable, 0, 2);
            this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel10.Location = new System.Drawing.Point(401, 3);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 3;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel10.Size = new System.Drawing.Size(504, 882);
            this.tableLayoutPanel10.TabIndex = 4;
            // 
            // gbSupplier
            // 
            this.gbSupplier.AutoSize = true;
            this.gbSupplier.Controls.Add(this.tableLayoutPanel8);
            this.gbSupplier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbSupplier.Location = new System.Drawing.Point(3, 3);
            this.gbSupplier.MinimumSize = new System.Drawing.Size(0, 80);
            this.gbSupplier.Name = "gbSupplier";
            this.gbSupplier.Padding = new System.Windows.Forms.Padding(5);
            this.gbSupplier.Size = new System.Drawing.Size(498, 93);
            this.gbSupplier.TabIndex = 0;
            this.gbSupplier.TabStop = false;
            this.gbSupplier.Text = "__Supplier";
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.AutoSize = true;
            this.tableLayoutPanel8.ColumnCount = 2;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.Controls.Add(this.bComalu, 1, 0);
            this.tableLayoutPanel8.Controls.Add(this.dbSupplierPicker, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.tlOrderNumber, 0, 1);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(5, 20);
            this.tableLayoutPanel8.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 2;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.Size = new System.Drawing.Size(488, 68);
            this.tableLayoutPanel8.TabIndex = 23;
            // 
            // bComalu
            // 
            this.bComalu.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.bComalu.AutoSize = true;
            this.bComalu.BackColor = System.Drawing.Color.Transparent;
            this.bComalu.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
            this.bComalu.Dock = System.Windows.Forms.DockStyle.Fill;
            this.bComalu.Image = ((System.Drawing.Image)(resources.GetObject("bComalu.Image")));
            this.bComalu.ImageFixedSize = new System.Drawing.Size(16, 16);
            this.bComalu.Location = new System.Drawing.Point(458, 3);
            this.bComalu.MaximumSize = new System.Drawing.Size(20, 20);
            this.bComalu.MinimumSize = new System.Drawing.Size(20, 20);
            this.bComalu.Name = "bComalu";
            this.bComalu.Padding = new System.Windows.Forms.Padding(0, 0, 4, 0);
            this.bComalu.Shape = new DevComponents.DotNetBar.RoundRectangleShapeDescriptor(2);
            this.bComalu.Size = new System.Drawing.Size(20, 20);
            this.bComalu.TabIndex = 17;
            this.bComalu.Text = " ";
            this.bComalu.Click += new System.EventHandler(this.bComalu_Click);
            // 
            // dbSupplierPicker
            // 
            this.dbSupplierPicker.AutoSize = true;
            this.dbSupplierPicker.BackColor = System.Drawing.Color.Transparent;
            this.dbSupplierPicker.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dbSupplierPicker.Location = new System.Drawing.Point(0, 0);
            this.dbSupplierPicker.Margin = new System.Windows.Forms.Padding(0);
            this.dbSupplierPicker.Name = "dbSupplierPicker";
            this.dbSupplierPicker.Size = new System.Drawing.Size(455, 32);
            this.dbSupplierPicker.TabIndex = 0;
            // 
            // tlOrderNumber
            // 
            this.tlOrderNumber.ColumnCount = 2;
            this.tlOrderNumber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlOrderNumber.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlOrderNumber.Controls.Add(this.tbOrderNumber, 0, 0);
            this.tlOrderNumber.Controls.Add(this.IOrderNumber, 0, 0);
            this.tlOrderNumber.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlOrderNumber.Location = new System.Drawing.Point(3, 35);
            this.tlOrderNumber.Name = "tlOrderNumber";
            this.tlOrderNumber.RowCount = 1;
            this.tlOrderNumber.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlOrderNumber.Size = new System.Drawing.Size(449, 30);
            this.tlOrderNumber.TabIndex = 18;
            // 
            // tbOrderNumber
            // 
            this.tbOrderNumber.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbOrderNumber.Border.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(251)))), ((int)(((byte)(252)))), ((int)(((byte)(248)))));
            this.tbOrderNumber.Border.BorderColor = System.Drawing.SystemColors.ButtonShadow;
            this.tbOrderNumber.Border.Class = "TextBoxBorder";
            this.tbOrderNumber.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.tbOrderNumber.DisabledBackColor = System.Drawing.Color.White;
            this.tbOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.tbOrderNumber.Location = new System.Drawing.Point(103, 2);
            this.tbOrderNumber.Margin = new System.Windows.Forms.Padding(2);
            this.tbOrderNumber.MaximumSize = new System.Drawing.Size(400, 26);
            this.tbOrderNumber.MinimumSize = new System.Drawing.Size(350, 20);
            this.tbOrderNumber.Name = "tbOrderNumber";
            this.tbOrderNumber.PreventEnterBeep = true;
            this.tbOrderNumber.Size = new System.Drawing.Size(350, 22);
            this.tbOrderNumber.TabIndex = 27;
            this.tbOrderNumber.WordWrap = false;
            // 
            // IOrderNumber
            // 
            this.IOrderNumber.AutoSize = true;
            this.IOrderNumber.BackColor = System.Drawing.Color.Transparent;
            this.IOrderNumber.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.IOrderNumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.IOrderNumber.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.IOrderNumber.Location = new System.Drawing.Point(3, 3);
            this.IOrderNumber.MinimumSize = new System.Drawing.Size(0, 15);
            this.IOrderNumber.Name = "IOrderNumber";
            this.IOrderNumber.Size = new System.Drawing.Size(95, 17);
            this.IOrderNumber.TabIndex = 25;
            this.IOrderNumber.Text = "_Order Number:";

            // 
            // gbCalculationVariable
            // 
            this.gbCalculationVariable.AutoSize = true;
            this.gbCalculationVariable.Controls.Add(this.tplCalVar);
            this.gbCalculationVariable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbCalculationVariable.Location = new System.Drawing.Point(3, 102);
            this.gbCalculationVariable.Name = "gbCalculationVariable";
            this.gbCalculationVariable.Padding = new System.Windows.Forms.Padding(5);
            this.gbCalculationVariable.Size = new System.Drawing.Size(498, 165);
            this.gbCalculationVariable.TabIndex = 3;
            this.gbCalculationVariable.TabStop = false;
            this.gbCalculationVariable.Text = "__Calculation variables";
            // 
            // tplCalVar
            // 
            this.tplCalVar.AutoScroll = true;
            this.tplCalVar.AutoSize = true;
            this.tplCalVar.BackColor = System.Drawing.Color.Transparent;
            this.tplCalVar.ColumnCount = 5;
            this.tplCalVar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplCalVar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplCalVar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tplCalVar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplCalVar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tplCalVar.Controls.Add(this.ctWeight, 1, 3);
            this.tplCalVar.Controls.Add(this.ctPerimeter, 1, 2);
            this.tplCalVar.Controls.Add(this.ctSurface, 1, 1);
            this.tplCalVar.Controls.Add(this.lPerimeter, 0, 2);
            this.tplCalVar.Controls.Add(this.lSurface, 0, 1);
            this.tplCalVar.Controls.Add(this.lCost, 0, 0);
            this.tplCalVar.Controls.Add(this.lWeight, 0, 3);
            this.tplCalVar.Controls.Add(this.ctCost, 1, 0);
            this.tplCalVar.Controls.Add(this.lSurchIrregShapedGlass, 3, 0);
            this.tplCalVar.Controls.Add(this.lSurchOnSurface, 3, 1);
            this.tplCalVar.Controls.Add(this.lSurchHWRatio, 3, 2);
            this.tplCalVar.Controls.Add(this.ctSurchShapedGlass, 4, 0);
            this.tplCalVar.Controls.Add(this.ctSurchSurface, 4, 1);
            this.tplCalVar.Controls.Add(this.ctSurchHWRatio, 4, 2);
            this.tplCalVar.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tplCalVar.Location = new System.Drawing.Point(5, 20);
            this.tplCalVar.Name = "tplCalVar";
            this.tplCalVar.RowCount = 5;
            this.tplCalVar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplCalVar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplCalVar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplCalVar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplCalVar.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tplCalVar.Size = new System.Drawing.Size(488, 140);
            this.tplCalVar.TabIndex = 0;
            // 
            // ctWeight
            // 
            this.ctWeight.AutoSize = true;
            this.ctWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctWeight.Location = new System.Drawing.Point(84, 107);
            this.ctWeight.Margin = new System.Windows.Forms.Padding(2);
            this.ctWeight.MinimumSize = new System.Drawing.Size(78, 24);
            this.ctWeight.Name = "ctWeight";
            this.ctWeight.Size = new System.Drawing.Size(95, 31);
            this.ctWeight.TabIndex = 31;
            // 
            // ctPerimeter
            // 
            this.ctPerimeter.AutoSize = true;
            this.ctPerimeter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctPerimeter.Location = new System.Drawing.Point(84, 72);
            this.ctPerimeter.Margin = new System.Windows.Forms.Padding(2);
            this.ctPerimeter.MinimumSize = new System.Drawing.Size(78, 24);
            this.ctPerimeter.Name = "ctPerimeter";
            this.ctPerimeter.Size = new System.Drawing.Size(95, 31);
            this.ctPerimeter.TabIndex = 29;
            // 
            // ctSurface
            // 
            this.ctSurface.AutoSize = true;
            this.ctSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctSurface.Location = new System.Drawing.Point(84, 37);
            this.ctSurface.Margin = new System.Windows.Forms.Padding(2);
            this.ctSurface.MinimumSize = new System.Drawing.Size(78, 24);
            this.ctSurface.Name = "ctSurface";
            this.ctSurface.Size = new System.Drawing.Size(95, 31);
            this.ctSurface.TabIndex = 27;
            // 
            // lPerimeter
            // 
            this.lPerimeter.AutoSize = true;
            this.lPerimeter.BackColor = System.Drawing.Color.Transparent;
            this.lPerimeter.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lPerimeter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lPerimeter.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lPerimeter.Location = new System.Drawing.Point(3, 73);
            this.lPerimeter.MinimumSize = new System.Drawing.Size(0, 15);
            this.lPerimeter.Name = "lPerimeter";
            this.lPerimeter.Size = new System.Drawing.Size(76, 17);
            this.lPerimeter.TabIndex = 8;
            this.lPerimeter.Text = "__Perimeter:";
            // 
            // lSurface
            // 
            this.lSurface.AutoSize = true;
            this.lSurface.BackColor = System.Drawing.Color.Transparent;
            this.lSurface.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSurface.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lSurface.Location = new System.Drawing.Point(3, 38);
            this.lSurface.MinimumSize = new System.Drawing.Size(0, 15);
            this.lSurface.Name = "lSurface";
            this.lSurface.Size = new System.Drawing.Size(65, 17);
            this.lSurface.TabIndex = 4;
            this.lSurface.Text = "__Surface:";
            // 
            // lCost
            // 
            this.lCost.AutoSize = true;
            this.lCost.BackColor = System.Drawing.Color.Transparent;
            this.lCost.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lCost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lCost.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lCost.Location = new System.Drawing.Point(3, 3);
            this.lCost.MinimumSize = new System.Drawing.Size(0, 15);
            this.lCost.Name = "lCost";
            this.lCost.Size = new System.Drawing.Size(47, 17);
            this.lCost.TabIndex = 0;
            this.lCost.Text = "__Cost:";
            // 
            // lWeight
            // 
            this.lWeight.AutoSize = true;
            this.lWeight.BackColor = System.Drawing.Color.Transparent;
            this.lWeight.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lWeight.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lWeight.Location = new System.Drawing.Point(3, 108);
            this.lWeight.MinimumSize = new System.Drawing.Size(0, 15);
            this.lWeight.Name = "lWeight";
            this.lWeight.Size = new System.Drawing.Size(61, 17);
            this.lWeight.TabIndex = 12;
            this.lWeight.Text = "__Weight:";
            // 
            // ctCost
            // 
            this.ctCost.AutoSize = true;
            this.ctCost.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ctCost.Location = new System.Drawing.Point(84, 2);
            this.ctCost.Margin = new System.Windows.Forms.Padding(2);
            this.ctCost.MinimumSize = new System.Drawing.Size(78, 24);
            this.ctCost.Name = "ctCost";
            this.ctCost.Size = new System.Drawing.Size(95, 31);
            this.ctCost.TabIndex = 25;
            // 
            // lSurchIrregShapedGlass
            // 
            this.lSurchIrregShapedGlass.AutoSize = true;
            this.lSurchIrregShapedGlass.BackColor = System.Drawing.Color.Transparent;
            this.lSurchIrregShapedGlass.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lSurchIrregShapedGlass.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSurchIrregShapedGlass.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lSurchIrregShapedGlass.Location = new System.Drawing.Point(204, 3);
            this.lSurchIrregShapedGlass.MinimumSize = new System.Drawing.Size(0, 15);
            this.lSurchIrregShapedGlass.Name = "lSurchIrregShapedGlass";
            this.lSurchIrregShapedGlass.Size = new System.Drawing.Size(171, 17);
            this.lSurchIrregShapedGlass.TabIndex = 16;
            this.lSurchIrregShapedGlass.Text = "__Surch. irreg. shaped glass:";
            // 
            // lSurchOnSurface
            // 
            this.lSurchOnSurface.AutoSize = true;
            this.lSurchOnSurface.BackColor = System.Drawing.Color.Transparent;
            this.lSurchOnSurface.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lSurchOnSurface.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSurchOnSurface.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lSurchOnSurface.Location = new System.Drawing.Point(204, 38);
            this.lSurchOnSurface.MinimumSize = new System.Drawing.Size(0, 15);
            this.lSurchOnSurface.Name = "lSurchOnSurface";
            this.lSurchOnSurface.Size = new System.Drawing.Size(144, 17);
            this.lSurchOnSurface.TabIndex = 20;
            this.lSurchOnSurface.Text = "__Surcharge on surface:";
            // 
            // lSurchHWRatio
            // 
            this.lSurchHWRatio.AutoSize = true;
            this.lSurchHWRatio.BackColor = System.Drawing.Color.Transparent;
            this.lSurchHWRatio.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.lSurchHWRatio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lSurchHWRatio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(67)))), ((int)(((byte)(67)))), ((int)(((byte)(67)))));
            this.lSurchHWRatio.Location = new System.Drawing.Point(204, 73);
            this.lSurchHWRatio.MinimumSize = new System.Drawing.Size(0, 15);
            this.lSurchHWRatio.Name = "lSurchHWRatio";
            this.lSurchHWRatio.Size = new System.Drawing.Size(182, 17);
            this.lSurchHWRatio.TabIndex = 24;
            this.lSurchHWRatio.Text = "__Surcharge height-width ratio:";
            // 
            // ctSurchShapedGlass
            // 
            this.ctSurchShapedGlass.AutoSize = true;
            this.ctSurchShapedGlass.Dock = System.Windows.Forms.DockStyle.Left;
            this.ctSurchShapedGlass.Location = new System.Drawing.Point(391, 2);
            this.ctSurchShapedGlass.Margin = new System.Windows.Forms.Padding(2);
            this.ctSurchShapedGlass.MinimumSize = new System.Drawing.Size(78, 24);
            this.ctSurchShapedGlass.Name = "ctSurchShapedGlass";
            this.ctSurchShapedGlass.Size = new System.Drawing.Size(95, 31);
            this.ctSurchShapedGlass.TabIndex = 33;
            // 
            // ctSurchSurface
            // 
            this.ctSurchSurface.AutoSize = true;
            this.ctSurchSurface.Dock = System.Windows.Forms.DockStyle.Left;
            this.ctSurchSurface.Location = new System.Drawing.Point(391, 37);
            this.ctSurchSurface.Margin = new System.Windows.Forms.Padding(2);
            this.ctSurchSurface.MinimumSize = new System.Drawing.Size(78, 24);
            this.ctSurchSurface.Name = "ctSurchSurface";
            this.ctSurchSurface.Size = new System.Drawing.Size(95, 31);
            this.ctSurchSurface.TabIndex = 35;
            // 
            // ctSurchHWRatio
            // 
            this.ctSurchHWRatio.AutoSize = true;
            this.ctSurchHWRatio.Dock = System.Windows.Forms.DockStyle.Left;
            this.ctSurchHWRatio.Location = new System.Drawing.Point(391, 72);
            this.ctSurchHWRatio.Margin = new System.Windows.Forms.Padding(2);
            this.ctSurchHWRatio.MinimumSize = new System.Drawing.Size(78, 24);
            this.ctSurchHWRatio.Name = "ctSurchHWRatio";
            this.ctSurchHWRatio.Size = new System.Drawing.Size(95, 31);
            this.ctSurchHWRatio.TabIndex = 37;
            // 
            // gbPriceTable
            // 
            this.gbPriceTable.AutoSize = true;
            this.gbPriceTable.Controls.Add(this.tableLayoutPanel18);
            this.gbPriceTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbPriceTable.Location = new System.Drawing.Point(3, 273);
            this.gbPriceTable.Name = "gbPriceTable";
            this.gbPriceTable.Padding = new System.Windows.Forms.Padding(5);
            this.gbPriceTable.Size = new System.Drawing.Size(498, 606);
            this.gbPriceTable.TabIndex = 2;
            this.gbPriceTable.TabStop = false;
            this.gbPriceTable.Text = "__Price table";
            // 
            // tableLayoutPanel18
            // 
            this.tableLayoutPanel18.AutoSize = true;
            this.tableLayoutPanel18.BackColor = System.Drawing.Color.Transparent;
            this.tableLayoutPanel18.ColumnCount = 1;
            this.tableLayoutPanel18.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel18.Controls.Add(this.tableLayoutPanel19, 0, 0);
        }
    }
}
