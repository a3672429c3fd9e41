using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Welnevan.AppFwExt.Workflow;

namespace Welnevan.UIControls
{
	/// <summary>
	/// Radio button shown as a button that represents a workflow phase.
	/// </summary>
	public class PhaseAccordionButton : RadioButton, IPhaseAccordionButton
	{
		/// <summary>
		/// Workflow phase this button stands for.
		/// </summary>
		private Phase _phase;
		private System.ComponentModel.IContainer components;
		#region Public Components
		public Phase Phase
		{
			get
			{
				return _phase;
			}

			set
			{
				_phase = value;
			}
		}
		#endregion
		#region Constructor
		public PhaseAccordionButton()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			// Button appearance makes the radio button look like a toggle button while keeping the
			// radio group behaviour.
			this.Appearance = Appearance.Button;
		}

		public PhaseAccordionButton( System.ComponentModel.IContainer container )
		{
			///
			/// Required for Windows.Forms Class Composition Designer support
			///
			container.Add( this );
			InitializeComponent();
			this.Appearance = Appearance.Button;
		}
		#endregion
		#region Implementation IPhaseAccordionButton
		/// <summary>
		/// Maps onto Checked, so selecting one button clears its radio siblings in the same parent.
		/// </summary>
		public bool Selected {
			get 
			{
				return this.Checked;
			}
			set 
			{
				this.Checked = value;
			}
		}
		
		#region Implementation IControlHost
		/// <summary>
		/// Explicit implementations forward the interface members to the inherited control members.
		/// </summary>
		event EventHandler IPhaseAccordionButton.Click
		{
			add { this.Click += value; }
			remove { this.Click -= value; }
		}
		
		bool IPhaseAccordionButton.Enabled
		{
			get { return this.Enabled; }
			set { this.Enabled = value; }
		}
		#endregion

		int IPhaseAccordionButton.Height
		{
			get { return this.Height; }
			set { this.Height = value; }
		}

		int IPhaseAccordionButton.Width
		{
			get { return this.Width; }
			set { this.Width = value; }
		}

		Point IPhaseAccordionButton.Location
		{
			get { return this.Location; }
			set { this.Location = value; }
		}

		/// <summary>
		/// Gives interface users the underlying control for adding to a parent.
		/// </summary>
		public Control AsControl()
		{
			return this;
		}
		#endregion
		#region Clean up
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null ) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
