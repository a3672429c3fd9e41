/*
 * Angle picking tool for curved grid polygon groups whose behaviour comes from
 * AnglePickerDialogCapableTool; its only override, for right-button-up, does nothing beyond
 * calling the base.
 */
using System.Windows.Forms;
using Welnevan.Commands;
using Welnevan.GridManager;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Structure.GridManager;
using RenviRen.Structure.GridManager.GridObjects;
using VisualDrawing;

namespace Presentation.Winforms.Framework.Tools.GridManager.Tools
{
	public class PickAngleTool : AnglePickerDialogCapableTool
	{
		#region Constructors, Destructor

		public PickAngleTool(RenviRenCurvedGpGroup pGpGroup, CommandStack pCommandStack)
			: base(pGpGroup, pCommandStack)
		{
		}
		#endregion

		#region Event Handler

		public override void OnRightButtonUp(Vect2 pMousepos)
		{
			base.OnRightButtonUp(pMousepos);
		}

		#endregion

	}
}
