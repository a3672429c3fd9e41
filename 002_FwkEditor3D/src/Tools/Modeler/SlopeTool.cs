/*
 * Lets the user slope a chain of selected wireframe edges: clicking one of the selected vertices
 * opens a value dialog, and that vertex moves by the entered distance along a reference direction
 * while the other chain vertices move by a share that shrinks toward the chain's ends. The
 * constructor fixes that direction from the first selected edge. A mouse-up picks the vertex,
 * builds the sorted vertex list and shows the dialog, whose preview callback draws feedback lines.
 * OK applies the move as one wireframe operation group. Escape, or a double click on empty
 * background, clears the feedback and ends the tool.
 */
namespace FwkEditor3D.Tools.Modeler
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Linq;
	using System.Windows.Forms;
	using FwkEditor3D.Controler;
	using FwkEditor3D.Forms.Dimensions;
	using Framework3D;
	using Framework3D.Geometry;
	using Framework3D.VirtualDatabase;
	using GlmSharp;
	using Welnevan.Math;
	using Welnevan.Math.LinearAlgebra;
	using Welnevan.Wireframe;
	using Kernel.dotnet.SceneGraph;
	using Line = Kernel.dotnet.SceneGraph.Line;

	public class SlopeTool : FeedbackTool
	{
		/// <summary>
		/// RGBA colour of the preview lines, orange at full opacity.
		/// </summary>
		private readonly vec4 feedbackLineColor = new vec4(1f, 0.5f, 0f, 1f);
		protected MouserPicker picker = new MouserPicker();

		public Action RefreshScene;

		private IEnumerable<WireframeEdge> SelectedEdges;
		/// <summary>
		/// Built on each accepted mouse-up, sorted by x, then y, then z; CalculateTransformation
		/// returns offsets aligned index-for-index with this list.
		/// </summary>
		private List<HydroWireframeVertex> OrderedPossibleVertices;
		private HydroWireframeVertex SelectedVertex;
		private Framework Framework;
		private bool HorizontalMove;
		/// <summary>
		/// Unit direction along which the picked vertex moves; the dialog value scales it.
		/// </summary>
		private Vect3 ReferenceTransformation;
		private List<WireframeVertex> SelectedVertices;

		public SlopeTool(List<WireframeVertex> selectedVertices, Framework framework, FrameworkScene scene, IEnumerable<WireframeEdge> listEdgesSelected)
			: base(scene)
		{
			Framework = framework;
			SelectedVertices = selectedVertices;
			SelectedEdges = listEdgesSelected;
			// Needs at least one selected edge; First throws on an empty sequence.
			var firstEdge = SelectedEdges.First();
			HorizontalMove = IsHorizontalMoveDirection(firstEdge);

			// Uses the same x, y, z ordering as InitializePossibleVertices, so the sign chosen
			// below matches the order the chain is walked in.
			var orderedVertices = firstEdge
				.AllVertices
				.OrderBy(v => v.Coords.x)
				.ThenBy(v => v.Coords.y)
				.ThenBy(v => v.Coords.z)
				.ToList();
			if (firstEdge.FaceCount > 0)
			{
				// The face edge normal is negated when the start vertex is not first in sort
				// order, so the direction depends on coordinates rather than on how the edge is
				// oriented.
				if (firstEdge.StartVertex == orderedVertices[0])
					ReferenceTransformation = firstEdge.FirstFaceEdgeNormalVector;
				else
					ReferenceTransformation = -firstEdge.FirstFaceEdgeNormalVector;
			}
			else
			{
				// With no faces, the direction comes from an edge at the start vertex that is
				// neither this edge nor colinear with it; when several qualify, the last one seen
				// wins.
				var colinearEdges = Utility.getColinearEdge(firstEdge);
				foreach (var edge in firstEdge.StartVertex.AllEdges)
				{
					if (edge != firstEdge && !colinearEdges.Contains(edge))
					{
						ReferenceTransformation = edge.Direction;
					}
				}
			}
			ReferenceTransformation.Normalize();
		}

		public override bool OnMouseUp(object sender, MouseEventArgs e)
		{
			picker.Pick(e.Location, Scene.Camera, Scene);
			vec3 intersec = new vec3();
			// Only vertices from the selection can be picked, and the cast leaves SelectedVertex
			// null for other vertex types.
			var vertex = picker.RetrieveOneFiltered<WireframeVertex>(ref intersec, SelectedVertices);
			if (vertex != null)
			{
				SelectedVertex = vertex as HydroWireframeVertex;
				InitializePossibleVertices();
				var control = (Control)sender;
				DisplayDialog(control, control.PointToScreen(new Point(e.Location.X, e.Location.Y)));
			}
			RefreshScene();

			return true;
		}

		public override bool OnKeyPress(object sender, Keys e)
		{
			if (e == Keys.Escape)
			{
				ClearFeedback();
				RefreshScene();
				base.OnApplyed();
			}
			return base.OnKeyPress(sender, e);
		}

		public override bool OnMouseDoubleClick(object sender, MouseEventArgs e)
		{
			// A double click that hits nothing but background finishes the tool.
			if (picker.RetrieveNotBackground().Count == 0)
			{
				ClearFeedback();
				RefreshScene();
				base.OnApplyed();
				return true;
			}
			return false;
		}

		private void DisplayDialog(Control control, Point mousePoint)
		{
			var transformationForm = new SimpleValueMoveForm(HorizontalMove, control.RectangleToScreen(control.ClientRectangle));
			transformationForm.PreviewRequested = (value, orient) => PreviewTransformation(value, orient);
			transformationForm.Location = mousePoint;
			if (DialogResult.OK == transformationForm.ShowDialog())
			{
				ApplyTransformation(transformationForm.Value, transformationForm.Orientation);
				OnApplyed();
			}
			ClearFeedback();
		}

		private void ApplyTransformation(double value, EOrientation orient)
		{
			var transOffset = GetTransformationVect(value, orient);
			var transformList = CalculateTransformation(transOffset);
			// Grouping makes the whole multi-vertex move a single operation on the wireframe.
			Framework.Wireframe.PushOperationGroup(Framework.Wireframe.RootGroup);
			Framework.Wireframe.MoveVerticesInvalidModelObjectAndGeometry(OrderedPossibleVertices, transformList);
			Framework.Wireframe.PopOperationGroup(true);
		}

		private void PreviewTransformation(double value, EOrientation orient)
		{
			ClearFeedback();
			var transOffset = GetTransformationVect(value, orient);
			var transformEnumator = CalculateTransformation(transOffset).GetEnumerator();
			// NaN marks the first pass, so a line joining consecutive moved vertices is drawn only
			// from the second vertex onward.
			Vect3 previousVertex = Vect3.NaN;
			foreach (var vert in OrderedPossibleVertices)
			{
				transformEnumator.MoveNext();
				Vect3 newEndVertexCoord = vert.Coords + transformEnumator.Current;
				// Vertices that do not move get no lines to their neighbours outside the
				// selection.
				if (newEndVertexCoord != vert.Coords)
				{
					foreach (var edge in vert.AllEdges)
					{
						if (!SelectedEdges.Contains(edge))
						{
							var otherVertex = (edge.StartVertex == vert) ? edge.EndVertex : edge.StartVertex;
							vec3 newEndVertex = new vec3((float)newEndVertexCoord.x, (float)newEndVertexCoord.y, (float)newEndVertexCoord.z);
							vec3 otherEndVertex = new vec3((float)otherVertex.Coords.x, (float)otherVertex.Coords.y, (float)otherVertex.Coords.z);
							AddFeedback(new Line(newEndVertex, otherEndVertex, feedbackLineColor));
						}
					}
				}
				if (previousVertex != Vect3.NaN)
				{
					vec3 previousVect = new vec3((float)previousVertex.x, (float)previousVertex.y, (float)previousVertex.z);
					vec3 newVertex = new vec3((float)newEndVertexCoord.x, (float)newEndVertexCoord.y, (float)newEndVertexCoord.z);
					AddFeedback(new Line(previousVect, newVertex, feedbackLineColor));
				}
				previousVertex = newEndVertexCoord;
			}
			RefreshScene();
		}

		private Vect3 GetTransformationVect(double value, EOrientation orient)
		{
			var transvect = ReferenceTransformation * value;
			// RIGHT and BACK run against the reference direction, so the offset is negated.
			if (orient == EOrientation.RIGHT || orient == EOrientation.BACK)
			{
				transvect = transvect * -1;
			}
			return transvect;
		}

		private List<Vect3> CalculateTransformation(Vect3 transformVect)
		{
			var transformList = new List<Vect3>(this.OrderedPossibleVertices.Count);
			// Vertices before the picked one scale by their distance from the first vertex, those
			// after by their distance from the last, so both ends get a zero offset and stay in
			// place.
			var index = this.OrderedPossibleVertices.IndexOf(this.SelectedVertex);
			if (index > -1)
			{
				Vect3 selectedVertStart = this.OrderedPossibleVertices[0].Coords;
				Vect3 selectedVertEnd = this.OrderedPossibleVertices.Last().Coords;
				double globalDistStart = Vect3.Distance(selectedVertStart, this.SelectedVertex.Coords);
				double globalDistEnd = Vect3.Distance(this.SelectedVertex.Coords, selectedVertEnd);

				for (int i = 0; i < this.OrderedPossibleVertices.Count; i++)
				{
					Vect3 value;
					if (i == index)
					{
						value = transformVect;
					}
					else
					{
						double distFactor;
						if (i < index)
						{
							distFactor = Vect3.Distance(selectedVertStart, this.OrderedPossibleVertices[i].Coords);
							// E.g. picked vertex 4 units from the start, this vertex 2 units from
							// it: factor 2 / 4 = 0.5, so it moves half the offset.
							value = transformVect * (distFactor / globalDistStart);
						}
						else
						{
							distFactor = Vect3.Distance(this.OrderedPossibleVertices[i].Coords, selectedVertEnd);
							value = transformVect * (distFactor / globalDistEnd);
						}
					}
					transformList.Add(value);
				}
			}
			return transformList;
		}

		private bool IsHorizontalMoveDirection(WireframeEdge referenceEdge)
		{
			// Edges within 45 degrees of the Z axis, in either direction, count as a horizontal
			// move: a vertical edge gives 0 and returns true, while an edge lying in the XY plane
			// gives 90 and returns false.
			var referenceAngle = Math.Abs(BaseMath.Rad2Deg(Vect3.EnclosingAngle(Vect3.UnitZ, referenceEdge.Direction)));
			if (referenceAngle < 45 || referenceAngle > 135)
			{
				return true;
			}
			return false;
		}

		private void InitializePossibleVertices()
		{
			// The set keeps vertices shared by neighbouring edges only once in the chain.
			HashSet<HydroWireframeVertex> possibleSet = new HashSet<HydroWireframeVertex>();
			foreach (HydroWireframeVertex vert in SelectedEdges.SelectMany(ed => ed.AllVertices))
			{
				possibleSet.Add(vert);
			}
			OrderedPossibleVertices = possibleSet
				.OrderBy(v => v.Coords.x)
				.ThenBy(v => v.Coords.y)
				.ThenBy(v => v.Coords.z)
				.ToList();
		}
	}
}
