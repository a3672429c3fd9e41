/*
 * Small popup dialog in which the user types a bay thickness, read back through Thickness once it
 * closes with OK.
 */
using System;
using System.Windows.Forms;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Common;
using RenviRen.Common.Controls;
using RenviRen.Structure.GridManager.GridObjects;

namespace Presentation.Winforms.Framework.Tools.GridManager.Tools
{
	public class InsertBayDialog : PopupDialogBase
	{
		#region Members

		//The IContainer is used to release resources.
		private System.ComponentModel.IContainer components;
		private DelayedLimitedTextBoxX tbThickness;
		#endregion

		#region Properties

		/// <summary>
		/// Returns the text box's current numeric value, which the curved handle menu passes to the
		/// unlocked insert-bay command.
		/// </summary>
		public double Thickness
		{
			get
			{
				return tbThickness.DoubleValue;
			}
		}
		#endregion

		#region Constructors, Destructor

		public InsertBayDialog()
		{
			InitializeComponent();
		}

		/// <param name="pInitialThickness">The thickness is initialized with this value. Initially, one of the adjacent bay handles should
		/// be given so that a initial value is given.
		/// </param>
		public InsertBayDialog(Vect2 pMousepos, System.Drawing.Point pParentLocation, System.Drawing.Size pParentSize, double pInitialThickness)
			: base(pMousepos, pParentLocation, pParentSize, null)
		{
			//Required for Windows Form Designer support
			InitializeComponent();

			//Initialize Thickness:
			tbThickness.DoubleValue = pInitialThickness;

			//Translate labels:
			Text = FrameworkLocalization.Instance["Thickness"];
			btnOk.Text = FrameworkLocalization.Instance["Ok"];
		}

		/// <summary>
		/// Disposes the designer container, which owns the text box, before base disposal.
		/// </summary>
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
		/// Limits input to non-integer values from 10 to 20000, starting at 10, and routes key-up
		/// events to tbThickness_KeyUp.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.tbThickness = new DelayedLimitedTextBoxX(this.components);
			this.SuspendLayout();
			//
			// btnOk
			//
			this.btnOk.Location = new System.Drawing.Point(66, 2);
			//
			// tbThickness
			//
			this.tbThickness.Border.Class = "TextBoxBorder";
			this.tbThickness.DefaultValue = 0d;
			this.tbThickness.DoubleValue = 10d;
			this.tbThickness.EqualityCheck = true;
			this.tbThickness.IntValue = 10;
			this.tbThickness.Location = new System.Drawing.Point(3, 4);
			this.tbThickness.MaxValue = 20000d;
			this.tbThickness.MinValue = 10d;
			this.tbThickness.Name = "tbThickness";
			this.tbThickness.OnlyInteger = false;
			this.tbThickness.Size = new System.Drawing.Size(57, 20);
			this.tbThickness.TabIndex = 26;
			this.tbThickness.Text = "10";
			this.tbThickness.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
			this.tbThickness.Timeout = 1000;
			this.tbThickness.KeyUp += new System.Windows.Forms.KeyEventHandler(this.tbThickness_KeyUp);
			//
			// InsertBayDialog
			//
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(123, 29);
			this.Controls.Add(this.tbThickness);
			this.Name = "InsertBayDialog";
			this.Text = "Thickness";
			this.Activated += new System.EventHandler(this.InsertBayDialog_Activated);
			this.Controls.SetChildIndex(this.btnOk, 0);
			this.Controls.SetChildIndex(this.tbThickness, 0);
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Implementation

		#region Event Handlers

		#region private void InsertBayDialog_Activated(object sender, System.EventArgs e)
		/// <summary>
		/// Focus and full selection on activation let the first keystroke replace the initial
		/// thickness.
		/// </summary>
		private void InsertBayDialog_Activated(object sender, System.EventArgs e)
		{
			tbThickness.Focus();
			tbThickness.SelectAll();
		}
		#endregion

		#region tbThickness_KeyUp(Object sender, System.Windows.Forms.KeyEventArgs e)
		/// <summary>
		/// Forwards every key-up to the base class, so the dialog's key behaviour lives in
		/// PopupDialogBase.
		/// </summary>
		private void tbThickness_KeyUp(Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			base.HandleKeyUp(sender, e);
		}
		#endregion

		#endregion

		#endregion
	}
}
