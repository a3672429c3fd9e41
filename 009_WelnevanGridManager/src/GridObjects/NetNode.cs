/*
 * Represents a grid node at the crossing of one vertical net line (x = const) and one horizontal
 * net line (y = const), and keeps the sets of straight, arc and arc-subdivision segments that end
 * at it. Join and Detach calls keep these sets in step. A contour segment is also a straight
 * segment, so it is stored in both the straight set and the contour list. The queries built on
 * these collections answer questions about topology (opposite contour neighbours, inner or contour
 * segments per orientation) and geometry. ImpliedNCClass combines both to classify the node's net
 * lines, and CopyTo rebuilds all references through a DuplicationContext.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.ProductModeling;
using Welnevan.GridManager.GridObjects.Subdivision;
using VisualDrawing.Elements;
#region NetNode

namespace Welnevan.GridManager.GridObjects
{
	public class NetNode : GridPolygonObject, IVertex2
	{
		/// <summary>
		/// Cached position. It is set from the two net components by the constructor and
		/// UpdatePosition, and can also be changed directly by Transform or the internal setter.
		/// </summary>
		private Vect2 _position;

		private readonly HashSet<StraightSegment> _straightSegments = new HashSet<StraightSegment>();
		/// <summary>
		/// Ordered list, so ContourSegment1 and ContourSegment2 refer to the first and second
		/// contour segment joined. Every entry is also in _straightSegments.
		/// </summary>
		private readonly List<ContourSegment> _contourSegments = new List<ContourSegment>(2);
		private readonly HashSet<ArcSegment> _arcSegments = new HashSet<ArcSegment>();
		private readonly HashSet<ArcSubdivisionSegment> _subdivisionSegments = new HashSet<ArcSubdivisionSegment>();
		// -- Konstruktoren -------------------------------
		public NetNode()
		{

		}
		protected internal NetNode(GridPolygon ownerPolygon, NetComponent horizontalNc, NetComponent verticalNc)
			: base(ownerPolygon)
		{
			HorizontalNetComponent = horizontalNc;
			VerticalNetComponent = verticalNc;
			// x comes from the vertical net line and y from the horizontal one. For example, a
			// vertical component at 3 and a horizontal one at 5 give the position (3, 5).
			_position = new Vect2(VerticalNetComponent.Position, HorizontalNetComponent.Position);
		}
		// -- Eigenschaften, Methoden ---------------------
		public override GMEntities EntityType
		{
			get { return GMEntities.NetNodes; }
		}
		public Vect2 Position
		{
			get { return _position; }
			internal set { _position = value; }
		}

		/// <summary>
		/// Die grundsätzlich vertikal verlaufende Netzlinie x=konst.
		/// </summary>
		public NetComponent VerticalNetComponent
		{
			get;
			private set;
		}
		/// <summary>
		/// Die grundsätzlich horizontal verlaufende Netzlinie y=konst.
		/// </summary>
		public NetComponent HorizontalNetComponent
		{
			get;
			private set;
		}

		public int StraightSegmentCount
		{
			get { return _straightSegments.Count; }
		}
		public int InnerStraightSegmentCount
		{
			// This is only correct because JoinStraightSegment adds each contour segment to both
			// collections and DetachStraightSegment removes it from both.
			get { return _straightSegments.Count - _contourSegments.Count; }
		}
		public int ArcSegmentCount
		{
			get { return _arcSegments.Count; }
		}
		public int SubdivisionSegmentCount
		{
			get { return _subdivisionSegments.Count; }
		}
		public int AllSegmentCount
		{
			// Subdivision segments are not counted here.
			get { return _straightSegments.Count + _arcSegments.Count; }
		}

		/// <summary>
		/// Liefert (falls existiert) den nächsten, an diesen NetNode geradlinig (horizontal oder vertikal) angebundene NetNode.
		/// </summary>
		public NetNode GetNextStraigtConnectedNetNodeOnNetComponent(Orientation pNcOrientation)
		{
			// The set has no defined order, so the result is the first matching neighbour found.
			// Only neighbours strictly to the right (horizontal) or strictly above (vertical)
			// qualify.
			foreach (var seg in _straightSegments)
			{
				if (pNcOrientation == Orientation.Horizontal && seg.IsHorizontal)
				{
					var res = seg.GetOppositeNetNode(this);
					if (res._position.x > _position.x) return res;
				}
				else if (pNcOrientation == Orientation.Vertical && seg.IsVertical)
				{
					var res = seg.GetOppositeNetNode(this);
					if (res._position.y > _position.y) return res;
				}
			}
			return null;
		}
		/// <summary>
		/// Liefert alle StraightSegments, die an diesem NetNode anbindet.
		/// </summary>
		public IEnumerable<StraightSegment> StraightSegments
		{
			get { return _straightSegments; }
		}

		/// <summary>
		/// Liefert alle ArcSegments, die an diesem NetNode anbindet.
		/// </summary>
		public IEnumerable<ArcSegment> ArcSegments
		{
			get { return _arcSegments; }
		}


		public IEnumerable<Segment> AllSegments
		{
			get { return _straightSegments.Cast<Segment>().Concat(_arcSegments); }
		}
		/// <summary>
		/// Liefert alle ArcSubdivisionSegments, die an diesem NetNode anbindet.
		/// </summary>
		public IEnumerable<ArcSubdivisionSegment> SubdivisionSegments
		{
			get { return _subdivisionSegments; }
		}
		/// <summary>
		/// Liefert die Teil-Konturen, die an diesem Knoten anbinden.
		/// </summary>
		public IEnumerable<ContourSegment> ContourSegments
		{
			get { return _contourSegments; }
		}
		public ContourSegment ContourSegment1
		{
			get { return _contourSegments.Count > 0 ? _contourSegments[0] : null; }
		}
		public ContourSegment ContourSegment2
		{
			get { return _contourSegments.Count > 1 ? _contourSegments[1] : null; }
		}

		public bool HasContourSegment
		{
			// True only when exactly two contour segments are joined, not just one.
			get { return _contourSegments.Count == 2; }
		}
		/// <summary>
		/// Liefert die internen StraightSegments, die an diesem Knoten anbinden.
		/// </summary>
		public IEnumerable<StraightSegment> InnerStraightSegments
		{
			get { return _straightSegments.Where(ss => !(ss is ContourSegment)); }
		}

		public bool HasVerticalContourSegment
		{
			get { return ContourSegments.Any(cs => cs.IsVertical); }
		}

		public bool IsOnContour
		{
			get { return _contourSegments.Count > 0; }
		}

		public bool HasInnerStraightSegment
		{
			get { return _straightSegments.Any(ss => !ss.IsContourSegment); }
		}

		public bool HasHorizontalContourSegment
		{
			get { return _contourSegments.Any(cs => cs.IsHorizontal); }
		}

		public bool HasVerticalOrHorizontalContourSegment
		{
			get { return _contourSegments.Any(cs => cs.IsVertical || cs.IsHorizontal); }
		}

		public bool HasInnerSegmentWithOrientation(Orientation pOrientation)
		{
			return _straightSegments.Any(ss => ss.HasOrientation(pOrientation) && !ss.IsContourSegment);
		}

		public bool HasContourSegmentWithOrientation(Orientation pOrientation)
		{
			// Reads both contour slots directly, so the node must have two contour segments (see
			// HasContourSegment).
			return pOrientation == Orientation.Vertical ? _contourSegments[0].IsVertical || _contourSegments[1].IsVertical : _contourSegments[0].IsHorizontal || _contourSegments[1].IsHorizontal;
		}

		public bool HasVerticalInnerSegment
		{
			get { return _straightSegments.Any(ss => ss.IsVertical && !(ss is ContourSegment)); }
		}

		public bool HasHorizontalInnerSegment
		{
			get { return _straightSegments.Any(ss => ss.IsHorizontal && !(ss is ContourSegment)); }
		}

		public NetComponent GetNetComponent(Orientation orientation)
		{
			return orientation == Orientation.Horizontal ? HorizontalNetComponent : VerticalNetComponent;
		}
		public ContourSegment GetContourSegmentTowards(NetNode pTowards)
		{
			// Returns null when neither of the two contour segments leads to pTowards.
			if (_contourSegments.Count != 2) throw new Exception("No contour segments on this NetNode!");
			if (_contourSegments[0].GetOppositeNetNode(this) == pTowards) return _contourSegments[0];
			return _contourSegments[1].GetOppositeNetNode(this) == pTowards ? _contourSegments[1] : null;
		}

		public NetNode GetOppositeContourNetNode(NetNode from)
		{
			// Walks along the contour. It returns the far end of the first contour segment unless
			// that end is the node being left, and in that case returns the far end of the second.
			// Both slots must be filled.
			var node = _contourSegments[0].GetOppositeNetNode(this);
			if (from != node) return node;
			return _contourSegments[1].GetOppositeNetNode(this);
		}

		public bool IsOnHVContour(Orientation pOrientation)
		{
			// Both slots are guarded by the count check; the second slot is read only when
			// two contour segments exist.
			return _contourSegments.Count > 1 && _contourSegments[0].HasOrientation(pOrientation) && _contourSegments[1].HasOrientation(pOrientation);
		}

		/// <summary>
		/// Aktualisiert den geometrischen Ort des Knotens.
		/// </summary>
		public void UpdatePosition()
		{
			// Call this after a net component has moved, so that the cached position follows it.
			_position = new Vect2(VerticalNetComponent.Position, HorizontalNetComponent.Position);
		}
		/// <summary>
		/// Fügt ein StraightSegment hinzu (und updated dabei ggfs. die Kontur-Referenzen).
		/// </summary>
		public void JoinStraightSegment(StraightSegment pStraightSegment)
		{
			// A duplicate join throws instead of being ignored silently, and the message names the
			// segment's Id.
			if (_straightSegments.Contains(pStraightSegment)) throw new Exception(string.Format("StraightSegment {0} already joined!", pStraightSegment.Id));
			_straightSegments.Add(pStraightSegment);
			var contourSegment = pStraightSegment as ContourSegment;
			if (contourSegment == null) return;

			// The count is checked before the add.
			if (_contourSegments.Count > 2) throw new Exception("Only 2 Contour segments allowed for a NetNode!");
			_contourSegments.Add(contourSegment);
		}
		/// <summary>
		/// Entfernt ein StraightSegment (und updated dabei ggfs. die Kontur-Referenzen).
		/// </summary>
		public void DetachStraightSegment(StraightSegment pStraightSegment)
		{
			if (!_straightSegments.Contains(pStraightSegment)) throw new Exception("No such StraightSegment!");
			_straightSegments.Remove(pStraightSegment);
			var contourSegment = pStraightSegment as ContourSegment;
			if (contourSegment == null) return;

			// A contour segment found in the straight set must also be in the contour list,
			// because the join added it to both.
			if (!_contourSegments.Remove(contourSegment)) throw new Exception("No such ContourSegment .... (this exception can not occur theoretically!");
		}
		/// <summary>
		/// Fügt ein ArcSegment hinzu.
		/// </summary>
		public void JoinArcSegment(ArcSegment pArcSegment)
		{
			if (_arcSegments.Contains(pArcSegment)) throw new Exception("ArcSegment already joined!");
			_arcSegments.Add(pArcSegment);
		}
		/// <summary>
		/// Entfernt ein ArcSegment.
		/// </summary>
		public void DetachArcSegment(ArcSegment pArcSegment)
		{
			if (!_arcSegments.Contains(pArcSegment)) throw new Exception("No such ArcSegment!");
			_arcSegments.Remove(pArcSegment);
		}
		/// <summary>
		/// Fügt eine Segmentunterteilung des Bogens hinzu.
		/// Ein derartiges Segment ist die Projektion eines anderenNetNodes auf den übergeordneten ArcSegement. (bzw wird verwaltet)
		/// </summary>
		public void JoinSubdivisionSegment(ArcSubdivisionSegment pAss)
		{
			if (_subdivisionSegments.Contains(pAss)) throw new Exception("ArcSubdivisionSegment already joined!");
			_subdivisionSegments.Add(pAss);
		}
		/// <summary>
		/// Entfernt eine Segmentunterteilung des Bogens.
		/// </summary>
		public void DetachSubdivisionSegment(ArcSubdivisionSegment pAss)
		{
			if (!_subdivisionSegments.Contains(pAss)) throw new Exception("No such ArcSubdivisionSegment!");
			_subdivisionSegments.Remove(pAss);
		}
		/// <summary>
		/// Entfernt die erste an diesem NetNode angebundene Segmentunterteilung des übergebenen ArcSegments.
		/// </summary>
		internal void DetachSubdivisionSegmentOf(ArcSegment pArcSegment)
		{
			// Only the first subdivision segment of pArcSegment that is also joined here is
			// removed. The loop stops after it, and nothing happens if none of them is joined.
			foreach (var ss in pArcSegment.SubdivisionSegments)
			{
				if (!_subdivisionSegments.Contains(ss)) continue;
				_subdivisionSegments.Remove(ss);
				return;
			}
		}
		/// <summary>
		/// Liefert ein (irgendeines) StraightSegment, das diesen NetNode und pOther enthält.
		/// </summary>
		public StraightSegment FindCommonStraightSegment(NetNode pOther)
		{
			// Looks for any straight segment that both nodes hold in their sets, and returns null
			// if there is none.
			return _straightSegments.FirstOrDefault(ss => pOther._straightSegments.Contains(ss));
		}
		/// <summary>
		/// Find a ArcSegment equal to pArc that is joined to *this and pOther.
		/// </summary>
		public ArcSegment FindCommonArcSegment(NetNode pOther, Arc pArc)
		{
			// The arc must be joined to both nodes and must also match pArc within the owner
			// group's Apx tolerance. This separates different arcs between the same two nodes.
			var apx = OwnerGroup.Apx;
			return _arcSegments.FirstOrDefault(arc => pOther._arcSegments.Contains(arc) && arc.Arc.ApproximateEquals(pArc, ref apx));
		}
		// -- implements object -----------------------------
		public override string ToString()
		{
			return string.Format("[NetNode pos: {0}]", _position);
		}
		// -- statische Methoden ---------------------------
		public static int CompareByX(NetNode n1, NetNode n2)
		{
			// Returns -1 only when n1 is strictly left of n2. Equal x gives 1, so no pair ever
			// compares as 0.
			return (n1.Position.x < n2.Position.x ? -1 : 1);
		}
		public static int CompareByY(NetNode n1, NetNode n2)
		{
			return (n1.Position.y < n2.Position.y ? -1 : 1);
		}
		/// <summary>
		/// Bekommt die von diesem NetNode aus abgehenden VisualDrawingElements, inkl. der Geometrie-Neuberechnung.
		/// Gefühlt hart am Rande dessen, was ein Gridobjekt alles wissen und tun sollte.
		/// </summary>
		public IEnumerable<VisualDrawingElement> GetShiftedCopyOfJoiningElements(Vect2 pOffset, Dictionary<GridPolygonObject, int> pExceptions)
		{
			// Yields one cloned line per joined straight segment, skipping any segment that is a
			// key in pExceptions (the int values are not read). Only the start vertex is moved by
			// pOffset, while the end stays at the opposite node's current position. The result is
			// evaluated lazily.
			foreach (var ss in _straightSegments)
			{
				if (pExceptions != null && pExceptions.ContainsKey(ss)) continue;
				var other = ss.GetOppositeNetNode(this);
				var l = (VisualLine)ss.SegmentVisualLine.Clone();
				l.StartVertex = _position + pOffset;
				l.EndVertex = other.Position;
				yield return l;
			}
		}

		#region IVertex2 Members

		public IEnumerable<IEdge2> Edges
		{
			get { return AllSegments; }
		}

		/// <summary>
		/// Explicit IGraphVertex implementation that returns the same straight-plus-arc sequence as
		/// Edges.
		/// </summary>
		IEnumerable<IGraphEdge> IGraphVertex.Edges
		{
			get { return Edges; }
		}

		public IEnumerable<IRegion2> Regions
		{
			// Always throws, because this vertex does not provide regions.
			get { throw new InvalidOperationException(); }
		}

		public int EdgeCount
		{
			// Counts straight and subdivision segments, whereas Edges yields straight and arc
			// segments.
			get { return _straightSegments.Count + _subdivisionSegments.Count; }
		}

		public static bool EqualsByGeometry(NetNode nn1, NetNode nn2)
		{
			// The positions are compared within the Apx tolerance, not exactly.
			return nn1._position.ApproximateEquals(ref nn2._position);
		}
		internal bool HasStraightSegmentWithOrientation(Orientation pOrientation)
		{
			// Unlike HasInnerSegmentWithOrientation, contour segments count here as well.
			return _straightSegments.Any(seg => pOrientation == Orientation.Horizontal && seg.IsHorizontal ||
					pOrientation == Orientation.Vertical && seg.IsVertical);
		}
		#endregion
		#region ISelectable Members

		public bool HasJoiningSelectedSegment
		{
			get
			{
				// Looks at straight and arc segments, but not at subdivision segments.
				return AllSegments.Any((seg) => seg.IsSelected);
			}
		}
		#endregion
		public bool IsOnActiveBBBouns
		{
			get
			{
				var irgendwieNah = Position;
				double x = irgendwieNah.x;
				double y = irgendwieNah.y;

				var activeBb = OwnerGroup.ActiveBB;

				// True when the node lies on any of the four edges of the owner group's active
				// bounding box, within Apx tolerance. A match on one coordinate is enough and the
				// other coordinate is not checked. For example, a box from (0,0) to (10,10) gives
				// true for (0, 20).
				var apxBorder =
				// x fest, y variabel
					Apx.Equals(x, activeBb.Min.x)
					|| Apx.Equals(x, activeBb.Max.x)
				// y fest, x variabel
					|| Apx.Equals(y, activeBb.Min.y)
					|| Apx.Equals(y, activeBb.Max.y);
				return (apxBorder);
			}
		}
		internal NCClass ImpliedNCClass(Orientation ncOrientation)
		{
			// Inner nodes (with no contour segment) always give Movable.
			if (!IsOnContour) return NCClass.Movable;

			var pgBB = OwnerPolygon.BoundingBox;

			bool isOnBorderWrtOrientation = false;
			// For a vertical net line the x coordinate is tested against the polygon's left and
			// right bounds. For a horizontal one the y coordinate is tested against its bottom and
			// top bounds.
			if (ncOrientation == Orientation.Vertical)
				isOnBorderWrtOrientation = Apx.Equals(Position.x, pgBB.Min.x) || Apx.Equals(Position.x, pgBB.Max.x);
			else
				isOnBorderWrtOrientation = Apx.Equals(Position.y, pgBB.Min.y) || Apx.Equals(Position.y, pgBB.Max.y);

			if (isOnBorderWrtOrientation)
			{
				return NCClass.Invisble;
			}

			// Arc segments are counted too, because AllSegments includes them.
			var nonContourSegs = AllSegments.Where(s => !s.IsContourSegment).ToArray();
			switch (nonContourSegs.Length)
			{
				// A contour node with no inner segment cannot move its net line.
				case 0:
					return NCClass.Fixed;
				case 1:
					var ss = nonContourSegs[0] as StraightSegment;
					// A single inner straight segment in the opposite orientation gives Invisble.
					// For example, a vertical net line with one horizontal inner segment. An arc
					// or a parallel segment gives Movable.
					if (ss != null && ss.HasOrientation(Welnevan.Math.BaseMath.OppositeOrientation(ncOrientation)))
						return NCClass.Invisble;
					else
						return NCClass.Movable;
				default:
					return NCClass.Movable;
			}
		}

		internal void RecreateNetComponents(NetComponentCollection horNcs, NetComponentCollection verNcs)
		{
			// The net components are looked up or created from the current position, so _position
			// must already be up to date. The node then registers itself with each one.
			HorizontalNetComponent = horNcs.FindOrAddNew(_position.y);
			HorizontalNetComponent.JoinNetNode(this);
			VerticalNetComponent = verNcs.FindOrAddNew(_position.x);
			VerticalNetComponent.JoinNetNode(this);
		}

		internal void Transform(ref Matrix3x3 t)
		{
			// Changes only _position in place. The net component references are not touched, and a
			// later UpdatePosition would reset the position from them.
			t.HomogeneTransform(ref _position);
		}

		public override void CopyTo(ProjectElement other, DuplicationContext ctx)
		{
			// The base copy runs first. Then every segment and net component reference is mapped
			// through ctx to its duplicate, so the copy never points at the original's objects.
			base.CopyTo(other, ctx);

			var otherNn = (NetNode)other;
			otherNn._position = _position;
			otherNn._arcSegments.UnionWith(ctx.Duplicate(_arcSegments));
			otherNn._straightSegments.UnionWith(ctx.Duplicate(_straightSegments));
			// AddRange keeps the contour order, so ContourSegment1 and ContourSegment2 keep their
			// roles in the copy.
			otherNn._contourSegments.AddRange(ctx.Duplicate(_contourSegments));
			otherNn._subdivisionSegments.UnionWith(ctx.Duplicate(_subdivisionSegments));
			otherNn.HorizontalNetComponent = ctx.Duplicate(HorizontalNetComponent);
			otherNn.VerticalNetComponent = ctx.Duplicate(VerticalNetComponent);
		}

		#region kleine Vergleicher ....
		/// <summary>
		/// Comparer wrapper for sorting APIs. It follows CompareByX, including the way ties are
		/// ordered.
		/// </summary>
		public class XCoordComparer : IComparer<NetNode>
		{
			public int Compare(NetNode n1, NetNode n2)
			{
				return CompareByX(n1, n2);
			}
		}
		/// <summary>
		/// Comparer wrapper that follows CompareByY in the same way.
		/// </summary>
		public class YCoordComparer : IComparer<NetNode>
		{
			public int Compare(NetNode n1, NetNode n2)
			{
				return CompareByY(n1, n2);
			}
		}
		#endregion
	}
	#endregion
}
