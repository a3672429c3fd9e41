namespace Presentation.Winforms.Forms
{
    partial class ListDefaultReportUsedForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._GBOffer = new System.Windows.Forms.GroupBox();
            this._UserControlOffer = new Presentation.Winforms.SelectIDUserControl();
            this._BtnCancel = new System.Windows.Forms.Button();
            this._BtnOk = new System.Windows.Forms.Button();
            this._GBPartList = new System.Windows.Forms.GroupBox();
            this._UserControlPartList = new Presentation.Winforms.SelectIDUserControl();
            this._GBCuttingList = new System.Windows.Forms.GroupBox();
            this._UserControlCuttingList = new Presentation.Winforms.SelectIDUserControl();
            this._GBStatics = new System.Windows.Forms.GroupBox();
            this._UserControlJobStatics = new Presentation.Winforms.SelectIDUserControl();
            this._GBUValue = new System.Windows.Forms.GroupBox();
            this._UserControlUValue = new Presentation.Winforms.SelectIDUserControl();
            this._GBPartListPW = new System.Windows.Forms.GroupBox();
            this._UserControlPartListPW = new Presentation.Winforms.SelectIDUserControl();
            this._GBMachineLabels = new System.Windows.Forms.GroupBox();
            this._UserControlMachineLabels = new Presentation.Winforms.SelectIDUserControl();
            this._GBOrder = new System.Windows.Forms.GroupBox();
            this._UserControlOrder = new Presentation.Winforms.SelectIDUserControl();
            this._GBGlassPerItem = new System.Windows.Forms.GroupBox();
            this._UserControlGlassPerItem = new Presentation.Winforms.SelectIDUserControl();
            this._GBCostList = new System.Windows.Forms.GroupBox();
            this._UserControlCostList = new Presentation.Winforms.SelectIDUserControl();
            this._GBInertia = new System.Windows.Forms.GroupBox();
            this._UserControlInertia = new Presentation.Winforms.SelectIDUserControl();
            this._GBCostListJobItem = new System.Windows.Forms.GroupBox();
            this._UserControlCostListJobItem = new Presentation.Winforms.SelectIDUserControl();
            this._GBPartListJobItem = new System.Windows.Forms.GroupBox();
            this._UserControlPartListJobItem = new Presentation.Winforms.SelectIDUserControl();
            this._GBJob = new System.Windows.Forms.GroupBox();
            this._UserControlJob = new Presentation.Winforms.SelectIDUserControl();
            this._GBCooperation = new System.Windows.Forms.GroupBox();
            this._UserControlCooperation = new Presentation.Winforms.SelectIDUserControl();
            this._GBCELabels = new System.Windows.Forms.GroupBox();
            this._UserControlCELabels = new Presentation.Winforms.SelectIDUserControl();
            this._GBCEMarking = new System.Windows.Forms.GroupBox();
            this._UserControlCEMarking = new Presentation.Winforms.SelectIDUserControl();
            this._GBDrawingSelection = new System.Windows.Forms.GroupBox();
            this._UserControlDrawingSelection = new Presentation.Winforms.SelectIDUserControl();
            this._GBSumList = new System.Windows.Forms.GroupBox();
            this._UserControlSumList = new Presentation.Winforms.SelectIDUserControl();
            this._GBCalculationTable1 = new System.Windows.Forms.GroupBox();
            this._UserControlCalculationTable1 = new Presentation.Winforms.SelectIDUserControl();
            this._GBCalculationTable2 = new System.Windows.Forms.GroupBox();
            this._UserControlCalculationTable2 = new Presentation.Winforms.SelectIDUserControl();
            this._GBCalculationTable3 = new System.Windows.Forms.GroupBox();
            this._UserControlCalculationTable3 = new Presentation.Winforms.SelectIDUserControl();
            this._GBCalculationTable1PerItem = new System.Windows.Forms.GroupBox();
            this._UserControlCalculationTable1PerItem = new Presentation.Winforms.SelectIDUserControl();
            this._GBCalculationTable2PerItem = new System.Windows.Forms.GroupBox();
            this._UserControlCalculationTable2PerItem = new Presentation.Winforms.SelectIDUserControl();
            this._GBCalculationTable3PerItem = new System.Windows.Forms.GroupBox();
            this._UserControlCalculationTable3PerItem = new Presentation.Winforms.SelectIDUserControl();
            this._GBCarbonFootprint = new System.Windows.Forms.GroupBox();
            this._UserControlCarbonFootprint = new Presentation.Winforms.SelectIDUserControl();
            this._GBMachineLabelsPerItem = new System.Windows.Forms.GroupBox();
            this._UserControlMachineLabelsPerItem = new Presentation.Winforms.SelectIDUserControl();
            this.lParameters = new System.Windows.Forms.Label();
            this.btnExportParameters = new System.Windows.Forms.Button();
            this.btnImportParameters = new System.Windows.Forms.Button();
            this.btnDeleteParameters = new System.Windows.Forms.Button();
            this._GBStock = new System.Windows.Forms.GroupBox();
            this._UserControlStock = new Presentation.Winforms.SelectIDUserControl();
            this._GBCrossSection = new System.Windows.Forms.GroupBox();
            this._UserControlCrossSection = new Presentation.Winforms.SelectIDUserControl();
            this._GBConception = new System.Windows.Forms.GroupBox();
            this._UserControlConception = new Presentation.Winforms.SelectIDUserControl();
            this._GBOffer.SuspendLayout();
            this._GBPartList.SuspendLayout();
            this._GBCuttingList.SuspendLayout();
            this._GBStatics.SuspendLayout();
            this._GBUValue.SuspendLayout();
            this._GBPartListPW.SuspendLayout();
            this._GBMachineLabels.SuspendLayout();
            this._GBOrder.SuspendLayout();
            this._GBGlassPerItem.SuspendLayout();
            this._GBCostList.SuspendLayout();
            this._GBInertia.SuspendLayout();
            this._GBCostListJobItem.SuspendLayout();
            this._GBPartListJobItem.SuspendLayout();
            this._GBJob.SuspendLayout();
            this._GBCooperation.SuspendLayout();
            this._GBCELabels.SuspendLayout();
            this._GBCEMarking.SuspendLayout();
            this._GBDrawingSelection.SuspendLayout();
            this._GBSumList.SuspendLayout();
            this._GBCalculationTable1.SuspendLayout();
            this._GBCalculationTable2.SuspendLayout();
            this._GBCalculationTable3.SuspendLayout();
            this._GBCalculationTable1PerItem.SuspendLayout();
            this._GBCalculationTable2PerItem.SuspendLayout();
            this._GBCalculationTable3PerItem.SuspendLayout();
            this._GBCarbonFootprint.SuspendLayout();
            this._GBMachineLabelsPerItem.SuspendLayout();
            this._GBStock.SuspendLayout();
            this._GBCrossSection.SuspendLayout();
            this._GBConception.SuspendLayout();
            this.SuspendLayout();
            // 
            // _GBOffer
            // 
            this._GBOffer.Controls.Add(this._UserControlOffer);
            this._GBOffer.Location = new System.Drawing.Point(332, 12);
            this._GBOffer.Name = "_GBOffer";
            this._GBOffer.Size = new System.Drawing.Size(314, 52);
            this._GBOffer.TabIndex = 1;
            this._GBOffer.TabStop = false;
            this._GBOffer.Text = "__Offer";
            // 
            // _UserControlOffer
            // 
            this._UserControlOffer.GroupName = null;
            this._UserControlOffer.Location = new System.Drawing.Point(7, 15);
            this._UserControlOffer.Name = "_UserControlOffer";
            this._UserControlOffer.Size = new System.Drawing.Size(301, 28);
            this._UserControlOffer.TabIndex = 2;
            // 
            // _BtnCancel
            // 
            this._BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this._BtnCancel.Location = new System.Drawing.Point(897, 593);
            this._BtnCancel.Name = "_BtnCancel";
            this._BtnCancel.Size = new System.Drawing.Size(75, 23);
            this._BtnCancel.TabIndex = 29;
            this._BtnCancel.Text = "__Cancel";
            this._BtnCancel.UseVisualStyleBackColor = true;
            // 
            // _BtnOk
            // 
            this._BtnOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this._BtnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this._BtnOk.Location = new System.Drawing.Point(816, 593);
            this._BtnOk.Name = "_BtnOk";
            this._BtnOk.Size = new System.Drawing.Size(75, 23);
            this._BtnOk.TabIndex = 28;
            this._BtnOk.Text = "__Ok";
            this._BtnOk.UseVisualStyleBackColor = true;
            // 
            // _GBPartList
            // 
            this._GBPartList.Controls.Add(this._UserControlPartList);
            this._GBPartList.Location = new System.Drawing.Point(12, 70);
            this._GBPartList.Name = "_GBPartList";
            this._GBPartList.Size = new System.Drawing.Size(314, 52);
            this._GBPartList.TabIndex = 3;
            this._GBPartList.TabStop = false;
            this._GBPartList.Text = "__PartList";
            // 
            // _UserControlPartList
            // 
            this._UserControlPartList.GroupName = null;
            this._UserControlPartList.Location = new System.Drawing.Point(7, 15);
            this._UserControlPartList.Name = "_UserControlPartList";
            this._UserControlPartList.Size = new System.Drawing.Size(301, 28);
            this._UserControlPartList.TabIndex = 3;
            // 
            // _GBCuttingList
            // 
            this._GBCuttingList.Controls.Add(this._UserControlCuttingList);
            this._GBCuttingList.Location = new System.Drawing.Point(12, 128);
            this._GBCuttingList.Name = "_GBCuttingList";
            this._GBCuttingList.Size = new System.Drawing.Size(314, 52);
            this._GBCuttingList.TabIndex = 6;
            this._GBCuttingList.TabStop = false;
            this._GBCuttingList.Text = "__CuttingList";
            // 
            // _UserControlCuttingList
            // 
            this._UserControlCuttingList.GroupName = null;
            this._UserControlCuttingList.Location = new System.Drawing.Point(7, 15);
            this._UserControlCuttingList.Name = "_UserControlCuttingList";
            this._UserControlCuttingList.Size = new System.Drawing.Size(301, 28);
            this._UserControlCuttingList.TabIndex = 5;
            // 
            // _GBStatics
            // 
            this._GBStatics.Controls.Add(this._UserControlJobStatics);
            this._GBStatics.Location = new System.Drawing.Point(332, 186);
            this._GBStatics.Name = "_GBStatics";
            this._GBStatics.Size = new System.Drawing.Size(314, 52);
            this._GBStatics.TabIndex = 10;
            this._GBStatics.TabStop = false;
            this._GBStatics.Text = "__Job Statics";
            // 
            // _UserControlJobStatics
            // 
            this._UserControlJobStatics.GroupName = null;
            this._UserControlJobStatics.Location = new System.Drawing.Point(7, 15);
            this._UserControlJobStatics.Name = "_UserControlJobStatics";
            this._UserControlJobStatics.Size = new System.Drawing.Size(301, 28);
            this._UserControlJobStatics.TabIndex = 8;
            // 
            // _GBUValue
            // 
            this._GBUValue.Controls.Add(this._UserControlUValue);
            this._GBUValue.Location = new System.Drawing.Point(332, 128);
            this._GBUValue.Name = "_GBUValue";
            this._GBUValue.Size = new System.Drawing.Size(314, 52);
            this._GBUValue.TabIndex = 7;
            this._GBUValue.TabStop = false;
            this._GBUValue.Text = "__UValue";
            // 
            // _UserControlUValue
            // 
            this._UserControlUValue.GroupName = null;
            this._UserControlUValue.Location = new System.Drawing.Point(7, 15);
            this._UserControlUValue.Name = "_UserControlUValue";
            this._UserControlUValue.Size = new System.Drawing.Size(301, 28);
            this._UserControlUValue.TabIndex = 6;
            // 
            // _GBPartListPW
            // 
            this._GBPartListPW.Controls.Add(this._UserControlPartListPW);
            this._GBPartListPW.Location = new System.Drawing.Point(652, 12);
            this._GBPartListPW.Name = "_GBPartListPW";
            this._GBPartListPW.Size = new System.Drawing.Size(314, 52);
            this._GBPartListPW.TabIndex = 2;
            this._GBPartListPW.TabStop = false;
            this._GBPartListPW.Text = "__Part List (Price and Weight)";
            // 
            // _UserControlPartListPW
            // 
            this._UserControlPartListPW.GroupName = null;
            this._UserControlPartListPW.Location = new System.Drawing.Point(7, 15);
            this._UserControlPartListPW.Name = "_UserControlPartListPW";
            this._UserControlPartListPW.Size = new System.Drawing.Size(301, 28);
            this._UserControlPartListPW.TabIndex = 17;
            // 
            // _GBMachineLabels
            // 
            this._GBMachineLabels.Controls.Add(this._UserControlMachineLabels);
            this._GBMachineLabels.Location = new System.Drawing.Point(652, 418);
            this._GBMachineLabels.Name = "_GBMachineLabels";
            this._GBMachineLabels.Size = new System.Drawing.Size(314, 52);
            this._GBMachineLabels.TabIndex = 23;
            this._GBMachineLabels.TabStop = false;
            this._GBMachineLabels.Text = "__Machine labels";
            // 
            // _UserControlMachineLabels
            // 
            this._UserControlMachineLabels.GroupName = null;
            this._UserControlMachineLabels.Location = new System.Drawing.Point(7, 15);
            this._UserControlMachineLabels.Name = "_UserControlMachineLabels";
            this._UserControlMachineLabels.Size = new System.Drawing.Size(301, 28);
            this._UserControlMachineLabels.TabIndex = 19;
            // 
            // _GBOrder
            // 
            this._GBOrder.Controls.Add(this._UserControlOrder);
            this._GBOrder.Location = new System.Drawing.Point(12, 360);
            this._GBOrder.Name = "_GBOrder";
            this._GBOrder.Size = new System.Drawing.Size(314, 52);
            this._GBOrder.TabIndex = 18;
            this._GBOrder.TabStop = false;
            this._GBOrder.Text = "__Order";
            // 
            // _UserControlOrder
            // 
            this._UserControlOrder.GroupName = null;
            this._UserControlOrder.Location = new System.Drawing.Point(7, 15);
            this._UserControlOrder.Name = "_UserControlOrder";
            this._UserControlOrder.Size = new System.Drawing.Size(301, 28);
            this._UserControlOrder.TabIndex = 13;
            // 
            // _GBGlassPerItem
            // 
            this._GBGlassPerItem.Controls.Add(this._UserControlGlassPerItem);
            this._GBGlassPerItem.Location = new System.Drawing.Point(12, 186);
            this._GBGlassPerItem.Name = "_GBGlassPerItem";
            this._GBGlassPerItem.Size = new System.Drawing.Size(314, 52);
            this._GBGlassPerItem.TabIndex = 9;
            this._GBGlassPerItem.TabStop = false;
            this._GBGlassPerItem.Text = "__Glasses (per Job Item)";
            // 
            // _UserControlGlassPerItem
            // 
            this._UserControlGlassPerItem.GroupName = null;
            this._UserControlGlassPerItem.Location = new System.Drawing.Point(7, 15);
            this._UserControlGlassPerItem.Name = "_UserControlGlassPerItem";
            this._UserControlGlassPerItem.Size = new System.Drawing.Size(301, 28);
            this._UserControlGlassPerItem.TabIndex = 7;
            // 
            // _GBCostList
            // 
            this._GBCostList.Controls.Add(this._UserControlCostList);
            this._GBCostList.Location = new System.Drawing.Point(12, 244);
            this._GBCostList.Name = "_GBCostList";
            this._GBCostList.Size = new System.Drawing.Size(314, 52);
            this._GBCostList.TabIndex = 12;
            this._GBCostList.TabStop = false;
            this._GBCostList.Text = "__Cost by supplier";
            // 
            // _UserControlCostList
            // 
            this._UserControlCostList.GroupName = null;
            this._UserControlCostList.Location = new System.Drawing.Point(7, 18);
            this._UserControlCostList.Name = "_UserControlCostList";
            this._UserControlCostList.Size = new System.Drawing.Size(301, 28);
            this._UserControlCostList.TabIndex = 9;
            // 
            // _GBInertia
            // 
            this._GBInertia.Controls.Add(this._UserControlInertia);
            this._GBInertia.Location = new System.Drawing.Point(332, 302);
            this._GBInertia.Name = "_GBInertia";
            this._GBInertia.Size = new System.Drawing.Size(314, 52);
            this._GBInertia.TabIndex = 16;
            this._GBInertia.TabStop = false;
            this._GBInertia.Text = "__Drawing Selection (Print)";
            // 
            // _UserControlInertia
            // 
            this._UserControlInertia.GroupName = null;
            this._UserControlInertia.Location = new System.Drawing.Point(7, 15);
            this._UserControlInertia.Name = "_UserControlInertia";
            this._UserControlInertia.Size = new System.Drawing.Size(301, 28);
            this._UserControlInertia.TabIndex = 12;
            // 
            // _GBCostListJobItem
            // 
            this._GBCostListJobItem.Controls.Add(this._UserControlCostListJobItem);
            this._GBCostListJobItem.Location = new System.Drawing.Point(332, 244);
            this._GBCostListJobItem.Name = "_GBCostListJobItem";
            this._GBCostListJobItem.Size = new System.Drawing.Size(314, 52);
            this._GBCostListJobItem.TabIndex = 13;
            this._GBCostListJobItem.TabStop = false;
            this._GBCostListJobItem.Text = "__Cost by supplier (per Job Item)";
            // 
            // _UserControlCostListJobItem
            // 
            this._UserControlCostListJobItem.GroupName = null;
            this._UserControlCostListJobItem.Location = new System.Drawing.Point(7, 15);
            this._UserControlCostListJobItem.Name = "_UserControlCostListJobItem";
            this._UserControlCostListJobItem.Size = new System.Drawing.Size(301, 28);
            this._UserControlCostListJobItem.TabIndex = 10;
            // 
            // _GBPartListJobItem
            // 
            this._GBPartListJobItem.Controls.Add(this._UserControlPartListJobItem);
            this._GBPartListJobItem.Location = new System.Drawing.Point(332, 70);
            this._GBPartListJobItem.Name = "_GBPartListJobItem";
            this._GBPartListJobItem.Size = new System.Drawing.Size(314, 52);
            this._GBPartListJobItem.TabIndex = 4;
            this._GBPartListJobItem.TabStop = false;
            this._GBPartListJobItem.Text = "__PartList (per Job Item)";
            // 
            // _UserControlPartListJobItem
            // 
            this._UserControlPartListJobItem.GroupName = null;
            this._UserControlPartListJobItem.Location = new System.Drawing.Point(7, 15);
            this._UserControlPartListJobItem.Name = "_UserControlPartListJobItem";
            this._UserControlPartListJobItem.Size = new System.Drawing.Size(301, 28);
            this._UserControlPartListJobItem.TabIndex = 4;
            // 
            // _GBJob
            // 
            this._GBJob.Controls.Add(this._UserControlJob);
            this._GBJob.Location = new System.Drawing.Point(12, 12);
            this._GBJob.Name = "_GBJob";
            this._GBJob.Size = new System.Drawing.Size(314, 52);
            this._GBJob.TabIndex = 0;
            this._GBJob.TabStop = false;
            this._GBJob.Text = "__Job";
            // 
            // _UserControlJob
            // 
            this._UserControlJob.GroupName = null;
            this._UserControlJob.Location = new System.Drawing.Point(7, 15);
            this._UserControlJob.Name = "_UserControlJob";
            this._UserControlJob.Size = new System.Drawing.Size(301, 28);
            this._UserControlJob.TabIndex = 1;
            // 
            // _GBCooperation
            // 
            this._GBCooperation.Controls.Add(this._UserControlCooperation);
            this._GBCooperation.Location = new System.Drawing.Point(332, 360);
            this._GBCooperation.Name = "_GBCooperation";
            this._GBCooperation.Size = new System.Drawing.Size(314, 52);
            this._GBCooperation.TabIndex = 19;
            this._GBCooperation.TabStop = false;
            this._GBCooperation.Text = "__Cooperation";
            // 
            // _UserControlCooperation
            // 
            this._UserControlCooperation.GroupName = null;
            this._UserControlCooperation.Location = new System.Drawing.Point(7, 15);
            this._UserControlCooperation.Name = "_UserControlCooperation";
            this._UserControlCooperation.Size = new System.Drawing.Size(301, 28);
            this._UserControlCooperation.TabIndex = 14;
            // 
            // _GBCELabels
            // 
            this._GBCELabels.Controls.Add(this._UserControlCELabels);
            this._GBCELabels.Location = new System.Drawing.Point(332, 418);
            this._GBCELabels.Name = "_GBCELabels";
            this._GBCELabels.Size = new System.Drawing.Size(314, 52);
            this._GBCELabels.TabIndex = 22;
            this._GBCELabels.TabStop = false;
            this._GBCELabels.Text = "__CE Labels";
            // 
            // _UserControlCELabels
            // 
            this._UserControlCELabels.GroupName = null;
            this._UserControlCELabels.Location = new System.Drawing.Point(7, 15);
            this._UserControlCELabels.Name = "_UserControlCELabels";
            this._UserControlCELabels.Size = new System.Drawing.Size(301, 28);
            this._UserControlCELabels.TabIndex = 16;
            // 
            // _GBCEMarking
            // 
            this._GBCEMarking.Controls.Add(this._UserControlCEMarking);
            this._GBCEMarking.Location = new System.Drawing.Point(12, 418);
            this._GBCEMarking.Name = "_GBCEMarking";
            this._GBCEMarking.Size = new System.Drawing.Size(314, 52);
            this._GBCEMarking.TabIndex = 21;
            this._GBCEMarking.TabStop = false;
            this._GBCEMarking.Text = "__CE Marking";
            // 
            // _UserControlCEMarking
            // 
            this._UserControlCEMarking.GroupName = null;
            this._UserControlCEMarking.Location = new System.Drawing.Point(7, 15);
            this._UserControlCEMarking.Name = "_UserControlCEMarking";
            this._UserControlCEMarking.Size = new System.Drawing.Size(301, 28);
            this._UserControlCEMarking.TabIndex = 15;
            // 
            // _GBDrawingSelection
            // 
            this._GBDrawingSelection.Controls.Add(this._UserControlDrawingSelection);
            this._GBDrawingSelection.Location = new System.Drawing.Point(12, 302);
            this._GBDrawingSelection.Name = "_GBDrawingSelection";
            this._GBDrawingSelection.Size = new System.Drawing.Size(314, 52);
            this._GBDrawingSelection.TabIndex = 15;
            this._GBDrawingSelection.TabStop = false;
            this._GBDrawingSelection.Text = "__Drawing Selection";
            // 
            // _UserControlDrawingSelection
            // 
            this._UserControlDrawingSelection.GroupName = null;
            this._UserControlDrawingSelection.Location = new System.Drawing.Point(7, 15);
            this._UserControlDrawingSelection.Name = "_UserControlDrawingSelection";
            this._UserControlDrawingSelection.Size = new System.Drawing.Size(301, 28);
            this._UserControlDrawingSelection.TabIndex = 11;
            // 
            // _GBSumList
            // 
            this._GBSumList.Controls.Add(this._UserControlSumList);
            this._GBSumList.Location = new System.Drawing.Point(332, 476);
            this._GBSumList.Name = "_GBSumList";
            this._GBSumList.Size = new System.Drawing.Size(314, 52);
            this._GBSumList.TabIndex = 25;
            this._GBSumList.TabStop = false;
            this._GBSumList.Text = "__Sumlist";
            // 
            // _UserControlSumList
            // 
            this._UserControlSumList.GroupName = null;
            this._UserControlSumList.Location = new System.Drawing.Point(7, 15);
            this._UserControlSumList.Name = "_UserControlSumList";
            this._UserControlSumList.Size = new System.Drawing.Size(301, 28);
            this._UserControlSumList.TabIndex = 18;
            // 
            // _GBCalculationTable1
            // 
            this._GBCalculationTable1.Controls.Add(this._UserControlCalculationTable1);
            this._GBCalculationTable1.Location = new System.Drawing.Point(652, 70);
            this._GBCalculationTable1.Name = "_GBCalculationTable1";
            this._GBCalculationTable1.Size = new System.Drawing.Size(314, 52);
            this._GBCalculationTable1.TabIndex = 5;
            this._GBCalculationTable1.TabStop = false;
            this._GBCalculationTable1.Text = "__Calculation Table 1";
            // 
            // _UserControlCalculationTable1
            // 
            this._UserControlCalculationTable1.GroupName = null;
            this._UserControlCalculationTable1.Location = new System.Drawing.Point(7, 15);
            this._UserControlCalculationTable1.Name = "_UserControlCalculationTable1";
            this._UserControlCalculationTable1.Size = new System.Drawing.Size(301, 28);
            this._UserControlCalculationTable1.TabIndex = 19;
            // 
            // _GBCalculationTable2
            // 
            this._GBCalculationTable2.Controls.Add(this._UserControlCalculationTable2);
            this._GBCalculationTable2.Location = new System.Drawing.Point(652, 128);
            this._GBCalculationTable2.Name = "_GBCalculationTable2";
            this._GBCalculationTable2.Size = new System.Drawing.Size(314, 52);
            this._GBCalculationTable2.TabIndex = 8;
            this._GBCalculationTable2.TabStop = false;
            this._GBCalculationTable2.Text = "__Calculation Table 2";
            // 
            // _UserControlCalculationTable2
            // 
            this._UserControlCalculationTable2.GroupName = null;
            this._UserControlCalculationTable2.Location = new System.Drawing.Point(7, 15);
            this._UserControlCalculationTable2.Name = "_UserControlCalculationTable2";
            this._UserControlCalculationTable2.Size = new System.Drawing.Size(301, 28);
            this._UserControlCalculationTable2.TabIndex = 19;
            // 
            // _GBCalculationTable3
            // 
            this._GBCalculationTable3.Controls.Add(this._UserControlCalculationTable3);
            this._GBCalculationTable3.Location = new System.Drawing.Point(652, 186);
            this._GBCalculationTable3.Name = "_GBCalculationTable3";
            this._GBCalculationTable3.Size = new System.Drawing.Size(314, 52);
            this._GBCalculationTable3.TabIndex = 11;
            this._GBCalculationTable3.TabStop = false;
            this._GBCalculationTable3.Text = "__Calculation Table 3";
            // 
            // _UserControlCalculationTable3
            // 
            this._UserControlCalculationTable3.GroupName = null;
            this._UserControlCalculationTable3.Location = new System.Drawing.Point(7, 15);
            this._UserControlCalculationTable3.Name = "_UserControlCalculationTable3";
            this._UserControlCalculationTable3.Size = new System.Drawing.Size(301, 28);
            this._UserControlCalculationTable3.TabIndex = 19;
            // 
            // _GBCalculationTable1PerItem
            // 
            this._GBCalculationTable1PerItem.Controls.Add(this._UserControlCalculationTable1PerItem);
            this._GBCalculationTable1PerItem.Location = new System.Drawing.Point(652, 244);
            this._GBCalculationTable1PerItem.Name = "_GBCalculationTable1PerItem";
            this._GBCalculationTable1PerItem.Size = new System.Drawing.Size(314, 52);
            this._GBCalculationTable1PerItem.TabIndex = 14;
            this._GBCalculationTable1PerItem.TabStop = false;
            this._GBCalculationTable1PerItem.Text = "__Calculation Table 1 (per Job Item)";
            // 
            // _UserControlCalculationTable1PerItem
            // 
            this._UserControlCalculationTable1PerItem.GroupName = null;
            this._UserControlCalculationTable1PerItem.Location = new System.Drawing.Point(7, 15);
            this._UserControlCalculationTable1PerItem.Name = "_UserControlCalculationTable1PerItem";
            this._UserControlCalculationTable1PerItem.Size = new System.Drawing.Size(301, 28);
            this._UserControlCalculationTable1PerItem.TabIndex = 19;
            // 
            // _GBCalculationTable2PerItem
            // 
            this._GBCalculationTable2PerItem.Controls.Add(this._UserControlCalculationTable2PerItem);
            this._GBCalculationTable2PerItem.Location = new System.Drawing.Point(652, 302);
            this._GBCalculationTable2PerItem.Name = "_GBCalculationTable2PerItem";
            this._GBCalculationTable2PerItem.Size = new System.Drawing.Size(314, 52);
            this._GBCalculationTable2PerItem.TabIndex = 17;
            this._GBCalculationTable2PerItem.TabStop = false;
            this._GBCalculationTable2PerItem.Text = "__Calculation Table 2 (per Job Item)";
            // 
            // _UserControlCalculationTable2PerItem
            // 
            this._UserControlCalculationTable2PerItem.GroupName = null;
            this._UserControlCalculationTable2PerItem.Location = new System.Drawing.Point(7, 15);
            this._UserControlCalculationTable2PerItem.Name = "_UserControlCalculationTable2PerItem";
            this._UserControlCalculationTable2PerItem.Size = new System.Drawing.Size(301, 28);
            this._UserControlCalculationTable2PerItem.TabIndex = 19;
            // 
            // _GBCalculationTable3PerItem
            // 
            this._GBCalculationTable3PerItem.Controls.Add(this._UserControlCalculationTable3PerItem);
            this._GBCalculationTable3PerItem.Location = new System.Drawing.Point(652, 360);
            this._GBCalculationTable3PerItem.Name = "_GBCalculationTable3PerItem";
            this._GBCalculationTable3PerItem.Size = new System.Drawing.Size(314, 52);
            this._GBCalculationTable3PerItem.TabIndex = 20;
            this._GBCalculationTable3PerItem.TabStop = false;
            this._GBCalculationTable3PerItem.Text = "__Calculation Table 3 (per Job Item)";
            // 
            // _UserControlCalculationTable3PerItem
            // 
            this._UserControlCalculationTable3PerItem.GroupName = null;
            this._UserControlCalculationTable3PerItem.Location = new System.Drawing.Point(7, 15);
            this._UserControlCalculationTable3PerItem.Name = "_UserControlCalculationTable3PerItem";
            this._UserControlCalculationTable3PerItem.Size = new System.Drawing.Size(301, 28);
            this._UserControlCalculationTable3PerItem.TabIndex = 19;
            // 
            // _GBCarbonFootprint
            // 
            this._GBCarbonFootprint.Controls.Add(this._UserControlCarbonFootprint);
            this._GBCarbonFootprint.Location = new System.Drawing.Point(652, 476);
            this._GBCarbonFootprint.Name = "_GBCarbonFootprint";
            this._GBCarbonFootprint.Size = new System.Drawing.Size(314, 52);
            this._GBCarbonFootprint.TabIndex = 26;
            this._GBCarbonFootprint.TabStop = false;
            this._GBCarbonFootprint.Text = "__Carbon Footprint";
            // 
            // _UserControlCarbonFootprint
            // 
            this._UserControlCarbonFootprint.GroupName = null;
            this._UserControlCarbonFootprint.Location = new System.Drawing.Point(7, 15);
            this._UserControlCarbonFootprint.Name = "_UserControlCarbonFootprint";
            this._UserControlCarbonFootprint.Size = new System.Drawing.Size(301, 28);
            this._UserControlCarbonFootprint.TabIndex = 18;
            // 
            // _GBMachineLabelsPerItem
            // 
            this._GBMachineLabelsPerItem.Controls.Add(this._UserControlMachineLabelsPerItem);
            this._GBMachineLabelsPerItem.Location = new System.Drawing.Point(12, 476);
            this._GBMachineLabelsPerItem.Name = "_GBMachineLabelsPerItem";
            this._GBMachineLabelsPerItem.Size = new System.Drawing.Size(314, 52);
            this._GBMachineLabelsPerItem.TabIndex = 24;
            this._GBMachineLabelsPerItem.TabStop = false;
            this._GBMachineLabelsPerItem.Text = "__Machine labels";
            // 
            // _UserControlMachineLabelsPerItem
            // 
            this._UserControlMachineLabelsPerItem.GroupName = null;
            this._UserControlMachineLabelsPerItem.Location = new System.Drawing.Point(7, 15);
            this._UserControlMachineLabelsPerItem.Name = "_UserControlMachineLabelsPerItem";
            this._UserControlMachineLabelsPerItem.Size = new System.Drawing.Size(301, 28);
            this._UserControlMachineLabelsPerItem.TabIndex = 19;
            // 
            // lParameters
            // 
            this.lParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lParameters.Location = new System.Drawing.Point(12, 598);
            this.lParameters.Name = "lParameters";
            this.lParameters.Size = new System.Drawing.Size(88, 23);
            this.lParameters.TabIndex = 27;
            this.lParameters.Text = "__Parameters";
            this.lParameters.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnExportParameters
            // 
            this.btnExportParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnExportParameters.Location = new System.Drawing.Point(106, 598);
            this.btnExportParameters.Name = "btnExportParameters";
            this.btnExportParameters.Size = new System.Drawing.Size(75, 23);
            this.btnExportParameters.TabIndex = 28;
            this.btnExportParameters.Text = "__Export";
            this.btnExportParameters.UseVisualStyleBackColor = true;
            this.btnExportParameters.Click += new System.EventHandler(this.evExportParameters);
            // 
            // btnImportParameters
            // 
            this.btnImportParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnImportParameters.Location = new System.Drawing.Point(187, 598);
            this.btnImportParameters.Name = "btnImportParameters";
            this.btnImportParameters.Size = new System.Drawing.Size(75, 23);
            this.btnImportParameters.TabIndex = 29;
            this.btnImportParameters.Text = "__Import";
            this.btnImportParameters.UseVisualStyleBackColor = true;
            this.btnImportParameters.Click += new System.EventHandler(this.evImportParameters);
            // 
            // btnDeleteParameters
            // 
            this.btnDeleteParameters.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDeleteParameters.Location = new System.Drawing.Point(268, 598);
            this.btnDeleteParameters.Name = "btnDeleteParameters";
            this.btnDeleteParameters.Size = new System.Drawing.Size(75, 23);
            this.btnDeleteParameters.TabIndex = 30;
            this.btnDeleteParameters.Text = "__Delete";
            this.btnDeleteParameters.UseVisualStyleBackColor = true;
            this.btnDeleteParameters.Click += new System.EventHandler(this.evDeleteParameters);
            // 
            // _GBStock
            // 
            this._GBStock.Controls.Add(this._UserControlStock);
            this._GBStock.Location = new System.Drawing.Point(12, 534);
            this._GBStock.Name = "_GBStock";
            this._GBStock.Size = new System.Drawing.Size(314, 52);
            this._GBStock.TabIndex = 27;
            this._GBStock.TabStop = false;
            this._GBStock.Text = "__Stock";
            // 
            // _UserControlStock
            // 
            this._UserControlStock.GroupName = null;
            this._UserControlStock.Location = new System.Drawing.Point(7, 15);
            this._UserControlStock.Name = "_UserControlStock";
            this._UserControlStock.Size = new System.Drawing.Size(301, 28);
            this._UserControlStock.TabIndex = 18;
            // 
            // _GBCrossSection
            // 
            this._GBCrossSection.Controls.Add(this._UserControlCrossSection);
            this._GBCrossSection.Location = new System.Drawing.Point(332, 534);
            this._GBCrossSection.Name = "_GBCrossSection";
            this._GBCrossSection.Size = new System.Drawing.Size(314, 52);
            this._GBCrossSection.TabIndex = 27;
            this._GBCrossSection.TabStop = false;
            this._GBCrossSection.Text = "__Stock";
            // 
            // _UserControlCrossSection
            // 
            this._UserControlCrossSection.GroupName = null;
            this._UserControlCrossSection.Location = new System.Drawing.Point(7, 15);
            this._UserControlCrossSection.Name = "_UserControlCrossSection";
            this._UserControlCrossSection.Size = new System.Drawing.Size(301, 28);
            this._UserControlCrossSection.TabIndex = 18;
            // 
            // _GBConception
            // 
            this._GBConception.Controls.Add(this._UserControlConception);
            this._GBConception.Location = new System.Drawing.Point(652, 534);
            this._GBConception.Name = "_GBConception";
            this._GBConception.Size = new System.Drawing.Size(314, 52);
            this._GBConception.TabIndex = 27;
            this._GBConception.TabStop = false;
            this._GBConception.Text = "__Stock";
            // 
            // _UserControlConception
            // 
            this._UserControlConception.GroupName = null;
            this._UserControlConception.Location = new System.Drawing.Point(7, 15);
            this._UserControlConception.Name = "_UserControlConception";
            this._UserControlConception.Size = new System.Drawing.Size(301, 28);
            this._UserControlConception.TabIndex = 18;
            // 
            // ListDefaultReportUsedForm
            // 
            this.AcceptButton = this._BtnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this._BtnCancel;
            this.ClientSize = new System.Drawing.Size(984, 628);
            this.Controls.Add(this._GBConception);
            this.Controls.Add(this._GBCrossSection);
            this.Controls.Add(this._GBStock);
            this.Controls.Add(this.btnDeleteParameters);
            this.Controls.Add(this.btnImportParameters);
            this.Controls.Add(this.btnExportParameters);
            this.Controls.Add(this.lParameters);
            this.Controls.Add(this._GBMachineLabelsPerItem);
            this.Controls.Add(this._GBCarbonFootprint);
            this.Controls.Add(this._GBCalculationTable3PerItem);
            this.Controls.Add(this._GBCalculationTable2PerItem);
            this.Controls.Add(this._GBCalculationTable1PerItem);
            this.Controls.Add(this._GBCalculationTable3);
            this.Controls.Add(this._GBCalculationTable2);
            this.Controls.Add(this._GBCalculationTable1);
            this.Controls.Add(this._GBSumList);
            this.Controls.Add(this._GBDrawingSelection);
            this.Controls.Add(this._GBCELabels);
            this.Controls.Add(this._GBCEMarking);
            this.Controls.Add(this._GBCooperation);
            this.Controls.Add(this._GBJob);
            this.Controls.Add(this._GBPartListJobItem);
            this.Controls.Add(this._GBCostListJobItem);
            this.Controls.Add(this._GBInertia);
            this.Controls.Add(this._GBCostList);
            this.Controls.Add(this._GBGlassPerItem);
            this.Controls.Add(this._GBStatics);
            this.Controls.Add(this._GBUValue);
            this.Controls.Add(this._GBCuttingList);
            this.Controls.Add(this._GBPartListPW);
            this.Controls.Add(this._GBMachineLabels);
            this.Controls.Add(this._GBOrder);
            this.Controls.Add(this._GBPartList);
            this.Controls.Add(this._BtnOk);
            this.Controls.Add(this._BtnCancel);
            this.Controls.Add(this._GBOffer);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximumSize = new System.Drawing.Size(1000, 1000);
            this.MinimumSize = new System.Drawing.Size(1000, 585);
            this.Name = "ListDefaultReportUsedForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "__List Default Reports Used";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ListDefaultReportUsedForm_FormClosing);
            this._GBOffer.ResumeLayout(false);
            this._GBPartList.ResumeLayout(false);
            this._GBCuttingList.ResumeLayout(false);
            this._GBStatics.ResumeLayout(false);
            this._GBUValue.ResumeLayout(false);
            this._GBPartListPW.ResumeLayout(false);
            this._GBMachineLabels.ResumeLayout(false);
            this._GBOrder.ResumeLayout(false);
            this._GBGlassPerItem.ResumeLayout(false);
            this._GBCostList.ResumeLayout(false);
            this._GBInertia.ResumeLayout(false);
            this._GBCostListJobItem.ResumeLayout(false);
            this._GBPartListJobItem.ResumeLayout(false);
            this._GBJob.ResumeLayout(false);
            this._GBCooperation.ResumeLayout(false);
            this._GBCELabels.ResumeLayout(false);
            this._GBCEMarking.ResumeLayout(false);
            this._GBDrawingSelection.ResumeLayout(false);
            this._GBSumList.ResumeLayout(false);
            this._GBCalculationTable1.ResumeLayout(false);
            this._GBCalculationTable2.ResumeLayout(false);
            this._GBCalculationTable3.ResumeLayout(false);
            this._GBCalculationTable1PerItem.ResumeLayout(false);
            this._GBCalculationTable2PerItem.ResumeLayout(false);
            this._GBCalculationTable3PerItem.ResumeLayout(false);
            this._GBCarbonFootprint.ResumeLayout(false);
            this._GBMachineLabelsPerItem.ResumeLayout(false);
            this._GBStock.ResumeLayout(false);
            this._GBCrossSection.ResumeLayout(false);
            this._GBConception.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button _BtnCancel;
        private System.Windows.Forms.Button _BtnOk;
        private System.Windows.Forms.GroupBox _GBOffer;
        private System.Windows.Forms.GroupBox _GBPartList;
        private System.Windows.Forms.GroupBox _GBCuttingList;
        private System.Windows.Forms.GroupBox _GBStatics;
        private System.Windows.Forms.GroupBox _GBUValue;
        private System.Windows.Forms.GroupBox _GBPartListPW;
        private System.Windows.Forms.GroupBox _GBMachineLabels;
        private System.Windows.Forms.GroupBox _GBOrder;
        private System.Windows.Forms.GroupBox _GBGlassPerItem;
        private System.Windows.Forms.GroupBox _GBCostList;
        private System.Windows.Forms.GroupBox _GBInertia;
        private System.Windows.Forms.GroupBox _GBCostListJobItem;
        private System.Windows.Forms.GroupBox _GBPartListJobItem;
        private System.Windows.Forms.GroupBox _GBJob;
        private System.Windows.Forms.GroupBox _GBCooperation;
        private System.Windows.Forms.GroupBox _GBCELabels;
        private System.Windows.Forms.GroupBox _GBCEMarking;
        private System.Windows.Forms.GroupBox _GBDrawingSelection;
        private System.Windows.Forms.GroupBox _GBSumList;
        private SelectIDUserControl _UserControlGlassPerItem;
        private SelectIDUserControl _UserControlOffer;
        private SelectIDUserControl _UserControlPartList;
        private SelectIDUserControl _UserControlCuttingList;
        private SelectIDUserControl _UserControlJobStatics;
        private SelectIDUserControl _UserControlUValue;
        private SelectIDUserControl _UserControlPartListPW;
        private SelectIDUserControl _UserControlMachineLabels;
        private SelectIDUserControl _UserControlOrder;
        private SelectIDUserControl _UserControlCostList;
        private SelectIDUserControl _UserControlInertia;
        private SelectIDUserControl _UserControlCostListJobItem;
        private SelectIDUserControl _UserControlPartListJobItem;
        private SelectIDUserControl _UserControlJob;
        private SelectIDUserControl _UserControlCooperation;
        private SelectIDUserControl _UserControlCELabels;
        private SelectIDUserControl _UserControlCEMarking;
        private SelectIDUserControl _UserControlDrawingSelection;
        private SelectIDUserControl _UserControlSumList;
        private System.Windows.Forms.GroupBox _GBCalculationTable1;
        private SelectIDUserControl _UserControlCalculationTable1;
        private System.Windows.Forms.GroupBox _GBCalculationTable2;
        private SelectIDUserControl _UserControlCalculationTable2;
        private System.Windows.Forms.GroupBox _GBCalculationTable3;
        private SelectIDUserControl _UserControlCalculationTable3;
        private System.Windows.Forms.GroupBox _GBCalculationTable1PerItem;
        private SelectIDUserControl _UserControlCalculationTable1PerItem;
        private System.Windows.Forms.GroupBox _GBCalculationTable2PerItem;
        private SelectIDUserControl _UserControlCalculationTable2PerItem;
        private System.Windows.Forms.GroupBox _GBCalculationTable3PerItem;
        private SelectIDUserControl _UserControlCalculationTable3PerItem;
        private System.Windows.Forms.GroupBox _GBCarbonFootprint;
        private SelectIDUserControl _UserControlCarbonFootprint;
        private System.Windows.Forms.GroupBox _GBMachineLabelsPerItem;
        private SelectIDUserControl _UserControlMachineLabelsPerItem;
        private System.Windows.Forms.Label lParameters;
        private System.Windows.Forms.Button btnExportParameters;
        private System.Windows.Forms.Button btnImportParameters;
        private System.Windows.Forms.Button btnDeleteParameters;
        private System.Windows.Forms.GroupBox _GBStock;
        private SelectIDUserControl _UserControlStock;
        private System.Windows.Forms.GroupBox _GBConception;
        private SelectIDUserControl _UserControlConception;
        private System.Windows.Forms.GroupBox _GBCrossSection;
        private SelectIDUserControl _UserControlCrossSection;
    }
}
