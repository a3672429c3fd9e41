using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using HDialogsControllers;
using RenviRen.Structure;
using Utilities;
using MathF;
using DevComponents.DotNetBar2.Controls;

namespace Velranex
{
    partial class Dlg_WU_PieceArticleTabsCtrl
    {

        #region  InitializeComponentPart5

        private void InitializeComponentPart5()
        {
            // 
            // CBX_TemplateType
            // 
            this.CBX_TemplateType.Size = new System.Drawing.Size(257, 21);
            this.CBX_TemplateType.TabIndex = 56;
            this.CBX_TemplateType.ValueMember = "templateType.Number";
            this.CBX_TemplateType.Visible = false;
            // 
            // buttonTemplateTypeTree
            // 
            this.buttonTemplateTypeTree.AutoSize = true;
            this.buttonTemplateTypeTree.Dock = System.Windows.Forms.DockStyle.Top;
            this.buttonTemplateTypeTree.Location = new System.Drawing.Point(266, 3);
            this.buttonTemplateTypeTree.MaximumSize = new System.Drawing.Size(60, 22);
            this.buttonTemplateTypeTree.Name = "buttonTemplateTypeTree";
            this.buttonTemplateTypeTree.Size = new System.Drawing.Size(60, 22);
            this.buttonTemplateTypeTree.TabIndex = 57;
            this.buttonTemplateTypeTree.Text = "TempTypeTree";
            this.buttonTemplateTypeTree.UseVisualStyleBackColor = true;
            this.buttonTemplateTypeTree.Click += new System.EventHandler(this.buttonTemplateTypeTree_Click);
            // 
            // CKB_IsTemplate
            // 
            this.CKB_IsTemplate.AutoSize = true;
            this.CKB_IsTemplate.Dock = System.Windows.Forms.DockStyle.Top;
            this.CKB_IsTemplate.Location = new System.Drawing.Point(332, 3);
            this.CKB_IsTemplate.MaximumSize = new System.Drawing.Size(0, 22);
            this.CKB_IsTemplate.Name = "CKB_IsTemplate";
            this.CKB_IsTemplate.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
            this.CKB_IsTemplate.Size = new System.Drawing.Size(90, 22);
            this.CKB_IsTemplate.TabIndex = 55;
            this.CKB_IsTemplate.Text = "__IsTemplate";
            this.CKB_IsTemplate.UseVisualStyleBackColor = true;
            this.CKB_IsTemplate.Visible = false;

            this.tableLayoutPanel7.AutoSize = true;
            this.tableLayoutPanel7.ColumnCount = 2;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel7.Controls.Add(this.btnHistory, 0, 0);
            this.tableLayoutPanel7.Controls.Add(this.TXT_ArticleNumber, 1, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(89, 0);
            this.tableLayoutPanel7.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 1;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 20F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(688, 26);
            this.tableLayoutPanel7.TabIndex = 59;

            // 
            // LBL_TemplateType
            // 
            this.LBL_TemplateType.AutoSize = true;
            this.LBL_TemplateType.BackColor = System.Drawing.Color.Transparent;
            this.LBL_TemplateType.Dock = System.Windows.Forms.DockStyle.Top;
            this.LBL_TemplateType.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_TemplateType.Location = new System.Drawing.Point(3, 52);
            this.LBL_TemplateType.MaximumSize = new System.Drawing.Size(0, 22);
            this.LBL_TemplateType.Name = "LBL_TemplateType";
            this.LBL_TemplateType.Size = new System.Drawing.Size(83, 22);
            this.LBL_TemplateType.TabIndex = 54;
            this.LBL_TemplateType.Text = "_Template type:";
            this.LBL_TemplateType.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LBL_TemplateType.Visible = false;




            this.tableLayoutPanel13.AutoScroll = true;
            this.tableLayoutPanel13.AutoSize = true;
            this.tableLayoutPanel13.ColumnCount = 2;
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel13.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel4, 0, 0);
            this.tableLayoutPanel13.Controls.Add(this.tableLayoutPanel3, 1, 0);
            this.tableLayoutPanel13.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel13.Location = new System.Drawing.Point(3, 147);
            this.tableLayoutPanel13.Name = "tableLayoutPanel13";
            this.tableLayoutPanel13.RowCount = 1;
            this.tableLayoutPanel13.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel13.Size = new System.Drawing.Size(1038, 545);
            this.tableLayoutPanel13.TabIndex = 63;


            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 1;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.Controls.Add(this.GBX_SurfaceFinish, 0, 0);
            this.tableLayoutPanel4.Controls.Add(this.GBX_SupplierCurrency, 0, 1);
            this.tableLayoutPanel4.Controls.Add(this.GBX_Prices, 0, 2);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 4;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Size = new System.Drawing.Size(391, 539);
            this.tableLayoutPanel4.TabIndex = 60;


            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.GBX_TimeAssignment, 0, 1);
            this.tableLayoutPanel3.Controls.Add(this.GBX_Material, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.GBX_TechnicalData, 0, 3);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(400, 3);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 5;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel3.Size = new System.Drawing.Size(635, 539);
            this.tableLayoutPanel3.TabIndex = 59;


            // 
            // TBC_3DRepresentation
            // 
            this.TBC_3DRepresentation.BackColor = System.Drawing.SystemColors.Window;
            this.TBC_3DRepresentation.Controls.Add(this.splitContainerViews);
            this.TBC_3DRepresentation.Controls.Add(this.panelEx4);
            this.TBC_3DRepresentation.Location = new System.Drawing.Point(4, 22);
            this.TBC_3DRepresentation.Name = "TBC_3DRepresentation";
            this.TBC_3DRepresentation.Padding = new System.Windows.Forms.Padding(3);
            this.TBC_3DRepresentation.Size = new System.Drawing.Size(1050, 701);
            this.TBC_3DRepresentation.TabIndex = 2;
            this.TBC_3DRepresentation.Text = "Views";
            // 
            // splitContainerViews
            // 
            this.splitContainerViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerViews.Location = new System.Drawing.Point(3, 3);
            this.splitContainerViews.Name = "splitContainerViews";

            // 
            // splitContainerViews.Panel1
            // 
            this.splitContainerViews.Panel1.Controls.Add(this.GBX_DXFView);
            // 
            // splitContainerViews.Panel2
            // 
            this.splitContainerViews.Panel2.Controls.Add(this.GBX_DXFSelection);
            this.splitContainerViews.Size = new System.Drawing.Size(1044, 695);
            this.splitContainerViews.SplitterDistance = 748;
            this.splitContainerViews.TabIndex = 4;
            // 
            // panel_IPA
            // 
            this.panel_IPA.Dock = DockStyle.Fill;
            this.panel_IPA.Location = new System.Drawing.Point(0, 0);
            this.panel_IPA.Name = "panel_IPA";
            this.panel_IPA.Size = new System.Drawing.Size(1034, 701);
            this.panel_IPA.TabIndex = 0;
            // 
            // Dlg_WU_PieceArticleTabsCtrl
            // 
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tabControl2);
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Name = "Dlg_WU_PieceArticleTabsCtrl";
            this.Size = new System.Drawing.Size(1058, 727);
            this.Resize += new System.EventHandler(this.Dlg_WU_PieceArticleTabsCtrl_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.DRW_SmalPicture)).EndInit();





            this.GBX_TechnicalData.ResumeLayout(false);
            this.GBX_TechnicalData.PerformLayout();
            this.contextMenuStripTechnicalData.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTechnicalData)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSet1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.MainDtTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.priceTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timeTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.materialTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.unitsCBOTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable_CboDefaultSurface)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable_CboSupplier)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.currencyCBOTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.prPaletteCBOTab)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.TechnicalTable)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.templateType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.subArticleType)).EndInit();
            this.GBX_SupplierCurrency.ResumeLayout(false);
            this.GBX_SupplierCurrency.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.GBX_SurfaceFinish.ResumeLayout(false);
            this.GBX_SurfaceFinish.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.GBX_TimeAssignment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_TimeAssignment)).EndInit();
            this.contextMenuStripTimeTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTimeTable)).EndInit();
            this.GBX_Material.ResumeLayout(false);
            this.GBX_Material.PerformLayout();
            this.contextMenuStripMaterialTable.ResumeLayout(false);
            this.PNL_Weight.ResumeLayout(false);
            this.PNL_Weight.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_Material)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMaterialTable)).EndInit();
            this.GBX_Prices.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_PalettePricesList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTableComboBoxPalette)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourcePriceTable)).EndInit();
            this.panelEx4.ResumeLayout(false);
            this.GBX_DXFView.ResumeLayout(false);
            this.GBX_DXFView.PerformLayout();
            this.contextMenuStripLookupTable.ResumeLayout(false);
            this.GBX_DXFSelection.ResumeLayout(false);
            this.GBX_DataImport.ResumeLayout(false);
            this.groupBoxTransformation.ResumeLayout(false);
            this.groupBoxTransformation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceMaterialTableComboBoxMaterial)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSourceTimeTableComboBoxCalcVar)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource1)).EndInit();
            this.contextMenuStripPriceTable.ResumeLayout(false);
            this.tabControl2.ResumeLayout(false);
            this.TBC_MainData.ResumeLayout(false);
            this.TBC_MainData.PerformLayout();
            this.tableLayoutPanel12.ResumeLayout(false);
            this.tableLayoutPanel12.PerformLayout();
            this.tableLayoutPanel11.ResumeLayout(false);
            this.tableLayoutPanel11.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();


            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();

            this.tableLayoutPanel13.ResumeLayout(false);
            this.tableLayoutPanel13.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.TBC_3DRepresentation.ResumeLayout(false);
            this.splitContainerViews.Panel1.ResumeLayout(false);
            this.splitContainerViews.Panel1.PerformLayout();
            this.splitContainerViews.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerViews)).EndInit();
            this.splitContainerViews.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
