/*
 * Rotates drawing elements and their DXF entities through SynchronisedTransformCommand. It either
 * wraps a RotateElementsCommand or builds a rotation matrix about an origin by the given angle;
 * copyElements is passed on.
 */
using System.Collections.Generic;
using GdiDrawingControl.CadDrawing.Commands;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;

namespace VisualDrawing.CADInterop.Commands
{
	public class SynchronisedRotateCommand : SynchronisedTransformCommand
	{
		public SynchronisedRotateCommand(DxfSynchronizer synchronizer, RotateElementsCommand originalCommand)
			: base(synchronizer, originalCommand)
		{

		}

		public SynchronisedRotateCommand(DxfSynchronizer synchronizer, List<VisualDrawingElement> elements, Vect2 origin, double angle, bool copyElements = false)
			: base(synchronizer, elements, Matrix3x3.CreateRotation(ref origin, angle), copyElements)
		{
			
		}
	}
}
