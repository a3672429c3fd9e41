using Welnevan.Math.LinearAlgebra;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Presentation.StaticConstruction.Dialog.Control;
using Presentation.StaticConstruction.View3d.Tool;
using System;
using System.Collections.Generic;
using System.Linq;
using GlmSharp;
using Kernel.StaticConstruction.StaticCalculation.Mathematics;

namespace Presentation.StaticConstruction.View3d {
	/// <summary>
	/// Represents the support measurement manager in 3d. It handles the support edit in 2d/3d
	/// </summary>
	public class SupportMeasurementManager : ElementMeasurementManager {
		/// <summary>
		/// Represents the current support.
		/// </summary>
		private StaticSupport _staticSupport;
		/// <summary>
		/// Represents 3d view from support in 3d
		/// </summary>
		private SupportView3d _supportView3d;
		/// <summary>
		/// Represents the parent element. The edit tool in this case
		/// </summary>
		private SupportEditTool _parent;

		/// <summary>
		/// Represents the current support position
		/// </summary>
		public virtual Vect3 CurrentSupportPosition {
			get { return _supportPosition; }
		}


		/// <summary>
		/// Begin position point on an axis in local coordinates.
		/// </summary>
		private Vect3 _begin;
		/// <summary>
		/// Current position point on an axis in local coordinates.
		/// </summary>
		private Vect3 _supportPosition;
		/// <summary>
		/// End position point on an axis in local coordinates.
		/// </summary>
		private Vect3 _end;
		/// <summary>
		/// Represents the measurement group that drawn to scene if it is edited
		/// </summary>
		private StaticGraphElement _measurementGroup;
		/// <summary>
		/// Represents the current measurement element
		/// </summary>
		private StaticGraphElement _measurement;

		/// <summary>
		/// Initializes a new instance of the SupportMeasurementManager class.
		/// </summary>
		/// <param name="parent">The reference to the parent edit tool</param>
		/// <param name="control">The reference to the scene main panel</param>
		/// <param name="measurementGroup">Representation of the measurement in 2d/3d</param>
		public SupportMeasurementManager(SupportEditTool parent, StaticCalculation3DControl control, StaticGraphElement measurementGroup)
			: base(parent, control) {
			_parent = parent;
			_measurementGroup = measurementGroup;
			_staticSupport = null;
			_supportView3d = null;
			_begin = Vect3.Zero;
			_supportPosition = Vect3.Zero;
			_end = Vect3.Zero;
			_measurement = null;
		}

		/// <summary>
		/// Sets the support and calculates the begin and end point of the measured axis
		/// </summary>
		/// <param name="staticSupport">The support</param>
		/// <param name="supportView3d">The view of the support in 3d</param>
		public void SetSupport(StaticSupport staticSupport, SupportView3d supportView3d) {
			// The measurement of the previous support is removed first, so the group never holds
			// two.
			if (_measurement != null) {
				_measurementGroup.Remove(_measurement);
				_measurement = null;
			}
			_staticSupport = staticSupport;
			_supportView3d = supportView3d;
			StaticNode node = _staticSupport.Node;
			_supportPosition = node.GetPosition();
			// Only nodes with one or two edges can be measured, and any other count throws.
			if (node.ConnectedEdges.Count > 2) {
				throw new Exception("Measurements for more than one axis not supported");
			}
			if (node.ConnectedEdges.Count == 0) {
				throw new Exception("No edges for support detected");
			}
			if (node.ConnectedEdges.Count == 1) {
				// With one edge the measured axis runs from the support itself to the far node, so
				// the first distance is 0.
				_begin = node.GetPosition();
				if (node.ConnectedEdges[0].BeginNode == node) {
					_end = node.ConnectedEdges[0].EndNode.GetPosition();
				} else {
					_end = node.ConnectedEdges[0].BeginNode.GetPosition();
				}
			} else {
				// With two edges, begin and end are the far nodes of the first and second edge,
				// and the support lies between them.
				if (node.ConnectedEdges[0].BeginNode == node) {
					_begin = node.ConnectedEdges[0].EndNode.GetPosition();
				} else {
					_begin = node.ConnectedEdges[0].BeginNode.GetPosition();
				}
				if (node.ConnectedEdges[1].BeginNode == node) {
					_end = node.ConnectedEdges[1].EndNode.GetPosition();
				} else {
					_end = node.ConnectedEdges[1].BeginNode.GetPosition();
				}
			}
		}

		/// <summary>
		/// Calculates a point on a line based on start, end point and distance
		/// </summary>
		/// <param name="start">Start point</param>
		/// <param name="end">End point</param>
		/// <param name="distance">Assumed distance</param>
		/// <returns>New calculated point on the line</returns>
		private Vect3 GetPointOnLine(Vect3 start, Vect3 end, double distance) {
			// start (0,0,0), end (1000,0,0), distance 250 gives (250,0,0). If start equals end the
			// direction has no length, which is why the callers check for NaN.
			Vect3 dif = Vect3.Normalize(end - start);
			return start + dif * distance;
		}

		/// <summary>
		/// Gets the position of text lines of the support measurement
		/// </summary>
		/// <returns>Text1 position in 3d</returns>
		public Vect3 GetText1Position() {
			Vect3 pos1 = _begin;
			Vect3 pos2 = _staticSupport.Node.GetPosition();
			// The text is placed at the midpoint of the segment and raised by 400 along y. When
			// the support sits at the begin point the result is NaN, and pos1 is returned instead.
			Vect3 pos = GetPointOnLine(pos1, pos2, (pos1 - pos2).Length / 2.0);
			Vect3 text1Pos = new Vect3(pos.x, pos.y + 400, pos.z);
			if (Vect3.IsNaN(text1Pos)) {
				return pos1;
			}

			return text1Pos;
		}

		/// <summary>
		/// Gets the position of text lines of the support measurment
		/// </summary>
		/// <returns>Text2 position in 3d</returns>
		public Vect3 GetText2Position() {
			Vect3 pos1 = _staticSupport.Node.GetPosition();
			Vect3 pos2 = _end;
			// This is the same as GetText1Position, but for the segment from the support to _end.
			Vect3 pos = GetPointOnLine(pos1, pos2, (pos1 - pos2).Length / 2.0);
			Vect3 text2Pos = new Vect3(pos.x, pos.y + 400, pos.z);
			if (Vect3.IsNaN(text2Pos)) {
				return pos2;
			}

			return text2Pos;
		}
		/// <summary>
		/// Updates the text of both texts in 3d
		/// </summary>
		public void UpdateValues() {
			if (_staticSupport == null) {
				return;
			}
			// Distances are measured to the node position, not to _supportPosition.
			SetMeasurment1((_begin - _staticSupport.Node.GetPosition()).Length);
			SetMeasurment2((_end - _staticSupport.Node.GetPosition()).Length);
		}

		/// <summary>
		/// Checks if the first text measurement (text 1) can be changed. You can't edit the measurement when no support is selected
		/// or no support exists
		/// </summary>
		/// <returns>Returns false when no support exist and no support is selcted, otherwise true</returns>
		protected override bool TbMeasurmentCanBeChanged() {
			return _staticSupport != null;
		}

		/// <summary>
		/// Sets on the Linear Measurement "Position from" field a specific value.
		/// </summary>
		/// <param name="val">double value to set in the field.</param>
		protected override void TbMeasurmentOnValueChanged(double val) {
			// val is the distance from _begin toward _end. Begin (0,0,0), end (4000,0,0) and val
			// 1500 move the view to (1500,0,0).
			_supportPosition = GetPointOnLine(_begin, _end, val);
			_supportView3d.SetSupportPosition(_supportPosition);
		}
		/// <summary>
		/// Calculates the bar length based on the measurements
		/// </summary>
		/// <returns></returns>
		protected override double GetBarLength() {
			return (_begin - _end).Length;
		}
		/// <summary>
		/// Called when the edit manager has changed enabled state
		/// </summary>
		/// <param name="enabled">True when the edit manager has been enabled, false otherwise</param>
		protected override void OnEnabledChanged(bool enabled) {
			// Changes are committed only when a measurement was being shown.
			if (!enabled && _measurement != null) {
				_measurementGroup.Remove(_measurement);
				_measurement = null;
				_parent.CommitChanges();
			}
		}
		/// <summary>
		/// Updates the measurement position whenever the mouse is moved and a support was selected. 
		/// The base class can update the text position of the measurements based on mouse drags
		/// </summary>
		/// <param name="pos1"></param>
		/// <param name="pos2"></param>
		/// <param name="resetValue"></param>
		public override void UpdatePosition(Vect2 pos1, Vect2 pos2, bool resetValue = true) {
			// The measurement is rebuilt on every call. The old one is removed first so only one
			// is drawn.
			if (_staticSupport != null) {
				if (_measurement != null) {
					_measurementGroup.Remove(_measurement);
				}
				_measurement = CreateMeasurements(_begin, _staticSupport.Node.GetPosition(), _end, 400);
				_measurementGroup.Add(_measurement);
			}
			base.UpdatePosition(pos1, pos2, resetValue);
		}

		/// <summary>
		/// Calculates the measurement visual element in 3d
		/// </summary>
		/// <param name="p1">First point</param>
		/// <param name="p2">Middle point</param>
		/// <param name="p3">End point</param>
		/// <param name="offset">Vertical offset</param>
		/// <returns></returns>
		private static StaticGraphElement CreateMeasurements(Vect3 p1, Vect3 p2, Vect3 p3, double offset) {
			StaticGraphElement el = new StaticGraphElement();
			// The extension lines rise 300 and then 10 more, so they reach past the dimension line
			// by 10.
			vec3 offset3D = new vec3(0.0f, 10.0f, 0.0f);
			vec3 offset3D2 = new vec3(0.0f, 300.0f, 0.0f);
			vec3 pos1 = SConv.Vect(p1);
			vec3 pos2 = SConv.Vect(p2);
			vec3 pos3 = SConv.Vect(p3);
			vec3 pos1b = pos1 + offset3D2;
			vec3 pos2b = pos2 + offset3D2;
			vec3 pos3b = pos3 + offset3D2;

			el.Add(new Line(pos1, pos1b + offset3D));
			el.Add(new Line(pos2, pos2b + offset3D));
			el.Add(new Line(pos3, pos3b + offset3D));

			el.Add(AppendSegment(pos1b, pos2b, 10));
			el.Add(AppendSegment(pos2b, pos3b, 10));
			return el;
		}

		private static StaticGraphElement AppendSegment(vec3 pStart, vec3 pEnd, float arrowHeadSize) {
			StaticGraphElement el = new StaticGraphElement();

			// This is the direction from pEnd to pStart. Both end ticks are oriented with it.
			vec3 z_DirAlwaysUp = (pStart - pEnd).Normalized;

			Billboard bb1 = new Billboard(z_DirAlwaysUp, pStart) { AlwaysUpward = false };
			el.Add(bb1);
			RelativeScale sc1 = new RelativeScale(0.00013f, 100f, 22000f);
			bb1.Children.Add(sc1);
			// The tick is 100 long in local units, centred on the end point, and is scaled by the
			// RelativeScale above it.
			Line l1 = new Line(new vec3(0, 0, -50), new vec3(0, 0, 50));
			sc1.Children.Add(l1);

			Billboard bb2 = new Billboard(z_DirAlwaysUp, pEnd) { AlwaysUpward = false };
			el.Add(bb2);
			RelativeScale sc2 = new RelativeScale(0.00013f, 100f, 22000f);
			bb2.Children.Add(sc2);
			Line l2 = new Line(new vec3(0, 0, -50), new vec3(0, 0, 50));
			sc2.Children.Add(l2);

			Line l = new Line(pStart, pEnd);
			el.Add(l);
			return el;
		}
	}
}
