/*
 * Lets the user drag a connected chain of selected beam edges sideways across a panel and turns a
 * committed move into new beams. A left-button release first applies any pending move. It then
 * checks the selection taken from EdgeSelectTool, finds how far the chain may travel in two side
 * directions, gathers snap points and adds a working EdgeMovableContext with two dimension lines
 * to the scene. Dragging with the left button projects the cursor onto the line between the two
 * dimension ends, snaps it, and moves the edge previews by the resulting offset. The next release
 * or Return applies the move, while Escape, OnToolStop or the manager's OnApplyChangesRemoved
 * event drops it. Static-model positions and wireframe positions differ by a swap of y and z, so
 * values are swapped each time they cross between the two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet.SceneGraph.Picking;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.Utils.Intersection;
using Presentation.StaticConstruction.Dialog;
using RenviRen.Structure;


namespace Presentation.StaticConstruction.View3d.Tool
{
	/// <summary>
	/// Holds at most one EdgeMovableContext in _currentElement; every path that ends a session
	/// calls Postrender, removes it from Scene.Root and clears the field.
	/// </summary>
	public class EdgeMeasurementTool : MultiToolElement
	{
		private EdgeEditManager _manager;
		private Static3DFramework _framework;
		private EdgeMeasurmentGroup _group;
		/// <summary>
		/// Makes the first RefreshDimensions call rebuild the dimensions even when createNew is
		/// false; it is cleared by that rebuild.
		/// </summary>
		private bool _firstDimCreation = true;
		private EdgeSelectTool _edgeSelectTool;
		
		/// <summary>
		/// Last processed cursor position; OnMouseMove ignores a repeat of it, so callers reset it
		/// to Vect2F.Zero to force the next call through.
		/// </summary>
		private Vect2F _lastMousePosition = Vect2F.Zero;
		/// <summary>
		/// Working state of the drag in progress, or null when no chain is picked up.
		/// </summary>
		private EdgeMovableContext _currentElement;
		internal StaticMaterialContext Materials;

		/// <summary>
		/// Raised at the end of ApplyChanges whenever a drag had begun, including one that ended
		/// with a zero offset; not raised when the move is cancelled.
		/// </summary>
		public event EdgeModification EdgeModified;
		public delegate void EdgeModification();
		

		public EdgeMeasurementTool(MultiTool multiTool)
			: base(MultiToolElementType.EdgeMeasurment, multiTool)
		{
		}

		/// <summary>
		/// Moves the OnApplyChangesRemoved handler from the old manager to the new one, but only
		/// while the tool is enabled; otherwise OnToolStart subscribes later.
		/// </summary>
		internal void Initialize(EdgeEditManager manager, Static3DFramework framework, EdgeMeasurmentGroup group, StaticMaterialContext materials)
		{
			if (enabled && _manager != null)
			{
				_manager.OnApplyChangesRemoved -= _manager_OnApplyChangesRemoved;
			}

			_manager = manager;

			if (enabled)
			{
				_manager.OnApplyChangesRemoved += _manager_OnApplyChangesRemoved;
			}
			_framework = framework;
			_group = group;
			Materials = materials;
		}

		/// <summary>
		/// Drops the working element without building beams and without showing the hidden
		/// wireframe edges again; changes are committed both before and after the node leaves the
		/// scene.
		/// </summary>
		private void _manager_OnApplyChangesRemoved()
		{
			if (_currentElement != null)
			{
				CommitChanges();

				_currentElement.Postrender();
				Scene.Root.Children.Remove(_currentElement);
				_currentElement = null;

				CommitChanges();
			}
		}

		public void SetEdgeSelectTool(EdgeSelectTool edgeSelectTool)
		{
			_edgeSelectTool = edgeSelectTool;
		}




		#region Events
		protected override void OnEnabledChanged(bool enabled)
		{
		}

		/// <summary>
		/// Subscriptions made here are undone in OnToolStop; key-up messages from the main form
		/// drive the Tab, Return, Escape and Backspace handling.
		/// </summary>
		public override void OnToolStart()
		{
			if (_manager != null)
			{
				_manager.OnApplyChangesRemoved += _manager_OnApplyChangesRemoved;
			}

			Control.MainForm.OnProcessKeyPreview += MainForm_OnProcessKeyPreview;
		}

		/// <summary>
		/// Cancels any pending drag: the wireframe edges hidden when the move began are shown again
		/// before the preview node is removed.
		/// </summary>
		public override void OnToolStop()
		{
			if (_currentElement != null)
			{
				foreach (var edge in _currentElement.MovableEdges)
				{
					edge.Edge.RenviRenWireframeEdge.SetVisibility(true);
				}

				_currentElement.Postrender();
				Scene.Root.Children.Remove(_currentElement);
				_currentElement = null;
			}

			if (_manager != null)
			{
				_manager.OnApplyChangesRemoved -= _manager_OnApplyChangesRemoved;
			}

			Control.MainForm.OnProcessKeyPreview -= MainForm_OnProcessKeyPreview;
		}

		/// <summary>
		/// Replays the last cursor position after a zoom so the dimension lines are redrawn for the
		/// new view; clearing _lastMousePosition stops OnMouseMove from dropping the repeat, and
		/// MouseButtons.None keeps the edges still.
		/// </summary>
		public override void OnMouseWheel(int delta)
		{
			var temp = _lastMousePosition;
			_lastMousePosition = Vect2F.Zero;

			OnMouseMove(temp, MouseButtons.None);
		}

		public override void OnMouseMove(Vect2F mousepos, MouseButtons buttons)
		{
			if (_lastMousePosition == mousepos)
				return;

			_lastMousePosition = mousepos;

			if (_currentElement == null || _edgeSelectTool == null)
				return;
			// Without the left button only the dimension lines are redrawn; the offset is left as
			// it was.
			if (buttons != MouseButtons.Left)
			{
				_currentElement.measurement1.Refresh();
				_currentElement.measurement2.Refresh();
				CommitChanges();
				return;
			}

			Vect3 moveOffset;
			Hit hit;
			// The two dimension ends bound the movement line: measurement1 ends at the first
			// travel limit, measurement2 at the second.
			if (MoveEdge(mousepos, SConv.Vect(_currentElement.measurement1.End), SConv.Vect(_currentElement.measurement2.End), _currentElement.AllEdgesBegin, _currentElement.AllEdgesEnd, _currentElement.FitPoints, _currentElement.Plane, out moveOffset, out hit))
			{
				_currentElement.LastHit = hit;
				_currentElement.Offset = moveOffset;

				Vect3 origin = _currentElement.MovableEdges.First().Edge.RenviRenWireframeEdge.StartVertex.Coords;

				// On the first successful step the real wireframe edges are deselected and hidden
				// and the preview displays are shown in their place; later steps only move the
				// displays.
				foreach (var edge in _currentElement.MovableEdges)
				{
					if (!_currentElement.MoveHasBegun)
					{
						edge.Edge.RenviRenWireframeEdge.SetSelection(false);
						edge.Edge.RenviRenWireframeEdge.SetVisibility(false);
						edge.Display.Visible = true;
					}

					// Each display is placed at its own wireframe start vertex plus the shared
					// offset and keeps its stored rotation.
					Vect3 startVertex = edge.Edge.RenviRenWireframeEdge.StartVertex.Coords;
					edge.Display.Transform =
						mat4.Translate(SConv.Vect(startVertex + _currentElement.Offset)) *
						edge.Rotation;

					startVertex = edge.Edge.StaticEdge.BeginNode.GetPosition();
				}

				_currentElement.LastOffset = _currentElement.Offset;

				if (!_currentElement.MoveHasBegun)
				{
					_currentElement.SetMeasurmentDisplayType(EdgeMovableContext.MeasurmentDisplayType.Text);
				}

				// AllEdgesBegin is in static order, so its y and z are swapped before the
				// wireframe-order Offset is added; both dimension lines then start at the moved
				// chain begin and keep their ends.
				Vect3 measurmentStart = new Vect3(_currentElement.AllEdgesBegin.x + _currentElement.Offset.x, _currentElement.AllEdgesBegin.z + _currentElement.Offset.y, _currentElement.AllEdgesBegin.y + _currentElement.Offset.z);
				_currentElement.measurement1.UpdatePosition(SConv.Vect(measurmentStart), _currentElement.measurement1.End);
				_currentElement.measurement2.UpdatePosition(SConv.Vect(measurmentStart), _currentElement.measurement2.End);
				_currentElement.measurement1.Refresh();
				_currentElement.measurement2.Refresh();

				_currentElement.MoveHasBegun = true;
				CommitChanges();
			}
		}

		/// <summary>
		/// Turns a cursor position into a wireframe-order offset for the whole chain. lineBegin and
		/// lineEnd are the dimension ends in wireframe order, and edgeBegin and edgeEnd are the
		/// chain ends in static order. It returns false with a zero offset and a null hit when the
		/// ray misses the plane, the point lies within 30 units of an end or outside both ends, or
		/// no suitable edge is under the point.
		/// </summary>
		private bool MoveEdge(Vect2F mousepos, Vect3 lineBegin, Vect3 lineEnd, Vect3 edgeBegin, Vect3 edgeEnd, List<Vect3> fitPoints, PlaneF moveAreaPlane, out Vect3 moveOffset, out Hit evaluatedHit)
		{
			moveOffset = Vect3.Zero;
			evaluatedHit = null;

			var eB = new Vect3(edgeBegin.x, edgeBegin.z, edgeBegin.y);  //XML to Wireframe
			var eE = new Vect3(edgeEnd.x, edgeEnd.z, edgeEnd.y);  //XML to Wireframe

			var scrLb = GetPositionOnScreen(lineBegin);
			var scrLe = GetPositionOnScreen(lineEnd);

			var scrEb = GetPositionOnScreen(eB);
			var scrEe = GetPositionOnScreen(eE);

			Vect2F scrLbF = new Vect2F(scrLb);
			Vect2F scrLeF = new Vect2F(scrLe);

			// Line2Plane takes a segment, so the ray is extended one million units along its
			// direction; a NaN result is treated as a miss.
			Ray ray = Scene.Camera.Cast(new System.Drawing.Point((int)mousepos.x, (int)mousepos.y));

			ApproximateComparerF comparer = new ApproximateComparerF(0.00001f);
			Vect3F newPos;
			Intersection.Line2Plane((Vect3F)SConv.Vect(ray.Origin),
									(Vect3F)SConv.Vect(ray.Origin + Scene.Camera.LookDirection + 1000000.0f * ray.Direction), ref moveAreaPlane,
									out newPos, ref comparer);
			if (Vect3F.IsNaN(newPos))
				return false;

			// The plane point is passed to ViewTool.LinePointIntersection3D with the line through
			// the two dimension ends; the result is used in wireframe space and also projected
			// back to the screen for hit testing.
			var cursorInWire = ViewTool.LinePointIntersection3D(lineBegin, lineEnd, (Vect3)newPos);
			var screenPos = (Vect2F) GetPositionOnScreen(cursorInWire);
			
			// A drag position within 30 units of either travel limit is refused.
			if ((lineBegin - cursorInWire).Length < 30 || (lineEnd - cursorInWire).Length < 30)
				return false;

			// When the projected point lies between the two screen ends, the directions to the two
			// ends point away from each other; otherwise the cursor is beyond the allowed range.
			if (Vect2F.Dot(scrLbF - screenPos, scrLeF - screenPos) > 0)
				return false;

			var rayScreen = Scene.Camera.Cast(new System.Drawing.Point((int)screenPos.x, (int)screenPos.y));

			// Hit testing uses the projected screen point rather than the raw cursor, so it looks
			// at what lies under the constrained position.
			var hits = Hit.FromScreen(Scene, screenPos);
			if (hits == null)
				return false;
			
			var lockedLineNormal = Vect3.Normalize(_currentElement.AllEdgesEnd - _currentElement.AllEdgesBegin);

			var wireLength = lineBegin - lineEnd;
			var wireScrLength = scrLb - scrLe;
			// Snap radius in world units equal to ten screen pixels: the line's world length
			// divided by its on-screen length, times ten. A 500-unit line drawn 250 pixels long
			// gives 2 units per pixel and a radius of 20.
			var diffScale = Convert.ToDouble(wireLength.Length)/wireScrLength.Length*10;
			// Only the first edge hit that passes both checks is used; its position does not enter
			// the offset, it only allows the move and is kept as LastHit for ApplyChanges.
			foreach (var h in hits)
			{
				if (h.Element is Edge)
				{
					var candidate = h.Element.WireframeRef as RenviRenWireframeEdge;
					var candidateNormal = Vect3.Normalize(candidate.EndVertex.Coords - candidate.StartVertex.Coords);
					
					// Edges parallel to the moved chain are skipped, within a very tight
					// tolerance.
					if((candidateNormal - lockedLineNormal).Length < 0.00001 || (candidateNormal + lockedLineNormal).Length < 0.00001)
						continue;

					// A null result (unparseable id or no beam edge with that id) is treated like
					// a different panel.
					var sameModel = IsEdgeOnSamePanel(_currentElement.MovableEdges[0].Edge.StaticEdge, candidate);
					if (sameModel == null || sameModel == false)
						continue;

					var targetDirection = SConv.Vect((eE - eB).Normalized);

					var workingPoint = new vec3((float) cursorInWire.x, (float) cursorInWire.y, (float) cursorInWire.z);

					// endPoint is where the far end of the chain would sit if its begin were at
					// the cursor, so either end of the chain can snap.
					var endPoint = workingPoint + targetDirection*(float)(eE - eB).Length;
					// The first fit point within the snap radius of either end wins. Snapping the
					// begin puts it on the point; snapping the end shifts the begin back by the
					// begin-to-end vector so that the end lands on the point.
					foreach (var fp in fitPoints)
					{
						// Fit points are node positions in static order, swapped into wireframe
						// order here.
						var fitPoint = new Vect3(fp.x, fp.z, fp.y);

						if ((fitPoint - SConv.Vect(workingPoint)).Length < diffScale)
						{
							workingPoint = SConv.Vect(fitPoint);
							break;
						}

						if ((fitPoint - SConv.Vect(endPoint)).Length < diffScale)
						{
							workingPoint = SConv.Vect(fitPoint) + SConv.Vect(eB) - SConv.Vect(eE);
							break;
						}
					}

					moveOffset = SConv.Vect(workingPoint) - eB;
					evaluatedHit = h;

					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Ends the working element. A drag with zero offset only shows the hidden edges again. A
		/// real drag may refine the offset against the last hit edge, groups the moved edges per
		/// panel, builds one StaticBeam for each group and removes those edges from their panel,
		/// then refreshes the view and the dimensions. In every case the preview node is removed.
		/// </summary>
		private void ApplyChanges()
		{
			if (_currentElement == null)
				return;

			CommitChanges();

			// Captured before the element is cleared, so the event can still be raised at the end.
			bool wasMoved = _currentElement.MoveHasBegun;
			if (_currentElement.MoveHasBegun && _currentElement.Offset.ApproximateEquals(Vect3.Zero))
			{
				foreach (var edge in _currentElement.MovableEdges)
				{
					edge.Edge.RenviRenWireframeEdge.SetVisibility(true);
				}
			}
			else if (_currentElement.MoveHasBegun)
			{

				// Offset is kept in wireframe order; swapping y and z gives the static-order
				// offset passed to StaticBeam.
				Vect3 normalizedOffset = new Vect3(
					_currentElement.Offset.x,
					_currentElement.Offset.z,
					_currentElement.Offset.y);

				var lastHit = _currentElement.LastHit != null ? _currentElement.LastHit.Element : null;

				if (lastHit != null && lastHit is Edge)
				{
					var candidate = (RenviRenWireframeEdge) lastHit.WireframeRef;

					// The moved chain begin is converted to wireframe order and its distance from
					// the candidate's start vertex is passed to GetPointOnLine along the
					// candidate. ValidatePreciseHitFit may then snap or pull back that point
					// before it becomes a static-order offset from AllEdgesBegin.
					var preciseHit = _currentElement.AllEdgesBegin + normalizedOffset;
					preciseHit = new Vect3(preciseHit.x, preciseHit.z, preciseHit.y);
					var distToCand1 = (candidate.StartVertex.Coords - preciseHit).Length;
					var moveLength = GetPointOnLine(candidate.StartVertex.Coords, candidate.EndVertex.Coords, distToCand1);
					moveLength = ValidatePreciseHitFit(moveLength);

					// moveLength is in wireframe order, so its z is paired with static y and its y
					// with static z.
					normalizedOffset =
						new Vect3(
							moveLength.x - _currentElement.AllEdgesBegin.x,
							moveLength.z - _currentElement.AllEdgesBegin.y,
							moveLength.y - _currentElement.AllEdgesBegin.z);
				}

				// An edge joins the first group whose first edge has the same parent and that
				// already holds an edge sharing a node with it; otherwise it starts a new group.
				// Groups are not merged later, so two groups joined only through a later edge stay
				// apart.
				var panels = new List<List<EdgeMovableContext.MovablePair>>();
				foreach (var movable in _currentElement.MovableEdges)
				{
					var found = false;
					foreach (var panel in panels)
					{
						if (movable.Edge.StaticEdge.GetParent().ID == panel[0].Edge.StaticEdge.GetParent().ID)
						{
							foreach (var pairInPanel in panel)
							{
								if (pairInPanel.Edge.StaticEdge.BeginNode.ID == movable.Edge.StaticEdge.BeginNode.ID ||
									pairInPanel.Edge.StaticEdge.BeginNode.ID == movable.Edge.StaticEdge.EndNode.ID ||
									pairInPanel.Edge.StaticEdge.EndNode.ID == movable.Edge.StaticEdge.BeginNode.ID ||
									pairInPanel.Edge.StaticEdge.EndNode.ID == movable.Edge.StaticEdge.EndNode.ID)
								{
									found = true;
									panel.Add(movable);
									break;
								}
							}

							if (found)
								break;
						}
					}

					if (!found)
						panels.Add(new List<EdgeMovableContext.MovablePair> { movable });
				}


				foreach (var movablePanel in panels)
				{
					// Each group becomes one StaticBeam on its shared parent; the panel's edge
					// list is written back after the group's edges are removed from it.
					var panel = movablePanel[0].Edge.StaticEdge.GetParent();

					var edges = movablePanel.ConvertAll(x => x.Edge.StaticEdge);

					var beam = new StaticBeam(panel, edges, normalizedOffset, _framework);

					var existingEdges = panel.Edges;
					foreach (var e in edges)
					{
						existingEdges.Remove(e);
					}
					panel.Edges = existingEdges;

					_framework.Beams.Add(beam);
				}

				// RecreateDimensions reads _framework.Beams, so it runs after the new beams are
				// added and committed.
				_framework.CommitChanges();

				Control.MainForm._mainController.UpdateView();
				Control.MainForm._mainController.StaticConstructionGeometryController.UpdateModelDistances();

				RecreateDimensions();
				_edgeSelectTool.DeselectAll();
			}

			if (_currentElement != null)
			{
				_currentElement.Postrender();
				Scene.Root.Children.Remove(_currentElement);
				_currentElement = null;

				CommitChanges();
			}
			if(wasMoved)
				EdgeModified?.Invoke();
		}

		/// <summary>
		/// Applies any pending drag, then tries to pick up the current selection as a new chain. No
		/// working element is made when the selection is empty, has more than one free start, holds
		/// an edge whose parent is neither deletable nor a StaticFixedBeam, is not one unbranched
		/// connected path, or lacks travel limits in two directions.
		/// </summary>
		public override void OnLeftButtonUp(Vect2F pMousepos)
		{
			ApplyChanges();
			if (_edgeSelectTool == null || _edgeSelectTool.SelectedEdges.Count == 0)
				return;

			var elem = new EdgeMovableContext(this);
			var selectedEdgesBuf = _edgeSelectTool.SelectedEdges.ToList();

			if (selectedEdgesBuf.Count == 0)
				return;

			StaticSelectableEdge startingEdge = null;
			foreach (var edge in selectedEdgesBuf)
			{
				// A starting edge is one whose begin node touches no other selected edge; a second
				// such edge means there is no single start, so nothing is picked up.
				if (edge.StaticEdge.BeginNode.ConnectedEdges.Where(x => x.ID != edge.StaticEdge.ID && selectedEdgesBuf.Where(y => y.StaticEdge.ID == x.ID).Count() == 1).Count() == 0)
				{
					if (startingEdge != null)
						return;
					startingEdge = edge;
				}

				if (!edge.StaticEdge.GetParent().IsDeletable && !(edge.StaticEdge.GetParent() is StaticFixedBeam))
					return;
			}

			// A selection in which every begin node touches another selected edge, such as a
			// closed loop, has no start and is ignored.
			if (startingEdge == null)
				return;

			var selectedEdges = new List<StaticSelectableEdge>(selectedEdgesBuf.Count);
			selectedEdges.Add(startingEdge);
			// Walks from the start edge's end node away from its begin node and collects selected
			// edges in path order; if the walk misses any selected edge, the selection is ignored.
			GetConnectedEdges(startingEdge.StaticEdge.EndNode, startingEdge.StaticEdge.BeginNode, ref selectedEdgesBuf, ref selectedEdges);

			if (selectedEdges.Count != selectedEdgesBuf.Count)
				return;

			foreach (var edge in selectedEdges)
			{
				elem.AddMovablePair(edge);
			}
			// AllEdgesBegin is the start edge's begin node. AllEdgesEnd is the node of the last
			// edge not shared with the rest of the chain, because the last edge may be stored in
			// either direction.
			elem.AllEdgesBegin = selectedEdges.First().StaticEdge.BeginNode.GetPosition();

			if (selectedEdges.Last().StaticEdge.EndNode.ConnectedEdges.Where(x => x.ID != elem.MovableEdges.Last().Edge.StaticEdge.ID && selectedEdges.Where(y => y.StaticEdge.ID == x.ID).Count() > 0).Count() > 0)
			{
				elem.AllEdgesEnd = elem.MovableEdges.Last().Edge.StaticEdge.BeginNode.GetPosition();
			}
			else
			{
				elem.AllEdgesEnd = elem.MovableEdges.Last().Edge.StaticEdge.EndNode.GetPosition();
			}


			// For each chain edge, collects side directions paired with how far the chain may
			// travel that way; end edges and middle edges use different rules, and edges that fail
			// are skipped.
			var moveDiff = new List<Tuple<Vect3, Vect3>>();

			for (int i = 0; i < selectedEdges.Count; i++)
			{
				List<Tuple<Vect3, Vect3>> td;
				if (i == 0 || i == selectedEdges.Count - 1)
				{
					if (!GetEdgeMoveOffsetsForEnd(selectedEdges[i], out td))
						continue;
				}
				else
				{
					if (!GetEdgeMoveOffsetsForMiddle(selectedEdges[i], out td))
						continue;
				}
				moveDiff.AddRange(td);
			}

			// At least two entries are needed to supply two candidate directions.
			if (moveDiff.Count < 2)
				return;

			// These end up holding the shortest travel found along the first and the second
			// entry's direction (matched within 0.1), which becomes the limit on each side.
			// Entries matching neither are ignored; if both leading entries point the same way,
			// the second stays NaN and the pick-up stops.
			var maxMove01 = Vect3.NaN;
			var maxMove01Length = double.MaxValue;

			var maxMove02 = Vect3.NaN;
			var maxMove02Length = double.MaxValue;

			var dir1 = moveDiff[0].Item1;
			var dir2 = moveDiff[1].Item1;

			foreach (var diff in moveDiff)
			{
				var diffLength = diff.Item2.Length;

				if ((diff.Item1 - dir1).Length < 0.1)
				{
					if (diffLength < maxMove01Length)
					{
						maxMove01 = diff.Item2;
						maxMove01Length = diffLength;
					}
				}
				else if ((diff.Item1 - dir2).Length < 0.1)
				{
					if (diffLength < maxMove02Length)
					{
						maxMove02 = diff.Item2;
						maxMove02Length = diffLength;
					}
				}
			}

			if (Vect3.IsNaN(maxMove01) || Vect3.IsNaN(maxMove02))
				return;

			// Snap points come from both chain ends: the start edge's begin node here, and the
			// outer node of the last edge below.
			elem.FitPoints = GetEdgeFitPoints(startingEdge.StaticEdge.BeginNode, startingEdge.StaticEdge.EndNode, maxMove01, maxMove02);

			// For a single edge both are the start edge, so its end node becomes the outer node.
			var outerEdge = (selectedEdges.Count > 1) ? selectedEdges[selectedEdges.Count - 1].StaticEdge : startingEdge.StaticEdge;
			var outerLastEdge = (selectedEdges.Count > 1) ? selectedEdges[selectedEdges.Count - 2].StaticEdge : startingEdge.StaticEdge;

			StaticNode otherNode;
			StaticNode secondNode;
			if (outerEdge.BeginNode.ID == outerLastEdge.BeginNode.ID ||
			   outerEdge.BeginNode.ID == outerLastEdge.EndNode.ID)
			{
				otherNode = outerEdge.EndNode;
				secondNode = outerEdge.BeginNode;
			}
			else
			{
				otherNode = outerEdge.BeginNode;
				secondNode = outerEdge.EndNode;
			}

			//fit points may change for the moved edge and for previous one, need outer nodes
			elem.FitPoints.AddRange(GetEdgeFitPoints(otherNode, secondNode, maxMove01, maxMove02));

			// The move plane passes through the chain begin, the chain end, and the chain begin
			// shifted by the first limit, all in wireframe order.
			elem.Plane = ViewTool.CreatePlane(new Vect3(elem.AllEdgesBegin.x + maxMove01.x, elem.AllEdgesBegin.z + maxMove01.z, elem.AllEdgesBegin.y + maxMove01.y), new Vect3(elem.AllEdgesBegin.x, elem.AllEdgesBegin.z, elem.AllEdgesBegin.y), new Vect3(elem.AllEdgesEnd.x, elem.AllEdgesEnd.z, elem.AllEdgesEnd.y));


			var glmWorldLockNormal = SConv.Vect(Vect3.Normalize(startingEdge.StaticEdge.EndNode.GetPosition() - startingEdge.StaticEdge.BeginNode.GetPosition()));

			// Both dimension lines start at the chain begin in wireframe order and end at the
			// begin plus one limit each, so their ends are the two extremes of travel that
			// MoveEdge uses as its line.
			elem.measurmentStartPosition = new Vect3(elem.AllEdgesBegin.x, elem.AllEdgesBegin.z, elem.AllEdgesBegin.y);
			PointsMeasurment m1 = new PointsMeasurment(SConv.Vect(elem.measurmentStartPosition), new vec3((float)(elem.AllEdgesBegin.x + maxMove01.x), (float)(elem.AllEdgesBegin.z + maxMove01.z), (float)(elem.AllEdgesBegin.y + maxMove01.y)), 0, glmWorldLockNormal, true, false, Scene, Control);
			PointsMeasurment m2 = new PointsMeasurment(SConv.Vect(elem.measurmentStartPosition), new vec3((float)(elem.AllEdgesBegin.x + maxMove02.x), (float)(elem.AllEdgesBegin.z + maxMove02.z), (float)(elem.AllEdgesBegin.y + maxMove02.y)), 0, glmWorldLockNormal, true, false, Scene, Control);

			// The initial text is each dimension's size rounded to two decimals.
			m1.TextBox.Text = Math.Round(m1.GetSize(), 2).ToString();
			m2.TextBox.Text = Math.Round(m2.GetSize(), 2).ToString();

			elem.measurement1 = m1;
			elem.measurement2 = m2;
			elem.Add(m1);
			elem.Add(m2);
			elem.MaxLength1 = maxMove01Length;
			elem.MaxLength2 = maxMove02Length;
			elem.SetMeasurmentDisplayType(EdgeMovableContext.MeasurmentDisplayType.TextBox);

			// Only an element with movable edges becomes the working element; otherwise it is
			// released.
			if (elem.MovableEdges.Count > 0)
			{
				_currentElement = elem;
				Scene.Root.Children.Add(_currentElement);
			}
			else
			{
				elem.Release();
			}


			// Forces the move handler through at the release position, so the new dimensions are
			// drawn at once without moving anything.
			_lastMousePosition = Vect2F.Zero;
			OnMouseMove(pMousepos, MouseButtons.None);
		}

		/// <summary>
		/// For an end edge of the chain, finds the two side directions at its begin node and how
		/// far the edge may travel along each. Both end nodes need at least three edges. After
		/// edges parallel to this one or on another panel are dropped (PanelID -1 counts for any
		/// panel), exactly two must remain at each node, otherwise false. Each travel runs from the
		/// begin node to the node where FindLastNode stops.
		/// </summary>
		private bool GetEdgeMoveOffsetsForEnd(StaticSelectableEdge edge, out List<Tuple<Vect3, Vect3>> dirAndOffset)
		{
			dirAndOffset = new List<Tuple<Vect3, Vect3>>();
			var parent = edge.StaticEdge.GetParent();
			var panelId = parent.PanelID;

			var otherEdgesBegin = new List<StaticEdge>(edge.StaticEdge.BeginNode.ConnectedEdges);
			var otherEdgesEnd = new List<StaticEdge>(edge.StaticEdge.EndNode.ConnectedEdges);

			if (otherEdgesBegin.Count < 3 || otherEdgesEnd.Count < 3)
			{
				return false;
			}

			var beginPos = edge.StaticEdge.BeginNode.GetPosition();
			var lineNormal = Vect3.Normalize(edge.StaticEdge.EndNode.GetPosition() - beginPos);
			var others = new List<Tuple<Vect3, StaticNode>>(2);
			// Directions point away from the begin node whichever way the neighbour edge is
			// stored; the edge itself is dropped because its direction equals lineNormal.
			for (var i = 0; i < otherEdgesBegin.Count; i++)
			{
				var e = otherEdgesBegin[i];
				Vect3 dir;
				StaticNode node;
				if (e.BeginNode.ID == edge.StaticEdge.BeginNode.ID)
				{
					dir = Vect3.Normalize(e.EndNode.GetPosition() - e.BeginNode.GetPosition());
					node = e.EndNode;
				}
				else
				{
					dir = Vect3.Normalize(e.BeginNode.GetPosition() - e.EndNode.GetPosition());
					node = e.BeginNode;
				}

				if ((dir - lineNormal).Length < 0.1
					|| (dir + lineNormal).Length < 0.1
					|| (e.GetParent().PanelID != panelId && e.GetParent().PanelID != -1))
				{
					otherEdgesBegin.RemoveAt(i);
					i--;
					continue;
				}

				others.Add(new Tuple<Vect3, StaticNode>(dir, node));
			}

			// At the end node only the count of remaining side edges is used, so the direction
			// sign is not adjusted.
			for (var i = 0; i < otherEdgesEnd.Count; i++)
			{
				var e = otherEdgesEnd[i];

				var dir = Vect3.Normalize(e.BeginNode.GetPosition() - e.EndNode.GetPosition());
				if ((dir - lineNormal).Length < 0.1
					|| (dir + lineNormal).Length < 0.1
					|| (e.GetParent().PanelID != panelId && e.GetParent().PanelID != -1))
				{
					otherEdgesEnd.RemoveAt(i);
					i--;
					continue;
				}
			}

			if (otherEdgesBegin.Count != 2 || otherEdgesEnd.Count != 2 || others.Count != 2)
			{
				return false;
			}

			// The walk follows each side direction and stops at the first node that has an edge
			// running along lineNormal.
			var lastNode1 = FindLastNode(others[0].Item2, others[0].Item1, lineNormal);
			var lastNode2 = FindLastNode(others[1].Item2, others[1].Item1, lineNormal);


			dirAndOffset.Add(new Tuple<Vect3, Vect3>(others[0].Item1, lastNode1.GetPosition() - beginPos));
			dirAndOffset.Add(new Tuple<Vect3, Vect3>(others[1].Item1, lastNode2.GetPosition() - beginPos));
			return true;
		}

		/// <summary>
		/// For an inner chain edge, lists each non-parallel neighbour edge at both nodes with the
		/// vector from that node to the neighbour's far node, then keeps only the shortest vector
		/// per direction. It never filters by panel and always returns true, possibly with an empty
		/// list.
		/// </summary>
		private bool GetEdgeMoveOffsetsForMiddle(StaticSelectableEdge edge, out List<Tuple<Vect3, Vect3>> dirAndOffset)
		{
			dirAndOffset = new List<Tuple<Vect3, Vect3>>();

			var otherEdgesBegin = new List<StaticEdge>(edge.StaticEdge.BeginNode.ConnectedEdges);
			var otherEdgesEnd = new List<StaticEdge>(edge.StaticEdge.EndNode.ConnectedEdges);

			var beginPos = edge.StaticEdge.BeginNode.GetPosition();
			var endPos = edge.StaticEdge.EndNode.GetPosition();
			var lineNormal = Vect3.Normalize(endPos - beginPos);
			var others = new List<Tuple<vec3, StaticNode>>(2);
			for (var i = 0; i < otherEdgesBegin.Count; i++)
			{
				var e = otherEdgesBegin[i];
				Vect3 dir;
				StaticNode node;
				if (e.BeginNode.ID == edge.StaticEdge.BeginNode.ID)
				{
					dir = Vect3.Normalize(e.EndNode.GetPosition() - e.BeginNode.GetPosition());
					node = e.EndNode;
				}
				else
				{
					dir = Vect3.Normalize(e.BeginNode.GetPosition() - e.EndNode.GetPosition());
					node = e.BeginNode;
				}

				if ((dir - lineNormal).Length < 0.1
					|| (dir + lineNormal).Length < 0.1)
				{
					continue;
				}

				dirAndOffset.Add(new Tuple<Vect3, Vect3>(dir, node.GetPosition() - beginPos));
			}

			for (var i = 0; i < otherEdgesEnd.Count; i++)
			{
				var e = otherEdgesEnd[i];

				Vect3 dir;
				StaticNode node;
				if (e.BeginNode.ID == edge.StaticEdge.EndNode.ID)
				{
					dir = Vect3.Normalize(e.EndNode.GetPosition() - e.BeginNode.GetPosition());
					node = e.EndNode;
				}
				else
				{
					dir = Vect3.Normalize(e.BeginNode.GetPosition() - e.EndNode.GetPosition());
					node = e.BeginNode;
				}

				if ((dir - lineNormal).Length < 0.1
					|| (dir + lineNormal).Length < 0.1)
				{
					continue;
				}

				dirAndOffset.Add(new Tuple<Vect3, Vect3>(dir, node.GetPosition() - endPos));
			}

			// When two entries share a direction within 0.1, the longer one is removed, and on a
			// tie the earlier one goes. After index i is removed, the outer loop re-examines the
			// entry that moved into that slot.
			for (var i = 0; i < dirAndOffset.Count; i++)
			{
				var d1 = dirAndOffset[i];
				for (var j = i + 1; j < dirAndOffset.Count; j++)
				{
					var d2 = dirAndOffset[j];
					if ((d1.Item1 - d2.Item1).Length < 0.1)
					{
						if (d1.Item2.Length < d2.Item2.Length)
						{
							dirAndOffset.RemoveAt(j);
							j--;
						}
						else
						{
							dirAndOffset.RemoveAt(i);
							i--;
							break;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Lists snap positions near one chain end: the begin node itself plus the nodes met while
		/// walking each of its two side directions, excluding the node where the walk stops, and
		/// only those closer to begin than maxOffset1's length on the first side and maxOffset2's
		/// length on the second. Returns an empty list when begin has fewer than three edges or not
		/// exactly two non-parallel ones.
		/// </summary>
		private List<Vect3> GetEdgeFitPoints(StaticNode begin, StaticNode end, Vect3 maxOffset1, Vect3 maxOffset2)
		{

			var otherEdgesBegin = new List<StaticEdge>(begin.ConnectedEdges);

			if (otherEdgesBegin.Count < 3)
			{
				return new List<Vect3>(); // end of the line
			}

			var lineNormal = Vect3.Normalize(end.GetPosition() - begin.GetPosition());
			var others = new List<Tuple<Vect3, StaticNode>>(2);
			for (var i = 0; i < otherEdgesBegin.Count; i++)
			{
				var e = otherEdgesBegin[i];
				Vect3 dir;
				StaticNode node;
				if (e.BeginNode.ID == begin.ID)
				{
					dir = Vect3.Normalize(e.EndNode.GetPosition() - e.BeginNode.GetPosition());
					node = e.EndNode;
				}
				else
				{
					dir = Vect3.Normalize(e.BeginNode.GetPosition() - e.EndNode.GetPosition());
					node = e.BeginNode;
				}

				// Parallel here uses ApproximateEquals instead of the 0.1 tolerance used by the
				// other helpers.
				if (dir.ApproximateEquals(lineNormal) || dir.ApproximateEquals(-lineNormal))
				{
					otherEdgesBegin.RemoveAt(i);
					i--;
					continue;
				}

				others.Add(new Tuple<Vect3, StaticNode>(dir, node));
			}

			if (others.Count != 2)
			{
				return new List<Vect3>(); // end of the line
			}

			// Each list is seeded with the first neighbour, because FindLastNode records only the
			// nodes it moves to.
			var fitOnNodes = new List<StaticNode> { others[0].Item2 };
			var lastNode1 = FindLastNode(others[0].Item2, others[0].Item1, lineNormal, ref fitOnNodes);

			var fitOnNodes2 = new List<StaticNode> { others[1].Item2 };
			var lastNode2 = FindLastNode(others[1].Item2, others[1].Item1, lineNormal, ref fitOnNodes2);


			var fitOnPoints = new List<Vect3>();
			fitOnPoints.Add(begin.GetPosition());

			var lengthAllowance = maxOffset1.Length;
			foreach (var f in fitOnNodes)
			{
				if (f.ID != lastNode1.ID)
				{
					if ((f.GetPosition() - begin.GetPosition()).Length < lengthAllowance)
					{
						fitOnPoints.Add(f.GetPosition());
					}
				}
			}


			//second side
			lengthAllowance = maxOffset2.Length;
			foreach (var f in fitOnNodes2)
			{
				if (f.ID != lastNode2.ID)
				{
					if ((f.GetPosition() - begin.GetPosition()).Length < lengthAllowance)
					{
						fitOnPoints.Add(f.GetPosition());
					}
				}
			}

			return fitOnPoints;
		}

		/// <summary>
		/// Depth-first walk along selected edges. At each node it takes the first edge that does
		/// not lead back to previousNode and matches a selected edge by its two node IDs, appends
		/// that edge and recurses, then stops, so other branches at that node are not followed.
		/// </summary>
		private void GetConnectedEdges(StaticNode startNode, StaticNode previousNode, ref List<StaticSelectableEdge> sourceList, ref List<StaticSelectableEdge> outList)
		{
			foreach (var edge in startNode.ConnectedEdges)
			{
				StaticNode targetNode;
				if (edge.BeginNode.ID == startNode.ID)
				{
					targetNode = edge.EndNode;
				}
				else
				{
					targetNode = edge.BeginNode;
				}

				if (targetNode.ID != previousNode.ID)
				{
					var element = sourceList.FirstOrDefault(x => ((x.StaticEdge.BeginNode.ID == startNode.ID && x.StaticEdge.EndNode.ID == targetNode.ID) || (x.StaticEdge.BeginNode.ID == targetNode.ID && x.StaticEdge.EndNode.ID == startNode.ID)));
					if (element != null)
					{
						outList.Add(element);

						GetConnectedEdges(targetNode, startNode, ref sourceList, ref outList);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Overload that discards the nodes visited on the way.
		/// </summary>
		private StaticNode FindLastNode(StaticNode startNode, Vect3 searchDirection, Vect3 endDirection)
		{
			var nodesDummu = new List<StaticNode>();
			return FindLastNode(startNode, searchDirection, endDirection, ref nodesDummu);
		}

		/// <summary>
		/// From startNode, moves to a neighbour lying in searchDirection (within 0.1) and repeats,
		/// recording each node reached. It returns the current node as soon as that node has an
		/// edge toward endDirection or no edge continues in searchDirection. For A-B-C along the
		/// search direction where C has an edge along endDirection, a walk from A returns C and
		/// records B and C.
		/// </summary>
		private StaticNode FindLastNode(StaticNode startNode, Vect3 searchDirection, Vect3 endDirection, ref List<StaticNode> nodesFoundOnWay)
		{
			StaticNode candidate = null;
			foreach (StaticEdge edge in startNode.ConnectedEdges)
			{
				StaticNode otherNode = (startNode.ID == edge.BeginNode.ID) ? edge.EndNode : edge.BeginNode;

				var otherDirection = Vect3.Normalize(otherNode.GetPosition() - startNode.GetPosition());

				if ((otherDirection - endDirection).Length < 0.1)
				{
					candidate = null;
					break;
				}

				if ((otherDirection - searchDirection).Length < 0.1)
				{
					candidate = otherNode;
				}
			}
			if (candidate != null)
			{
				nodesFoundOnWay.Add(candidate);
				return FindLastNode(candidate, searchDirection, endDirection, ref nodesFoundOnWay);
			}

			return startNode;
		}

		/// <summary>
		/// Commits only when the visibility actually changes.
		/// </summary>
		public void ShowDimensions(bool show)
		{
			if (_group.IsVisible != show)
			{
				_group.IsVisible = show;
				CommitChanges();
			}
		}

		/// <summary>
		/// Refreshes the existing dimension group, except on the first call or when createNew is
		/// set; those rebuild it from the model.
		/// </summary>
		public void RefreshDimensions(bool createNew = false)
		{
			if (!createNew && !_firstDimCreation)
			{
				_group.Refresh();
				CommitChanges();
				return;
			}

			//for later refreshes
			_firstDimCreation = false;

			RecreateDimensions();

			CommitChanges();
		}

		/// <summary>
		/// Rebuilds the dimension group from _framework. With no panels it dimensions the bare beam
		/// construction. Otherwise, for each entry from _manager whose beam's panel has a corner
		/// pair matching the entry's direction, it creates measurements from that panel's nodes and
		/// corner pair, then passes every panel's corner list to ConnectMeasurments.
		/// </summary>
		private void RecreateDimensions()
		{
			if (_manager == null || _framework == null || _group == null)
				return;

			_group.Cleanup();
			_group.SetShape(Control.ShapeType);
			if (_framework.Panels.Count == 0)
			{
				_group.CreateBeamConstructionMeasurments(_framework.Beams);
				_group.ConnectMeasurments(null);
				return;
			}

			var beamData = new List<Tuple<StaticBeam, Vect3, Vect3>>();
			foreach (var b in _framework.Beams)
			{
				beamData.Add(new Tuple<StaticBeam, Vect3, Vect3>(b, b.BeginNode.GetPosition(), b.EndNode.GetPosition()));
			}

			var panelNodes = new Dictionary<int, List<StaticNode>>();
			var panelCorners = new Dictionary<int, Dictionary<Vect3, Tuple<Vect3, Vect3>>>();
			foreach (var panel in _framework.Panels)
			{
				// A panel's nodes are the framework nodes with at least one edge whose parent
				// reports that panel's ID; Dictionary.Add throws if two panels share an ID.
				panelNodes.Add(panel.ID, _framework.Nodes.Where(x => x.ConnectedEdges.FirstOrDefault(y => y.GetParent().PanelID == panel.ID) != null).ToList());
				panelCorners.Add(panel.ID, _manager.GetPanelCornersByDirection(panel));
			}


			foreach (var d in _manager.GetDimensionsInfo(_framework, Control.ShapeType))
			{
				var beam = d.Item2;
				var dir = d.Item1;

				Dictionary<Vect3, Tuple<Vect3, Vect3>> corners;
				if (panelCorners.TryGetValue(beam.PanelID, out corners))
				{
					// Corner pairs are keyed by direction, so the key is found by approximate
					// comparison; if nothing matches, the entry is skipped.
					var ptPair = corners.FirstOrDefault(x => x.Key.ApproximateEquals(dir)).Value;
					if (ptPair != null && panelNodes.ContainsKey(beam.PanelID))
					{
						_group.CreateMeasurments(beam, panelNodes[beam.PanelID], ptPair.Item1, ptPair.Item2, dir, d.Item3);
					}
				}

			}

			if (_framework.Panels.Count == 0)
			{
				_group.ConnectMeasurments(null);
				return;
			}
			var allCorners = new List<List<StaticNode>>();
			foreach (var panel in _framework.Panels)
			{
				allCorners.Add(panel.Corners);
			}
			_group.ConnectMeasurments(allCorners);
		}


		/// <summary>
		/// Redraws the working element for its current Offset without using the cursor. The
		/// dimension start is moved by Offset, and the edge under that point on screen must be a
		/// non-parallel edge on the same panel before the displays and dimensions are updated. Does
		/// nothing when there is no element, when Offset is NaN, or when no such edge is found.
		/// </summary>
		public void CurrentEdgeRefresh()
		{
			if (_currentElement == null || Vect3.IsNaN(_currentElement.Offset))
				return;

			// measurmentStartPosition is already in wireframe order, so Offset is added component
			// by component without a swap.
			var measurmentsStart = new Vect3(
				_currentElement.measurmentStartPosition.x + _currentElement.Offset.x,
				_currentElement.measurmentStartPosition.y + _currentElement.Offset.y,
				_currentElement.measurmentStartPosition.z + _currentElement.Offset.z);
			var hits = Hit.FromScreen(Scene, GetPositionOnScreen(measurmentsStart));

			if (hits == null)
				return;

			var lockedLineNormal = Vect3.Normalize(_currentElement.AllEdgesEnd - _currentElement.AllEdgesBegin);
			bool allowEdit = false;
			foreach (var h in hits)
			{
				if (h.Element is Edge)
				{
					var candidate = h.Element.WireframeRef as RenviRenWireframeEdge;
					var candidateNormal = Vect3.Normalize(candidate.EndVertex.Coords - candidate.StartVertex.Coords);

					if ((candidateNormal - lockedLineNormal).Length < 0.00001 || (candidateNormal + lockedLineNormal).Length < 0.00001)
						continue;

					var sameModel = IsEdgeOnSamePanel(_currentElement.MovableEdges[0].Edge.StaticEdge, candidate);
					if (sameModel == null || sameModel == false)
						continue;

					_currentElement.LastHit = h;
					allowEdit = true;
					break;
				}
			}

			if (!allowEdit)
				return;

			foreach (var edge in _currentElement.MovableEdges)
			{
				if (!_currentElement.MoveHasBegun)
				{
					edge.Edge.RenviRenWireframeEdge.SetSelection(false);
					edge.Edge.RenviRenWireframeEdge.SetVisibility(false);
					edge.Display.Visible = true;
				}

				Vect3 molementVertex = edge.Edge.RenviRenWireframeEdge.StartVertex.Coords + _currentElement.Offset;
				edge.Display.Transform =
					mat4.Translate(SConv.Vect(molementVertex)) *
					edge.Rotation;
			}
			
			_currentElement.LastOffset = _currentElement.Offset;
		
			_currentElement.measurement1.UpdatePosition(SConv.Vect(measurmentsStart), _currentElement.measurement1.End);
			_currentElement.measurement2.UpdatePosition(SConv.Vect(measurmentsStart), _currentElement.measurement2.End);
			_currentElement.measurement1.Refresh();
			_currentElement.measurement2.Refresh();

			_currentElement.MoveHasBegun = true;
			CommitChanges();
		}

		/// <summary>
		/// 0x101 is the Windows WM_KEYUP message, so each key acts once, on release, and only while
		/// a dimension of the working element is selected.
		/// </summary>
		private void MainForm_OnProcessKeyPreview(ref Message m)
		{
			if (m.Msg != 0x101)
				return;

			if (_currentElement == null || _currentElement.SelectedMeasurment() == null)
				return;

			switch ((Keys)(int)m.WParam)
			{
				case Keys.Tab:
					_currentElement.SwitchSelection();
					break;
				// Return applies the move as entered; Escape below discards it.
				case Keys.Return:
					_currentElement.TbFocusMode = false;
					MeasurementTbEditEnd(true);
					break;
				case Keys.Escape:
					_currentElement.TbFocusMode = false;
					MeasurementTbEditEnd(false);
					break;
				case Keys.Back:
					_currentElement.ExecuteBackspace();
					break;
			}
		}

		/// <summary>
		/// Only digits are forwarded to the working element; all other characters are dropped.
		/// </summary>
		public override void OnKeyPress(KeyPressEventArgs e)
		{
			if (_currentElement != null)
			{
				if (Char.IsDigit(e.KeyChar))
				{
					_currentElement.TypeChar(e.KeyChar);
				}
			}
		}

		public void MeasurementTbEdited()
		{

		}

		/// <summary>
		/// With apply false the pending move is cancelled: the hidden wireframe edges are shown
		/// again and EdgeModified is not raised.
		/// </summary>
		public void MeasurementTbEditEnd(bool apply)
		{
			if (apply)
			{
				ApplyChanges();
			}
			else
			{
				if (_currentElement != null)
				{
					foreach (var edge in _currentElement.MovableEdges)
					{
						edge.Edge.RenviRenWireframeEdge.SetVisibility(true);
					}

					_currentElement.Postrender();
					Scene.Root.Children.Remove(_currentElement);
					_currentElement = null;

					CommitChanges();
				}
			}
		}

		#endregion


		/// <summary>
		/// Adjusts a proposed chain position, given and returned in wireframe order. The point is
		/// taken as the new begin or the new end, whichever original end it is closer to, and the
		/// other end is shifted by the same amount. If a moved end node would land within 20 units
		/// of another node, all of it is shifted onto that node. Then, if both moved ends lie on
		/// one side of a panel outline, the point is pulled 20 units back toward the original
		/// begin.
		/// </summary>
		private Vect3 ValidatePreciseHitFit(Vect3 preciseHit)
		{
			var trH = new Vect3(preciseHit.x, preciseHit.z, preciseHit.y);
			Vect3 qBegin;
			Vect3 qEnd;
			if ((trH - _currentElement.AllEdgesBegin).Length < (trH - _currentElement.AllEdgesEnd).Length)
			{
				qBegin = trH;
				qEnd = _currentElement.AllEdgesEnd + (trH - _currentElement.AllEdgesBegin);
			}
			else
			{
				qBegin = _currentElement.AllEdgesBegin + (trH - _currentElement.AllEdgesEnd);
				qEnd = trH;
			}

			// Finds the real nodes at the chain's two ends, matched by position within 0.00001.
			StaticNode touchedBegin = null;
			StaticNode touchedEnd = null;
			foreach (var mov in _currentElement.MovableEdges)
			{
				if((_currentElement.AllEdgesBegin - mov.Edge.StaticEdge.BeginNode.GetPosition()).Length<0.00001)
					touchedBegin = mov.Edge.StaticEdge.BeginNode;
				if((_currentElement.AllEdgesEnd - mov.Edge.StaticEdge.BeginNode.GetPosition()).Length<0.00001)
					touchedEnd = mov.Edge.StaticEdge.BeginNode;

				if ((_currentElement.AllEdgesBegin - mov.Edge.StaticEdge.EndNode.GetPosition()).Length < 0.00001)
					touchedBegin = mov.Edge.StaticEdge.EndNode;
				if ((_currentElement.AllEdgesEnd - mov.Edge.StaticEdge.EndNode.GetPosition()).Length < 0.00001)
					touchedEnd = mov.Edge.StaticEdge.EndNode;
			}

			Vect3 offset;
			// The begin is tried first, and the end node is checked only if the begin finds no
			// neighbour, so at most one snap is applied.
			if ((touchedBegin != null && ValidateNodeOverlap(touchedBegin, qBegin, out offset))
				|| (touchedEnd != null && ValidateNodeOverlap(touchedEnd, qEnd, out offset)))
			{
				trH = trH + offset;
				preciseHit = new Vect3(trH.x, trH.z, trH.y);
				qBegin = qBegin + offset;
				qEnd = qEnd + offset;
			}

			// With the original begin at the origin and trH at (100,0,0), the result is (80,0,0)
			// before the swap back to wireframe order.
			if (IsOnConstructionCircuit(qBegin, qEnd))
			{
				var directionToIntersection = Vect3.Normalize(_currentElement.AllEdgesBegin - trH);
				var maxPossibleHit = trH + directionToIntersection * 20.0f;
				preciseHit = new Vect3(maxPossibleHit.x, maxPossibleHit.z, maxPossibleHit.y);
			}

			return preciseHit;
		}

		/// <summary>
		/// Reports the first framework node other than node that lies within 20 units (inclusive)
		/// of posAfterMove, with the offset that moves posAfterMove onto it. A position of
		/// (100,0,0) and a node at (112,0,5) give (12,0,5). Returns false with a zero offset when
		/// no node is that close.
		/// </summary>
		private bool ValidateNodeOverlap(StaticNode node, Vect3 posAfterMove, out Vect3 offsetToFit)
		{
			foreach (var pt in _framework.Nodes)
			{
				if (pt.ID != node.ID && (posAfterMove - pt.GetPosition()).Length <= 20)
				{
					offsetToFit = pt.GetPosition() - posAfterMove;
					return true;
				}
			}
			offsetToFit = Vect3.Zero;
			return false;
		}

		/// <summary>
		/// True when both points lie on the same outline segment of some panel; Corners is walked
		/// as a closed loop, and index 0 pairs the last corner with the first.
		/// </summary>
		private bool IsOnConstructionCircuit(Vect3 pnt1, Vect3 pnt2)
		{
			foreach (var panel in _framework.Panels)
			{
				for (int i = 0; i < panel.Corners.Count; i++)
				{
					StaticNode snode1;
					StaticNode snode2;

					if (i == 0)
					{
						snode1 = panel.Corners.Last();
						snode2 = panel.Corners.First();
					}
					else
					{
						snode1 = panel.Corners[i - 1];
						snode2 = panel.Corners[i];
					}

					if (ViewTool.IsPointOnLine(pnt1, snode1.GetPosition(), snode2.GetPosition()) &&
						ViewTool.IsPointOnLine(pnt2, snode1.GetPosition(), snode2.GetPosition()))
					{
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Maps a wireframe edge back to a beam edge through its id with "edge" removed, so
		/// "edge42" gives 42, then compares panel IDs. Returns null when the id is not a number or
		/// no beam owns an edge with it, true when the panels match or the beam edge's panel is -1,
		/// and false otherwise.
		/// </summary>
		private bool? IsEdgeOnSamePanel(StaticEdge sEdge, RenviRenWireframeEdge wEdge)
		{
			int wEdgeId;
			if (!int.TryParse(wEdge.CustomId.Id.Replace("edge", ""), out wEdgeId))
				return null;


			var sBeamEdge = (StaticEdge) null;
			foreach (var b in _framework.Beams)
			{
				foreach (var e in b.Edges)
				{
					if (e.ID == wEdgeId)
					{
						sBeamEdge = e;
						break;	
					}
				}

				if (sBeamEdge != null)
					break;
			}
			if (sBeamEdge == null)
				return null;

			return (sEdge.GetParent().PanelID == sBeamEdge.GetParent().PanelID || sBeamEdge.GetParent().PanelID == -1);
		}
	}
}
