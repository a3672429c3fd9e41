using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using System.Collections.Generic;


namespace Welnevan.ParametricBlocks
{
	public class BuildingBlockWireframeEdge : WireframeEdge
	{
		/// <summary>
		/// Indicates the original edge of a connection face.
		/// </summary>
		private ConnectionFaceEdgeType mConnectionFaceEdgeType = ConnectionFaceEdgeType.NotConnectionFaceEdge;

		/// <summary>
		///  Parent connection of the associated ConnectionFaceEdgeType
		/// </summary>
		[Ref] private Connection mConnection = null;

		/// <summary>
		/// <c>true</c> to specify that the original edges of a connection face point in the opposite direction.
		/// </summary>
		private bool mReversed = false;

		protected internal BuildingBlockWireframeEdge()
		{
		}

		public BuildingBlockWireframeEdge(WireframeVertex pStart, WireframeVertex pEnd, WireframeModel pModel, IViewContext pViewContext, string pCustomId = null)
			: base(pStart, pEnd, pModel, pViewContext, pCustomId)
		{
		}

		public BuildingBlockWireframeEdge(WireframeVertex start, WireframeVertex end, ConnectionFaceEdgeType connectionFaceEdgeType, Connection connection, WireframeModel model, IViewContext ctx)
			: base(start, end, model, ctx)
		{
			mConnectionFaceEdgeType = connectionFaceEdgeType;
			mConnection = connection;

			// Normal coordinate system
			BaseX = Vect3.Zero;
			// Both angles start at PI, which stands for a straight angle on either side until a
			// projection sets them.
			AngleToRight = System.Math.PI;
			AngleToLeft = System.Math.PI;
			FaceOnLeftSide = false;
		}

		public ConnectionFaceEdgeType ConnectionFaceEdgeType
		{
			get
			{
				return mConnectionFaceEdgeType;
			}
			set
			{
				mConnectionFaceEdgeType = value;
			}
		}

		public Connection Connection
		{
			get
			{
				return mConnection;
			}
			set
			{
				mConnection = value;
			}
		}

		public bool Reversed
		{
			get
			{
				return mReversed;
			}
			set
			{
				mReversed = value;
			}
		}

		/// <summary>
		/// Returns the edge with start and end points possibly exchanged to meet the requirement given by <see cref="Reversed"/>.
		/// </summary>
		public LineSegment3 DirectedSegment
		{
			get
			{
				// A new segment is built on each read, so changing it does not alter the
				// underlying Segment.
				return Reversed ? new LineSegment3(Segment.End, Segment.Start) : new LineSegment3(Segment.Start, Segment.End);
			}
		}

		/// <summary>
		/// Returns the vertex to use as starting point with respect to <see cref="Reversed"/>.
		/// </summary>
		public WireframeVertex DirectedStartVertex
		{
			get
			{
				return Reversed ? mEndVertex : mStartVertex;
			}
		}

		/// <summary>
		/// Returns the vertex to use as the end point with respect to <see cref="Reversed"/>.
		/// </summary>
		public WireframeVertex DirectedEndVertex
		{
			get
			{
				return Reversed ? mStartVertex : mEndVertex;
			}
		}

		private Vect3 _baseX;
		public Vect3 BaseX
		{
			get { return _baseX; }
			// Every assignment is normalized, so the Vect3.Zero set by the connection-face
			// constructor is stored as whatever normalizing a zero vector yields.
			set { _baseX = Vect3.Normalize(value); }
		}
		/// <summary>
		/// BaseY is recomputed on each read from BaseZ and BaseX and is only orthogonal to BaseZ
		/// when BaseX has been set perpendicular to the edge.
		/// </summary>
		public Vect3 BaseY { get { return Vect3.Cross(BaseZ, BaseX); } }
		/// <summary>
		/// BaseZ follows the directed segment, so toggling Reversed flips BaseZ and with it the
		/// sign of BaseY; a zero-length segment makes the normalized direction undefined.
		/// </summary>
		public Vect3 BaseZ { get { return Vect3.Normalize(DirectedSegment.End - DirectedSegment.Start); } }
		public double AngleToRight { get; set; }
		public double AngleToLeft { get; set; }
		public bool FaceOnLeftSide { get; set; }

		/// <summary>
		/// Enumerates all roof faces the edge is an edge of.
		/// </summary>
		public IEnumerable<BuildingBlockWireframeFace> RoofFaces
		{
			get
			{
				// Every face in mFaces is cast to BuildingBlockWireframeFace, so a face of another
				// type makes enumeration throw; the sequence is lazy and reflects mFaces at the
				// time it is iterated.
				foreach (BuildingBlockWireframeFace wf in mFaces)
					if (wf.IsRoof)
						yield return wf;
			}
		}

		/// <summary>
		/// Enumerates all wall faces the edge is an edge of.
		/// </summary>
		public IEnumerable<BuildingBlockWireframeFace> WallFaces
		{
			get
			{
				foreach (BuildingBlockWireframeFace wf in mFaces)
					if (wf.IsWall)
						yield return wf;
			}
		}

		/// <summary>
		/// Gets, whether this <see cref="BuildingBlockWireframeEdge"/>'s <see cref="Connection"/> is set, and if the <see cref="Connection"/> is currently breaking the plane it is in.
		/// </summary>
		public override bool IsCoveringPlaneBreaking
		{
			get
			{
				// An edge without a connection never counts as breaking the covering plane.
				return mConnection != null && mConnection.IsCoveringPlaneBreaking;
			}
		}

		/// <summary>
		/// Sets this <see cref="WireframeEdge"/>'s <see cref="Reversed"/> flag to true, if the direction from <see cref="WireframeEdge.Start"/>
		/// to <see cref="WireframeEdge.End"/> is negative in direction along the X axis, or, if the line is vertical, in the direction along the Y axis.
		/// </summary>
		/// <param name="m">The transformation matrix the edge is projected under.</param>
		public void SetEdgeDirection(Matrix4x4 m)
		{
			LineSegment3 l = GetTransformedEdge3(m);
			// The X test comes first so that only an edge that projects to the same x at both ends
			// falls back to Y; for ends (3, 1) and (3, -2) the x difference is zero and Reversed
			// becomes true because -2 < 1.
			if (ApproximateComparer.Default.IsZero(l.Start.x - l.End.x))
				Reversed = ApproximateComparer.Default.IsLess(l.End.y, l.Start.y);
			else
				Reversed = ApproximateComparer.Default.IsLess(l.End.x, l.Start.x);
		}
		/// <summary>
		/// Returns <c>true</c>, if there is a vertical line appended at the directed start vertex of this <see cref="BuildingBlockWireframeEdge"/>.
		/// </summary>
		public bool HasVerticalAtDirectedStartVertex(Matrix4x4 m)
		{
			// The edge itself is skipped so that a vertical edge does not report itself as a
			// vertical line at its own end; every visible edge at the vertex must be a
			// BuildingBlockWireframeEdge or the cast fails.
			foreach (BuildingBlockWireframeEdge e in DirectedStartVertex.EdgesVisible)
				if (e != this && e.GetTransformedEdge2(m).IsVertical(ref ApproximateComparer.Default))
					return true;
			return false;
		}

		/// <summary>
		/// Returns <c>true</c>, if there is a vertical line appended at the directed end vertex of this <see cref="BuildingBlockWireframeEdge"/>.
		/// </summary>
		public bool HasVerticalAtDirectedEndVertex(Matrix4x4 m)
		{
			foreach (BuildingBlockWireframeEdge e in DirectedEndVertex.EdgesVisible)
				if (e != this && e.GetTransformedEdge2(m).IsVertical(ref ApproximateComparer.Default))
					return true;
			return false;
		}

		/// <summary>
		/// Only the XY part of the homogeneous result is kept, so depth is dropped and verticality
		/// is judged in the projected plane.
		/// </summary>
		public LineSegment2 GetTransformedEdge2(Matrix4x4 m)
		{
			return new LineSegment2(
					m.HomogeneTransform(mStartVertex.Coords).XY,
					m.HomogeneTransform(mEndVertex.Coords).XY
				);
		}

		public LineSegment3 GetTransformedEdge3(Matrix4x4 m)
		{
			return new LineSegment3(
					m.HomogeneTransform(mStartVertex.Coords),
					m.HomogeneTransform(mEndVertex.Coords)
				);
		}
	}
}
