/*
 * Mirrors drawing elements and their DXF entities through SynchronisedTransformCommand. It either
 * wraps an existing MirrorElementsCommand or builds a mirror matrix from an origin and a
 * direction; copyElements is passed on unchanged.
 */
using System.Collections.Generic;
using GdiDrawingControl.CadDrawing.Commands;
using Welnevan.Math.LinearAlgebra;
using Vect2 = Welnevan.Math.LinearAlgebra.Vect2;
using VisualDrawing.Elements;

namespace VisualDrawing.CADInterop.Commands
{
	public class SynchronisedMirrorCommand : SynchronisedTransformCommand
	{
		public SynchronisedMirrorCommand(DxfSynchronizer synchronizer, MirrorElementsCommand originalCommand)
			: base(synchronizer, originalCommand)
		{

		}

		public SynchronisedMirrorCommand(DxfSynchronizer synchronizer, List<VisualDrawingElement> elements, Vect2 origin, Vect2 dir, bool copyElements = false)
			: base(synchronizer, elements, Matrix3x3.CreateMirror(origin, dir), copyElements)
		{
		}
	}
}
