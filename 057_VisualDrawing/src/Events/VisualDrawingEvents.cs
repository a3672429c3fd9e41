/*
 * Delegate types for events about an element, about a layer identified by its Guid, and about an
 * element change that carries the transform applied to it.
 */
using System;
using VisualDrawing.Elements;
using Welnevan.Math.LinearAlgebra;

namespace VisualDrawing.Events
{
	public delegate void VisualElementEventHandler(VisualDrawingElement element);

	public delegate void VisualLayerEventHandler(Guid layer);

	public delegate void VisualElementChangedEventHandler(VisualDrawingElement element, Matrix3x3 transform);
}
