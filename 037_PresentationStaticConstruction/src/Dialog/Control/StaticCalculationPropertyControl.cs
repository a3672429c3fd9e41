/*
 * Hosts a property grid placed near its owner's top-right corner. It stays hidden until ShowObject
 * first gives it an object. It follows the owner's Resize event to reposition and, when needed,
 * shrink itself.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Presentation.StaticConstruction.Dialog.Calculation;
using Presentation.Winforms.Translation;
using Kernel.StaticConstruction.FrameworkHelper;
using DevComponents.DotNetBar.Controls;
using DevComponents.DotNetBar;

namespace Presentation.StaticConstruction.Dialog.Control
{
	public class StaticCalculationPropertyControl : UserControl
	{
		#region Private Fields

		private StaticCalculation3DControl _owner;

		#endregion Private Fields

		#region Public Constructors

		public StaticCalculationPropertyControl(StaticCalculation3DControl owner)
		{
			this.InitializeComponent();

			this._owner = owner;
			this._owner.Resize += _owner_Resize;

			this.Hide();
		}

		#endregion Public Constructors


		#region Public Methods

		/// <summary>
		/// Off the UI thread, showing and assigning are marshalled together through Invoke, which
		/// waits for them; on the UI thread both happen directly.
		/// </summary>
		public void ShowObject(object obj)
		{
			if(!this.propertyGrid.InvokeRequired && !this.Visible)
				this.Show();

			if (this.propertyGrid.InvokeRequired)
			{
				this.propertyGrid.Invoke((MethodInvoker)delegate { if (!this.Visible) this.Show(); this.propertyGrid.SelectedObject = obj; });
			}
			else
			{
				this.propertyGrid.SelectedObject = obj;
			}
		}

		#endregion Public Methods



		#region Protected Methods

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion Protected Methods



		#region Private Methods

		private void InitializeComponent()
		{
			this.propertyGrid = new DevComponents.DotNetBar.AdvPropertyGrid();
			((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// propertyGrid
			// 
			this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid.GridLinesColor = System.Drawing.Color.WhiteSmoke;
			this.propertyGrid.Location = new System.Drawing.Point(3, 3);
			this.propertyGrid.Margin = new System.Windows.Forms.Padding(0);
			this.propertyGrid.Name = "propertyGrid";
			this.propertyGrid.Size = new System.Drawing.Size(170, 300);
			this.propertyGrid.TabIndex = 0;
			// 
			// StaticCalculationPropertyControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
			this.BackColor = System.Drawing.SystemColors.Window;
			this.Controls.Add(this.propertyGrid);
			this.Margin = new System.Windows.Forms.Padding(0);
			this.MinimumSize = new System.Drawing.Size(100, 60);
			this.Name = "StaticCalculationPropertyControl";
			this.Padding = new System.Windows.Forms.Padding(3);
			this.Size = new System.Drawing.Size(176, 306);
			((System.ComponentModel.ISupportInitialize)(this.propertyGrid)).EndInit();
			this.ResumeLayout(false);

		}

		private IContainer components;
		private AdvPropertyGrid propertyGrid;

		/// <summary>
		/// Keeps a 20 px gap from the owner's right and top edges. Where that gap doesn't fit, the
		/// control takes the owner's full size on that axis at position 0. For example, an owner of
		/// 300×200 and this control at 176×306 give x = 104, height 200 and y = 0.
		/// </summary>
		private void _owner_Resize(object sender, System.EventArgs e)
		{
			int horiSpace = _owner.Width - this.Width - 20;
			if (horiSpace < 0)
			{
				this.Width += horiSpace + 20;
				horiSpace = 0;
			}

			int vertSpace = _owner.Height - this.Height - 20;
			if (vertSpace < 0)
			{
				this.Height += vertSpace + 20;
				vertSpace = 0;
			}
			else
				vertSpace = 20;

			this.Location = new Point(horiSpace, vertSpace);
		}

		#endregion Private Methods
	}
}
