/*
 * Provides a captioned panel with no editable value for a variable node, implementing the variable
 * editor interface mostly through methods that do nothing. The constructor builds a single docked
 * group box and translates its caption, and it disposes the control if construction fails. Init,
 * RefreshNode, the enable methods and the save and load methods have empty bodies, and
 * DoValidation always accepts.
 */
namespace Velranex
{
	using System.ComponentModel;
	using System.Drawing;
	using System.Runtime.InteropServices;
	using System.Runtime.ExceptionServices;
	using System.Runtime.Versioning;
	using System.Security.Permissions;
	using System.Windows.Forms;
	using System.Xml.Serialization;
	
	public partial class Dlg_WU_RootVariable : UserControl, IDlg_WU_VariableExpr
	{
		private System.Windows.Forms.GroupBox gbRootVariable;

		private unsafe H_VariableExpression* m_pVariableExpression;

		private bool m_bCallRefreshNode;

		private System.ComponentModel.Container components;

		public Dlg_WU_RootVariable()
		{
			// constructionStep tracks construction progress. If anything throws before it reaches 2, the
			// finally block disposes the half-built control.
			int constructionStep = 0;
			try
			{
				// The group caption uses translation index 2, with the designer text "Undefined"
				// as the last argument.
				HN_Translation hN_Translation = new HN_Translation("WU_VLSTVAR");
				InitializeComponent();
				gbRootVariable.Text = hN_Translation.InitTranslateTransStatic(gbRootVariable, 2, gbRootVariable.Text);
				hN_Translation.InitEventOnTranslationControlsWU(Controls);
				if (hN_Translation != null)
				{
					constructionStep = 1;
					// The translation object is needed only to set the caption, so it is released
					// before construction completes.
					hN_Translation.Dispose();
				}
				constructionStep = 2;
			}
			finally
			{
				if (constructionStep < 2)
				{
					base.Dispose(true);
				}
			}
		}

		private void DisposeManagedResources()
		{
			IContainer iContainer = components;
			if (iContainer != null)
			{
				iContainer.Dispose();
			}
			DisposeUnmanagedResources();
		}

		private void DisposeUnmanagedResources()
		{
		}

		private void InitializeComponent()
		{
			gbRootVariable = new System.Windows.Forms.GroupBox();
			SuspendLayout();
			gbRootVariable.BackColor = Color.Transparent;
			gbRootVariable.Dock = System.Windows.Forms.DockStyle.Fill;
			gbRootVariable.Location = new Point(0, 0);
			gbRootVariable.Name = "gbRootVariable";
			gbRootVariable.Size = new Size(405, 325);
			gbRootVariable.TabIndex = 49;
			gbRootVariable.Text = "Undefined";
			ForeColor = SystemColors.WindowText;
			BackColor = SystemColors.Window;
			Controls.Add(gbRootVariable);
			MinimumSize = new Size(405, 325);
			Name = "Dlg_WU_RootVariable";
			Size = new Size(405, 325);
			ResumeLayout(false);
		}

		/// <summary>
		/// With disposing true the component container is released and base.Dispose(true) runs even
		/// if that throws; otherwise only the empty unmanaged hook runs.
		/// </summary>
		[HandleProcessCorruptedStateExceptions]
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				try
				{
					DisposeManagedResources();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			try
			{
				DisposeUnmanagedResources();
			}
			finally
			{
				base.Dispose(false);
			}
		}

		/// <summary>
		/// The pointer is not stored here, so GetVarExpr does not return what was passed in.
		/// </summary>
		public unsafe virtual void Init(H_VariableExpression* AVarExpr)
		{
		}

		public virtual void RefreshNode()
		{
		}

		public virtual void BeforeInitControlsFromObject()
		{
		}

		public virtual void AfterInitControlsFromObject()
		{
		}

		/// <summary>
		/// There are no input controls to check, so validation always succeeds.
		/// </summary>
		public virtual bool DoValidation()
		{
			return true;
		}

		public unsafe virtual H_VariableExpression* GetVarExpr()
		{
			return m_pVariableExpression;
		}

		public virtual void EnableData([MarshalAs(UnmanagedType.U1)] bool enable)
		{
		}

		public virtual void EnableDefaultData([MarshalAs(UnmanagedType.U1)] bool enable)
		{
		}

		public virtual void SaveControlsToObjects()
		{
		}

		public virtual void InitControlsFromObject()
		{
		}
	}
}
