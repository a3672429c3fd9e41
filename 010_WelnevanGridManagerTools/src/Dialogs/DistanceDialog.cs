/*
 * A popup dialog that edits one distance value. The constructor fills the text box from the given
 * distance, and each later value change in the box is copied into mDistance, which Distance
 * returns. Key releases in the box go to the base class's HandleKeyUp.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Welnevan.Math.LinearAlgebra;

namespace Welnevan.GridManager.Tools.Dialogs
{
	public partial class DistanceDialog : PopupDialogBase, IDistanceDialog
	{
		#region Properties /////////////////////////////////////////////////

		#endregion

		#region Construction /////////////////////////////////////////////////
		/// <summary>
		/// Stays true until the full constructor has filled the box, so changes raised during setup
		/// are ignored. The parameterless constructor never clears it, so a dialog built that way
		/// ignores every edit and Distance stays 0.
		/// </summary>
		private bool mInitializing = true;
		
		public DistanceDialog()
		{
			InitializeComponent();
		}

		public DistanceDialog( Vect2 pMousepos, Point pParentLocation, Size pParentSize, double pDistance )
			: base( pMousepos, pParentLocation, pParentSize )
		{
			InitializeComponent();

			tbDistance.DecimalPrecision = DefaultDecimalPrecision;
			mDistance = pDistance;
			tbDistance.DoubleValue = mDistance;

			mInitializing = false;

			Localize();
		}
		#endregion

		#region Localization /////////////////////////////////////////////////
		private void Localize()
		{
			this.Text = GridManagerLocalization.Distance;
			lbDistance.Text = GridManagerLocalization.Distance;
		}
		#endregion

		#region Event Handlers

		private void tbDistance_ValueChanged( object sender, EventArgs e )
		{
			if ( mInitializing ) { return; }
			// Only edits made after construction reach here; Distance reads nothing but this
			// field.
			mDistance = tbDistance.DoubleValue;
		}

		private void tbDistance_KeyUp( object sender, KeyEventArgs e )
		{
			HandleKeyUp( sender, e );
		}
		#endregion

		#region IDialog Members

		public double Distance
		{
			get { return mDistance; }
		}
		#endregion

		private double mDistance;
	}
}
