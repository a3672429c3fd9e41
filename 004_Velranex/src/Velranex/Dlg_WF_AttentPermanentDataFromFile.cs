/*
 * A Windows Forms dialog with a duplicate-data check box, a "..." button wired to
 * btn_LoadFile_Click, a two-column grid of data codes and errors, and a quit button that closes
 * the form. InitializeComponent creates the controls, anchors them so the grid stretches with the
 * form, and sets the grid to programmatic editing only, with both columns read-only.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;

namespace Velranex
{
	/// <summary>
	/// Liste der für die Option "Datenbestandswechsel für konstante Daten aus Datei" verwendeten Datencodes mit Fehler:
	/// </summary>
	public partial class Dlg_WF_AttentPermanentDataFromFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.CheckBox cb_DuplicateData;
		private System.Windows.Forms.Button btn_LoadFile;
		private System.Windows.Forms.Button btn_Close;
		private System.Windows.Forms.DataGridView dataGridView_Errors;

		/// <summary>
		/// Designer container, released only on explicit disposal.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private HN_Manager m_Manager = null;
		private VELRANEX_pt_type m_CurrentObjectType;

        /// <summary>
        /// Message texts held by the form; neither the constructor nor InitializeComponent sets
        /// them.
        /// </summary>
        private string notAllowedCharacter;
        private string inputDoesNotExist;
        private string outputDoesNotExist;
        private string databaseAccessError;
        private string error;
        private string database;
        private string opengingFileError;
        private string outputExistsInFile;
        private string errorsDetected;
        private string loadFileError;
        private string badIDCondition;
        private string inputGetted;
        private string databaseError;
        private string badIDConditionOutput;
        private string errorOpeningDB;
        private string databaseStore;
        private string invalidCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn DataCode;
        private System.Windows.Forms.DataGridViewTextBoxColumn Errors;
        private System.Windows.Forms.Label label_SelectFile;

		public Dlg_WF_AttentPermanentDataFromFile()
		{
            //
            // Erforderlich für Windows Form-Designer-Unterstützung
            //
            InitializeComponent();
        }

		/// <summary>
		/// Die verwendeten Ressourcen bereinigen.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Managed components are released only when disposing is true; base.Dispose runs in
			// both cases.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        #region Vom Windows Form-Designer generierter Code
		/// <summary>
		/// Erforderliche Methode für die Designerunterstützung. 
		/// Der Inhalt dieser Methode darf nicht mit dem Code-Editor geändert werden.
		/// </summary>
		private void InitializeComponent()
		{
            this.cb_DuplicateData = new System.Windows.Forms.CheckBox();
            this.btn_LoadFile = new System.Windows.Forms.Button();
            this.btn_Close = new System.Windows.Forms.Button();
            this.dataGridView_Errors = new System.Windows.Forms.DataGridView();
            this.DataCode = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Errors = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.label_SelectFile = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Errors)).BeginInit();
            this.SuspendLayout();
            // 
            // cb_DuplicateData
            // 
            this.cb_DuplicateData.AutoSize = true;
            this.cb_DuplicateData.Location = new System.Drawing.Point(10, 13);
            this.cb_DuplicateData.Name = "cb_DuplicateData";
            this.cb_DuplicateData.Size = new System.Drawing.Size(101, 17);
            this.cb_DuplicateData.TabIndex = 3;
            this.cb_DuplicateData.Text = "_Duplicate data";
            this.cb_DuplicateData.UseVisualStyleBackColor = true;
            // 
            // btn_LoadFile
            // 
            this.btn_LoadFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_LoadFile.Location = new System.Drawing.Point(324, 9);
            this.btn_LoadFile.Name = "btn_LoadFile";
            this.btn_LoadFile.Size = new System.Drawing.Size(23, 23);
            this.btn_LoadFile.TabIndex = 4;
            this.btn_LoadFile.Text = "...";
            this.btn_LoadFile.UseVisualStyleBackColor = true;
            this.btn_LoadFile.Click += new System.EventHandler(this.btn_LoadFile_Click);
            // 
            // btn_Close
            // 
            this.btn_Close.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Close.Location = new System.Drawing.Point(272, 191);
            this.btn_Close.Name = "btn_Close";
            this.btn_Close.Size = new System.Drawing.Size(75, 23);
            this.btn_Close.TabIndex = 5;
            this.btn_Close.Text = "_Quit";
            this.btn_Close.UseVisualStyleBackColor = true;
            this.btn_Close.Click += new System.EventHandler(this.btn_Close_Click);
            // 
            // dataGridView_Errors
            // 
            this.dataGridView_Errors.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dataGridView_Errors.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridView_Errors.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.dataGridView_Errors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView_Errors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.DataCode,
            this.Errors});
            this.dataGridView_Errors.EditMode = System.Windows.Forms.DataGridViewEditMode.EditProgrammatically;
            this.dataGridView_Errors.Location = new System.Drawing.Point(12, 38);
            this.dataGridView_Errors.Name = "dataGridView_Errors";
            this.dataGridView_Errors.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView_Errors.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView_Errors.Size = new System.Drawing.Size(335, 147);
            this.dataGridView_Errors.TabIndex = 6;
            // 
            // DataCode
            // 
            this.DataCode.HeaderText = "_Data code";
            this.DataCode.Name = "DataCode";
            this.DataCode.ReadOnly = true;
            // 
            // Errors
            // 
            this.Errors.HeaderText = "_Error";
            this.Errors.Name = "Errors";
            this.Errors.ReadOnly = true;
            // 
            // label_SelectFile
            // 
            this.label_SelectFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label_SelectFile.Location = new System.Drawing.Point(189, 14);
            this.label_SelectFile.Name = "label_SelectFile";
            this.label_SelectFile.Size = new System.Drawing.Size(124, 16);
            this.label_SelectFile.TabIndex = 7;
            this.label_SelectFile.Text = "_Select a file :";
            this.label_SelectFile.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // Dlg_WF_AttentPermanentDataFromFile
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 226);
            this.Controls.Add(this.label_SelectFile);
            this.Controls.Add(this.dataGridView_Errors);
            this.Controls.Add(this.btn_Close);
            this.Controls.Add(this.btn_LoadFile);
            this.Controls.Add(this.cb_DuplicateData);
            this.Name = "Dlg_WF_AttentPermanentDataFromFile";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "_Change database IDs from a file";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView_Errors)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion

        private void btn_Close_Click(object sender, EventArgs e)
        {
            // Closes the form; when it was shown with ShowDialog, Close hides it rather than
            // disposing it, so the caller still has to dispose it.
            this.Close();
        }

    }
}
