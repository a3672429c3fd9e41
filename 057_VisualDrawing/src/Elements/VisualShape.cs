/*
 * Defines an abstract shape made of a closed main contour of curves plus any number of closed hole
 * contours, all stored in the shape's local coordinates. Curves that enter through SetMainContour
 * or AddHole become children and are mapped by the inverse transform. Curves that leave through
 * the removal methods are mapped back by the transform, and the Get methods hand out world-space
 * clones. PickImpl records which contour and curve was hit, and the vertex-editing methods read
 * those indices back through HitContour. Drawing, snapping and hot-spot snapping push the shape's
 * transforms on the drawing's stacks around the work of the child curves, then pop them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.AppFwExt;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;
namespace VisualDrawing.Elements
{
	public abstract class VisualShape : VisualDrawingElement
	{
		/// <summary>
		/// Returned by ToString.
		/// </summary>
		private const string Name = "Shape";
		/// <summary>
		/// Positions in Hit.Parameters, matching the argument order PickImpl passes to Hit. Slot 0
		/// holds the picked point. Slot 1 holds the curve index for a main-contour hit, or the hole
		/// index for a hole hit. Slot 2 holds the curve index inside that hole.
		/// </summary>
		internal const int HitPoint = 0;
		internal const int CurveIndex = 1;
		internal const int HoleIndex = 1;
		internal const int HoleCurveIndex = 2;

		protected bool mFilled = true;
		protected bool mShowContour = true;
		protected bool mIsInvisibleFillSelectable = false;

		/// <summary>
		/// Curves of the outer ring in order, each one's end meeting the next one's start; stored
		/// in local coordinates with this shape as Parent.
		/// </summary>
		protected List<VisualCurve> mMainContour;
		/// <summary>
		/// Each inner list is one hole ring, kept in the same local form as the main contour.
		/// </summary>
		protected List<List<VisualCurve>> mHoles;

		public bool Filled
		{
			set => mFilled = value;
			get => mFilled;
		}

		public bool IsInvisibleFillSelectable
		{
			set => mIsInvisibleFillSelectable = value;
			get => mIsInvisibleFillSelectable;
		}

		public bool ShowContour
		{
			set => mShowContour = value;
			get => mShowContour;
		}

		public IEnumerable<VisualCurve> MainContour =>
			mMainContour;

		public IEnumerable<List<VisualCurve>> Holes =>
			mHoles;

		/// <summary>
		/// Yields the main contour first, then each hole in stored order; the live lists are
		/// yielded, not copies.
		/// </summary>
		public IEnumerable<List<VisualCurve>> Contours
		{
			get
			{
				yield return mMainContour;
				foreach (var hole in mHoles)
				{
					yield return hole;
				}
			}
		}

		public int HoleCount => mHoles.Count;
		public int MainContourVertexCount => mMainContour.Count;

		/// <summary>
		/// Clones every curve, detaches the clone and applies the shape transform, so the caller
		/// gets world-space curves it can change without touching the shape.
		/// </summary>
		public List<VisualCurve> GetMainContourInWorld()
		{
			var result = new List<VisualCurve>();
			foreach (var c in mMainContour)
			{
				var copyOfC = (VisualCurve)c.Clone();
				copyOfC.Parent = null;
				copyOfC.ExecuteTransform(ref mTransform);
				result.Add(copyOfC);
			}
			return result;
		}

		/// <summary>
		/// Same world-space cloning as GetMainContourInWorld, for hole i; an index outside mHoles
		/// throws from the list indexer.
		/// </summary>
		public List<VisualCurve> GetHole(int i)
		{
			var result = new List<VisualCurve>();
			foreach (var c in mHoles[i])
			{
				var copyOfC = (VisualCurve)c.Clone();
				copyOfC.Parent = null;
				copyOfC.ExecuteTransform(ref mTransform);
				result.Add(copyOfC);
			}
			return result;
		}

		public List<List<VisualCurve>> GetHoles()
		{
			var result = new List<List<VisualCurve>>();
			for (int i=0; i<mHoles.Count; ++i)
			{
				result.Add(GetHole(i));
			}
			return result;
		}

		public override bool IsPrimitive => false;
		public override VisualDrawingDatabase OwnerDrawing
		{
			// Propagates the drawing to every curve of the main contour and of each hole.
			set
			{
				base.OwnerDrawing = value;
				foreach (var c in mMainContour)
				{
					c.OwnerDrawing = value;
				}
				foreach (var hole in mHoles)
				{
					foreach (var c in hole)
					{
						c.OwnerDrawing = value;
					}
				}
			}
			get => base.OwnerDrawing;
		}

		public override bool IsSelectable
		{
			set
			{
				base.IsSelectable = value;
				foreach (var c in mMainContour)
				{
					c.IsSelectable = value;
				}
				foreach (var hole in mHoles)
				{
					foreach (var c in hole)
					{
						c.IsSelectable = value;
					}
				}
			}
			get => base.IsSelectable;
		}

		protected VisualShape(Guid pId) : base(pId) {}

		protected VisualShape(
			Guid pId,
			Guid pLayerId,
			int pDrawingPriority,
			VisualDrawingElement pParent,
			Matrix3x3 pTransform,
			VisualGraphicsResource pRsc) :
			base(pId, pLayerId, pDrawingPriority, pParent, pTransform, pRsc)
		{
			// Both a pen and a brush are required, since the shape can be stroked and filled.
			VisualValidator.CheckPen(pRsc, nameof(pRsc));
			VisualValidator.CheckBrush(pRsc, nameof(pRsc));

			mMainContour = new List<VisualCurve>();
			mHoles = new List<List<VisualCurve>>();
			Transform = pTransform;
		}

		/// <summary>
		/// Keeps the caller's list itself. Each curve is reparented, checked, and converted from
		/// world to local coordinates before the list replaces the current one.
		/// </summary>
		public void SetMainContour(List<VisualCurve> pContour)
		{
			foreach (var c in pContour)
			{
				c.Parent = this;
				CheckChildAtAdd(c);
				c.ExecuteTransform(ref mInvTransform);
			}
			mMainContour = pContour;
			InvalidateBoundingBox();
		}

		/// <summary>
		/// Gives the curves back in world coordinates with no parent, then starts a fresh empty
		/// contour.
		/// </summary>
		public void RemoveMainContour()
		{
			foreach (var c in mMainContour)
			{
				c.Parent = null;
				c.ExecuteTransform(ref mTransform);
			}
			mMainContour = new List<VisualCurve>();
			InvalidateBoundingBox();
		}

		public void AddHole(List<VisualCurve> pHole)
		{
			Validator.Check(pHole, nameof(pHole));
			// The list is stored by reference, then each curve is made a child and mapped to local
			// coordinates.
			mHoles.Add(pHole);
			foreach (var c in pHole)
			{
				c.Parent = this;
				CheckChildAtAdd(c);
				c.ExecuteTransform(ref mInvTransform);
			}
			InvalidateBoundingBox();
		}

		/// <summary>
		/// Matches the hole by list reference; its curves return to world coordinates and lose
		/// their parent.
		/// </summary>
		public void RemoveHole(List<VisualCurve> pContour)
		{
			foreach (var c in pContour)
			{
				c.Parent = null;
				c.ExecuteTransform(ref mTransform);
			}
			mHoles.Remove(pContour);
			InvalidateBoundingBox();
		}

		/// <summary>
		/// Returns the removed hole's own list with its curves back in world coordinates; an
		/// out-of-range index throws before anything changes.
		/// </summary>
		public List<VisualCurve> RemoveHole(int i)
		{
			var result = mHoles[i];
			foreach (var c in result)
			{
				c.Parent = null;
				c.ExecuteTransform(ref mTransform);
			}
			mHoles.RemoveAt(i);
			InvalidateBoundingBox();
			return result;
		}

		/// <summary>
		/// Splits the hit curve of the main contour (Edge) or of a hole (HoleEdge) at the hit
		/// point, as VisualPolyCurve.AddVertex does for its chain.
		/// </summary>
		public void AddVertex(Hit pHit)
		{
			Validator.Check(pHit, "pHit");
			if (pHit.Type != Hit.Types.Edge && pHit.Type != Hit.Types.HoleEdge)
				throw new ArgumentException("pHit.Type must be Edge or HoleEdge for VertexAddition.");
			List<VisualCurve> contour = HitContour(pHit, out int index);
			// The inverse transform is pushed so that Subdivide reads the world-space hit point in
			// the curve's local frame; the pop follows at once to keep the stack balanced.
			Drawing.PickStack.Push(ref mInvTransform);
			List<VisualCurve> splittedCurves = contour[index].Subdivide((Vect2)pHit.Parameters[HitPoint]);
			Drawing.PickStack.Pop();
			// Inserting the second half and then the first half at the same index leaves them in
			// order, e.g. [A,B,C] with B hit at index 1 becomes [A,B0,B1,C].
			contour.RemoveAt(index);
			contour.Insert(index, splittedCurves[1]);
			CheckChildAtAdd(splittedCurves[1]);
			contour.Insert(index, splittedCurves[0]);
			CheckChildAtAdd(splittedCurves[0]);
			InvalidateBoundingBox();
		}

		/// <summary>
		/// Removes the start vertex of the hit curve (StartGismo or HoleStartGismo): the previous
		/// curve of the closed contour is dropped and the hit curve starts where it started. A
		/// contour of three curves keeps its vertices, and false is returned.
		/// </summary>
		public bool RemoveVertex(Hit pHit)
		{
			Validator.Check(pHit, "pHit");
			if (pHit.Type != Hit.Types.StartGismo && pHit.Type != Hit.Types.HoleStartGismo)
				throw new ArgumentException("pHit.Type must be StartGismo or HoleStartGismo for VertexDeletion.");
			List<VisualCurve> contour = HitContour(pHit, out int index);
			// Fewer than four curves would leave fewer than three after removal, so a triangle
			// keeps its vertices.
			if (contour.Count < 4) return false;
			// Wraps around the closed ring: hit index 0 in a four-curve contour gives previous 3.
			int previous = (index + contour.Count - 1) % contour.Count;
			VisualCurve representant = contour[index];
			// Vector from the previous curve's end back to its start. Moving the hit curve's start
			// by it puts that start where the previous curve began: a previous curve from (0,0) to
			// (2,0) gives (-2,0), so a start at (2,0) moves to (0,0).
			Vect2 translate = contour[previous].StartVertexParent - contour[previous].EndVertexParent;
			contour.RemoveAt(previous);
			representant.Move(translate, new Hit(representant, Hit.Types.StartGismo));
			InvalidateBoundingBox();
			return true;
		}

		/// <summary>
		/// A start gismo hit (StartGismo or HoleStartGismo) moves that vertex: the start of the hit
		/// curve and the end of the curve before it in the closed contour. Any other hit moves the
		/// whole shape.
		/// </summary>
		public override void Move(Vect2 pdv, Hit pHit)
		{
			Validator.Check(pHit, "pHit");
			if (pHit.Type == Hit.Types.StartGismo || pHit.Type == Hit.Types.HoleStartGismo)
			{
				List<VisualCurve> contour = HitContour(pHit, out int index);
				// Only the non-translating part of the inverse transform applies, because pdv is a
				// displacement, not a position.
				Vect2 dv = InverseTransform.AffineTransformWithoutTranslation(pdv);
				VisualCurve curve = contour[index];
				VisualCurve previous = contour[(index + contour.Count - 1) % contour.Count];
				// Moving the hit curve's start and the previous curve's end by the same local
				// vector keeps the ring joined; in a one-curve contour both ends of that curve
				// move.
				curve.Move(dv, new Hit(curve, Hit.Types.StartGismo));
				previous.Move(dv, new Hit(previous, Hit.Types.EndGismo));
			}
			else
			{
				// Any other hit translates the whole shape by pdv.
				ExecuteTransform(Matrix3x3.CreateTranslation(pdv));
			}
			InvalidateBoundingBox();
		}

		/// <summary>
		/// The contour a hit of PickImpl lies on, and the index of the hit curve in it.
		/// </summary>
		private List<VisualCurve> HitContour(Hit pHit, out int pIndex)
		{
			if (pHit.IsHoleHit)
			{
				pIndex = (int)pHit.Parameters[HoleCurveIndex];
				return mHoles[(int)pHit.Parameters[HoleIndex]];
			}
			pIndex = (int)pHit.Parameters[CurveIndex];
			return mMainContour;
		}

		public override void Set(VisualDrawingElement pElement)
		{
			// Curves are deep-cloned, so this shape and pElement share no curve objects, and each
			// clone is then reparented here. The cast throws if pElement is not a VisualShape.
			base.Set(pElement);
			var shape = (VisualShape)pElement;
			mFilled = shape.mFilled;
			mShowContour = shape.mShowContour;
			mMainContour = Copy(shape.mMainContour);
			mHoles = Copy(shape.mHoles);
			foreach (var c in mMainContour)
			{
				c.Parent = this;
			}
			foreach (var hole in mHoles)
			{
				foreach (var c in hole)
				{
					c.Parent = this;
				}
			}
		}

		/// <summary>
		/// Deep copy: a new outer list holding a newly cloned list for each hole.
		/// </summary>
		internal static List<List<VisualCurve>> Copy(List<List<VisualCurve>> pListList)
		{
			var result = new List<List<VisualCurve>>();
			foreach (var pList in pListList)
			{
				result.Add(Copy(pList));
			}
			return result;
		}

		internal static List<VisualCurve> Copy(List<VisualCurve> pList)
		{
			var result = new List<VisualCurve>();
			foreach (var p in pList)
			{
				result.Add((VisualCurve)p.Clone());
			}
			return result;
		}

		internal static List<Vect2> Copy(List<Vect2> pList)
		{
			var result = new List<Vect2>();
			foreach (var p in pList)
			{
				result.Add(p);
			}
			return result;
		}

		public override void DrawImpl(VisualDrawingDevice pDevice)
		{
			// An empty main contour is treated as an error, not as an empty drawing.
			if (mMainContour == null || mMainContour.Count == 0)
			{
				throw new Exception("VisualShape has no main contour.");
			}
			List<Vect2> vertices = new List<Vect2>();
			Matrix3x3 rt = pDevice.TransformToDevice;
			// The device transform's m11 entry is passed as the zoom, and the polygon is built
			// from the main contour alone.
			CollectSegmentation(vertices, pDevice.TransformToDevice.m11, ref rt);
			
			// The resource depends on the selected, hover, grouped and not-selectable states; the
			// SelectPreviousResource call below restores the device.
			pDevice.SelectResource(
				mResource,
				mIsSelected,
				mHovering,
				mIsGrouped,
				!mIsSelectable);
			
			// Fill goes first, so the outline is drawn over it.
			if (mFilled)
			{
				pDevice.FillPoly(vertices);
			}
			
			if (mShowContour)
			{
				pDevice.DrawLines(vertices);
			} 
			
			pDevice.SelectPreviousResource();
		}

		protected override internal void CollectSegmentation(
			List<Vect2> vertices,
			double pDeviceZoom)
		{
			// The shape transform stays pushed while all curves are collected, then is popped.
			Drawing.RenderStack.Push(ref mTransform);
			for (int i = 0; i < mMainContour.Count; ++i)
			{
				var curve = mMainContour[i];
				curve.CollectSegmentation(vertices, pDeviceZoom);
				
				// The last point of every curve except the final one repeats the next curve's
				// start and is dropped. Curves p0→p1 and p1→p0 give [p0,p1,p0], so the closing
				// point is kept.
				if (i < mMainContour.Count - 1)
				{
					vertices.RemoveAt(vertices.Count - 1);
				}
			}
			Drawing.RenderStack.Pop();
		}

		protected override internal void CollectSegmentation(
			List<Vect2> vertices,
			double pDeviceZoom,
			ref Matrix3x3 rt)
		{
			Drawing.RenderStack.Push(ref mTransform);
			for (int i = 0; i < mMainContour.Count; ++i)
			{
				var curve = mMainContour[i];
				curve.CollectSegmentation(vertices, pDeviceZoom, ref rt);
				// Here the last point of every curve is dropped, the final one included, so the
				// same two curves give [p0,p1] with no repeated closing point.
				vertices.RemoveAt(vertices.Count - 1);
			}
			Drawing.RenderStack.Pop();
		}

		public List<Vect2> GetHoleSegmentation(int pHoleIdx)
		{
			Drawing.RenderStack.Push(ref mTransform);
			var curves = mHoles[pHoleIdx];
			List<Vect2> vertices = new List<Vect2>();
			// Builds one hole's ring the same way, under the shape transform and without repeating
			// the closing point.
			for (int i = 0; i < curves.Count; ++i)
			{
				vertices.AddRange(curves[i].GetSegmentation());
				vertices.RemoveAt(vertices.Count - 1);
			}
			Drawing.RenderStack.Pop();
			return vertices;
		}

		protected override SnapResult SnapImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
		{
			foreach (var c in mMainContour)
			{
				// The world point is mapped into local coordinates and a found location is mapped
				// back to world space. Main-contour curves are tried before holes, and the first
				// non-zero Type wins.
				var result = c.Snap(InverseTransform.HomogeneTransform(pPoint), pSnapRange, pDevice);
				if (result.Type != 0)
				{
					result.Location = Transform.HomogeneTransform(result.Location);
					return result;
				}
			}
			foreach (var c in mHoles)
			{
				foreach (var cc in c)
				{
					var result = cc.Snap(InverseTransform.HomogeneTransform(pPoint), pSnapRange, pDevice);
					if (result.Type != 0)
					{
						result.Location = Transform.HomogeneTransform(result.Location);
						return result;
					}
				}
			}
			return SnapResult.Null;
		}

		protected override bool SnapImpl(Line2 pLine, Vect2 pTarget, double pSnapRange, ref Vect2 pSnapPoint)
		{
			// A shape never snaps to a line target, and pSnapPoint is left unchanged.
			return false;
		}

		public override SnapResult SnapHotSpotsImpl(Vect2 pPoint, double pSnapRange, VisualDrawingDevice pDevice)
		{
			// Both stacks are pushed so that the curves see the shape's transforms, and both are
			// popped before returning.
			Drawing.PickStack.Push(ref mInvTransform);
			Drawing.RenderStack.Push(ref mTransform);
			// The shape's own hot spots come first; curve hot spots are searched only when that
			// finds nothing.
			var sr = SnapHotSpotsImplCore(pPoint, pSnapRange);
			if (sr.IsNull)
			{
				foreach (var c in mMainContour)
				{
					sr = c.SnapHotSpotsImpl(pPoint, pSnapRange, pDevice);
					if (sr.IsNotNull)
					{
						break;
					}
				}
				if (sr.IsNull)
				{
					foreach (var c in mHoles)
					{
						foreach (var cc in c)
						{
							sr = cc.SnapHotSpotsImpl(pPoint, pSnapRange, pDevice);
							if (sr.IsNotNull)
							{
								// This break leaves only the curve loop; the check below stops the
								// hole loop as well.
								break;
							}
						}
						if (sr.IsNotNull)
						{
							break;
						}
					}
				}
			}
			Drawing.RenderStack.Pop();
			Drawing.PickStack.Pop();
			return sr;
		}


		/// <summary>
		/// The selection state spreads to every curve of the main contour and of each hole.
		/// </summary>
		protected override void SelectComponents(bool pVal)
		{
			foreach (var c in mMainContour)
			{
				c.Select(pVal);
			}
			foreach (var c in mHoles)
			{
				foreach (var cc in c)
				{
					cc.Select(pVal);
				}
			}
		}

		protected override void HoverComponents(bool pVal)
		{
			foreach (var c in mMainContour)
			{
				c.Hover(pVal);
			}
			foreach (var c in mHoles)
			{
				foreach (var cc in c)
				{
					cc.Hover(pVal);
				}
			}
		}

		protected override Hit PickImpl(Vect2 pPoint, VisualDrawingDevice pDevice)
		{
			// Curves are tried in order, main contour first. Only StartGismo and Edge results
			// count; any other hit type from a curve is ignored and the search goes on. The
			// returned Hit has this shape pushed on its trace and carries the curve position that
			// HitContour reads back.
			var contourIndex = 0;
			var iterationIndexH = 0;
			var iterationIndexC = 0;
			foreach (var c in mMainContour)
			{
				var hit = c.Pick(pPoint, pDevice);
				if (hit != null)
				{
					switch (hit.Type)
					{
					case Hit.Types.StartGismo:
					{
						var nHit = new Hit(c, Hit.Types.StartGismo, pPoint, contourIndex);
						nHit.Trace.Push(this);
						return nHit;
					}
					case Hit.Types.Edge:
					{
						var nHit = new Hit(c, Hit.Types.Edge, pPoint, contourIndex);
						nHit.Trace.Push(this);
						return nHit;
					}
					}
				}
				// Counts every curve passed, so it equals the hit curve's index in mMainContour.
				contourIndex++;
			}
			foreach (var contour in mHoles)
			{
				// Reset for every hole, because curve indices are counted per hole.
				iterationIndexC = 0;

				foreach (var c in contour)
				{
					var hit = c.Pick(pPoint, pDevice);
					if (hit != null)
					{
						switch (hit.Type)
						{
						case Hit.Types.StartGismo:
						{
							// Hole hits are retyped to HoleStartGismo or HoleEdge and carry the
							// hole index, then the curve index.
							var nHit = new Hit(c, Hit.Types.HoleStartGismo, pPoint, iterationIndexH, iterationIndexC);
							nHit.Trace.Push(this);
							return nHit;
						}
						case Hit.Types.Edge:
						{
							var nHit = new Hit(c, Hit.Types.HoleEdge, pPoint, iterationIndexH, iterationIndexC);
							nHit.Trace.Push(this);
							return nHit;
						}
						}
					}
					iterationIndexC++;
				}
				iterationIndexH++;
			}
			return null;
		}

		protected override internal void InvalidateBoundingBox(bool pGoUp)
		{
			// The base handles this element with the given flag, while the child curves are
			// invalidated with pGoUp false.
			base.InvalidateBoundingBox(pGoUp);
			foreach (var c in mMainContour)
			{
				c.InvalidateBoundingBox(false);
			}
			foreach (var hole in mHoles)
			{
				foreach (var c in hole)
				{
					c.InvalidateBoundingBox(false);
				}
			}
		}

		protected override void RecalculateBoundingBoxImpl()
		{
			// The box is the union of the boxes of all curves, hole curves included.
			var boxes = mMainContour.Select(curve => curve.BoundingBox).ToList();
			foreach (var hole in mHoles)
			{
				boxes.AddRange(hole.Select(curve => curve.BoundingBox));
			}
			mBoundingBox = AABB2.Union(boxes);
		}

		public override void Accept(IVisualDrawingVisitor visitor)
		{
			visitor.Visit(this);
		}

		public override string ToString()
		{
			return Name;
		}

		internal override void DebugUtilCheckParentLinks()
		{
			// Throws at the first curve whose Parent is missing or is another element; the message
			// tells the two cases apart.
			foreach (var curve in mMainContour)
			{
				if (curve.Parent == null)
				{
					throw new Exception("Parent reference is not set.");
				}
				if (curve.Parent != this)
				{
					throw new Exception("Parent reference is not correct.");
				}
			}
			foreach (var contour in mHoles)
			{
				foreach (var curve in contour)
				{
					if (curve.Parent == null)
					{
						throw new Exception("Parent reference is not set.");
					}
					if (curve.Parent != this)
					{
						throw new Exception("Parent reference is not correct.");
					}
				}
			}
		}
	}
}
