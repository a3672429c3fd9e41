namespace Velranex
{
    public partial class Dlg_WU_Order : System.Windows.Forms.UserControl, IDlg_WU_ManagedAncestorEdit, IDlg_WU_ManagedAncestor, HPermissionManagement.HIPermission
    {
        /// <summary>
        /// Handles creation of all controls
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(Dlg_WU_Order));
            this.LBL_SupplierAddress = new System.Windows.Forms.Label();
            this.TXT_SupplierAddressDesc = new System.Windows.Forms.TextBox();
            this.BTN_SelectSupplierAddress = new System.Windows.Forms.Button();
            this.BTN_EditSupplierAddress = new System.Windows.Forms.Button();
            this.LBL_DeliveryAddress = new System.Windows.Forms.Label();
            this.TXT_DeliveryAddressDesc = new System.Windows.Forms.TextBox();
            this.BTN_SelectDeliveryAddress = new System.Windows.Forms.Button();
            this.BTN_EditObjectInfo = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.flowLayoutPanelMain = new EvnoroComponents.VelranexFlowLayoutPanelNoAutoScroll();
            this.PNL_OverView = new System.Windows.Forms.Panel();
            this.tableLayoutPanel5 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel7 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel6 = new System.Windows.Forms.TableLayoutPanel();
            this.BTN_DeleteDeliveryAddress = new System.Windows.Forms.Button();
            this.BTN_EditDeliveryAddress = new System.Windows.Forms.Button();
            this.expandableAdditionalInformation = new Presentation.Winforms.UserControls.ExpandablePanel();
            this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel4 = new System.Windows.Forms.TableLayoutPanel();
            this.TXT_OrderOrigin = new System.Windows.Forms.TextBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.LBL_LastOrderDate = new System.Windows.Forms.Label();
            this.LBL_LinesNumberInOrder = new System.Windows.Forms.Label();
            this.LBL_GrossPrice = new System.Windows.Forms.Label();
            this.LBL_TotalKG = new System.Windows.Forms.Label();
            this.LBL_ProfileKG = new System.Windows.Forms.Label();
            this.LBL_NetPrice = new System.Windows.Forms.Label();
            this.dtpLastOrderDate = new EvnoroComponents.VelranexCustomDateTimePicker();
            this.LBL_TotalPriceWithDiscounts = new System.Windows.Forms.Label();
            this.LBL_TotalWeight = new System.Windows.Forms.Label();
            this.LBL_TotalWeightDescr = new System.Windows.Forms.Label();
            this.LBL_TotalBarsQuantityAndWeight = new System.Windows.Forms.Label();
            this.LBL_TotalNbLines = new System.Windows.Forms.Label();
            this.LBL_BarsNumberInOrder = new System.Windows.Forms.Label();
            this.dtpExpectedDepartureDate = new EvnoroComponents.VelranexCustomDateTimePicker();
            this.LBL_TotalPriceWithoutAndWithDiscounts = new System.Windows.Forms.Label();
            this.LBL_ExpectedDepartureDate = new System.Windows.Forms.Label();
            this.LBL_ProfileWeight = new System.Windows.Forms.Label();
            this.LBL_ProfileWeightKg = new System.Windows.Forms.Label();
            this.LBL_CurrencyNetPrice = new System.Windows.Forms.Label();
            this.LBL_CurrencyGrossPrice = new System.Windows.Forms.Label();
            this.LBL_OrderOrigin = new System.Windows.Forms.Label();
            this.GRP_CalculationTable = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.rbCalcTableFromDb = new System.Windows.Forms.RadioButton();
            this.BTN_EditCalcTable = new System.Windows.Forms.Button();
            this.BTN_EditCalcTableFromDB = new System.Windows.Forms.Button();
            this.BTN_ListOfExchangeRates = new System.Windows.Forms.Button();
            this.BTN_PriceForWeight = new System.Windows.Forms.Button();
            this.LBL_ExchangeRateList = new System.Windows.Forms.Label();
            this.rbCalcTableSavedInOrder = new System.Windows.Forms.RadioButton();
            this.BTN_DeleteCalcTableInOrder = new System.Windows.Forms.Button();
            this.BTN_PickerCalcTable = new System.Windows.Forms.Button();
            this.LBL_PriceForWeight = new System.Windows.Forms.Label();
            this.cbPrefixCalcTableFromDB = new EvnoroComponents.VelranexComboBox();
            this.TXT_CodeCalcTableFromDb = new System.Windows.Forms.TextBox();
            this.TXT_CodeCalcTableSavedInOrder = new System.Windows.Forms.TextBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.LBL_AdditionanInformation = new System.Windows.Forms.Label();
            this.expandablePanel1 = new Presentation.Winforms.UserControls.ExpandablePanel();
            this.LBL_ArticlesList = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.PNL_ExternalPainting = new Presentation.Winforms.UserControls.ExpandablePanel();
            this.pnlArticlesReceptor1 = new System.Windows.Forms.Panel();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.LBL_Header_SF_Order = new Presentation.Winforms.CustomControls.EditableLabel();
            this.CBX_Supplier = new EvnoroComponents.VelranexComboBox();
            this.LBL_SupplierName = new System.Windows.Forms.Label();
            this.expPanelDeliveryRemarks = new Presentation.Winforms.UserControls.ExpandablePanel();
            this.velranexTabComments = new System.Windows.Forms.TabControl();
            this.tabItem_delivery = new System.Windows.Forms.TabPage();
            this.PNL_delivery = new System.Windows.Forms.Panel();
            this.tabItem_Remarks = new System.Windows.Forms.TabPage();
            this.PNL_Remarks = new System.Windows.Forms.Panel();
            this.pB_Comments = new System.Windows.Forms.PictureBox();
            this.LBL_DeliveryRemarks = new System.Windows.Forms.Label();
            this.expPanelJobRelatedData = new Presentation.Winforms.UserControls.ExpandablePanel();
            this.pB_JRD = new System.Windows.Forms.PictureBox();
            this.LBL_JobRelatedData = new System.Windows.Forms.Label();
            this.TXT_CustomNum = new System.Windows.Forms.TextBox();
            this.LBL_Delivery_Modified_Date = new System.Windows.Forms.Label();
            this.TXT_Description = new Presentation.Winforms.CustomControls.EditableLabel();
            this.buttonPrintExternalPainting = new System.Windows.Forms.Button();
            this.BTN_SplitOrder = new System.Windows.Forms.Button();
            this.buttonOutputPrint = new System.Windows.Forms.Button();
            this.buttonOutputSendEMail = new System.Windows.Forms.Button();
            this.buttonOutputSendEMailAlvetec = new System.Windows.Forms.Button();
            this.btnAvailability = new System.Windows.Forms.Button();
            this.BTN_JobRelateddata = new System.Windows.Forms.Button();
            this.BTN_Remarks = new System.Windows.Forms.Button();
            this.img24x24 = new System.Windows.Forms.ImageList(this.components);
            this.fileSystemWatcher1 = new System.IO.FileSystemWatcher();
            this.tableLayoutPanel8 = new System.Windows.Forms.TableLayoutPanel();
            this.tableLayoutPanel9 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.tableLayoutPanel10 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelMain.SuspendLayout();
            this.PNL_OverView.SuspendLayout();
            this.tableLayoutPanel5.SuspendLayout();
            this.tableLayoutPanel7.SuspendLayout();
            this.tableLayoutPanel6.SuspendLayout();
            this.expandableAdditionalInformation.Content.SuspendLayout();
            this.expandableAdditionalInformation.Header.SuspendLayout();
            this.expandableAdditionalInformation.SuspendLayout();
            this.tableLayoutPanel3.SuspendLayout();
            this.tableLayoutPanel4.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            this.GRP_CalculationTable.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.expandablePanel1.Header.SuspendLayout();
            this.expandablePanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.PNL_ExternalPainting.Content.SuspendLayout();
            this.PNL_ExternalPainting.Header.SuspendLayout();
            this.PNL_ExternalPainting.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.expPanelDeliveryRemarks.Content.SuspendLayout();
            this.expPanelDeliveryRemarks.Header.SuspendLayout();
            this.expPanelDeliveryRemarks.SuspendLayout();
            this.velranexTabComments.SuspendLayout();
            this.tabItem_delivery.SuspendLayout();
            this.tabItem_Remarks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pB_Comments)).BeginInit();
            this.expPanelJobRelatedData.Header.SuspendLayout();
            this.expPanelJobRelatedData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pB_JRD)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).BeginInit();
            this.tableLayoutPanel8.SuspendLayout();
            this.tableLayoutPanel9.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tableLayoutPanel10.SuspendLayout();
            this.SuspendLayout();
            // 
            // LBL_SupplierAddress
            // 
            this.LBL_SupplierAddress.AutoSize = true;
            this.LBL_SupplierAddress.BackColor = System.Drawing.Color.Transparent;
            this.LBL_SupplierAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_SupplierAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_SupplierAddress.Location = new System.Drawing.Point(10, 0);
            this.LBL_SupplierAddress.Margin = new System.Windows.Forms.Padding(10, 0, 3, 0);
            this.LBL_SupplierAddress.Name = "LBL_SupplierAddress";
            this.LBL_SupplierAddress.Size = new System.Drawing.Size(270, 13);
            this.LBL_SupplierAddress.TabIndex = 0;
            this.LBL_SupplierAddress.Text = "__Supplier:";
            // 
            // TXT_SupplierAddressDesc
            // 
            this.TXT_SupplierAddressDesc.AcceptsReturn = true;
            this.TXT_SupplierAddressDesc.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_SupplierAddressDesc.Enabled = false;
            this.TXT_SupplierAddressDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_SupplierAddressDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_SupplierAddressDesc.Location = new System.Drawing.Point(10, 16);
            this.TXT_SupplierAddressDesc.Margin = new System.Windows.Forms.Padding(10, 3, 3, 3);
            this.TXT_SupplierAddressDesc.MinimumSize = new System.Drawing.Size(4, 20);
            this.TXT_SupplierAddressDesc.Multiline = true;
            this.TXT_SupplierAddressDesc.Name = "TXT_SupplierAddressDesc";
            this.TXT_SupplierAddressDesc.Size = new System.Drawing.Size(270, 81);
            this.TXT_SupplierAddressDesc.TabIndex = 1;
            this.TXT_SupplierAddressDesc.WordWrap = false;
            // 
            // BTN_SelectSupplierAddress
            // 
            this.BTN_SelectSupplierAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_SelectSupplierAddress.AutoSize = true;
            this.BTN_SelectSupplierAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_SelectSupplierAddress.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BTN_SelectSupplierAddress.FlatAppearance.BorderSize = 0;
            this.BTN_SelectSupplierAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_SelectSupplierAddress.Image = ((System.Drawing.Image)(resources.GetObject("BTN_SelectSupplierAddress.Image")));
            this.BTN_SelectSupplierAddress.Location = new System.Drawing.Point(3, 3);
            this.BTN_SelectSupplierAddress.MaximumSize = new System.Drawing.Size(20, 24);
            this.BTN_SelectSupplierAddress.Name = "BTN_SelectSupplierAddress";
            this.BTN_SelectSupplierAddress.Size = new System.Drawing.Size(20, 24);
            this.BTN_SelectSupplierAddress.TabIndex = 3;
            this.BTN_SelectSupplierAddress.TabStop = false;
            this.BTN_SelectSupplierAddress.Click += new System.EventHandler(this.SelectSupplierAddress_Click);
            // 
            // BTN_EditSupplierAddress
            // 
            this.BTN_EditSupplierAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_EditSupplierAddress.AutoSize = true;
            this.BTN_EditSupplierAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_EditSupplierAddress.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BTN_EditSupplierAddress.FlatAppearance.BorderSize = 0;
            this.BTN_EditSupplierAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_EditSupplierAddress.Image = ((System.Drawing.Image)(resources.GetObject("BTN_EditSupplierAddress.Image")));
            this.BTN_EditSupplierAddress.Location = new System.Drawing.Point(3, 33);
            this.BTN_EditSupplierAddress.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_EditSupplierAddress.Name = "BTN_EditSupplierAddress";
            this.BTN_EditSupplierAddress.Size = new System.Drawing.Size(20, 20);
            this.BTN_EditSupplierAddress.TabIndex = 4;
            this.BTN_EditSupplierAddress.TabStop = false;
            this.BTN_EditSupplierAddress.Click += new System.EventHandler(this.EditSupplierAddress_Click);
            // 
            // LBL_DeliveryAddress
            // 
            this.LBL_DeliveryAddress.AutoSize = true;
            this.LBL_DeliveryAddress.BackColor = System.Drawing.Color.Transparent;
            this.LBL_DeliveryAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_DeliveryAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_DeliveryAddress.Location = new System.Drawing.Point(318, 0);
            this.LBL_DeliveryAddress.Name = "LBL_DeliveryAddress";
            this.LBL_DeliveryAddress.Size = new System.Drawing.Size(270, 13);
            this.LBL_DeliveryAddress.TabIndex = 5;
            this.LBL_DeliveryAddress.Text = "__Delivery address:";
            // 
            // TXT_DeliveryAddressDesc
            // 
            this.TXT_DeliveryAddressDesc.AcceptsReturn = true;
            this.TXT_DeliveryAddressDesc.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_DeliveryAddressDesc.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TXT_DeliveryAddressDesc.Enabled = false;
            this.TXT_DeliveryAddressDesc.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_DeliveryAddressDesc.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_DeliveryAddressDesc.Location = new System.Drawing.Point(318, 16);
            this.TXT_DeliveryAddressDesc.MinimumSize = new System.Drawing.Size(20, 20);
            this.TXT_DeliveryAddressDesc.Multiline = true;
            this.TXT_DeliveryAddressDesc.Name = "TXT_DeliveryAddressDesc";
            this.TXT_DeliveryAddressDesc.Size = new System.Drawing.Size(270, 81);
            this.TXT_DeliveryAddressDesc.TabIndex = 6;
            this.TXT_DeliveryAddressDesc.WordWrap = false;
            // 
            // BTN_SelectDeliveryAddress
            // 
            this.BTN_SelectDeliveryAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_SelectDeliveryAddress.AutoSize = true;
            this.BTN_SelectDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_SelectDeliveryAddress.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BTN_SelectDeliveryAddress.FlatAppearance.BorderSize = 0;
            this.BTN_SelectDeliveryAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_SelectDeliveryAddress.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BTN_SelectDeliveryAddress.Image = ((System.Drawing.Image)(resources.GetObject("BTN_SelectDeliveryAddress.Image")));
            this.BTN_SelectDeliveryAddress.Location = new System.Drawing.Point(3, 3);
            this.BTN_SelectDeliveryAddress.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_SelectDeliveryAddress.Name = "BTN_SelectDeliveryAddress";
            this.BTN_SelectDeliveryAddress.Size = new System.Drawing.Size(20, 20);
            this.BTN_SelectDeliveryAddress.TabIndex = 0;
            this.BTN_SelectDeliveryAddress.TabStop = false;
            this.BTN_SelectDeliveryAddress.Click += new System.EventHandler(this.SelectDeliveryAddress_Click);
            // 
            // BTN_EditObjectInfo
            // 
            this.BTN_EditObjectInfo.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_EditObjectInfo.AutoSize = true;
            this.BTN_EditObjectInfo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_EditObjectInfo.ForeColor = System.Drawing.SystemColors.WindowText;
            this.BTN_EditObjectInfo.Image = ((System.Drawing.Image)(resources.GetObject("BTN_EditObjectInfo.Image")));
            this.BTN_EditObjectInfo.Location = new System.Drawing.Point(823, 0);
            this.BTN_EditObjectInfo.Margin = new System.Windows.Forms.Padding(0);
            this.BTN_EditObjectInfo.MaximumSize = new System.Drawing.Size(24, 24);
            this.BTN_EditObjectInfo.Name = "BTN_EditObjectInfo";
            this.BTN_EditObjectInfo.Size = new System.Drawing.Size(24, 24);
            this.BTN_EditObjectInfo.TabIndex = 2;
            this.BTN_EditObjectInfo.TabStop = false;
            this.BTN_EditObjectInfo.Click += new System.EventHandler(this.BTN_EditObjectInfo_Click);
            // 
            // flowLayoutPanelMain
            // 
            this.flowLayoutPanelMain.AutoScroll = true;
            this.flowLayoutPanelMain.AutoSize = true;
            this.flowLayoutPanelMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.flowLayoutPanelMain.Controls.Add(this.PNL_OverView, 0, 0);
            this.flowLayoutPanelMain.Controls.Add(this.expandableAdditionalInformation, 0, 1);
            this.flowLayoutPanelMain.Controls.Add(this.expandablePanel1, 0, 2);
            this.flowLayoutPanelMain.Controls.Add(this.PNL_ExternalPainting, 0, 3);
            this.flowLayoutPanelMain.Controls.Add(this.expPanelDeliveryRemarks, 0, 4);
            this.flowLayoutPanelMain.Controls.Add(this.expPanelJobRelatedData, 0, 5);
            this.flowLayoutPanelMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanelMain.Location = new System.Drawing.Point(6, 82);
            this.flowLayoutPanelMain.Margin = new System.Windows.Forms.Padding(6);
            this.flowLayoutPanelMain.Name = "flowLayoutPanelMain";
            this.flowLayoutPanelMain.RowCount = 6;
            this.flowLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.flowLayoutPanelMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.flowLayoutPanelMain.Size = new System.Drawing.Size(841, 892);
            this.flowLayoutPanelMain.TabIndex = 1;
            // 
            // PNL_OverView
            // 
            this.PNL_OverView.AutoSize = true;
            this.PNL_OverView.Controls.Add(this.tableLayoutPanel5);
            this.PNL_OverView.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_OverView.Location = new System.Drawing.Point(3, 3);
            this.PNL_OverView.Margin = new System.Windows.Forms.Padding(3, 3, 34, 3);
            this.PNL_OverView.MinimumSize = new System.Drawing.Size(60, 60);
            this.PNL_OverView.Name = "PNL_OverView";
            this.PNL_OverView.Size = new System.Drawing.Size(804, 100);
            this.PNL_OverView.TabIndex = 0;
            // 
            // tableLayoutPanel5
            // 
            this.tableLayoutPanel5.AutoSize = true;
            this.tableLayoutPanel5.ColumnCount = 5;
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel5.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel5.Controls.Add(this.LBL_SupplierAddress, 0, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel7, 1, 1);
            this.tableLayoutPanel5.Controls.Add(this.TXT_SupplierAddressDesc, 0, 1);
            this.tableLayoutPanel5.Controls.Add(this.TXT_DeliveryAddressDesc, 2, 1);
            this.tableLayoutPanel5.Controls.Add(this.LBL_DeliveryAddress, 2, 0);
            this.tableLayoutPanel5.Controls.Add(this.tableLayoutPanel6, 3, 1);
            this.tableLayoutPanel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel5.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel5.Name = "tableLayoutPanel5";
            this.tableLayoutPanel5.RowCount = 2;
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel5.Size = new System.Drawing.Size(804, 100);
            this.tableLayoutPanel5.TabIndex = 53;
            // 
            // tableLayoutPanel7
            // 
            this.tableLayoutPanel7.AutoSize = true;
            this.tableLayoutPanel7.ColumnCount = 1;
            this.tableLayoutPanel7.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.Controls.Add(this.BTN_EditSupplierAddress, 0, 1);
            this.tableLayoutPanel7.Controls.Add(this.BTN_SelectSupplierAddress, 0, 0);
            this.tableLayoutPanel7.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel7.Location = new System.Drawing.Point(286, 16);
            this.tableLayoutPanel7.Name = "tableLayoutPanel7";
            this.tableLayoutPanel7.RowCount = 3;
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel7.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel7.Size = new System.Drawing.Size(26, 81);
            this.tableLayoutPanel7.TabIndex = 0;
            // 
            // tableLayoutPanel6
            // 
            this.tableLayoutPanel6.AutoSize = true;
            this.tableLayoutPanel6.ColumnCount = 1;
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel6.Controls.Add(this.BTN_DeleteDeliveryAddress, 0, 2);
            this.tableLayoutPanel6.Controls.Add(this.BTN_EditDeliveryAddress, 0, 1);
            this.tableLayoutPanel6.Controls.Add(this.BTN_SelectDeliveryAddress, 0, 0);
            this.tableLayoutPanel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel6.Location = new System.Drawing.Point(591, 13);
            this.tableLayoutPanel6.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel6.Name = "tableLayoutPanel6";
            this.tableLayoutPanel6.RowCount = 4;
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel6.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel6.Size = new System.Drawing.Size(26, 87);
            this.tableLayoutPanel6.TabIndex = 9;
            // 
            // BTN_DeleteDeliveryAddress
            // 
            this.BTN_DeleteDeliveryAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_DeleteDeliveryAddress.AutoSize = true;
            this.BTN_DeleteDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_DeleteDeliveryAddress.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BTN_DeleteDeliveryAddress.FlatAppearance.BorderSize = 0;
            this.BTN_DeleteDeliveryAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_DeleteDeliveryAddress.Image = ((System.Drawing.Image)(resources.GetObject("BTN_DeleteDeliveryAddress.Image")));
            this.BTN_DeleteDeliveryAddress.Location = new System.Drawing.Point(3, 55);
            this.BTN_DeleteDeliveryAddress.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_DeleteDeliveryAddress.Name = "BTN_DeleteDeliveryAddress";
            this.BTN_DeleteDeliveryAddress.Size = new System.Drawing.Size(20, 20);
            this.BTN_DeleteDeliveryAddress.TabIndex = 3;
            this.BTN_DeleteDeliveryAddress.TabStop = false;
            this.BTN_DeleteDeliveryAddress.Click += new System.EventHandler(this.DeleteDeliveryAddress_Click);
            // 
            // BTN_EditDeliveryAddress
            // 
            this.BTN_EditDeliveryAddress.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_EditDeliveryAddress.AutoSize = true;
            this.BTN_EditDeliveryAddress.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_EditDeliveryAddress.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BTN_EditDeliveryAddress.FlatAppearance.BorderSize = 0;
            this.BTN_EditDeliveryAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_EditDeliveryAddress.Image = ((System.Drawing.Image)(resources.GetObject("BTN_EditDeliveryAddress.Image")));
            this.BTN_EditDeliveryAddress.Location = new System.Drawing.Point(3, 29);
            this.BTN_EditDeliveryAddress.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_EditDeliveryAddress.Name = "BTN_EditDeliveryAddress";
            this.BTN_EditDeliveryAddress.Size = new System.Drawing.Size(20, 20);
            this.BTN_EditDeliveryAddress.TabIndex = 7;
            this.BTN_EditDeliveryAddress.TabStop = false;
            this.BTN_EditDeliveryAddress.Click += new System.EventHandler(this.EditDeliveryAddress_Click);
            // 
            // expandableAdditionalInformation
            // 
            this.expandableAdditionalInformation.AutoSize = true;
            // 
            // expandableAdditionalInformation.Content
            // 
            this.expandableAdditionalInformation.Content.AutoSize = true;
            this.expandableAdditionalInformation.Content.Controls.Add(this.tableLayoutPanel3);
            this.expandableAdditionalInformation.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandableAdditionalInformation.Content.Location = new System.Drawing.Point(0, 30);
            this.expandableAdditionalInformation.Content.Name = "Content";
            this.expandableAdditionalInformation.Content.Size = new System.Drawing.Size(829, 295);
            this.expandableAdditionalInformation.Content.TabIndex = 1;
            this.expandableAdditionalInformation.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // expandableAdditionalInformation.Header
            // 
            this.expandableAdditionalInformation.Header.AutoSize = true;
            this.expandableAdditionalInformation.Header.Controls.Add(this.pictureBox1);
            this.expandableAdditionalInformation.Header.Controls.Add(this.LBL_AdditionanInformation);
            this.expandableAdditionalInformation.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.expandableAdditionalInformation.Header.Location = new System.Drawing.Point(0, 0);
            this.expandableAdditionalInformation.Header.Name = "Header";
            this.expandableAdditionalInformation.Header.Size = new System.Drawing.Size(829, 30);
            this.expandableAdditionalInformation.Header.TabIndex = 0;
            this.expandableAdditionalInformation.HighLightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.expandableAdditionalInformation.Location = new System.Drawing.Point(6, 112);
            this.expandableAdditionalInformation.Margin = new System.Windows.Forms.Padding(6);
            this.expandableAdditionalInformation.Name = "expandableAdditionalInformation";
            this.expandableAdditionalInformation.Size = new System.Drawing.Size(829, 325);
            this.expandableAdditionalInformation.TabIndex = 1;
            this.expandableAdditionalInformation.ToggleEnabled = true;
            // 
            // tableLayoutPanel3
            // 
            this.tableLayoutPanel3.AutoSize = true;
            this.tableLayoutPanel3.ColumnCount = 1;
            this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel4, 0, 3);
            this.tableLayoutPanel3.Controls.Add(this.tableLayoutPanel2, 0, 0);
            this.tableLayoutPanel3.Controls.Add(this.LBL_OrderOrigin, 0, 2);
            this.tableLayoutPanel3.Controls.Add(this.GRP_CalculationTable, 0, 1);
            this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel3.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel3.Margin = new System.Windows.Forms.Padding(10);
            this.tableLayoutPanel3.Name = "tableLayoutPanel3";
            this.tableLayoutPanel3.RowCount = 4;
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel3.Size = new System.Drawing.Size(829, 295);
            this.tableLayoutPanel3.TabIndex = 24;
            // 
            // tableLayoutPanel4
            // 
            this.tableLayoutPanel4.AutoSize = true;
            this.tableLayoutPanel4.ColumnCount = 2;
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel4.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel4.Controls.Add(this.TXT_OrderOrigin, 0, 0);
            this.tableLayoutPanel4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel4.Location = new System.Drawing.Point(3, 205);
            this.tableLayoutPanel4.Name = "tableLayoutPanel4";
            this.tableLayoutPanel4.RowCount = 1;
            this.tableLayoutPanel4.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel4.Size = new System.Drawing.Size(823, 87);
            this.tableLayoutPanel4.TabIndex = 0;
            // 
            // TXT_OrderOrigin
            // 
            this.TXT_OrderOrigin.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_OrderOrigin.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_OrderOrigin.Location = new System.Drawing.Point(3, 3);
            this.TXT_OrderOrigin.Multiline = true;
            this.TXT_OrderOrigin.Name = "TXT_OrderOrigin";
            this.TXT_OrderOrigin.ReadOnly = true;
            this.TXT_OrderOrigin.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.TXT_OrderOrigin.Size = new System.Drawing.Size(332, 81);
            this.TXT_OrderOrigin.TabIndex = 22;
            this.TXT_OrderOrigin.WordWrap = false;
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSize = true;
            this.tableLayoutPanel2.ColumnCount = 7;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel2.Controls.Add(this.LBL_LastOrderDate, 0, 0);
            this.tableLayoutPanel2.Controls.Add(this.LBL_LinesNumberInOrder, 0, 1);
            this.tableLayoutPanel2.Controls.Add(this.LBL_GrossPrice, 0, 2);
            this.tableLayoutPanel2.Controls.Add(this.LBL_TotalKG, 6, 3);
            this.tableLayoutPanel2.Controls.Add(this.LBL_ProfileKG, 6, 2);
            this.tableLayoutPanel2.Controls.Add(this.LBL_NetPrice, 0, 3);
            this.tableLayoutPanel2.Controls.Add(this.dtpLastOrderDate, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.LBL_TotalPriceWithDiscounts, 1, 3);
            this.tableLayoutPanel2.Controls.Add(this.LBL_TotalWeight, 5, 3);
            this.tableLayoutPanel2.Controls.Add(this.LBL_TotalWeightDescr, 4, 3);
            this.tableLayoutPanel2.Controls.Add(this.LBL_TotalBarsQuantityAndWeight, 5, 1);
            this.tableLayoutPanel2.Controls.Add(this.LBL_TotalNbLines, 1, 1);
            this.tableLayoutPanel2.Controls.Add(this.LBL_BarsNumberInOrder, 4, 1);
            this.tableLayoutPanel2.Controls.Add(this.dtpExpectedDepartureDate, 5, 0);
            this.tableLayoutPanel2.Controls.Add(this.LBL_TotalPriceWithoutAndWithDiscounts, 1, 2);
            this.tableLayoutPanel2.Controls.Add(this.LBL_ExpectedDepartureDate, 4, 0);
            this.tableLayoutPanel2.Controls.Add(this.LBL_ProfileWeight, 4, 2);
            this.tableLayoutPanel2.Controls.Add(this.LBL_ProfileWeightKg, 5, 2);
            this.tableLayoutPanel2.Controls.Add(this.LBL_CurrencyNetPrice, 2, 3);
            this.tableLayoutPanel2.Controls.Add(this.LBL_CurrencyGrossPrice, 2, 2);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 4;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(823, 77);
            this.tableLayoutPanel2.TabIndex = 23;
            // 
            // LBL_LastOrderDate
            // 
            this.LBL_LastOrderDate.AutoSize = true;
            this.LBL_LastOrderDate.BackColor = System.Drawing.Color.Transparent;
            this.LBL_LastOrderDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_LastOrderDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_LastOrderDate.Location = new System.Drawing.Point(3, 0);
            this.LBL_LastOrderDate.Name = "LBL_LastOrderDate";
            this.LBL_LastOrderDate.Size = new System.Drawing.Size(126, 26);
            this.LBL_LastOrderDate.TabIndex = 0;
            this.LBL_LastOrderDate.Text = "__Last Order";
            this.LBL_LastOrderDate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_LinesNumberInOrder
            // 
            this.LBL_LinesNumberInOrder.AutoSize = true;
            this.LBL_LinesNumberInOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_LinesNumberInOrder.Location = new System.Drawing.Point(3, 26);
            this.LBL_LinesNumberInOrder.Name = "LBL_LinesNumberInOrder";
            this.LBL_LinesNumberInOrder.Size = new System.Drawing.Size(126, 13);
            this.LBL_LinesNumberInOrder.TabIndex = 4;
            this.LBL_LinesNumberInOrder.Text = "__Line(s) number in order";
            this.LBL_LinesNumberInOrder.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_GrossPrice
            // 
            this.LBL_GrossPrice.AutoSize = true;
            this.LBL_GrossPrice.BackColor = System.Drawing.Color.Transparent;
            this.LBL_GrossPrice.Dock = System.Windows.Forms.DockStyle.Left;
            this.LBL_GrossPrice.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_GrossPrice.Location = new System.Drawing.Point(3, 39);
            this.LBL_GrossPrice.Name = "LBL_GrossPrice";
            this.LBL_GrossPrice.Size = new System.Drawing.Size(72, 13);
            this.LBL_GrossPrice.TabIndex = 5;
            this.LBL_GrossPrice.Text = "__Gross price";
            this.LBL_GrossPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_TotalKG
            // 
            this.LBL_TotalKG.AutoSize = true;
            this.LBL_TotalKG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_TotalKG.Location = new System.Drawing.Point(632, 52);
            this.LBL_TotalKG.Name = "LBL_TotalKG";
            this.LBL_TotalKG.Size = new System.Drawing.Size(188, 25);
            this.LBL_TotalKG.TabIndex = 19;
            this.LBL_TotalKG.Text = "Kg";
            this.LBL_TotalKG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_ProfileKG
            // 
            this.LBL_ProfileKG.AutoSize = true;
            this.LBL_ProfileKG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_ProfileKG.Location = new System.Drawing.Point(632, 39);
            this.LBL_ProfileKG.Name = "LBL_ProfileKG";
            this.LBL_ProfileKG.Size = new System.Drawing.Size(188, 13);
            this.LBL_ProfileKG.TabIndex = 18;
            this.LBL_ProfileKG.Text = "Kg";
            this.LBL_ProfileKG.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_NetPrice
            // 
            this.LBL_NetPrice.AutoSize = true;
            this.LBL_NetPrice.BackColor = System.Drawing.Color.Transparent;
            this.LBL_NetPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_NetPrice.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_NetPrice.Location = new System.Drawing.Point(3, 52);
            this.LBL_NetPrice.Name = "LBL_NetPrice";
            this.LBL_NetPrice.Size = new System.Drawing.Size(126, 25);
            this.LBL_NetPrice.TabIndex = 6;
            this.LBL_NetPrice.Text = "__Net price";
            this.LBL_NetPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpLastOrderDate
            // 
            this.dtpLastOrderDate.CalendarForeColor = System.Drawing.SystemColors.WindowText;
            this.dtpLastOrderDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpLastOrderDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dtpLastOrderDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpLastOrderDate.Location = new System.Drawing.Point(135, 3);
            this.dtpLastOrderDate.Name = "dtpLastOrderDate";
            this.dtpLastOrderDate.Size = new System.Drawing.Size(150, 20);
            this.dtpLastOrderDate.TabIndex = 1;
            this.dtpLastOrderDate.Value = new System.DateTime(2009, 2, 4, 0, 0, 0, 0);
            this.dtpLastOrderDate.Validated += new System.EventHandler(this.dtpLastOrderDate_Validated);
            // 
            // LBL_TotalPriceWithDiscounts
            // 
            this.LBL_TotalPriceWithDiscounts.BackColor = System.Drawing.Color.Transparent;
            this.LBL_TotalPriceWithDiscounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_TotalPriceWithDiscounts.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_TotalPriceWithDiscounts.Location = new System.Drawing.Point(135, 52);
            this.LBL_TotalPriceWithDiscounts.Name = "LBL_TotalPriceWithDiscounts";
            this.LBL_TotalPriceWithDiscounts.Size = new System.Drawing.Size(150, 25);
            this.LBL_TotalPriceWithDiscounts.TabIndex = 9;
            this.LBL_TotalPriceWithDiscounts.Text = "999.999.999.99";
            this.LBL_TotalPriceWithDiscounts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LBL_TotalWeight
            // 
            this.LBL_TotalWeight.AutoSize = true;
            this.LBL_TotalWeight.BackColor = System.Drawing.Color.Transparent;
            this.LBL_TotalWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_TotalWeight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_TotalWeight.Location = new System.Drawing.Point(532, 52);
            this.LBL_TotalWeight.Name = "LBL_TotalWeight";
            this.LBL_TotalWeight.Size = new System.Drawing.Size(94, 25);
            this.LBL_TotalWeight.TabIndex = 17;
            this.LBL_TotalWeight.Text = "999";
            this.LBL_TotalWeight.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LBL_TotalWeightDescr
            // 
            this.LBL_TotalWeightDescr.AutoSize = true;
            this.LBL_TotalWeightDescr.Location = new System.Drawing.Point(404, 52);
            this.LBL_TotalWeightDescr.Name = "LBL_TotalWeightDescr";
            this.LBL_TotalWeightDescr.Size = new System.Drawing.Size(77, 13);
            this.LBL_TotalWeightDescr.TabIndex = 14;
            this.LBL_TotalWeightDescr.Text = "__Total weight";
            // 
            // LBL_TotalBarsQuantityAndWeight
            // 
            this.LBL_TotalBarsQuantityAndWeight.AutoSize = true;
            this.LBL_TotalBarsQuantityAndWeight.BackColor = System.Drawing.Color.Transparent;
            this.LBL_TotalBarsQuantityAndWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_TotalBarsQuantityAndWeight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_TotalBarsQuantityAndWeight.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LBL_TotalBarsQuantityAndWeight.Location = new System.Drawing.Point(532, 26);
            this.LBL_TotalBarsQuantityAndWeight.Name = "LBL_TotalBarsQuantityAndWeight";
            this.LBL_TotalBarsQuantityAndWeight.Size = new System.Drawing.Size(94, 13);
            this.LBL_TotalBarsQuantityAndWeight.TabIndex = 15;
            this.LBL_TotalBarsQuantityAndWeight.Text = "999";
            this.LBL_TotalBarsQuantityAndWeight.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LBL_TotalNbLines
            // 
            this.LBL_TotalNbLines.AutoSize = true;
            this.LBL_TotalNbLines.BackColor = System.Drawing.Color.Transparent;
            this.LBL_TotalNbLines.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_TotalNbLines.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_TotalNbLines.Location = new System.Drawing.Point(135, 26);
            this.LBL_TotalNbLines.Name = "LBL_TotalNbLines";
            this.LBL_TotalNbLines.Size = new System.Drawing.Size(150, 13);
            this.LBL_TotalNbLines.TabIndex = 7;
            this.LBL_TotalNbLines.Text = "999";
            this.LBL_TotalNbLines.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LBL_BarsNumberInOrder
            // 
            this.LBL_BarsNumberInOrder.AutoSize = true;
            this.LBL_BarsNumberInOrder.Location = new System.Drawing.Point(404, 26);
            this.LBL_BarsNumberInOrder.Name = "LBL_BarsNumberInOrder";
            this.LBL_BarsNumberInOrder.Size = new System.Drawing.Size(122, 13);
            this.LBL_BarsNumberInOrder.TabIndex = 12;
            this.LBL_BarsNumberInOrder.Text = "__Bar(s) number in order";
            // 
            // dtpExpectedDepartureDate
            // 
            this.dtpExpectedDepartureDate.CalendarForeColor = System.Drawing.SystemColors.WindowText;
            this.dtpExpectedDepartureDate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtpExpectedDepartureDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.dtpExpectedDepartureDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpExpectedDepartureDate.Location = new System.Drawing.Point(532, 3);
            this.dtpExpectedDepartureDate.Name = "dtpExpectedDepartureDate";
            this.dtpExpectedDepartureDate.Size = new System.Drawing.Size(94, 20);
            this.dtpExpectedDepartureDate.TabIndex = 3;
            this.dtpExpectedDepartureDate.Value = new System.DateTime(2009, 2, 4, 0, 0, 0, 0);
            this.dtpExpectedDepartureDate.Validated += new System.EventHandler(this.dtpExpectedDepartureDate_Validated);
            // 
            // LBL_TotalPriceWithoutAndWithDiscounts
            // 
            this.LBL_TotalPriceWithoutAndWithDiscounts.AutoSize = true;
            this.LBL_TotalPriceWithoutAndWithDiscounts.BackColor = System.Drawing.Color.Transparent;
            this.LBL_TotalPriceWithoutAndWithDiscounts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_TotalPriceWithoutAndWithDiscounts.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_TotalPriceWithoutAndWithDiscounts.Location = new System.Drawing.Point(135, 39);
            this.LBL_TotalPriceWithoutAndWithDiscounts.Name = "LBL_TotalPriceWithoutAndWithDiscounts";
            this.LBL_TotalPriceWithoutAndWithDiscounts.Size = new System.Drawing.Size(150, 13);
            this.LBL_TotalPriceWithoutAndWithDiscounts.TabIndex = 8;
            this.LBL_TotalPriceWithoutAndWithDiscounts.Text = "999";
            this.LBL_TotalPriceWithoutAndWithDiscounts.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LBL_ExpectedDepartureDate
            // 
            this.LBL_ExpectedDepartureDate.AutoSize = true;
            this.LBL_ExpectedDepartureDate.BackColor = System.Drawing.Color.Transparent;
            this.LBL_ExpectedDepartureDate.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_ExpectedDepartureDate.Location = new System.Drawing.Point(404, 0);
            this.LBL_ExpectedDepartureDate.Name = "LBL_ExpectedDepartureDate";
            this.LBL_ExpectedDepartureDate.Size = new System.Drawing.Size(112, 13);
            this.LBL_ExpectedDepartureDate.TabIndex = 2;
            this.LBL_ExpectedDepartureDate.Text = "__Expected departure";
            // 
            // LBL_ProfileWeight
            // 
            this.LBL_ProfileWeight.AutoSize = true;
            this.LBL_ProfileWeight.BackColor = System.Drawing.Color.Transparent;
            this.LBL_ProfileWeight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_ProfileWeight.Location = new System.Drawing.Point(404, 39);
            this.LBL_ProfileWeight.Name = "LBL_ProfileWeight";
            this.LBL_ProfileWeight.Size = new System.Drawing.Size(82, 13);
            this.LBL_ProfileWeight.TabIndex = 13;
            this.LBL_ProfileWeight.Text = "__Profile weight";
            // 
            // LBL_ProfileWeightKg
            // 
            this.LBL_ProfileWeightKg.AutoSize = true;
            this.LBL_ProfileWeightKg.BackColor = System.Drawing.Color.Transparent;
            this.LBL_ProfileWeightKg.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_ProfileWeightKg.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_ProfileWeightKg.Location = new System.Drawing.Point(532, 39);
            this.LBL_ProfileWeightKg.Name = "LBL_ProfileWeightKg";
            this.LBL_ProfileWeightKg.Size = new System.Drawing.Size(94, 13);
            this.LBL_ProfileWeightKg.TabIndex = 16;
            this.LBL_ProfileWeightKg.Text = "999";
            this.LBL_ProfileWeightKg.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LBL_CurrencyNetPrice
            // 
            this.LBL_CurrencyNetPrice.BackColor = System.Drawing.Color.Transparent;
            this.LBL_CurrencyNetPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_CurrencyNetPrice.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_CurrencyNetPrice.Location = new System.Drawing.Point(291, 52);
            this.LBL_CurrencyNetPrice.Name = "LBL_CurrencyNetPrice";
            this.LBL_CurrencyNetPrice.Size = new System.Drawing.Size(67, 25);
            this.LBL_CurrencyNetPrice.TabIndex = 11;
            this.LBL_CurrencyNetPrice.Text = "CURR";
            this.LBL_CurrencyNetPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_CurrencyGrossPrice
            // 
            this.LBL_CurrencyGrossPrice.AutoSize = true;
            this.LBL_CurrencyGrossPrice.BackColor = System.Drawing.Color.Transparent;
            this.LBL_CurrencyGrossPrice.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_CurrencyGrossPrice.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_CurrencyGrossPrice.Location = new System.Drawing.Point(291, 39);
            this.LBL_CurrencyGrossPrice.Name = "LBL_CurrencyGrossPrice";
            this.LBL_CurrencyGrossPrice.Size = new System.Drawing.Size(67, 13);
            this.LBL_CurrencyGrossPrice.TabIndex = 10;
            this.LBL_CurrencyGrossPrice.Text = "CURR";
            this.LBL_CurrencyGrossPrice.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LBL_OrderOrigin
            // 
            this.LBL_OrderOrigin.AutoSize = true;
            this.LBL_OrderOrigin.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_OrderOrigin.Location = new System.Drawing.Point(3, 189);
            this.LBL_OrderOrigin.Name = "LBL_OrderOrigin";
            this.LBL_OrderOrigin.Size = new System.Drawing.Size(823, 13);
            this.LBL_OrderOrigin.TabIndex = 21;
            this.LBL_OrderOrigin.Text = "__Origin Order";
            this.LBL_OrderOrigin.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // GRP_CalculationTable
            // 
            this.GRP_CalculationTable.AutoSize = true;
            this.GRP_CalculationTable.BackColor = System.Drawing.Color.Transparent;
            this.GRP_CalculationTable.Controls.Add(this.tableLayoutPanel1);
            this.GRP_CalculationTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GRP_CalculationTable.Location = new System.Drawing.Point(3, 86);
            this.GRP_CalculationTable.Name = "GRP_CalculationTable";
            this.GRP_CalculationTable.Size = new System.Drawing.Size(823, 100);
            this.GRP_CalculationTable.TabIndex = 20;
            this.GRP_CalculationTable.TabStop = false;
            this.GRP_CalculationTable.Text = "__Calculation table";
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.AutoSize = true;
            this.tableLayoutPanel1.ColumnCount = 7;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.rbCalcTableFromDb, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.BTN_EditCalcTable, 5, 1);
            this.tableLayoutPanel1.Controls.Add(this.BTN_EditCalcTableFromDB, 5, 0);
            this.tableLayoutPanel1.Controls.Add(this.BTN_ListOfExchangeRates, 4, 2);
            this.tableLayoutPanel1.Controls.Add(this.BTN_PriceForWeight, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.LBL_ExchangeRateList, 3, 2);
            this.tableLayoutPanel1.Controls.Add(this.rbCalcTableSavedInOrder, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.BTN_DeleteCalcTableInOrder, 4, 1);
            this.tableLayoutPanel1.Controls.Add(this.BTN_PickerCalcTable, 4, 0);
            this.tableLayoutPanel1.Controls.Add(this.LBL_PriceForWeight, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.cbPrefixCalcTableFromDB, 2, 0);
            this.tableLayoutPanel1.Controls.Add(this.TXT_CodeCalcTableFromDb, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.TXT_CodeCalcTableSavedInOrder, 3, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(817, 81);
            this.tableLayoutPanel1.TabIndex = 13;
            // 
            // rbCalcTableFromDb
            // 
            this.rbCalcTableFromDb.AutoSize = true;
            this.rbCalcTableFromDb.BackColor = System.Drawing.Color.Transparent;
            this.rbCalcTableFromDb.Checked = true;
            this.rbCalcTableFromDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbCalcTableFromDb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rbCalcTableFromDb.Location = new System.Drawing.Point(3, 3);
            this.rbCalcTableFromDb.MinimumSize = new System.Drawing.Size(0, 20);
            this.rbCalcTableFromDb.Name = "rbCalcTableFromDb";
            this.rbCalcTableFromDb.Size = new System.Drawing.Size(126, 21);
            this.rbCalcTableFromDb.TabIndex = 0;
            this.rbCalcTableFromDb.TabStop = true;
            this.rbCalcTableFromDb.Text = "__From Database";
            this.rbCalcTableFromDb.UseVisualStyleBackColor = false;
            this.rbCalcTableFromDb.CheckedChanged += new System.EventHandler(this.rbCalcTableFromDb_CheckedChanged);
            this.rbCalcTableFromDb.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbCalcTableFromDb_MouseDown);
            // 
            // BTN_EditCalcTable
            // 
            this.BTN_EditCalcTable.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_EditCalcTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_EditCalcTable.Image = ((System.Drawing.Image)(resources.GetObject("BTN_EditCalcTable.Image")));
            this.BTN_EditCalcTable.Location = new System.Drawing.Point(458, 30);
            this.BTN_EditCalcTable.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_EditCalcTable.Name = "BTN_EditCalcTable";
            this.BTN_EditCalcTable.Size = new System.Drawing.Size(20, 20);
            this.BTN_EditCalcTable.TabIndex = 8;
            this.BTN_EditCalcTable.TabStop = false;
            this.BTN_EditCalcTable.Click += new System.EventHandler(this.BTN_EditCalcTable_Click);
            // 
            // BTN_EditCalcTableFromDB
            // 
            this.BTN_EditCalcTableFromDB.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_EditCalcTableFromDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_EditCalcTableFromDB.Image = ((System.Drawing.Image)(resources.GetObject("BTN_EditCalcTableFromDB.Image")));
            this.BTN_EditCalcTableFromDB.Location = new System.Drawing.Point(458, 3);
            this.BTN_EditCalcTableFromDB.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_EditCalcTableFromDB.Name = "BTN_EditCalcTableFromDB";
            this.BTN_EditCalcTableFromDB.Size = new System.Drawing.Size(20, 20);
            this.BTN_EditCalcTableFromDB.TabIndex = 4;
            this.BTN_EditCalcTableFromDB.TabStop = false;
            this.BTN_EditCalcTableFromDB.Click += new System.EventHandler(this.BTN_EditCalcTable_Click);
            // 
            // BTN_ListOfExchangeRates
            // 
            this.BTN_ListOfExchangeRates.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_ListOfExchangeRates.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_ListOfExchangeRates.Image = ((System.Drawing.Image)(resources.GetObject("BTN_ListOfExchangeRates.Image")));
            this.BTN_ListOfExchangeRates.Location = new System.Drawing.Point(431, 57);
            this.BTN_ListOfExchangeRates.Margin = new System.Windows.Forms.Padding(4);
            this.BTN_ListOfExchangeRates.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_ListOfExchangeRates.Name = "BTN_ListOfExchangeRates";
            this.BTN_ListOfExchangeRates.Size = new System.Drawing.Size(20, 20);
            this.BTN_ListOfExchangeRates.TabIndex = 10;
            this.BTN_ListOfExchangeRates.TabStop = false;
            this.BTN_ListOfExchangeRates.Click += new System.EventHandler(this.BTN_ListOfExchangeRates_Click);
            // 
            // BTN_PriceForWeight
            // 
            this.BTN_PriceForWeight.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_PriceForWeight.AutoSize = true;
            this.BTN_PriceForWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_PriceForWeight.Image = ((System.Drawing.Image)(resources.GetObject("BTN_PriceForWeight.Image")));
            this.BTN_PriceForWeight.Location = new System.Drawing.Point(136, 57);
            this.BTN_PriceForWeight.Margin = new System.Windows.Forms.Padding(4);
            this.BTN_PriceForWeight.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_PriceForWeight.Name = "BTN_PriceForWeight";
            this.BTN_PriceForWeight.Size = new System.Drawing.Size(20, 20);
            this.BTN_PriceForWeight.TabIndex = 12;
            this.BTN_PriceForWeight.TabStop = false;
            this.BTN_PriceForWeight.Click += new System.EventHandler(this.BTN_PriceForWeight_Click);
            // 
            // LBL_ExchangeRateList
            // 
            this.LBL_ExchangeRateList.AutoSize = true;
            this.LBL_ExchangeRateList.BackColor = System.Drawing.Color.Transparent;
            this.LBL_ExchangeRateList.Cursor = System.Windows.Forms.Cursors.Default;
            this.LBL_ExchangeRateList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_ExchangeRateList.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_ExchangeRateList.Location = new System.Drawing.Point(223, 57);
            this.LBL_ExchangeRateList.Margin = new System.Windows.Forms.Padding(4);
            this.LBL_ExchangeRateList.Name = "LBL_ExchangeRateList";
            this.LBL_ExchangeRateList.Size = new System.Drawing.Size(200, 20);
            this.LBL_ExchangeRateList.TabIndex = 9;
            this.LBL_ExchangeRateList.Text = "__Saved exchange rates:";
            this.LBL_ExchangeRateList.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // rbCalcTableSavedInOrder
            // 
            this.rbCalcTableSavedInOrder.AutoSize = true;
            this.rbCalcTableSavedInOrder.BackColor = System.Drawing.Color.Transparent;
            this.rbCalcTableSavedInOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rbCalcTableSavedInOrder.ForeColor = System.Drawing.SystemColors.WindowText;
            this.rbCalcTableSavedInOrder.Location = new System.Drawing.Point(3, 30);
            this.rbCalcTableSavedInOrder.MinimumSize = new System.Drawing.Size(0, 20);
            this.rbCalcTableSavedInOrder.Name = "rbCalcTableSavedInOrder";
            this.rbCalcTableSavedInOrder.Size = new System.Drawing.Size(126, 20);
            this.rbCalcTableSavedInOrder.TabIndex = 5;
            this.rbCalcTableSavedInOrder.Text = "__Saved in the Order";
            this.rbCalcTableSavedInOrder.UseVisualStyleBackColor = false;
            this.rbCalcTableSavedInOrder.CheckedChanged += new System.EventHandler(this.rbCalcTableSavedInOrder_CheckedChanged);
            this.rbCalcTableSavedInOrder.MouseDown += new System.Windows.Forms.MouseEventHandler(this.rbCalcTableFromDb_MouseDown);
            // 
            // BTN_DeleteCalcTableInOrder
            // 
            this.BTN_DeleteCalcTableInOrder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_DeleteCalcTableInOrder.AutoSize = true;
            this.BTN_DeleteCalcTableInOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_DeleteCalcTableInOrder.Image = ((System.Drawing.Image)(resources.GetObject("BTN_DeleteCalcTableInOrder.Image")));
            this.BTN_DeleteCalcTableInOrder.Location = new System.Drawing.Point(430, 30);
            this.BTN_DeleteCalcTableInOrder.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_DeleteCalcTableInOrder.Name = "BTN_DeleteCalcTableInOrder";
            this.BTN_DeleteCalcTableInOrder.Size = new System.Drawing.Size(20, 20);
            this.BTN_DeleteCalcTableInOrder.TabIndex = 7;
            this.BTN_DeleteCalcTableInOrder.TabStop = false;
            this.BTN_DeleteCalcTableInOrder.Click += new System.EventHandler(this.BTN_DeleteCalcTableInOrder_Click);
            // 
            // BTN_PickerCalcTable
            // 
            this.BTN_PickerCalcTable.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_PickerCalcTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_PickerCalcTable.Image = ((System.Drawing.Image)(resources.GetObject("BTN_PickerCalcTable.Image")));
            this.BTN_PickerCalcTable.Location = new System.Drawing.Point(430, 3);
            this.BTN_PickerCalcTable.MaximumSize = new System.Drawing.Size(20, 20);
            this.BTN_PickerCalcTable.Name = "BTN_PickerCalcTable";
            this.BTN_PickerCalcTable.Size = new System.Drawing.Size(20, 20);
            this.BTN_PickerCalcTable.TabIndex = 3;
            this.BTN_PickerCalcTable.TabStop = false;
            this.BTN_PickerCalcTable.Click += new System.EventHandler(this.BTN_PickerCalcTable_Click);
            // 
            // LBL_PriceForWeight
            // 
            this.LBL_PriceForWeight.AutoSize = true;
            this.LBL_PriceForWeight.BackColor = System.Drawing.Color.Transparent;
            this.LBL_PriceForWeight.Cursor = System.Windows.Forms.Cursors.Arrow;
            this.LBL_PriceForWeight.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_PriceForWeight.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_PriceForWeight.Location = new System.Drawing.Point(4, 57);
            this.LBL_PriceForWeight.Margin = new System.Windows.Forms.Padding(4);
            this.LBL_PriceForWeight.Name = "LBL_PriceForWeight";
            this.LBL_PriceForWeight.Size = new System.Drawing.Size(124, 20);
            this.LBL_PriceForWeight.TabIndex = 11;
            this.LBL_PriceForWeight.Text = "__Price for weight:";
            this.LBL_PriceForWeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbPrefixCalcTableFromDB
            // 
            this.cbPrefixCalcTableFromDB.AutoCompleteCustomSource.AddRange(new string[] {
            "W",
            "T",
            "S",
            "D",
            "K",
            "WB",
            "P1",
            "P2",
            "P3",
            "P4",
            "P5",
            "P6",
            "P7",
            "P8",
            "P9",
            "P10",
            "P11",
            "P12",
            "P13",
            "P14",
            "TUK",
            "P16"});
            this.cbPrefixCalcTableFromDB.AutoSizeDropDown = true;
            this.cbPrefixCalcTableFromDB.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.cbPrefixCalcTableFromDB.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.cbPrefixCalcTableFromDB.DisplayMember = "Text";
            this.cbPrefixCalcTableFromDB.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cbPrefixCalcTableFromDB.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.cbPrefixCalcTableFromDB.DropDownHeight = 200;
            this.cbPrefixCalcTableFromDB.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPrefixCalcTableFromDB.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.cbPrefixCalcTableFromDB.FocusHighlightColor = System.Drawing.SystemColors.Window;
            this.cbPrefixCalcTableFromDB.ForeColor = System.Drawing.Color.Black;
            this.cbPrefixCalcTableFromDB.FormattingEnabled = true;
            this.cbPrefixCalcTableFromDB.IntegralHeight = false;
            this.cbPrefixCalcTableFromDB.IsStandalone = false;
            this.cbPrefixCalcTableFromDB.ItemHeight = 15;
            this.cbPrefixCalcTableFromDB.Location = new System.Drawing.Point(163, 3);
            this.cbPrefixCalcTableFromDB.MaxDropDownItems = 60;
            this.cbPrefixCalcTableFromDB.Name = "cbPrefixCalcTableFromDB";
            this.cbPrefixCalcTableFromDB.Size = new System.Drawing.Size(53, 21);
            this.cbPrefixCalcTableFromDB.TabIndex = 1;
            this.cbPrefixCalcTableFromDB.Tag = "";
            this.cbPrefixCalcTableFromDB.Validated += new System.EventHandler(this.cbPrefixCalcTableFromDB_Validated);
            // 
            // TXT_CodeCalcTableFromDb
            // 
            this.TXT_CodeCalcTableFromDb.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_CodeCalcTableFromDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TXT_CodeCalcTableFromDb.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_CodeCalcTableFromDb.Location = new System.Drawing.Point(222, 3);
            this.TXT_CodeCalcTableFromDb.MaxLength = 50;
            this.TXT_CodeCalcTableFromDb.MinimumSize = new System.Drawing.Size(4, 20);
            this.TXT_CodeCalcTableFromDb.Name = "TXT_CodeCalcTableFromDb";
            this.TXT_CodeCalcTableFromDb.Size = new System.Drawing.Size(202, 20);
            this.TXT_CodeCalcTableFromDb.TabIndex = 2;
            this.TXT_CodeCalcTableFromDb.WordWrap = false;
            this.TXT_CodeCalcTableFromDb.Validated += new System.EventHandler(this.TXT_CodeCalcTableFromDb_Validated);
            // 
            // TXT_CodeCalcTableSavedInOrder
            // 
            this.TXT_CodeCalcTableSavedInOrder.BackColor = System.Drawing.SystemColors.Window;
            this.TXT_CodeCalcTableSavedInOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TXT_CodeCalcTableSavedInOrder.ForeColor = System.Drawing.SystemColors.WindowText;
            this.TXT_CodeCalcTableSavedInOrder.Location = new System.Drawing.Point(222, 30);
            this.TXT_CodeCalcTableSavedInOrder.MaxLength = 55;
            this.TXT_CodeCalcTableSavedInOrder.MinimumSize = new System.Drawing.Size(4, 20);
            this.TXT_CodeCalcTableSavedInOrder.Name = "TXT_CodeCalcTableSavedInOrder";
            this.TXT_CodeCalcTableSavedInOrder.Size = new System.Drawing.Size(202, 20);
            this.TXT_CodeCalcTableSavedInOrder.TabIndex = 6;
            this.TXT_CodeCalcTableSavedInOrder.WordWrap = false;
            this.TXT_CodeCalcTableSavedInOrder.Validated += new System.EventHandler(this.TXT_CodeCalcTableSavedInOrder_Validated);
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(5, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(24, 24);
            this.pictureBox1.TabIndex = 47;
            this.pictureBox1.TabStop = false;
            // 
            // LBL_AdditionanInformation
            // 
            this.LBL_AdditionanInformation.AutoSize = true;
            this.LBL_AdditionanInformation.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_AdditionanInformation.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.LBL_AdditionanInformation.Location = new System.Drawing.Point(36, 3);
            this.LBL_AdditionanInformation.Name = "LBL_AdditionanInformation";
            this.LBL_AdditionanInformation.Size = new System.Drawing.Size(210, 24);
            this.LBL_AdditionanInformation.TabIndex = 0;
            this.LBL_AdditionanInformation.Text = "__Additional information";
            // 
            // expandablePanel1
            // 
            this.expandablePanel1.AutoSize = true;
            // 
            // expandablePanel1.Content
            // 
            this.expandablePanel1.Content.AutoSize = true;
            this.expandablePanel1.Content.BackColor = System.Drawing.SystemColors.Window;
            this.expandablePanel1.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expandablePanel1.Content.Location = new System.Drawing.Point(0, 27);
            this.expandablePanel1.Content.Name = "Content";
            this.expandablePanel1.Content.Size = new System.Drawing.Size(829, 0);
            this.expandablePanel1.Content.TabIndex = 1;
            this.expandablePanel1.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // expandablePanel1.Header
            // 
            this.expandablePanel1.Header.AutoSize = true;
            this.expandablePanel1.Header.Controls.Add(this.LBL_ArticlesList);
            this.expandablePanel1.Header.Controls.Add(this.pictureBox2);
            this.expandablePanel1.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.expandablePanel1.Header.Location = new System.Drawing.Point(0, 0);
            this.expandablePanel1.Header.MinimumSize = new System.Drawing.Size(0, 17);
            this.expandablePanel1.Header.Name = "Header";
            this.expandablePanel1.Header.Size = new System.Drawing.Size(829, 27);
            this.expandablePanel1.Header.TabIndex = 0;
            this.expandablePanel1.HighLightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.expandablePanel1.Location = new System.Drawing.Point(6, 449);
            this.expandablePanel1.Margin = new System.Windows.Forms.Padding(6);
            this.expandablePanel1.Name = "expandablePanel1";
            this.expandablePanel1.Size = new System.Drawing.Size(829, 27);
            this.expandablePanel1.TabIndex = 2;
            this.expandablePanel1.ToggleEnabled = true;
            // 
            // LBL_ArticlesList
            // 
            this.LBL_ArticlesList.AutoSize = true;
            this.LBL_ArticlesList.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_ArticlesList.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.LBL_ArticlesList.Location = new System.Drawing.Point(36, 0);
            this.LBL_ArticlesList.Name = "LBL_ArticlesList";
            this.LBL_ArticlesList.Size = new System.Drawing.Size(117, 24);
            this.LBL_ArticlesList.TabIndex = 0;
            this.LBL_ArticlesList.Text = "__Articles list";
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(3, 0);
            this.pictureBox2.MaximumSize = new System.Drawing.Size(24, 24);
            this.pictureBox2.MinimumSize = new System.Drawing.Size(24, 24);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(24, 24);
            this.pictureBox2.TabIndex = 54;
            this.pictureBox2.TabStop = false;
            // 
            // PNL_ExternalPainting
            // 
            this.PNL_ExternalPainting.AutoSize = true;
            // 
            // PNL_ExternalPainting.Content
            // 
            this.PNL_ExternalPainting.Content.AutoScroll = true;
            this.PNL_ExternalPainting.Content.AutoSize = true;
            this.PNL_ExternalPainting.Content.Controls.Add(this.pnlArticlesReceptor1);
            this.PNL_ExternalPainting.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_ExternalPainting.Content.Location = new System.Drawing.Point(0, 24);
            this.PNL_ExternalPainting.Content.MinimumSize = new System.Drawing.Size(0, 80);
            this.PNL_ExternalPainting.Content.Name = "Content";
            this.PNL_ExternalPainting.Content.Size = new System.Drawing.Size(829, 80);
            this.PNL_ExternalPainting.Content.TabIndex = 1;
            this.PNL_ExternalPainting.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // PNL_ExternalPainting.Header
            // 
            this.PNL_ExternalPainting.Header.AutoSize = true;
            this.PNL_ExternalPainting.Header.Controls.Add(this.flowLayoutPanel1);
            this.PNL_ExternalPainting.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.PNL_ExternalPainting.Header.Location = new System.Drawing.Point(0, 0);
            this.PNL_ExternalPainting.Header.Name = "Header";
            this.PNL_ExternalPainting.Header.Size = new System.Drawing.Size(829, 24);
            this.PNL_ExternalPainting.Header.TabIndex = 0;
            this.PNL_ExternalPainting.HighLightBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(204)))), ((int)(((byte)(204)))), ((int)(((byte)(204)))));
            this.PNL_ExternalPainting.Location = new System.Drawing.Point(6, 488);
            this.PNL_ExternalPainting.Margin = new System.Windows.Forms.Padding(6);
            this.PNL_ExternalPainting.Name = "PNL_ExternalPainting";
            this.PNL_ExternalPainting.Size = new System.Drawing.Size(829, 104);
            this.PNL_ExternalPainting.TabIndex = 3;
            this.PNL_ExternalPainting.ToggleEnabled = true;
            // 
            // pnlArticlesReceptor1
            // 
            this.pnlArticlesReceptor1.AutoSize = true;
            this.pnlArticlesReceptor1.BackColor = System.Drawing.SystemColors.Window;
            this.pnlArticlesReceptor1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlArticlesReceptor1.Location = new System.Drawing.Point(0, 0);
            this.pnlArticlesReceptor1.Margin = new System.Windows.Forms.Padding(10, 3, 10, 3);
            this.pnlArticlesReceptor1.Name = "pnlArticlesReceptor1";
            this.pnlArticlesReceptor1.Size = new System.Drawing.Size(829, 80);
            this.pnlArticlesReceptor1.TabIndex = 1;
            this.pnlArticlesReceptor1.Text = "Receptor for order articles";
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.AutoSize = true;
            this.flowLayoutPanel1.Controls.Add(this.LBL_Header_SF_Order);
            this.flowLayoutPanel1.Controls.Add(this.CBX_Supplier);
            this.flowLayoutPanel1.Controls.Add(this.LBL_SupplierName);
            this.flowLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.flowLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            this.flowLayoutPanel1.Size = new System.Drawing.Size(829, 24);
            this.flowLayoutPanel1.TabIndex = 0;
            // 
            // LBL_Header_SF_Order
            // 
            this.LBL_Header_SF_Order.AutoSize = true;
            this.LBL_Header_SF_Order.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_Header_SF_Order.Editable = false;
            this.LBL_Header_SF_Order.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_Header_SF_Order.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.LBL_Header_SF_Order.Location = new System.Drawing.Point(3, 0);
            this.LBL_Header_SF_Order.MaximumSize = new System.Drawing.Size(280, 24);
            this.LBL_Header_SF_Order.Name = "LBL_Header_SF_Order";
            this.LBL_Header_SF_Order.Size = new System.Drawing.Size(277, 24);
            this.LBL_Header_SF_Order.TabIndex = 2;
            this.LBL_Header_SF_Order.Text = "__Surface Finish supplier order list";
            this.LBL_Header_SF_Order.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.LBL_Header_SF_Order.TriggerOnDoubleClick = false;
            this.LBL_Header_SF_Order.TriggerOnRightClick = false;
            // 
            // CBX_Supplier
            // 
            this.CBX_Supplier.AutoSizeDropDown = true;
            this.CBX_Supplier.DisabledBackColor = System.Drawing.SystemColors.Window;
            this.CBX_Supplier.DisabledForeColor = System.Drawing.SystemColors.WindowText;
            this.CBX_Supplier.DisplayMember = "Text";
            this.CBX_Supplier.Dock = System.Windows.Forms.DockStyle.Fill;
            this.CBX_Supplier.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.CBX_Supplier.DropDownHeight = 200;
            this.CBX_Supplier.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CBX_Supplier.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.CBX_Supplier.FocusHighlightColor = System.Drawing.Color.FromArgb(((int)(((byte)(163)))), ((int)(((byte)(176)))), ((int)(((byte)(190)))));
            this.CBX_Supplier.ForeColor = System.Drawing.Color.Black;
            this.CBX_Supplier.FormattingEnabled = true;
            this.CBX_Supplier.IntegralHeight = false;
            this.CBX_Supplier.IsStandalone = false;
            this.CBX_Supplier.ItemHeight = 15;
            this.CBX_Supplier.Location = new System.Drawing.Point(286, 3);
            this.CBX_Supplier.MaxDropDownItems = 60;
            this.CBX_Supplier.Name = "CBX_Supplier";
            this.CBX_Supplier.Size = new System.Drawing.Size(196, 21);
            this.CBX_Supplier.TabIndex = 0;
            // 
            // LBL_SupplierName
            // 
            this.LBL_SupplierName.AutoSize = true;
            this.LBL_SupplierName.BackColor = System.Drawing.SystemColors.Window;
            this.LBL_SupplierName.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_SupplierName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.LBL_SupplierName.Location = new System.Drawing.Point(488, 0);
            this.LBL_SupplierName.MinimumSize = new System.Drawing.Size(0, 15);
            this.LBL_SupplierName.Name = "LBL_SupplierName";
            this.LBL_SupplierName.Size = new System.Drawing.Size(127, 24);
            this.LBL_SupplierName.TabIndex = 1;
            this.LBL_SupplierName.Text = "__Set here supplier name";
            this.LBL_SupplierName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // expPanelDeliveryRemarks
            // 
            this.expPanelDeliveryRemarks.AutoSize = true;
            this.expPanelDeliveryRemarks.BackColor = System.Drawing.SystemColors.Window;
            // 
            // expPanelDeliveryRemarks.Content
            // 
            this.expPanelDeliveryRemarks.Content.AutoSize = true;
            this.expPanelDeliveryRemarks.Content.Controls.Add(this.velranexTabComments);
            this.expPanelDeliveryRemarks.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expPanelDeliveryRemarks.Content.Location = new System.Drawing.Point(0, 30);
            this.expPanelDeliveryRemarks.Content.MinimumSize = new System.Drawing.Size(0, 140);
            this.expPanelDeliveryRemarks.Content.Name = "Content";
            this.expPanelDeliveryRemarks.Content.Size = new System.Drawing.Size(829, 140);
            this.expPanelDeliveryRemarks.Content.TabIndex = 1;
            this.expPanelDeliveryRemarks.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // expPanelDeliveryRemarks.Header
            // 
            this.expPanelDeliveryRemarks.Header.AutoSize = true;
            this.expPanelDeliveryRemarks.Header.BackColor = System.Drawing.SystemColors.Window;
            this.expPanelDeliveryRemarks.Header.Controls.Add(this.pB_Comments);
            this.expPanelDeliveryRemarks.Header.Controls.Add(this.LBL_DeliveryRemarks);
            this.expPanelDeliveryRemarks.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.expPanelDeliveryRemarks.Header.Location = new System.Drawing.Point(0, 0);
            this.expPanelDeliveryRemarks.Header.Name = "Header";
            this.expPanelDeliveryRemarks.Header.Size = new System.Drawing.Size(829, 30);
            this.expPanelDeliveryRemarks.Header.TabIndex = 0;
            this.expPanelDeliveryRemarks.HighLightBackColor = System.Drawing.Color.LightBlue;
            this.expPanelDeliveryRemarks.Location = new System.Drawing.Point(6, 604);
            this.expPanelDeliveryRemarks.Margin = new System.Windows.Forms.Padding(6);
            this.expPanelDeliveryRemarks.Name = "expPanelDeliveryRemarks";
            this.expPanelDeliveryRemarks.Size = new System.Drawing.Size(829, 170);
            this.expPanelDeliveryRemarks.TabIndex = 4;
            this.expPanelDeliveryRemarks.ToggleEnabled = true;
            // 
            // velranexTabComments
            // 
            this.velranexTabComments.Controls.Add(this.tabItem_delivery);
            this.velranexTabComments.Controls.Add(this.tabItem_Remarks);
            this.velranexTabComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velranexTabComments.Location = new System.Drawing.Point(0, 0);
            this.velranexTabComments.Margin = new System.Windows.Forms.Padding(0);
            this.velranexTabComments.Name = "velranexTabComments";
            this.velranexTabComments.SelectedIndex = 0;
            this.velranexTabComments.Size = new System.Drawing.Size(829, 140);
            this.velranexTabComments.TabIndex = 0;
            // 
            // tabItem_delivery
            // 
            this.tabItem_delivery.Controls.Add(this.PNL_delivery);
            this.tabItem_delivery.Location = new System.Drawing.Point(4, 22);
            this.tabItem_delivery.Margin = new System.Windows.Forms.Padding(0);
            this.tabItem_delivery.Name = "tabItem_delivery";
            this.tabItem_delivery.Size = new System.Drawing.Size(821, 114);
            this.tabItem_delivery.TabIndex = 0;
            this.tabItem_delivery.Text = "Delivery";
            this.tabItem_delivery.UseVisualStyleBackColor = true;
            // 
            // PNL_delivery
            // 
            this.PNL_delivery.AutoSize = true;
            this.PNL_delivery.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_delivery.Location = new System.Drawing.Point(0, 0);
            this.PNL_delivery.Margin = new System.Windows.Forms.Padding(0);
            this.PNL_delivery.Name = "PNL_delivery";
            this.PNL_delivery.Size = new System.Drawing.Size(821, 114);
            this.PNL_delivery.TabIndex = 0;
            this.PNL_delivery.Text = "receptor for richtext editor";
            this.PNL_delivery.Leave += new System.EventHandler(this.PNL_Delivery_Leave);
            // 
            // tabItem_Remarks
            // 
            this.tabItem_Remarks.Controls.Add(this.PNL_Remarks);
            this.tabItem_Remarks.Location = new System.Drawing.Point(4, 22);
            this.tabItem_Remarks.Margin = new System.Windows.Forms.Padding(0);
            this.tabItem_Remarks.Name = "tabItem_Remarks";
            this.tabItem_Remarks.Size = new System.Drawing.Size(821, 114);
            this.tabItem_Remarks.TabIndex = 1;
            this.tabItem_Remarks.Text = "Remarks";
            this.tabItem_Remarks.UseVisualStyleBackColor = true;
            // 
            // PNL_Remarks
            // 
            this.PNL_Remarks.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.PNL_Remarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PNL_Remarks.Location = new System.Drawing.Point(0, 0);
            this.PNL_Remarks.Margin = new System.Windows.Forms.Padding(0);
            this.PNL_Remarks.Name = "PNL_Remarks";
            this.PNL_Remarks.Size = new System.Drawing.Size(821, 114);
            this.PNL_Remarks.TabIndex = 0;
            this.PNL_Remarks.Text = "receptor for richtext editor";
            this.PNL_Remarks.Leave += new System.EventHandler(this.PNL_Remarks_Leave);
            // 
            // pB_Comments
            // 
            this.pB_Comments.Image = ((System.Drawing.Image)(resources.GetObject("pB_Comments.Image")));
            this.pB_Comments.Location = new System.Drawing.Point(5, 3);
            this.pB_Comments.Name = "pB_Comments";
            this.pB_Comments.Size = new System.Drawing.Size(24, 24);
            this.pB_Comments.TabIndex = 46;
            this.pB_Comments.TabStop = false;
            // 
            // LBL_DeliveryRemarks
            // 
            this.LBL_DeliveryRemarks.AutoSize = true;
            this.LBL_DeliveryRemarks.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_DeliveryRemarks.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.LBL_DeliveryRemarks.Location = new System.Drawing.Point(36, 3);
            this.LBL_DeliveryRemarks.Name = "LBL_DeliveryRemarks";
            this.LBL_DeliveryRemarks.Size = new System.Drawing.Size(299, 24);
            this.LBL_DeliveryRemarks.TabIndex = 0;
            this.LBL_DeliveryRemarks.Text = "__Delivery and remarks comments";
            // 
            // expPanelJobRelatedData
            // 
            this.expPanelJobRelatedData.AutoSize = true;
            // 
            // expPanelJobRelatedData.Content
            // 
            this.expPanelJobRelatedData.Content.AutoSize = true;
            this.expPanelJobRelatedData.Content.Dock = System.Windows.Forms.DockStyle.Fill;
            this.expPanelJobRelatedData.Content.Location = new System.Drawing.Point(0, 30);
            this.expPanelJobRelatedData.Content.MinimumSize = new System.Drawing.Size(0, 60);
            this.expPanelJobRelatedData.Content.Name = "Content";
            this.expPanelJobRelatedData.Content.Size = new System.Drawing.Size(829, 70);
            this.expPanelJobRelatedData.Content.TabIndex = 1;
            this.expPanelJobRelatedData.Dock = System.Windows.Forms.DockStyle.Top;
            // 
            // expPanelJobRelatedData.Header
            // 
            this.expPanelJobRelatedData.Header.AutoSize = true;
            this.expPanelJobRelatedData.Header.Controls.Add(this.pB_JRD);
            this.expPanelJobRelatedData.Header.Controls.Add(this.LBL_JobRelatedData);
            this.expPanelJobRelatedData.Header.Dock = System.Windows.Forms.DockStyle.Top;
            this.expPanelJobRelatedData.Header.Location = new System.Drawing.Point(0, 0);
            this.expPanelJobRelatedData.Header.Name = "Header";
            this.expPanelJobRelatedData.Header.Size = new System.Drawing.Size(829, 30);
            this.expPanelJobRelatedData.Header.TabIndex = 0;
            this.expPanelJobRelatedData.HighLightBackColor = System.Drawing.Color.LightBlue;
            this.expPanelJobRelatedData.Location = new System.Drawing.Point(6, 786);
            this.expPanelJobRelatedData.Margin = new System.Windows.Forms.Padding(6);
            this.expPanelJobRelatedData.Name = "expPanelJobRelatedData";
            this.expPanelJobRelatedData.Size = new System.Drawing.Size(829, 100);
            this.expPanelJobRelatedData.TabIndex = 5;
            this.expPanelJobRelatedData.ToggleEnabled = true;
            // 
            // pB_JRD
            // 
            this.pB_JRD.Image = ((System.Drawing.Image)(resources.GetObject("pB_JRD.Image")));
            this.pB_JRD.Location = new System.Drawing.Point(5, 3);
            this.pB_JRD.Name = "pB_JRD";
            this.pB_JRD.Size = new System.Drawing.Size(24, 24);
            this.pB_JRD.TabIndex = 45;
            this.pB_JRD.TabStop = false;
            // 
            // LBL_JobRelatedData
            // 
            this.LBL_JobRelatedData.AutoSize = true;
            this.LBL_JobRelatedData.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LBL_JobRelatedData.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.LBL_JobRelatedData.Location = new System.Drawing.Point(36, 3);
            this.LBL_JobRelatedData.Name = "LBL_JobRelatedData";
            this.LBL_JobRelatedData.Size = new System.Drawing.Size(172, 24);
            this.LBL_JobRelatedData.TabIndex = 0;
            this.LBL_JobRelatedData.Text = "__Job Related Data";
            // 
            // TXT_CustomNum
            // 
            this.TXT_CustomNum.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TXT_CustomNum.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TXT_CustomNum.Location = new System.Drawing.Point(712, 3);
            this.TXT_CustomNum.MaxLength = 20;
            this.TXT_CustomNum.MinimumSize = new System.Drawing.Size(40, 20);
            this.TXT_CustomNum.Name = "TXT_CustomNum";
            this.TXT_CustomNum.Size = new System.Drawing.Size(108, 20);
            this.TXT_CustomNum.TabIndex = 1;
            this.TXT_CustomNum.TextChanged += new System.EventHandler(this.TXT_CustomNum_TextChanged);
            this.TXT_CustomNum.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TXT_CustomNum_KeyDown);
            // 
            // LBL_Delivery_Modified_Date
            // 
            this.LBL_Delivery_Modified_Date.AutoSize = true;
            this.LBL_Delivery_Modified_Date.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LBL_Delivery_Modified_Date.Location = new System.Drawing.Point(598, 0);
            this.LBL_Delivery_Modified_Date.MaximumSize = new System.Drawing.Size(0, 24);
            this.LBL_Delivery_Modified_Date.Name = "LBL_Delivery_Modified_Date";
            this.LBL_Delivery_Modified_Date.Size = new System.Drawing.Size(108, 24);
            this.LBL_Delivery_Modified_Date.TabIndex = 0;
            this.LBL_Delivery_Modified_Date.Text = "Created: 23/11/2017";
            this.LBL_Delivery_Modified_Date.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.LBL_Delivery_Modified_Date.SizeChanged += new System.EventHandler(this.TXT_CustomNum_TextChanged);
            // 
            // TXT_Description
            // 
            this.TXT_Description.AutoSize = true;
            this.TXT_Description.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TXT_Description.Editable = true;
            this.TXT_Description.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TXT_Description.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(33)))), ((int)(((byte)(33)))), ((int)(((byte)(33)))));
            this.TXT_Description.Location = new System.Drawing.Point(0, 0);
            this.TXT_Description.Margin = new System.Windows.Forms.Padding(3);
            this.TXT_Description.Name = "TXT_Description";
            this.TXT_Description.Size = new System.Drawing.Size(158, 24);
            this.TXT_Description.TabIndex = 0;
            this.TXT_Description.Text = "Order Description";
            this.TXT_Description.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.TXT_Description.TriggerOnDoubleClick = false;
            this.TXT_Description.TriggerOnRightClick = false;
            this.TXT_Description.Click += new System.EventHandler(this.TXT_Description_Click);
            // 
            // buttonPrintExternalPainting
            // 
            this.buttonPrintExternalPainting.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonPrintExternalPainting.AutoSize = true;
            this.buttonPrintExternalPainting.BackColor = System.Drawing.Color.Transparent;
            this.buttonPrintExternalPainting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonPrintExternalPainting.FlatAppearance.BorderSize = 0;
            this.buttonPrintExternalPainting.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonPrintExternalPainting.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonPrintExternalPainting.Image = ((System.Drawing.Image)(resources.GetObject("buttonPrintExternalPainting.Image")));
            this.buttonPrintExternalPainting.Location = new System.Drawing.Point(183, 3);
            this.buttonPrintExternalPainting.Name = "buttonPrintExternalPainting";
            this.buttonPrintExternalPainting.Size = new System.Drawing.Size(30, 34);
            this.buttonPrintExternalPainting.TabIndex = 5;
            this.buttonPrintExternalPainting.TabStop = false;
            this.buttonPrintExternalPainting.UseVisualStyleBackColor = false;
            // 
            // BTN_SplitOrder
            // 
            this.BTN_SplitOrder.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_SplitOrder.AutoSize = true;
            this.BTN_SplitOrder.BackColor = System.Drawing.Color.Transparent;
            this.BTN_SplitOrder.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_SplitOrder.FlatAppearance.BorderSize = 0;
            this.BTN_SplitOrder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_SplitOrder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_SplitOrder.Image = ((System.Drawing.Image)(resources.GetObject("BTN_SplitOrder.Image")));
            this.BTN_SplitOrder.Location = new System.Drawing.Point(147, 3);
            this.BTN_SplitOrder.Name = "BTN_SplitOrder";
            this.BTN_SplitOrder.Size = new System.Drawing.Size(30, 34);
            this.BTN_SplitOrder.TabIndex = 4;
            this.BTN_SplitOrder.TabStop = false;
            this.BTN_SplitOrder.UseVisualStyleBackColor = false;
            this.BTN_SplitOrder.Click += new System.EventHandler(this.BTN_SplitOrder_Click);
            // 
            // buttonOutputPrint
            // 
            this.buttonOutputPrint.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOutputPrint.AutoSize = true;
            this.buttonOutputPrint.BackColor = System.Drawing.Color.Transparent;
            this.buttonOutputPrint.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOutputPrint.FlatAppearance.BorderSize = 0;
            this.buttonOutputPrint.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOutputPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutputPrint.Image = ((System.Drawing.Image)(resources.GetObject("buttonOutputPrint.Image")));
            this.buttonOutputPrint.Location = new System.Drawing.Point(111, 3);
            this.buttonOutputPrint.Name = "buttonOutputPrint";
            this.buttonOutputPrint.Size = new System.Drawing.Size(30, 34);
            this.buttonOutputPrint.TabIndex = 3;
            this.buttonOutputPrint.TabStop = false;
            this.buttonOutputPrint.UseVisualStyleBackColor = false;
            this.buttonOutputPrint.Click += new System.EventHandler(this.BTN_OutputSendPrint_Click);
            // 
            // buttonOutputSendEMail
            // 
            this.buttonOutputSendEMail.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOutputSendEMail.AutoSize = true;
            this.buttonOutputSendEMail.BackColor = System.Drawing.Color.Transparent;
            this.buttonOutputSendEMail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOutputSendEMail.FlatAppearance.BorderSize = 0;
            this.buttonOutputSendEMail.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOutputSendEMail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutputSendEMail.Image = ((System.Drawing.Image)(resources.GetObject("buttonOutputSendEMail.Image")));
            this.buttonOutputSendEMail.Location = new System.Drawing.Point(75, 3);
            this.buttonOutputSendEMail.Name = "buttonOutputSendEMail";
            this.buttonOutputSendEMail.Size = new System.Drawing.Size(30, 34);
            this.buttonOutputSendEMail.TabIndex = 2;
            this.buttonOutputSendEMail.TabStop = false;
            this.buttonOutputSendEMail.UseVisualStyleBackColor = false;
            this.buttonOutputSendEMail.Click += new System.EventHandler(this.BTN_OutputSendEMail_Click);
            // 
            // buttonOutputSendEMailAlvetec
            // 
            this.buttonOutputSendEMailAlvetec.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonOutputSendEMailAlvetec.AutoSize = true;
            this.buttonOutputSendEMailAlvetec.BackColor = System.Drawing.Color.Transparent;
            this.buttonOutputSendEMailAlvetec.Dock = System.Windows.Forms.DockStyle.Fill;
            this.buttonOutputSendEMailAlvetec.FlatAppearance.BorderSize = 0;
            this.buttonOutputSendEMailAlvetec.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.buttonOutputSendEMailAlvetec.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonOutputSendEMailAlvetec.Image = ((System.Drawing.Image)(resources.GetObject("buttonOutputSendEMailAlvetec.Image")));
            this.buttonOutputSendEMailAlvetec.Location = new System.Drawing.Point(39, 3);
            this.buttonOutputSendEMailAlvetec.Name = "buttonOutputSendEMailAlvetec";
            this.buttonOutputSendEMailAlvetec.Size = new System.Drawing.Size(30, 34);
            this.buttonOutputSendEMailAlvetec.TabIndex = 1;
            this.buttonOutputSendEMailAlvetec.TabStop = false;
            this.buttonOutputSendEMailAlvetec.UseVisualStyleBackColor = false;
            this.buttonOutputSendEMailAlvetec.Click += new System.EventHandler(this.BTN_OutputSendEMailAlvetec_Click);
            // 
            // btnAvailability
            // 
            this.btnAvailability.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btnAvailability.AutoSize = true;
            this.btnAvailability.BackColor = System.Drawing.Color.Transparent;
            this.btnAvailability.Dock = System.Windows.Forms.DockStyle.Fill;
            this.btnAvailability.FlatAppearance.BorderSize = 0;
            this.btnAvailability.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnAvailability.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAvailability.Image = ((System.Drawing.Image)(resources.GetObject("btnAvailability.Image")));
            this.btnAvailability.Location = new System.Drawing.Point(3, 3);
            this.btnAvailability.Name = "btnAvailability";
            this.btnAvailability.Size = new System.Drawing.Size(30, 34);
            this.btnAvailability.TabIndex = 0;
            this.btnAvailability.TabStop = false;
            this.btnAvailability.UseVisualStyleBackColor = false;
            this.btnAvailability.Click += new System.EventHandler(this.evCheckAvailabilities);
            // 
            // BTN_JobRelateddata
            // 
            this.BTN_JobRelateddata.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_JobRelateddata.AutoSize = true;
            this.BTN_JobRelateddata.BackColor = System.Drawing.Color.Transparent;
            this.BTN_JobRelateddata.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_JobRelateddata.FlatAppearance.BorderSize = 0;
            this.BTN_JobRelateddata.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_JobRelateddata.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_JobRelateddata.Image = ((System.Drawing.Image)(resources.GetObject("BTN_JobRelateddata.Image")));
            this.BTN_JobRelateddata.Location = new System.Drawing.Point(820, 3);
            this.BTN_JobRelateddata.Name = "BTN_JobRelateddata";
            this.BTN_JobRelateddata.Size = new System.Drawing.Size(30, 34);
            this.BTN_JobRelateddata.TabIndex = 7;
            this.BTN_JobRelateddata.TabStop = false;
            this.BTN_JobRelateddata.UseVisualStyleBackColor = false;
            this.BTN_JobRelateddata.Click += new System.EventHandler(this.BTN_JobRelateddata_Click);
            // 
            // BTN_Remarks
            // 
            this.BTN_Remarks.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BTN_Remarks.AutoSize = true;
            this.BTN_Remarks.BackColor = System.Drawing.Color.Transparent;
            this.BTN_Remarks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.BTN_Remarks.FlatAppearance.BorderSize = 0;
            this.BTN_Remarks.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BTN_Remarks.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BTN_Remarks.ImageIndex = 12;
            this.BTN_Remarks.ImageList = this.img24x24;
            this.BTN_Remarks.Location = new System.Drawing.Point(784, 3);
            this.BTN_Remarks.Name = "BTN_Remarks";
            this.BTN_Remarks.Size = new System.Drawing.Size(30, 34);
            this.BTN_Remarks.TabIndex = 6;
            this.BTN_Remarks.TabStop = false;
            this.BTN_Remarks.Tag = "12";
            this.BTN_Remarks.UseVisualStyleBackColor = false;
            this.BTN_Remarks.Click += new System.EventHandler(this.BTN_Remarks_Click);
            // 
            // img24x24
            // 
            this.img24x24.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("img24x24.ImageStream")));
            this.img24x24.TransparentColor = System.Drawing.Color.Transparent;
            this.img24x24.Images.SetKeyName(0, "icons8-windsock-24.png");
            this.img24x24.Images.SetKeyName(1, "icons8-windsock-disabled-24.png");
            this.img24x24.Images.SetKeyName(2, "icons8-thermometer-24.png");
            this.img24x24.Images.SetKeyName(3, "icons8-thermometer-disabled-24.png");
            this.img24x24.Images.SetKeyName(4, "icons8-recycling-24.png");
            this.img24x24.Images.SetKeyName(5, "icons8-recycling-disabled-24.png");
            this.img24x24.Images.SetKeyName(6, "icons8-flag-of-europe-24.png");
            this.img24x24.Images.SetKeyName(7, "icons8-flag-of-europe-disabled-24.png");
            this.img24x24.Images.SetKeyName(8, "icons8-contact-24.png");
            this.img24x24.Images.SetKeyName(9, "icons8-contact-24.png");
            this.img24x24.Images.SetKeyName(10, "icons8-event-24.png");
            this.img24x24.Images.SetKeyName(11, "icons8-event-24.png");
            this.img24x24.Images.SetKeyName(12, "icons8-about-24.png");
            this.img24x24.Images.SetKeyName(13, "icons8-about-24.png");
            this.img24x24.Images.SetKeyName(14, "icons8-settings-24.png");
            this.img24x24.Images.SetKeyName(15, "icons8-settings-24.png");
            this.img24x24.Images.SetKeyName(16, "icons8-price-24.png");
            this.img24x24.Images.SetKeyName(17, "icons8-price-24.png");
            // 
            // fileSystemWatcher1
            // 
            this.fileSystemWatcher1.EnableRaisingEvents = true;
            this.fileSystemWatcher1.SynchronizingObject = this;
            // 
            // tableLayoutPanel8
            // 
            this.tableLayoutPanel8.AutoSize = true;
            this.tableLayoutPanel8.ColumnCount = 9;
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel8.Controls.Add(this.buttonPrintExternalPainting, 5, 0);
            this.tableLayoutPanel8.Controls.Add(this.BTN_JobRelateddata, 8, 0);
            this.tableLayoutPanel8.Controls.Add(this.BTN_SplitOrder, 4, 0);
            this.tableLayoutPanel8.Controls.Add(this.BTN_Remarks, 7, 0);
            this.tableLayoutPanel8.Controls.Add(this.buttonOutputPrint, 3, 0);
            this.tableLayoutPanel8.Controls.Add(this.btnAvailability, 0, 0);
            this.tableLayoutPanel8.Controls.Add(this.buttonOutputSendEMail, 2, 0);
            this.tableLayoutPanel8.Controls.Add(this.buttonOutputSendEMailAlvetec, 1, 0);
            this.tableLayoutPanel8.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel8.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel8.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel8.Name = "tableLayoutPanel8";
            this.tableLayoutPanel8.RowCount = 1;
            this.tableLayoutPanel8.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel8.Size = new System.Drawing.Size(853, 40);
            this.tableLayoutPanel8.TabIndex = 2;
            // 
            // tableLayoutPanel9
            // 
            this.tableLayoutPanel9.AutoSize = true;
            this.tableLayoutPanel9.ColumnCount = 4;
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel9.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel9.Controls.Add(this.LBL_Delivery_Modified_Date, 1, 0);
            this.tableLayoutPanel9.Controls.Add(this.TXT_CustomNum, 2, 0);
            this.tableLayoutPanel9.Controls.Add(this.BTN_EditObjectInfo, 3, 0);
            this.tableLayoutPanel9.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel9.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel9.Location = new System.Drawing.Point(3, 43);
            this.tableLayoutPanel9.Name = "tableLayoutPanel9";
            this.tableLayoutPanel9.RowCount = 1;
            this.tableLayoutPanel9.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel9.Size = new System.Drawing.Size(847, 30);
            this.tableLayoutPanel9.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.AutoSize = true;
            this.panel1.Controls.Add(this.TXT_Description);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(589, 24);
            this.panel1.TabIndex = 10;
            // 
            // tableLayoutPanel10
            // 
            this.tableLayoutPanel10.ColumnCount = 1;
            this.tableLayoutPanel10.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel10.Controls.Add(this.tableLayoutPanel8, 0, 0);
            this.tableLayoutPanel10.Controls.Add(this.tableLayoutPanel9, 0, 1);
            this.tableLayoutPanel10.Controls.Add(this.flowLayoutPanelMain, 0, 2);
            this.tableLayoutPanel10.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel10.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel10.Margin = new System.Windows.Forms.Padding(6);
            this.tableLayoutPanel10.Name = "tableLayoutPanel10";
            this.tableLayoutPanel10.RowCount = 3;
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel10.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel10.Size = new System.Drawing.Size(853, 980);
            this.tableLayoutPanel10.TabIndex = 3;
            // 
            // Dlg_WU_Order
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tableLayoutPanel10);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.ForeColor = System.Drawing.SystemColors.WindowText;
            this.Margin = new System.Windows.Forms.Padding(0);
            this.MinimumSize = new System.Drawing.Size(686, 566);
            this.Name = "Dlg_WU_Order";
            this.Size = new System.Drawing.Size(853, 980);
            this.Load += new System.EventHandler(this.Dlg_WU_Order_Load);
            this.Resize += new System.EventHandler(this.Dlg_WU_Order_Resize);
            this.flowLayoutPanelMain.ResumeLayout(false);
            this.flowLayoutPanelMain.PerformLayout();
            this.PNL_OverView.ResumeLayout(false);
            this.PNL_OverView.PerformLayout();
            this.tableLayoutPanel5.ResumeLayout(false);
            this.tableLayoutPanel5.PerformLayout();
            this.tableLayoutPanel7.ResumeLayout(false);
            this.tableLayoutPanel7.PerformLayout();
            this.tableLayoutPanel6.ResumeLayout(false);
            this.tableLayoutPanel6.PerformLayout();
            this.expandableAdditionalInformation.Content.ResumeLayout(false);
            this.expandableAdditionalInformation.Content.PerformLayout();
            this.expandableAdditionalInformation.Header.ResumeLayout(false);
            this.expandableAdditionalInformation.Header.PerformLayout();
            this.expandableAdditionalInformation.ResumeLayout(false);
            this.expandableAdditionalInformation.PerformLayout();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            this.tableLayoutPanel4.ResumeLayout(false);
            this.tableLayoutPanel4.PerformLayout();
            this.tableLayoutPanel2.ResumeLayout(false);
            this.tableLayoutPanel2.PerformLayout();
            this.GRP_CalculationTable.ResumeLayout(false);
            this.GRP_CalculationTable.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.expandablePanel1.Header.ResumeLayout(false);
            this.expandablePanel1.Header.PerformLayout();
            this.expandablePanel1.ResumeLayout(false);
            this.expandablePanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.PNL_ExternalPainting.Content.ResumeLayout(false);
            this.PNL_ExternalPainting.Content.PerformLayout();
            this.PNL_ExternalPainting.Header.ResumeLayout(false);
            this.PNL_ExternalPainting.Header.PerformLayout();
            this.PNL_ExternalPainting.ResumeLayout(false);
            this.PNL_ExternalPainting.PerformLayout();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.expPanelDeliveryRemarks.Content.ResumeLayout(false);
            this.expPanelDeliveryRemarks.Header.ResumeLayout(false);
            this.expPanelDeliveryRemarks.Header.PerformLayout();
            this.expPanelDeliveryRemarks.ResumeLayout(false);
            this.expPanelDeliveryRemarks.PerformLayout();
            this.velranexTabComments.ResumeLayout(false);
            this.tabItem_delivery.ResumeLayout(false);
            this.tabItem_delivery.PerformLayout();
            this.tabItem_Remarks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pB_Comments)).EndInit();
            this.expPanelJobRelatedData.Header.ResumeLayout(false);
            this.expPanelJobRelatedData.Header.PerformLayout();
            this.expPanelJobRelatedData.ResumeLayout(false);
            this.expPanelJobRelatedData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pB_JRD)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.fileSystemWatcher1)).EndInit();
            this.tableLayoutPanel8.ResumeLayout(false);
            this.tableLayoutPanel8.PerformLayout();
            this.tableLayoutPanel9.ResumeLayout(false);
            this.tableLayoutPanel9.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tableLayoutPanel10.ResumeLayout(false);
            this.tableLayoutPanel10.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
