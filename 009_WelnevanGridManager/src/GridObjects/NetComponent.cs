/*
 * Represents one straight grid line at a fixed coordinate inside a grid polygon, and keeps the net
 * nodes that lie on it. Each node is tracked twice: once in a set for membership checks and once
 * in a map sorted along the line by an approximate comparer. The sorted order lets the class pair
 * neighbouring nodes into straight segments, find the end nodes and walk from contour to contour.
 * When the component is added persistently, it attaches to a handle that the owner group shares by
 * orientation and position, and removal detaches it again. Drawing cuts the line by the polygon
 * contour into visual pieces.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.Geometry;
using Welnevan.GridManager.Configuration;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.GridObjects
{
	public class NetComponent : GridPolygonObject, IComparable<NetComponent>, IOneDimPositionObject
	{
		protected Orientation mOrientation;
		protected double mPosition;
		/// <summary>
		/// Holds membership by node identity, so the same node cannot be joined twice even when its
		/// position key would differ.
		/// </summary>
		protected HashSet<NetNode> mNetNodeSet = new HashSet<NetNode>();
		/// <summary>
		/// Keys compare on the axis that varies along the line only, so two nodes whose varying
		/// coordinate is approximately equal count as the same key.
		/// </summary>
		protected SortedDictionary<Vect2, NetNode> mNetNodesSorted;
		protected GraphicNCHandleParameters mParams;
		protected NetComponentHandle mHandle;

		public NetComponent()
		{ }

		protected internal NetComponent(GridPolygon pOwnerPolygon, Orientation pOrientation, double pPosition)
			: base(pOwnerPolygon)
		{
			mOrientation = pOrientation;
			mPosition = pPosition;


			// Horizontal components sort nodes by y and vertical ones by x; CopyTo rebuilds the
			// map with the same choice.
			var apxComp = this.Apx;
			if (mOrientation == Orientation.Horizontal)
				mNetNodesSorted = new SortedDictionary<Vect2, NetNode>(new Vect2.YComparerApx(ref apxComp));
			else
				mNetNodesSorted = new SortedDictionary<Vect2, NetNode>(new Vect2.XComparerApx(ref apxComp));

			if (this.ViewConfigurator != null)
				mParams = this.mOwnerPolygon.ViewConfigurator.GraphicNCHandleParameters;
		}


		#region Properties

		public NetComponentHandle Handle
		{
			get { return mHandle; }
		}

		public override GMEntities EntityType
		{
			get { return GMEntities.NetComponents; }
		}

		internal bool NeedShowHandle
		{
			get { return this.Handle != null && this.Handle.NeedShowHandle; }
		}


		public override bool IsSelected
		{
			set
			{
				// The change reaches the segments between adjacent nodes only while the handle is
				// shown; otherwise just this object's own state changes.
				base.IsSelected = value;

				if (!this.NeedShowHandle)
					return;

				foreach (var straightSeg in this.ParallelStraightSegments)
					straightSeg.IsSelected = value;
			}

			get { return base.IsSelected; }
		}

		/// <summary>
		/// Gets the position of this <see cref="NetComponent"/>.
		/// </summary>
		public double Position
		{
			get { return mPosition; }
		}

		public Orientation Orientation
		{
			get { return mOrientation; }
		}

		public Line2 NetComponentLine
		{
			get { return new Line2(mOrientation, mPosition); }
		}

		public int NetNodeCount
		{
			get { return mNetNodeSet.Count; }
		}

		public IEnumerable<NetNode> NetNodes
		{
			get { return mNetNodesSorted.Values; }
		}

		public NetNode FirstNetNode
		{
			get { return mNetNodesSorted.Values.First(); }
		}

		public NetNode LastNetNode
		{
			get { return mNetNodesSorted.Values.Last(); }
		}


		public IEnumerable<StraightSegment> ParallelStraightSegments
		{
			get
			{
				// The two enumerators run one node apart, so each step pairs a node with the next
				// one. For nodes A, B and C this yields the segments of (A,B) and (B,C) where they
				// exist. The exception below is raised on the first enumeration step when there
				// are no nodes, not when the property is read.
				var otherEnum = mNetNodesSorted.Values.GetEnumerator();
				var enumSelf = mNetNodesSorted.Values.GetEnumerator();

				if (!otherEnum.MoveNext() || !enumSelf.MoveNext())
					throw new Exception("Something is wrong with the space-time continuum!");

				while (enumSelf.MoveNext())
				{
					var straightSeg = otherEnum.Current.FindCommonStraightSegment(enumSelf.Current);

					if (straightSeg != null)
						yield return straightSeg;

					otherEnum.MoveNext();
				}

			}
		}
		#endregion


		/// <summary>
		/// A vertical component fixes x, so only x changes here and only y for a horizontal one. The
		/// sorted keys compare on the other axis, so the order of mNetNodesSorted stays valid without
		/// a rebuild.
		/// </summary>
		internal void SetPosition(double pDoNotCall)
		{
			mPosition = pDoNotCall;
			foreach (var netNode in mNetNodeSet)
			{
				if (mOrientation == Orientation.Vertical)
					netNode.Position = new Vect2(mPosition, netNode.Position.y);
				else
					netNode.Position = new Vect2(netNode.Position.x, mPosition);
			}
		}

		public Vect2 PointAt(double pOppPos)
		{
			if (mOrientation == Orientation.Horizontal)
				return new Vect2(mPosition, pOppPos);
			return new Vect2(pOppPos, mPosition);
		}

		public void JoinNetNode(NetNode pNetNode)
		{
			// Both checks run before the set is changed, so a rejected node leaves both
			// collections as they were.
			if (mNetNodeSet.Contains(pNetNode))
				throw new Exception("NetNode already joined!");

			try
			{ mNetNodesSorted.Add(pNetNode.Position, pNetNode); }
			catch { throw new Exception("NetNode already exists on the given position!"); }

			mNetNodeSet.Add(pNetNode);
		}

		public void DeatachNetNode(NetNode pNetNode)
		{
			if (!mNetNodeSet.Contains(pNetNode))
				throw new Exception("No such NetNode!");

			// The key lookup uses the node's current position, which must still match the key it
			// was added under on the sorting axis.
			mNetNodesSorted.Remove(pNetNode.Position);
			mNetNodeSet.Remove(pNetNode);
		}

		public NetNode FindNetNode(Vect2 pPosition)
		{
			NetNode value;
			// When no key matches, TryGetValue leaves the default value, which is null for a
			// reference type.
			mNetNodesSorted.TryGetValue(pPosition, out value);
			return value;
		}

		public bool IsFullyOnNetComponent(StraightSegment segment)
		{
			var start = segment.StartNetNode;
			var end = segment.EndNetNode;

			// Both ends must report this component for this orientation; a segment with only one
			// end on it returns false.
			return start.GetNetComponent(this.Orientation) == this && end.GetNetComponent(this.Orientation) == this;
		}

		/// <summary>
		/// Outputs the first and the last <see cref="NetNode"/>s of this <see cref="NetComponent"/>.
		/// </summary>
		/// <param name="first">First <see cref="NetNode"/>.</param>
		/// <param name="last">Last <see cref="NetNode"/>.</param>
		public void FirstLast(out NetNode first, out NetNode last)
		{
			// Works in a single pass. With no nodes both outputs stay null, and with one node both
			// are the same node.
			bool isFirst = true;
			first = last = null;
			foreach (var netNode in mNetNodesSorted.Values)
			{
				if (isFirst == true)
				{
					first = netNode;
					isFirst = false;
				}

				last = netNode;
			}
		}

		protected void CreateVisualLines(VisualDrawingElement[] drawings, List<LineSegment2> destSegments)
		{
			// Fills drawings by index to match destSegments, so the caller must size the array to
			// destSegments.Count.
			for (int i = 0; i < destSegments.Count; i++)
			{
				var line = destSegments[i];
				var visLine = this.Drawing.Factory.GetVisualLine(mOwnerPolygon.Id,
						ViewConfigurator.DrawingPriorities.NetComponentLinePriority,
						null,
						Matrix3x3.Identity,
						ViewConfigurator.NetComponentLineRsc,
						line.Start, line.End);

				visLine.IsSelectable = true;
				drawings[i] = visLine;
			}
		}

		protected internal override void OnAddedPersistent()
		{
			// Components of one group with the same orientation and position share a handle;
			// Remove drops the handle only when nothing else is attached to it.
			mHandle = OwnerPolygon.OwnerGroup.FindOrCreateHandle(mOrientation, mPosition);
			mHandle.AttachNetComponent(this);
			base.OnAddedPersistent();
		}

		public override void Remove()
		{
			base.Remove();
			if (mHandle != null)
			{
				mHandle.DetachNetComponent(this);
				OwnerPolygon.OwnerGroup.RemoveHandleIfUnattached(mHandle);
			}
		}

		/// <summary>
		/// Creates the drawing elements of this <see cref="NetComponent"/> shifted by the given offset
		/// and cut by the contour of the owner polygon.
		/// </summary>
		/// <exception cref="System.NullReferenceException">Thrown if Polygon's View Configurator is not set.</exception>
		public virtual VisualDrawingElement[] CreateOffsetedDrawingElements(double pOffset, bool feedback)
		{
			if (!mParams.ShowLine)
				return new VisualDrawingElement[0];

			var orientation = this.Orientation;
			var position = this.Position + pOffset;

			var thisLine = new Line2(orientation, position);

			var contourPolygon = this.OwnerPolygon.ContourPolygon;
			// A contour can split the line into several pieces. For example, a concave notch
			// crossing the line gives two segments and so two drawing elements.
			var ls = contourPolygon.CutByContour(thisLine);

			VisualDrawingElement[] result = new VisualDrawingElement[ls.Count];

			CreateVisualLines(result, ls);

			return result;
		}

		public int CompareTo(NetComponent other)
		{
			var diff = this.mPosition - other.mPosition;
			// Positions within the comparer's tolerance compare as equal, so 2.0 and 2.0 plus a
			// tiny rounding error sort as the same place.
			if (ApproximateComparer.Default.IsZero(diff))
				return 0;
			if (diff < 0)
				return -1;
			return 1;
		}

		public override GridObject PostConstruct()
		{
			this.Register();
			this.IsVisible = false;
			if (this.mHandle != null)
				this.mHandle.IsVisible = false;

			return this;
		}

		public override bool IsVisible
		{
			get
			{
				// Visibility also requires the handle to be shown. The setter stores false
				// whenever the handle is hidden, so setting true then has no effect.
				return base.IsVisible && NeedShowHandle;
			}
			set
			{
				base.IsVisible = value && NeedShowHandle;
			}
		}

		public override string ToString()
		{
			return string.Format("[NetComponent {0} pos: {1}]", mOrientation, mPosition);
		}

		/// <summary>
		/// Rebuilds the sorted map from the set, for example after node positions have moved along
		/// the line. Add throws if two nodes now share an approximate key.
		/// </summary>
		internal void UpdateNodeCollection()
		{
			this.mNetNodesSorted.Clear();

			foreach (var nn in mNetNodeSet)
				this.mNetNodesSorted.Add(nn.Position, nn);
		}

		public bool IsComplete
		{
			get
			{
				// The walk starts at the first sorted node, which must lie on the contour. It then
				// follows straight connections until it reaches another contour node, and returns
				// false if the chain breaks first.
				var nn = FirstNetNode;

				if (nn == null || !nn.IsOnContour)
					return false;

				do
				{
					nn = nn.GetNextStraigtConnectedNetNodeOnNetComponent(this.mOrientation);
				}
				while (nn != null && !nn.IsOnContour);

				return nn != null;
			}
		}

		public override void CopyTo(Welnevan.AppFwExt.ProjectFramework.ProjectElement other, DuplicationContext ctx)
		{
			base.CopyTo(other, ctx);

			var o = (NetComponent)other;

			o.mPosition = this.mPosition;
			o.mOrientation = this.mOrientation;

			// The node set and the handle are duplicated through ctx, while mParams is assigned
			// directly.
			o.mNetNodeSet = ctx.Duplicate(this.mNetNodeSet);

			var newDict = new Dictionary<Vect2, NetNode>();
			DuplicateNetNodesSorted(ctx, newDict, o);

			o.mHandle = ctx.Duplicate(this.mHandle);
			o.mParams = this.mParams;
		}

		private void DuplicateNetNodesSorted(DuplicationContext ctx, Dictionary<Vect2, NetNode> dictionary, NetComponent clone)
		{
			// Keys and nodes are duplicated into a plain dictionary first. The sorted map is then
			// built from it with the same orientation-based comparer as in the constructor.
			foreach(var pair in this.mNetNodesSorted)
			{
				Vect2 v2 = pair.Key.DuplicateMe(ctx);
				NetNode nn = pair.Value.DuplicateMe(ctx);
				dictionary[v2] = nn;
			}
			clone.mNetNodesSorted = this.mOrientation == Orientation.Horizontal 
				? new SortedDictionary<Vect2, NetNode>(dictionary, new Vect2.YComparerApx(ref this.Apx))
				: new SortedDictionary<Vect2, NetNode>(dictionary, new Vect2.XComparerApx(ref this.Apx));
		}
	}
}
