namespace WindLoad
{
    partial class DLG_ManualWindAndSnowSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;



        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DLG_ManualWindAndSnowSettings));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tbWind = new System.Windows.Forms.TabPage();
            this.tbSnow = new System.Windows.Forms.TabPage();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.velranexGroupBoxLoadExplanation = new System.Windows.Forms.GroupBox();
            this.labelTotal = new System.Windows.Forms.Label();
            this.labelInternalPressure = new System.Windows.Forms.Label();
            this.labelExternalPressurePressure = new System.Windows.Forms.Label();
            this.labelTotalWindLoadPressure = new System.Windows.Forms.Label();
            this.labelInternalPressure1 = new System.Windows.Forms.Label();
            this.labelNegativePressure2 = new System.Windows.Forms.Label();
            this.labelPositivePressure1 = new System.Windows.Forms.Label();
            this.labelNegativePressure1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.velranexGroupBoxVManual = new System.Windows.Forms.GroupBox();
            this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
            this.btnAdd = new System.Windows.Forms.Button();
            this.velranexDataGridViewManual = new System.Windows.Forms.DataGridView();
            this.columnNameDataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.InternalPressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ExternalPressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TotalPressure = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataSetManual = new System.Data.DataSet();
            this.dataTable1 = new System.Data.DataTable();
            this.dataColumnName = new System.Data.DataColumn();
            this.dataColumnInternalPressure = new System.Data.DataColumn();
            this.dataColumnExternalPressure = new System.Data.DataColumn();
            this.dataColumnTotalPressure = new System.Data.DataColumn();
            this.tabControl.SuspendLayout();
            this.tbSnow.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.velranexGroupBoxLoadExplanation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.velranexGroupBoxVManual.SuspendLayout();
            this.tableLayoutPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.velranexDataGridViewManual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetManual)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tbWind);
            this.tabControl.Controls.Add(this.tbSnow);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 0);
            this.tabControl.BackColor = System.Drawing.SystemColors.Window;
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(657, 540);
            this.tabControl.TabIndex = 0;
            // 
            // tbWind
            // 
            this.tbWind.Location = new System.Drawing.Point(4, 22);
            this.tbWind.Name = "tbWind";
            this.tbWind.Padding = new System.Windows.Forms.Padding(3);
            this.tbWind.Size = new System.Drawing.Size(649, 514);
            this.tbWind.BackColor = System.Drawing.SystemColors.Window;
            this.tbWind.TabIndex = 0;
            this.tbWind.Text = "_Wind Load";
            this.tbWind.UseVisualStyleBackColor = true;
            // 
            // tbSnow
            // 
            this.tbSnow.Controls.Add(this.tableLayoutPanel1);
            this.tbSnow.Location = new System.Drawing.Point(4, 22);
            this.tbSnow.Name = "tbSnow";
            this.tbSnow.Padding = new System.Windows.Forms.Padding(3);
            this.tbSnow.Size = new System.Drawing.Size(649, 514);
            this.tbSnow.BackColor = System.Drawing.SystemColors.Window;
            this.tbSnow.TabIndex = 1;
            this.tbSnow.Text = "_Snow Load";
            this.tbSnow.UseVisualStyleBackColor = true;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.velranexGroupBoxLoadExplanation, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.velranexGroupBoxVManual, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(3, 3);
            this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Window;
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.Size = new System.Drawing.Size(643, 508);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // velranexGroupBoxLoadExplanation
            // 
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelTotal);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelInternalPressure);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelExternalPressurePressure);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelTotalWindLoadPressure);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelInternalPressure1);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelNegativePressure2);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelPositivePressure1);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.labelNegativePressure1);
            this.velranexGroupBoxLoadExplanation.Controls.Add(this.pictureBox1);
            this.velranexGroupBoxLoadExplanation.BackColor = System.Drawing.SystemColors.Window;
            this.velranexGroupBoxLoadExplanation.Location = new System.Drawing.Point(7, 191);
            this.velranexGroupBoxLoadExplanation.Margin = new System.Windows.Forms.Padding(7, 3, 0, 3);
            this.velranexGroupBoxLoadExplanation.Name = "velranexGroupBoxLoadExplanation";
            this.velranexGroupBoxLoadExplanation.Size = new System.Drawing.Size(636, 304);
            this.velranexGroupBoxLoadExplanation.TabIndex = 3;
            this.velranexGroupBoxLoadExplanation.TabStop = false;
            this.velranexGroupBoxLoadExplanation.Text = "__Load explanation";
            // 
            // labelTotal
            // 
            this.labelTotal.AutoSize = true;
            this.labelTotal.BackColor = System.Drawing.SystemColors.Window;
            this.labelTotal.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTotal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelTotal.ForeColor = System.Drawing.Color.Black;
            this.labelTotal.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTotal.Location = new System.Drawing.Point(186, 15);
            this.labelTotal.Name = "labelTotal";
            this.labelTotal.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelTotal.Size = new System.Drawing.Size(220, 18);
            this.labelTotal.TabIndex = 3;
            this.labelTotal.Text = "__Total wind load pressure w = we - wi";
            // 
            // labelInternalPressure
            // 
            this.labelInternalPressure.AutoSize = true;
            this.labelInternalPressure.BackColor = System.Drawing.SystemColors.Window;
            this.labelInternalPressure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelInternalPressure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInternalPressure.ForeColor = System.Drawing.Color.Black;
            this.labelInternalPressure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelInternalPressure.Location = new System.Drawing.Point(420, 145);
            this.labelInternalPressure.Name = "labelInternalPressure";
            this.labelInternalPressure.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelInternalPressure.Size = new System.Drawing.Size(116, 18);
            this.labelInternalPressure.TabIndex = 10;
            this.labelInternalPressure.Text = "__Internal Pressure";
            // 
            // labelExternalPressurePressure
            // 
            this.labelExternalPressurePressure.AutoSize = true;
            this.labelExternalPressurePressure.BackColor = System.Drawing.SystemColors.Window;
            this.labelExternalPressurePressure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelExternalPressurePressure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelExternalPressurePressure.ForeColor = System.Drawing.Color.Black;
            this.labelExternalPressurePressure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelExternalPressurePressure.Location = new System.Drawing.Point(101, 145);
            this.labelExternalPressurePressure.Name = "labelExternalPressurePressure";
            this.labelExternalPressurePressure.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelExternalPressurePressure.Size = new System.Drawing.Size(120, 18);
            this.labelExternalPressurePressure.TabIndex = 9;
            this.labelExternalPressurePressure.Text = "__External Pressure";
            // 
            // labelTotalWindLoadPressure
            // 
            this.labelTotalWindLoadPressure.AutoSize = true;
            this.labelTotalWindLoadPressure.BackColor = System.Drawing.SystemColors.Window;
            this.labelTotalWindLoadPressure.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelTotalWindLoadPressure.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelTotalWindLoadPressure.ForeColor = System.Drawing.Color.Black;
            this.labelTotalWindLoadPressure.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelTotalWindLoadPressure.Location = new System.Drawing.Point(186, 270);
            this.labelTotalWindLoadPressure.Name = "labelTotalWindLoadPressure";
            this.labelTotalWindLoadPressure.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelTotalWindLoadPressure.Size = new System.Drawing.Size(220, 18);
            this.labelTotalWindLoadPressure.TabIndex = 8;
            this.labelTotalWindLoadPressure.Text = "__Total wind load pressure w = we - wi";
            // 
            // labelInternalPressure1
            // 
            this.labelInternalPressure1.AutoSize = true;
            this.labelInternalPressure1.BackColor = System.Drawing.SystemColors.Window;
            this.labelInternalPressure1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelInternalPressure1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelInternalPressure1.ForeColor = System.Drawing.Color.Black;
            this.labelInternalPressure1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelInternalPressure1.Location = new System.Drawing.Point(335, 220);
            this.labelInternalPressure1.Name = "labelInternalPressure1";
            this.labelInternalPressure1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelInternalPressure1.Size = new System.Drawing.Size(149, 18);
            this.labelInternalPressure1.TabIndex = 7;
            this.labelInternalPressure1.Text = "__Internal Pressure wi (+)";
            // 
            // labelNegativePressure2
            // 
            this.labelNegativePressure2.AutoSize = true;
            this.labelNegativePressure2.BackColor = System.Drawing.SystemColors.Window;
            this.labelNegativePressure2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelNegativePressure2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelNegativePressure2.ForeColor = System.Drawing.Color.Black;
            this.labelNegativePressure2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelNegativePressure2.Location = new System.Drawing.Point(101, 220);
            this.labelNegativePressure2.Name = "labelNegativePressure2";
            this.labelNegativePressure2.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelNegativePressure2.Size = new System.Drawing.Size(157, 18);
            this.labelNegativePressure2.TabIndex = 6;
            this.labelNegativePressure2.Text = "__Negative Pressure we (-)";
            // 
            // labelPositivePressure1
            // 
            this.labelPositivePressure1.AutoSize = true;
            this.labelPositivePressure1.BackColor = System.Drawing.SystemColors.Window;
            this.labelPositivePressure1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelPositivePressure1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelPositivePressure1.ForeColor = System.Drawing.Color.Black;
            this.labelPositivePressure1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelPositivePressure1.Location = new System.Drawing.Point(101, 60);
            this.labelPositivePressure1.Name = "labelPositivePressure1";
            this.labelPositivePressure1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelPositivePressure1.Size = new System.Drawing.Size(154, 18);
            this.labelPositivePressure1.TabIndex = 5;
            this.labelPositivePressure1.Text = "__Positive Pressure we (+)";
            // 
            // labelNegativePressure1
            // 
            this.labelNegativePressure1.AutoSize = true;
            this.labelNegativePressure1.BackColor = System.Drawing.SystemColors.Window;
            this.labelNegativePressure1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.labelNegativePressure1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
            this.labelNegativePressure1.ForeColor = System.Drawing.Color.Black;
            this.labelNegativePressure1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelNegativePressure1.Location = new System.Drawing.Point(335, 60);
            this.labelNegativePressure1.Name = "labelNegativePressure1";
            this.labelNegativePressure1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 1);
            this.labelNegativePressure1.Size = new System.Drawing.Size(153, 18);
            this.labelNegativePressure1.TabIndex = 4;
            this.labelNegativePressure1.Text = "__Negative Pressure wi (-)";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(89, 16);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(466, 282);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 2;
            this.pictureBox1.TabStop = false;
            // 
            // velranexGroupBoxVManual
            // 
            this.velranexGroupBoxVManual.Controls.Add(this.tableLayoutPanel2);
            this.velranexGroupBoxVManual.BackColor = System.Drawing.SystemColors.Window;
            this.velranexGroupBoxVManual.Location = new System.Drawing.Point(7, 0);
            this.velranexGroupBoxVManual.Margin = new System.Windows.Forms.Padding(7, 0, 0, 3);
            this.velranexGroupBoxVManual.Name = "velranexGroupBoxVManual";
            this.velranexGroupBoxVManual.Size = new System.Drawing.Size(636, 185);
            this.velranexGroupBoxVManual.TabIndex = 1;
            this.velranexGroupBoxVManual.TabStop = false;
            this.velranexGroupBoxVManual.Text = "__Manual Settings";
            // 
            // tableLayoutPanel2
            // 
            this.tableLayoutPanel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tableLayoutPanel2.ColumnCount = 2;
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 96F));
            this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 4F));
            this.tableLayoutPanel2.Controls.Add(this.btnAdd, 1, 0);
            this.tableLayoutPanel2.Controls.Add(this.velranexDataGridViewManual, 0, 0);
            this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel2.Location = new System.Drawing.Point(3, 16);
            this.tableLayoutPanel2.Name = "tableLayoutPanel2";
            this.tableLayoutPanel2.RowCount = 1;
            this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel2.Size = new System.Drawing.Size(630, 166);
            this.tableLayoutPanel2.TabIndex = 17;
            // 
            // btnAdd
            // 
            this.btnAdd.Dock = System.Windows.Forms.DockStyle.Top;
            this.btnAdd.Location = new System.Drawing.Point(604, 3);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(23, 23);
            this.btnAdd.TabIndex = 0;
            this.btnAdd.Text = "+";
            this.btnAdd.UseVisualStyleBackColor = true;
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // velranexDataGridViewManual
            // 
            this.velranexDataGridViewManual.AllowUserToResizeRows = false;
            this.velranexDataGridViewManual.AutoGenerateColumns = false;
            this.velranexDataGridViewManual.BackColor = System.Drawing.SystemColors.Window;
            this.velranexDataGridViewManual.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.velranexDataGridViewManual.BackgroundColor = System.Drawing.SystemColors.Window;
            this.velranexDataGridViewManual.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.velranexDataGridViewManual.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.velranexDataGridViewManual.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.velranexDataGridViewManual.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.velranexDataGridViewManual.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.velranexDataGridViewManual.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnNameDataGridViewTextBoxColumn1,
            this.InternalPressure,
            this.ExternalPressure,
            this.TotalPressure});
            this.velranexDataGridViewManual.DataMember = "TableManual";
            this.velranexDataGridViewManual.DataSource = this.dataSetManual;
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.velranexDataGridViewManual.DefaultCellStyle = dataGridViewCellStyle2;
            this.velranexDataGridViewManual.Dock = System.Windows.Forms.DockStyle.Fill;
            this.velranexDataGridViewManual.GridColor = System.Drawing.SystemColors.WindowText;
            this.velranexDataGridViewManual.Location = new System.Drawing.Point(3, 3);
            this.velranexDataGridViewManual.MinimumSize = new System.Drawing.Size(50, 50);
            this.velranexDataGridViewManual.Name = "velranexDataGridViewManual";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.velranexDataGridViewManual.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.velranexDataGridViewManual.RowHeadersVisible = false;
            this.velranexDataGridViewManual.RowHeadersWidth = 20;
            this.velranexDataGridViewManual.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.velranexDataGridViewManual.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.velranexDataGridViewManual.Size = new System.Drawing.Size(598, 163);
            this.velranexDataGridViewManual.TabIndex = 16;
            this.velranexDataGridViewManual.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.velranexDataGridViewManual_CellEndEdit);
            this.velranexDataGridViewManual.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.velranexDataGridViewManual_DataError);
            // 
            // columnNameDataGridViewTextBoxColumn1
            // 
            this.columnNameDataGridViewTextBoxColumn1.DataPropertyName = "ColumnName";
            this.columnNameDataGridViewTextBoxColumn1.HeaderText = "Description";
            this.columnNameDataGridViewTextBoxColumn1.MaxInputLength = 20;
            this.columnNameDataGridViewTextBoxColumn1.Name = "columnNameDataGridViewTextBoxColumn1";
            // 
            // InternalPressure
            // 
            this.InternalPressure.DataPropertyName = "InternalPressure";
            dataGridViewCellStyle4.Format = "N2";
            dataGridViewCellStyle4.NullValue = null;
            this.InternalPressure.DefaultCellStyle = dataGridViewCellStyle4;
            this.InternalPressure.HeaderText = "Int. pressure [kN/m2]";
            this.InternalPressure.Name = "InternalPressure";
            // 
            // ExternalPressure
            // 
            this.ExternalPressure.DataPropertyName = "ExternalPressure";
            dataGridViewCellStyle5.Format = "N2";
            dataGridViewCellStyle5.NullValue = null;
            this.ExternalPressure.DefaultCellStyle = dataGridViewCellStyle5;
            this.ExternalPressure.HeaderText = "Ext. pressure [kN/m2]";
            this.ExternalPressure.Name = "ExternalPressure";
            // 
            // TotalPressure
            // 
            this.TotalPressure.DataPropertyName = "TotalPressure";
            dataGridViewCellStyle6.Format = "N2";
            dataGridViewCellStyle6.NullValue = null;
            this.TotalPressure.DefaultCellStyle = dataGridViewCellStyle6;
            this.TotalPressure.HeaderText = "Tot. pressure [kN/m2]";
            this.TotalPressure.Name = "TotalPressure";
            this.TotalPressure.ReadOnly = true;
            // 
            // dataSetManual
            // 
            this.dataSetManual.DataSetName = "NewDataSet";
            this.dataSetManual.Locale = new System.Globalization.CultureInfo("");
            this.dataSetManual.Tables.AddRange(new System.Data.DataTable[] {
            this.dataTable1});
            // 
            // dataTable1
            // 
            this.dataTable1.Columns.AddRange(new System.Data.DataColumn[] {
            this.dataColumnName,
            this.dataColumnInternalPressure,
            this.dataColumnExternalPressure,
            this.dataColumnTotalPressure});
            this.dataTable1.Locale = new System.Globalization.CultureInfo("");
            this.dataTable1.TableName = "TableManual";
            // 
            // dataColumnName
            // 
            this.dataColumnName.Caption = "__Name";
            this.dataColumnName.ColumnName = "ColumnName";
            // 
            // dataColumnInternalPressure
            // 
            this.dataColumnInternalPressure.ColumnName = "InternalPressure";
            // 
            // dataColumnExternalPressure
            // 
            this.dataColumnExternalPressure.ColumnName = "ExternalPressure";
            // 
            // dataColumnTotalPressure
            // 
            this.dataColumnTotalPressure.ColumnName = "TotalPressure";
            // 
            // DLG_ManualWindAndSnowSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.Controls.Add(this.tabControl);
            this.Name = "DLG_ManualWindAndSnowSettings";
            this.Size = new System.Drawing.Size(657, 540);

            this.Load += new System.EventHandler(this.OnLoad);
            this.tabControl.ResumeLayout(false);
            this.tbSnow.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.velranexGroupBoxLoadExplanation.ResumeLayout(false);
            this.velranexGroupBoxLoadExplanation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.velranexGroupBoxVManual.ResumeLayout(false);
            this.tableLayoutPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.velranexDataGridViewManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataSetManual)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dataTable1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private bool _initialized = false;
        HN_Translator _translator = null;
        private string m_variable_error_msg;
        private string m_variable_numeric_error_msg;
        private DLG_ManualSettings windSettings;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel2;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.TabControl tabControl;
        private System.Windows.Forms.TabPage tbWind;
        private System.Windows.Forms.TabPage tbSnow;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.GroupBox velranexGroupBoxVManual;
        private System.Data.DataSet dataSetManual;
        private System.Data.DataTable dataTable1;
        private System.Data.DataColumn dataColumnName;
        private System.Windows.Forms.DataGridView velranexDataGridViewManual;
        private System.Data.DataColumn dataColumnInternalPressure;
        private System.Data.DataColumn dataColumnExternalPressure;
        private System.Data.DataColumn dataColumnTotalPressure;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnNameDataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn InternalPressure;
        private System.Windows.Forms.DataGridViewTextBoxColumn ExternalPressure;
        private System.Windows.Forms.DataGridViewTextBoxColumn TotalPressure;
        private System.Windows.Forms.GroupBox velranexGroupBoxLoadExplanation;
        private System.Windows.Forms.Label labelTotal;
        private System.Windows.Forms.Label labelInternalPressure;
        private System.Windows.Forms.Label labelExternalPressurePressure;
        private System.Windows.Forms.Label labelTotalWindLoadPressure;
        private System.Windows.Forms.Label labelInternalPressure1;
        private System.Windows.Forms.Label labelNegativePressure2;
        private System.Windows.Forms.Label labelPositivePressure1;
        private System.Windows.Forms.Label labelNegativePressure1;
        private System.Windows.Forms.PictureBox pictureBox1;

        private void OnLoad(object sender, System.EventArgs e)
        {
            #region Translations
            if (_translator != null)
            {
                m_variable_error_msg = _translator.GetTranslation("VariableErrorMsg", m_variable_error_msg);
                m_variable_numeric_error_msg = _translator.GetTranslation("VariableErrorMsgManual", m_variable_error_msg);
                columnNameDataGridViewTextBoxColumn1.HeaderText = _translator.GetTranslation("ManualSettingsDescription", columnNameDataGridViewTextBoxColumn1.HeaderText);
                InternalPressure.HeaderText = _translator.GetTranslation("InternalPressure", InternalPressure.HeaderText);
                ExternalPressure.HeaderText = _translator.GetTranslation("ExternalPressure", ExternalPressure.HeaderText);
                TotalPressure.HeaderText = _translator.GetTranslation("TotalPressure", TotalPressure.HeaderText);
                velranexGroupBoxVManual.Text = _translator.GetTranslation("velranexGroupBoxV2ManualSettings", velranexGroupBoxVManual.Text);
                velranexGroupBoxLoadExplanation.Text = _translator.GetTranslation("velranexGroupBoxLoadExplanation", velranexGroupBoxLoadExplanation.Text);
                labelNegativePressure1.Text = _translator.GetTranslation("labelNegativePressure1", labelNegativePressure1.Text);
                labelPositivePressure1.Text = _translator.GetTranslation("labelPositivePressure1", labelPositivePressure1.Text);
                labelNegativePressure2.Text = _translator.GetTranslation("labelNegativePressure2", labelNegativePressure2.Text);
                labelInternalPressure1.Text = _translator.GetTranslation("labelInternalPressure1", labelInternalPressure1.Text);
                labelTotalWindLoadPressure.Text = _translator.GetTranslation("labelTotalWindLoadPressure", labelTotalWindLoadPressure.Text);
                labelExternalPressurePressure.Text = _translator.GetTranslation("labelExternalPressurePressure", labelExternalPressurePressure.Text);
                labelNegativePressure1.Text = _translator.GetTranslation("labelNegativePressure1", labelNegativePressure1.Text);
                labelInternalPressure.Text = _translator.GetTranslation("labelInternalPressure", labelInternalPressure.Text);
                labelTotal.Text = _translator.GetTranslation("labelTotal", labelTotal.Text);
                tbWind.Text = _translator.GetTranslation("manualTabWind", labelTotal.Text);
                tbSnow.Text = _translator.GetTranslation("manualTabSnow", labelTotal.Text);
            }
            #endregion
        }
    }
}
