/*
 * Small popup dialog in which the user types an angle, read back through Angle after it closes.
 */
using System;
using System.Windows.Forms;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Common.Controls;
using RenviRen.Common;
using RenviRen.Structure.GridManager.GridObjects;

namespace Presentation.Winforms.Framework.Tools.GridManager.Tools
{
	public class ChangeAngleDialog : PopupDialogBase
	{
		#region Fields
		//The IContainer is used to release resources.
		private System.ComponentModel.IContainer components;
		private DelayedLimitedTextBoxX tbAngle;
		#endregion

		#region Properties

		/// <summary>
		/// Reads the text box's current numeric value, so it reflects what was typed rather than
		/// only the initial angle.
		/// </summary>
		public double Angle
		{
			get
			{
				return tbAngle.DoubleValue;
			}
		}
		#endregion

		#region Constructors, Destructor

		public ChangeAngleDialog()
		{
			//Required for Windows Form Designer support
			InitializeComponent();
		}

		/// <summary>
		/// Overwrites the designer default of 30 with the caller's angle and applies localized
		/// captions; the parameterless constructor keeps 30 and the designer captions.
		/// </summary>
		public ChangeAngleDialog(Vect2 pMousepos, System.Drawing.Point pParentLocation, System.Drawing.Size pParentSize, double pInitialAngle)
			: base(pMousepos, pParentLocation, pParentSize, null)
		{
			//Required for Windows Form Designer support
			InitializeComponent();

			//Initialize Angle:
			tbAngle.DoubleValue = pInitialAngle;

			//Translate labels:
			Text = FrameworkLocalization.Instance["Angle"];
			btnOk.Text = FrameworkLocalization.Instance["Ok"];
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Sets the text box to accept non-integer values from 30 to 330, starting at 30 with a
		/// Timeout of 1000, and routes its key-up events to tbAngle_KeyUp.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tbAngle = new DelayedLimitedTextBoxX(this.components);
			this.SuspendLayout();
			//
			// btnOk
			//
			this.btnOk.Location = new System.Drawing.Point(71, 3);
			this.btnOk.Size = new System.Drawing.Size(44, 22);
			//
			// tbAngle
			//
			this.tbAngle.Border.Class = "TextBoxBorder";
			this.tbAngle.DefaultValue = 0d;
			this.tbAngle.DoubleValue = 30d;
			this.tbAngle.EqualityCheck = true;
			this.tbAngle.IntValue = 30;
			this.tbAngle.Location = new System.Drawing.Point(6, 5);
			this.tbAngle.MaxValue = 330d;
			this.tbAngle.MinValue = 30d;
			this.tbAngle.Name = "tbAngle";
			this.tbAngle.OnlyInteger = false;
			this.tbAngle.Size = new System.Drawing.Size(59, 20);
			this.tbAngle.TabIndex = 25;
			this.tbAngle.Text = "30";
			this.tbAngle.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbAngle.Timeout = 1000;
			this.tbAngle.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbAngle_KeyUp);
			//
			// ChangeAngleDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(123, 30);
			this.Controls.Add(this.tbAngle);
			this.Name = "ChangeAngleDialog";
			this.Text = "Angle";
			this.Activated += new System.EventHandler(this.ChangeAngleDialog_Activated);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.tbAngle, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region Event Handlers

		#region private void ChangeAngleDialog_Activated(object sender, System.EventArgs e)
		/// <summary>
		/// Focusing and selecting all text on activation lets the first keystroke replace the
		/// initial angle.
		/// </summary>
		private void ChangeAngleDialog_Activated(object sender, System.EventArgs e)
		{
			tbAngle.Focus();
			tbAngle.SelectAll();
		}
        #endregion

        #region private void tbAngle_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        /// <summary>
        /// Forwards every key-up to the base class, so the dialog's key behaviour lives in
        /// PopupDialogBase.
        /// </summary>
        private void tbAngle_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
			base.HandleKeyUp(sender, e);
        }
		#endregion

		#endregion
	}
}
