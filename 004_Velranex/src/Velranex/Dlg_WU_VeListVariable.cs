/*
 * User control that edits a list-type variable through a single name box. Init stores the native
 * expression pointer, and GetVarVeListDef reinterprets that pointer as a list definition. Typing
 * in the name box calls RefreshNode, which redraws the variables node of the embedded job form.
 * That refresh only happens between AfterInitControlsFromObject and the next
 * BeforeInitControlsFromObject. The captions are translated once, in the constructor.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace Velranex
{
	public partial class Dlg_WU_VeListVariable : UserControl,IDlg_WU_VariableExpr
	{
		private System.Windows.Forms.TextBox tbName;
		private System.Windows.Forms.Label lblName;
		private System.Windows.Forms.GroupBox gbListOfVariables;

		private unsafe H_VariableExpression * m_pVariableExpression;

		/// <summary>
		/// Starts false, so text changes made before AfterInitControlsFromObject trigger no
		/// refresh.
		/// </summary>
		private bool m_bCallRefreshNode;

		private System.ComponentModel.Container components = null;

		public Dlg_WU_VeListVariable() {

			// Text indices 0 and 1 map to the label and the group box. The translation object is
			// disposed once the captions and events are set.
			HN_Translation translation= new HN_Translation("WU_VLSTVAR");

			InitializeComponent();

			lblName.Text = translation.InitTranslateTransStatic(lblName, 0, lblName.Text);
			gbListOfVariables.Text= translation.InitTranslateTransStatic(
				gbListOfVariables,1,gbListOfVariables.Text);

			translation.InitEventOnTranslationControlsWU(this.Controls);

			((IDisposable)translation).Dispose();
		}

        /// <summary>
        /// This is a plain pointer cast with no type check. It relies on Init having received a
        /// list-definition expression.
        /// </summary>
        public unsafe H_VariableVeListDefinition* GetVarVeListDef() {
            return ((H_VariableVeListDefinition*)(GetVarExpr()));
        }
        
        /// <summary>
        /// This disables the whole control, while EnableData below affects only the name box.
        /// </summary>
        public virtual void EnableDefaultData(
                [MarshalAs(UnmanagedType.U1)] bool enable) {

            Enabled = enable;
        }

        public virtual void EnableData(
            [MarshalAs(UnmanagedType.U1)] bool enable) {
             
            tbName.Enabled = enable;
        }


        public virtual unsafe void Init(H_VariableExpression * AVarExpr) {

            m_pVariableExpression = AVarExpr;            
        }

        /// <summary>
        /// This casts the main manager's embedded form to Dlg_WU_Job, so it assumes a job form is
        /// currently embedded.
        /// </summary>
        public virtual void RefreshNode() {
            if (m_bCallRefreshNode) {
                ((Dlg_WU_Job)Dlg_WF_Main.Manager.EmbededForm).RefreshVariablesNode();
            }
        }

        /// <summary>
        /// The Before and After calls bracket programmatic filling of the controls, so those writes
        /// to tbName don't cause refreshes.
        /// </summary>
        public virtual void BeforeInitControlsFromObject() {
            m_bCallRefreshNode = false;
        }

        public virtual void AfterInitControlsFromObject() {
            m_bCallRefreshNode = true;
        }

        [return:MarshalAs(UnmanagedType.U1)]
        public virtual bool DoValidation() {

            return true;
        }

        public virtual unsafe H_VariableExpression * GetVarExpr() {
            return m_pVariableExpression;
        }

		[System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
		protected override void Dispose( [MarshalAs(UnmanagedType.U1)]
				bool disposing ) {
			// The components container is released only on explicit disposal. The base class
			// disposes in both cases.
			if( disposing ) {
				Dispose_uv();
			} else {
				Dispose_uv_();
			}
			base.Dispose( disposing );
		}

		private void Dispose_uv() {
			if(components != null)
				components.Dispose();

			Dispose_uv_();
		}

		private void Dispose_uv_() {
		}

		#region Diese Methode bitte nicht mit dem Code-Editor ändern

		private void InitializeComponent() {
			this.tbName = new System.Windows.Forms.TextBox();
			this.lblName = new System.Windows.Forms.Label();
			this.gbListOfVariables = new System.Windows.Forms.GroupBox();
			this.gbListOfVariables.SuspendLayout();
			this.SuspendLayout();
			// 
			// tbName
			// 
			this.tbName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right));
			this.tbName.BackColor = System.Drawing.SystemColors.Window;
			this.tbName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbName.Location = new System.Drawing.Point(106, 22);
			this.tbName.MinimumSize = new System.Drawing.Size(4, 20);
			this.tbName.Name = "tbName";
			this.tbName.Size = new System.Drawing.Size(273, 20);
			this.tbName.TabIndex = 1;
			this.tbName.WordWrap = false;
			this.tbName.TextChanged += new System.EventHandler(this.tbName_TextChanged);
			// 
			// lblName
			// 
			this.lblName.BackColor = System.Drawing.SystemColors.Window;
			this.lblName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.lblName.Location = new System.Drawing.Point(8, 24);
			this.lblName.Name = "lblName";
			this.lblName.Size = new System.Drawing.Size(95, 15);
			this.lblName.TabIndex = 26;
			this.lblName.Text = "Name :";
			// 
			// gbListOfVariables
			// 
			this.gbListOfVariables.BackColor = System.Drawing.Color.Transparent;
			this.gbListOfVariables.Controls.Add(this.lblName);
			this.gbListOfVariables.Controls.Add(this.tbName);
			this.gbListOfVariables.Dock = System.Windows.Forms.DockStyle.Fill;
			this.gbListOfVariables.Location = new System.Drawing.Point(0, 0);
			this.gbListOfVariables.Name = "gbListOfVariables";
			this.gbListOfVariables.Size = new System.Drawing.Size(390, 260);
			this.gbListOfVariables.TabIndex = 29;
			this.gbListOfVariables.TabStop = false;
			this.gbListOfVariables.Text = "List of variables";
			// 
			// Dlg_WU_VeListVariable
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.gbListOfVariables);
			this.ForeColor = System.Drawing.SystemColors.WindowText;
			this.MinimumSize = new System.Drawing.Size(50, 50);
			this.Name = "Dlg_WU_VeListVariable";
			this.Size = new System.Drawing.Size(390, 260);
			this.Tag = "List of variables";
			this.gbListOfVariables.ResumeLayout(false);
			this.gbListOfVariables.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// This fires on every edit, including each single keystroke.
		/// </summary>
		private void tbName_TextChanged(object sender, System.EventArgs e) {
			RefreshNode();
		}


	}
}
