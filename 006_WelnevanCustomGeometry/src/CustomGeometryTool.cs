namespace Welnevan.CustomGeometry
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using System.Drawing;
	using Welnevan.VisualModeler3.Tools;
	using Welnevan.Wireframe;
	using Welnevan.MathF;
	using Welnevan.MathF.Geometry;
	using Welnevan.Math;
	using Welnevan.Math.Geometry;
	using Welnevan.Math.LinearAlgebra;
	using Welnevan.MathF.LinearAlgebra;
	using Welnevan.VisualModeler3.Presentation;
	using Welnevan.VisualModeler3.SceneGraph;
	
	/// <summary>
	/// Base class for custom geometry tools. Provides some basic functionality that will
	/// likely be used by different tools, such as the 3D cursor.
	/// </summary>
	public class CustomGeometryTool:GraphicsControlTool
	{
		#region Members
		/// <summary>
		/// Decides whether or not the user can click on and snap to the workplane.
		/// </summary>
		protected bool mWorkPlaneSnapEnabled;
		/// <summary>
		/// Whether or not the last mouse pos snapped to the work plane.
		/// </summary>
		protected bool mWorkPlaneSnapped;
		/// <summary>
		/// The snap point for the work plane if snapping is enabled.
		/// </summary>
		protected Vect3 mWPSnapPoint;
		/// <summary>
		/// The vertex the user might have clicked.
		/// </summary>
		protected WireframeVertex mSnappedVertex;
		protected WireframeEdge mSnappedEdge;
		/// <summary>
		/// The point (i.e., vertex coordinates or wp snap point) currently snappen to.
		/// </summary>
		protected Vect3 mSnapPoint;
		protected bool mVertexSnapEnabled;
		protected bool mEdgeSnapEnabled;

		/// <summary>
		/// Caches the WP to restore it.
		/// </summary>
		protected WorkPlane mSavedWP;
		public static int SnapRange = 5;

		protected Axis mWPRotAxis;
		protected CustomGeometryManager mManager;	
		protected States mState;	
		/// <summary>
		/// The wireframe model.
		/// </summary>
		protected WireframeModel mWireframe;
		
		/// <summary>
		/// The last mouse pos. Used for constraints.
		/// </summary>
		protected Vect2F mLastMousepos;
		#endregion

		#region Methods && Properties
		public PickingMethod PickMethod
		{
			get;set;
		}
		protected Vect4F FeedbackColor
		{
			get;set;
		}
		/// <summary>
		/// Creates a new CustomGeometryTool.
		/// </summary>
		/// <param name="pWireframe">Wireframe to operate on.</param>
		public CustomGeometryTool(WireframeModel pWireframe, CustomGeometryManager pManager):base(pManager.Scene)
		{
			if(pWireframe == null)
			{
				throw new ArgumentNullException("pWireframe", "Wireframe cant be null.");
			}
			this.mWireframe = pWireframe;
			this.mManager = pManager;
			this.FeedbackColor = Vect4F.Black;
			this.PickMethod = PickingMethod.Wireframe;
		}
		public WireframeModel Wireframe
		{
			get
			{
				return mWireframe;
			}
			set
			{
				if(value == null)
				{
					throw new ArgumentNullException("value", "Wireframe cant be null.");
				}
				mWireframe = value;
				mWireframe.ClearOperationHistory();
			}
		}
		public States State
		{
			get
			{
				return mState;
			}
		}
		/// <summary>
		/// If the work-plane is currently being modified in any way, e.g. moved or rotated.
		/// </summary>
		public bool IsWorkplaneMoving
		{
			get
			{
				return mState == States.WorkPlaneElevation || mState == States.WorkPlaneDrag ||
					mState == States.WorkPlaneRotX || mState == States.WorkPlaneRotY ||
					mState == States.WorkPlaneRotZ || mState == States.WorkPlaneClickPlane;
			}
		}
		public Vect2F LastMousePosition
		{
			get
			{
				return mLastMousepos;
			}
		}
		public PerspectiveCamera CenteredCamera
		{
			get
			{
				return this.Control.Camera as PerspectiveCamera;
			}
		}
		#endregion
		
		#region States && Workplane
		public void SetState(States pState)
		{
			// The leave handler runs while mState still holds the old state, and the enter handler
			// after it changes, so each clears or sets up its own state.
			this.OnLeaveState(this.mState);
			this.mState = pState;
			this.OnEnterState(this.mState);
		}
		public virtual void OnEnterState(States pState)
		{
			// Both switches test the field, not the argument. SetState keeps them equal.
			switch(mState)
			{
					case States.WorkPlaneDrag:
					case States.WorkPlaneElevation:
						mVertexSnapEnabled = true;
						break;
				}
			switch(mState)
			{
					case States.WorkPlaneElevation:
						this.mManager.Palette.ShowSingleCoordControl("height");
						this.mManager.Palette.CoordsControl.AbsRelSwitchEnabled = false;
						break;
					case States.WorkPlaneDrag:
						this.mManager.Palette.ShowXYZCoordsControl();
						this.mManager.Palette.CoordsControl.AbsRelSwitchEnabled = false;
						break;
				}
		}
		public virtual void OnLeaveState(States pState)
		{
			// Vertex snapping is turned off and the snapped vertex cleared, so a stale vertex does
			// not drive a later move.
			switch(this.mState)
			{
					case States.WorkPlaneDrag:
					case States.WorkPlaneElevation:
						mVertexSnapEnabled = false;
						mSnappedVertex = null;
						break;
				}
		}
		#endregion
		
		#region Overriden Input
		protected override bool OnLeftButtonUp (Vect2F pMousepos)
		{
			if(base.OnLeftButtonUp(pMousepos))
			{
				return true;
			}
			switch(mState)
			{
				case States.WorkPlaneElevation:
				case States.WorkPlaneDrag:
					// Bounds are refreshed only when the drag or elevation ends, not on every
					// move.
					if(mManager.Workplane != null)mManager.Workplane.UpdateBounds();
					SetState(States.Idle);
					return true;
				case States.WorkPlaneClickPlane:
					WireframeFace face = this.PickFace(pMousepos);
					if(face != null)
					{
						// The plane takes the face's own axes and origin. If no face is hit, the
						// plane stays as it was.
						this.mManager.Workplane.WorkPlane.Set(face.BaseX, face.BaseY, face.Normal, face.Origin);
						this.mManager.Workplane.UpdateBounds();
					}
					SetState(States.Idle);
					return true;
			}
			return false;
		}
		protected override bool OnRightButtonUp (Vect2F pMousepos)
		{
			if(base.OnRightButtonUp(pMousepos))
			{
				return true;
			}
			// Toggle the input mode when the user right clicks without moving during a workplane move.
			if(this.IsWorkplaneMoving && pMousepos.x == this.MouseDownPos.x && pMousepos.y == this.MouseDownPos.y)
			{
				if(this.mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
				{
					this.mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
				} else
				{
					this.mManager.InputMode = CustomGeometryManager.InputModes.Graphical;
				}
				return true;
			}
			return false;
		}
		protected override bool OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
		{
			if(base.OnMouseMove(pMousepos, pButton))
			{
				return true;
			}
			// The snap tests run only when no button or the left button is held, so right or
			// middle drags keep the previous snap state.
			if(pButton == MouseButtons.None || pButton == MouseButtons.Left)
			{
				// Core workplane snap test.
				if(this.mWorkPlaneSnapEnabled)
				{
					this.SnapToWorkplane(pMousepos);
				}
				if(this.mEdgeSnapEnabled)
				{
					mSnappedEdge = SnapEdge(pMousepos, out mSnapPoint);
				}
				// The vertex test runs after the edge test and overwrites mSnapPoint, so a vertex
				// wins over an edge point.
				if(
					this.mVertexSnapEnabled
				)
				{
					this.mSnappedVertex = this.SnapVertex(pMousepos);
					if(this.mSnappedVertex != null)
					{
						mSnapPoint = this.mSnappedVertex.Coords;
					}
				}
			}
			// Evaluate
			switch(mState)
			{
				case States.WorkPlaneDrag:
					if(mSnappedVertex != null)
					{
						// Moves the origin onto the snapped vertex. The offset is taken from the
						// current origin because MoveWorkPlane is relative.
						this.mManager.MoveWorkPlane(mSnapPoint - this.mManager.Workplane.WorkPlane.Origin);
					} else
					{
						Vect3 point;
						if(this.IntersectWorkPlane(pMousepos, out point))
						{
							this.mManager.MoveWorkPlane(point - this.mManager.Workplane.WorkPlane.Origin);
						}
					}
					// The palette shows the absolute origin against the origin saved when dragging
					// started.
					this.mManager.Palette.CoordsControl.Set(this.mManager.Workplane.WorkPlane.Origin, this.mSavedWP.Origin,
					                                        CoordsControl.CoordSysTypes.World, Vect3.Zero);
					break;
				case States.WorkPlaneElevation:
					if(mSnappedVertex != null)
					{
						// If we snapped to a vertex, we determine the offset to it, project it onto
						// the WP's normal vector and transform the WP by it.
						Vect3 offsetVect = mSnapPoint - this.mManager.Workplane.WorkPlane.Origin;
						// The distance from the origin to the vertex along the normal, so the
						// plane lifts to the vertex height without moving sideways.
						double dist = offsetVect * this.mManager.Workplane.WorkPlane.Normal;
						this.mManager.MoveWorkPlane(this.mManager.Workplane.WorkPlane.Normal * dist);
					} else
					{
						// We keep the elevation from the cached WP and compute the intersection to a virtual WP
						// which contains the old WP's origin, the cam eye position and orthogonal to the WP's normal vector.
						// If that WP's normal vector is the cam UP vector, the result is projective onto the negative mouse dir.
						// Due to the perspective projection of course.
						this.mManager.MoveWorkPlane(this.PerpendicularConstraint(this.mManager.Workplane.WorkPlane.Origin) - this.mManager.Workplane.WorkPlane.Origin);
					}
					// Now set the palette value. The direction of the elevation corresponds
					// to the direction of the WP normal. Cool!
					Vect3 dif = (this.mManager.Workplane.WorkPlane.Origin - this.mSavedWP.Origin);
					// Signs the length by which side of the saved plane the origin is on. Example:
					// 2 units against the normal shows as -2.
					double dir = (dif * this.mManager.Workplane.WorkPlane.Normal > 0 ? 1 : -1);
					this.mManager.Palette.CoordsControl.Set(dif.Length * dir, 0,CoordsControl.CoordSysTypes.Length, Vect3.Zero);
					break;
			}
			// Stored after the state handling. The constraint methods run during this move and
			// still read the previous mouse position.
			this.mLastMousepos = pMousepos;
			return false;
		}

		protected override void OnAttached ()
		{
			base.OnAttached ();
			// Handlers are added on attach and removed on detach. Removing a fresh delegate works
			// because delegates on the same target and method compare equal.
			this.mManager.Palette.InputApplied += new EventHandler(this.OnPaletteApplied);
			this.mManager.Palette.InputDiscarded += new EventHandler(this.OnPaletteDiscarded);
		}
		protected override void OnDetached ()
		{
			base.OnDetached ();
			this.mManager.Palette.InputApplied -= new EventHandler(this.OnPaletteApplied);
			this.mManager.Palette.InputDiscarded -= new EventHandler(this.OnPaletteDiscarded);
		}
		
		protected override bool OnKeyDown (KeyEventArgs e)
		{
			base.OnKeyDown (e);
			// Revert workplane movements on key_escape
			if(e.KeyCode == Keys.Escape)
			{
				switch(this.mState)
				{
					case States.WorkPlaneElevation:
					case States.WorkPlaneDrag:
						// Escape restores the copy taken when elevation or drag began.
						this.mManager.SetWorkPlane(this.mSavedWP);
						this.SetState(States.Idle);
						return true;
				}
			}
			return false;
		}
		#endregion
		
		#region Picking and Snapping
		protected WireframeElement Pick(Vect2F pPoint)
		{
			Vect3 dummy;
			return Pick(pPoint, out dummy);
		}
		protected WireframeElement Pick(Vect2F pPoint, out Vect3 pHitPoint)
		{
			switch(this.PickMethod)
			{
				case PickingMethod.Wireframe:
					return this.PickThroughWireframe(pPoint, out pHitPoint);
				case PickingMethod.VisualObject:
					return this.PickThroughVisualObjects(pPoint, out pHitPoint);
				default:
					throw new CustomGeometryException("Unhandled picking method.");
			}
		}
		protected WireframeElement PickThroughVisualObjects(Vect2F pPoint, out Vect3 pHitPoint)
		{
			RayF pickray = this.Control.Renderer.PickRay(pPoint);
			Hit hit = this.Scene.PickFirst(pickray, this.Renderer.Camera, false);
			if(hit != null)
			{
				pHitPoint = (Vect3)pickray.GetPointFromParameter(hit.Distance);
				VisualNode visual = hit.Find(n => {return n is VisualObjectX<Welnevan.MathF.Transformations.MatrixTransform3D>;}, null);
				WireframeElement model;
				if(visual != null && this.mManager.ViewContext.WireframeElementLookup.TryGetValue(visual, out model))
				{
					return model;
				}
			}
			pHitPoint = Vect3.NaN;
			return null;
		}
		protected WireframeElement PickThroughWireframe(Vect2F pPoint, out Vect3 pHitPoint)
		{
			// Vertex first
			WireframeVertex vertex = this.PickVertexThroughWireframe(pPoint, out pHitPoint);
			if(vertex != null)
			{
				return vertex;
			}
			// the edge
			WireframeEdge edge = this.PickEdgeThroughWireframe(pPoint, out pHitPoint);
			if(edge != null)
			{
				return edge;
			}
			// the face
			WireframeFace face = this.PickFace(pPoint, out pHitPoint);
			if(face != null)
			{
				return face;
			}
			return null;
		}
		protected WireframeVertex PickVertex(Vect2F pPoint)
		{
			Vect3 dummy = Vect3.Zero;
			return this.PickVertex(pPoint, ref dummy);
		}
		protected WireframeVertex PickVertex(Vect2F pPoint, ref Vect3 pHitPoint)
		{
			switch(this.PickMethod)
			{
				case PickingMethod.Wireframe:
					return this.PickVertexThroughWireframe(pPoint, out pHitPoint);
				case PickingMethod.VisualObject:
					// With visual object picking, the hit counts only when the first picked
					// element is a vertex. A face in front gives null.
					return this.PickThroughVisualObjects(pPoint, out pHitPoint) as WireframeVertex;
				default:
					throw new CustomGeometryException("Unhandled picking method.");
			}
		}
		protected WireframeVertex PickVertexThroughWireframe(Vect2F pPoint, out Vect3 pHitPoint)
		{
			WireframeVertex vert = SnapVertex(pPoint, true);
			// When no vertex is found the hit point is Zero, where the edge path gives NaN.
			pHitPoint = vert == null ? Vect3.Zero : vert.Coords;
			return vert;
		}
		protected WireframeEdge PickEdge(Vect2F pPoint)
		{
			Vect3 dummy;
			return this.PickEdge(pPoint, out dummy);
		}
		protected WireframeEdge PickEdge(Vect2F pPoint, out Vect3 pHitPoint)
		{
			switch(this.PickMethod)
			{
				case PickingMethod.Wireframe:
					return this.PickEdgeThroughWireframe(pPoint, out pHitPoint);
				case PickingMethod.VisualObject:
					return this.PickThroughVisualObjects(pPoint, out pHitPoint) as WireframeEdge;
				default:
					throw new CustomGeometryException("Unhandled picking method.");
			}
		}
		protected WireframeEdge PickEdgeThroughWireframe(Vect2F pPoint, out Vect3 pHitPoint)
		{
			return this.SnapEdge(pPoint, out pHitPoint, true);
		}
		protected WireframeFace PickFace(Vect2F pPoint)
		{
			Vect3 dummy;
			return this.PickFace(pPoint, out dummy);
		}
		protected WireframeFace PickFace(Vect2F pPoint, out Vect3 pHitPoint)
		{
			// Faces are always picked through the scene graph, whatever PickMethod is set.
			return this.PickThroughVisualObjects(pPoint, out pHitPoint) as WireframeFace;
		}
		protected List<WireframeElement> Pick(AABB2F pRectangle)
		{
			List<WireframeElement> gathered = new List<WireframeElement>();
			gathered.AddRange(this.PickVertices(pRectangle));
			List<WireframeElement> edges = this.PickEdges(pRectangle);
			gathered.AddRange(edges);
			// Add the faces adjacent to the picked edges.
			foreach(WireframeEdge element in edges)
			{
				foreach(WireframeFace face in element.AllFaces)
				{
					if(!gathered.Contains(face))
					{
						gathered.Add(face);
					}
				}
			}
			
			// Also add the face under the center of the rectangle.
			WireframeFace inner = this.PickFace(pRectangle.Center);
			if(inner != null && !gathered.Contains(inner))
			{
				gathered.Add(inner);
			}
			return gathered;
		}
		protected List<WireframeElement> PickVertices(AABB2F pRect)
		{
			List<WireframeElement> gathered = new List<WireframeElement>();
			foreach(WireframeVertex vertex in this.mWireframe.Verts)
			{
				if(vertex.IsAttachedToProjectTree)
				{
					Vect2F pos = PresentationUtils.ProjectToViewport(this.Control.Renderer, (Vect3F)vertex.Coords);
					if(pRect.Contains(pos))
					{
						gathered.Add(vertex);
					}
				}
			}
			return gathered;
		}
		protected List<WireframeElement> PickEdges(AABB2F pRect)
		{
			List<WireframeElement> gathered = new List<WireframeElement>();
			// Build the polygon of the selection rectangle.
			SimplePolygon2 viewport = new SimplePolygon2(
				new List<Vect2>()
				{
					new Vect2(pRect.Min.x, pRect.Min.y),
					new Vect2(pRect.Max.x, pRect.Min.y),
					new Vect2(pRect.Max.x, pRect.Max.y),
					new Vect2(pRect.Min.x, pRect.Max.y)
				});
			foreach(WireframeEdge edge in this.mWireframe.AllEdges)
			{
				if(edge.IsAttachedToProjectTree)
				{
					Vect2 startpos = (Vect2)PresentationUtils.ProjectToViewport(this.Control.Renderer, (Vect3F)edge.StartVertex.Coords);
					Vect2 endpos = (Vect2)PresentationUtils.ProjectToViewport(this.Control.Renderer, (Vect3F)edge.EndVertex.Coords);
					// Test whether an endpoint lies inside the rectangle or the edge crosses it.
					if(viewport.ContainsPoint(startpos) ||
					   viewport.ContainsPoint(endpos) ||
					   IntersectionUtil.Intersect(new LineSegment2(startpos, endpos), viewport).IntersectionType != IntersectionType.NoIntersection)
					{
						gathered.Add(edge);
					}
				}
			}
			return gathered;
		}
		/// <summary>
		/// Constructs a plane, which goes through the given mouse point and origin of the camera
		/// coordinate system. The third point is the vector product of the lookat-vector and the
		/// up-vector of the camera. This way, horizontal vectors can be projected on and picked in
		/// the mouse point.
		/// </summary>
		/// <param name="pMousepos">Mouse position.</param>
		/// <returns>Constructed plane.</returns>
		protected Plane3 GetHorizontalPlaneForPixel(Vect2F pMousepos)
		{
			Vect3F mousepos3d = PresentationUtils.Unproject(
				this.Control.Renderer, pMousepos.ToVect3F());
			Vect3F camorigin = this.CenteredCamera.EyeLocation;
			Vect3F camlookat = this.CenteredCamera.LookAtPoint - camorigin;
			Vect3F camupdir = this.CenteredCamera.UpDir;
			// The plane normal is orthogonal to both the camera right vector (lookat x up) and the
			// eye-to-mouse ray, so the plane holds the eye, the mouse point and the right
			// direction.
			Vect3F perpendicular = Welnevan.MathF.LinearAlgebra.Vect3F.Cross(Vect3F.Cross(
				camlookat, camupdir), mousepos3d - camorigin);
			return new Plane3(mousepos3d, perpendicular);
		}
		/// <summary>
		/// Constructs a plane, which goes through the given mouse point and origin of the camera
		/// coordinate system. An additional point is the up dir of the camera projected to the mouse point.
		/// The third point is the cross product of the direction to the mouse pos and the
		/// aforementionad up dir. This way, vertical vectors can be projected and picked in
		/// the mouse point. In combination with <see cref="GetHorizontalPlaneForPixel"/>, the third
		/// point vector is always orthogonal to the up and lookat vector of the camera and hence
		/// always in plane with the horizontal plane of the camera system.
		/// </summary>
		/// <param name="pMousepos">Mouse position.</param>
		/// <returns>Constructed plane.</returns>
		/// <seealso cref="GetHorizontalPlaneForPixel"/>
		protected Plane3 GetVerticalPlaneForPixel(Vect2F pMousepos)
		{
			Vect3F mousepos3d = PresentationUtils.Unproject(
				this.Control.Renderer, pMousepos.ToVect3F());
			Vect3F camorigin = this.CenteredCamera.EyeLocation;
			Vect3F camupdir = this.CenteredCamera.UpDir;
			// The normal is orthogonal to the eye-to-mouse ray and the camera up vector, so the
			// plane holds that ray and the up direction through the mouse point.
			Vect3F perpendicular = Welnevan.MathF.LinearAlgebra.Vect3F.Cross(mousepos3d - camorigin, camupdir);
			return new Plane3(mousepos3d.ToVect3F(), perpendicular.ToVect3F());
		}
		/// <summary>
		/// Snaps the position to the work plane if its close enough.
		/// </summary>
		/// <param name="pMousepos">Position in screen coords.</param>
		protected void SnapToWorkplane(Vect2F pMousepos)
		{
			if(this.mManager.Workplane != null)
			{
				RayF pickray = this.Control.Renderer.PickRay(pMousepos);
				// Where was the mouse pos pick after transforming all objects to WP coords?
				Ray3 inWPPick = new Ray3(
					this.mManager.Workplane.WorkPlane.InverseTransform.HomogeneTransform(pickray.Start),
					this.mManager.Workplane.WorkPlane.InverseTransform.AffineTransformWithoutTranslation(pickray.Direction));
				Plane3 zplane = new Plane3(Vect3.Zero, Vect3.UnitZ);
				Intersection new3DPos = IntersectionUtil.Intersect(inWPPick, zplane);
				if(new3DPos.IntersectionType != IntersectionType.NoIntersection)
				{
					// Get the intersection point back to world coords and try to snap the workplane.
					Vect3 wpWorldCoords =
						mManager.Workplane.WorkPlane.Transform.HomogeneTransform(new3DPos.GetVect3());
					// The snap tolerance grows with the distance from the eye to the hit point, so
					// the tolerance stays about SnapRange pixels on screen.
					this.mWorkPlaneSnapped = 
						this.mManager.Workplane.Snap(wpWorldCoords, this.SnapRangeInWorld(((Vect3)pickray.Start - wpWorldCoords).Length),
						                             this.IsWorkplaneSubdivided(this.CenteredCamera), ref this.mWPSnapPoint);
				} else
				{
					this.mWorkPlaneSnapped = false;
				}
			}
		}
		/// <returns>
		/// True, when the camera is in a position which makes the workplane seeable subdivided instead of one huge box.
		/// </returns>
		protected bool IsWorkplaneSubdivided(ICamera pCamera)
		{
			// Averages the eye distance to the four bound corners. The plane counts as subdivided
			// only when that average is below the average bound size, meaning the camera is close
			// relative to the plane's extent.
			WorkPlane wp = this.mManager.Workplane.WorkPlane;
			Vect3[] corners = new Vect3[]{
				wp.Transform.HomogeneTransform(new Vect3(wp.Bounds.Min, 0)),
				wp.Transform.HomogeneTransform(new Vect3(wp.Bounds.Max.x, wp.Bounds.Min.y, 0)),
				wp.Transform.HomogeneTransform(new Vect3(wp.Bounds.Max, 0)),
				wp.Transform.HomogeneTransform(new Vect3(wp.Bounds.Min.x, wp.Bounds.Max.y, 0))};
			double averagedist = 0;
			foreach(Vect3 corner in corners)
			{
				averagedist += Vect3.Distance(corner, pCamera.EyeLocation);
			}
			// Four corners, so multiplying by 0.25 gives the mean.
			averagedist *= 0.25;
			return averagedist < wp.Bounds.AverageSize;
		}
		/// <summary>
		/// Computes the snap range in 3d (world) coords, depending on the distance of a point from
		/// the camera. Does matter a lot in perspective projections.
		/// </summary>
		/// <returns>The snap range at the given distance.</returns>
		public double SnapRangeInWorld(double pDistance)
		{
			// Converts the pixel snap radius to world units at the given distance: pixels times
			// the world size of one pixel, distance * tan(FovY / 2) / (Height / 2). Example:
			// SnapRange 5, distance 100, height 600, FovY 60 degrees gives 5 * 100 * 0.577 / 300,
			// about 0.96.
			return SnapRange *
				(pDistance
 				 / (Control.Height / 2.0)
				 * Math.Tan(
					CenteredCamera.FovY / 2.0));
		}
		protected WireframeVertex SnapVertex(Vect2F pMousepos, bool snapToSelectableElementsOnly = false)
		{
			foreach(WireframeVertex vertex in this.mWireframe.Verts)
			{
				if(vertex.IsAttachedToProjectTree)
				{
					if(!snapToSelectableElementsOnly || vertex.IsSelectable)
					{
						Vect2F pos = PresentationUtils.ProjectToViewport(this.Control.Renderer, vertex.Coords.ToVect3F());
						// A square test on each axis separately, not a circle: a vertex snaps when
						// both screen offsets are within SnapRange pixels. The first match in
						// Verts order is returned, not the closest one.
						if(BaseMath.NearZero(pos.x - pMousepos.x, SnapRange) &&
						   BaseMath.NearZero(pos.y - pMousepos.y, SnapRange))
						{
							return vertex;
						}
					}
				}
			}
			return null;
		}
		protected WireframeEdge SnapEdge(Vect2F pMousepos, out Vect3 pSnapPoint, bool snapToSelectableElementsOnly = false)
		{
			// Stays NaN when no edge snaps, so callers must check the returned edge before using
			// the point.
			pSnapPoint = Vect3.NaN;
			foreach(WireframeEdge edge in this.mWireframe.AllEdges)
			{
				if(edge.IsAttachedToProjectTree)
				{
					if(!snapToSelectableElementsOnly || edge.IsSelectable)
					{
						// Our simple approach: We take the edge and construct a transformation, which brings the edge
						// to a local coord system. The edge is in the x axis, therefore we only have to test for point to line dist
						// in a 1D space, the local coords.
						Vect2F startpoint = PresentationUtils.ProjectToViewport(this.Control.Renderer, edge.StartVertex.Coords.ToVect3F());
						Vect2F endpoint = PresentationUtils.ProjectToViewport(this.Control.Renderer, edge.EndVertex.Coords.ToVect3F());
						// First line direction: Edge dir in screen space
						Vect2F LineDir = endpoint-startpoint;
						float LineLength = LineDir.Length;
						// An edge whose ends project to the same pixel has length zero, and
						// dividing by it gives a non-finite direction.
						LineDir *= 1.0f / LineLength;
						// The normal, which is the direction of the offset
						Vect2F LinePerp = new Vect2F(-LineDir.y, LineDir.x);
						// Now we can build a transformation, first rotating then translating the offset vector.
						Matrix3F localfromscreen = Matrix3F.CreateTransform(LineDir, LinePerp, startpoint).Inverse;
						Vect2F offset = localfromscreen.HomogeneTransform(pMousepos);
						// The accepted area is a band SnapRange pixels wide on each side of the
						// edge, extended by SnapRange past both ends, so points near the end
						// vertices also count.
						if(Math.Abs(offset.y) < SnapRange &&
						   offset.x > -SnapRange && offset.x < LineLength + SnapRange)
						{
							// Snap to startvertex, no point in snapping vertically if so.
							if(Vect2F.Distance(ref pMousepos, ref startpoint) < SnapRange)
							{
								pSnapPoint = edge.StartVertex.Coords;
								return edge;
							}
							if(Vect2F.Distance(ref pMousepos, ref endpoint) < SnapRange)
							{
								pSnapPoint = edge.EndVertex.Coords;
								return edge;
							}
							bool screenSpaceVertical = false;
							// Lineangles defines the y + mouse sensitivity as:
							// Y-Axis-Angle - 45° < Angle < Y-Axis-Angle + 45° or the related interval on PI
							float lineangle = LineDir.Angle;
							// LineDir.Angle is read as a 0 to 2*PI angle. These ranges are the
							// directions within 45 degrees of screen X on either side; for those
							// edges the vertical pixel plane gives a well-conditioned
							// intersection, and the horizontal plane is used for the rest.
							if((lineangle > 0 && lineangle < Math.PI / 4)
							   || (lineangle > 3 * Math.PI / 4 && lineangle < 5 * Math.PI / 4)
							   || (lineangle > 7 * Math.PI / 4 && lineangle < 2 * Math.PI))
							{
								screenSpaceVertical = true;
							}
							Intersection intersection;
							// Go intersect. In screen space we intersect with a horizontal plane when the edge is to vertical,
							// otherwise we intersect with a vertical one.
							if(screenSpaceVertical)
							{
								intersection = IntersectionUtil.Intersect(this.GetVerticalPlaneForPixel(pMousepos), edge.Segment);
							} else
							{
								intersection = IntersectionUtil.Intersect(this.GetHorizontalPlaneForPixel(pMousepos), edge.Segment);
							}
							// The first edge whose screen band holds the mouse decides the result.
							// A failed 3D intersection returns null without trying the remaining
							// edges.
							if(intersection == IntersectionType.PointIntersection)
							{
								pSnapPoint = intersection.GetVect3();
								return edge;
							} else
							{
								return null;
							}
						}
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Provides object snapping functionality.
		/// </summary>
		/// <param name="pMousepos">Mouse position.</param>
		/// <returns>Point to snap to.</returns>
		protected Vect3 GetSnapPoint(Vect2F pMousepos)
		{
			// The order is vertex or edge snap, then work plane snap, then a plain plane hit. Zero
			// is returned when the ray misses the plane.
			if(mVertexSnapEnabled && mSnappedVertex != null
			   || mEdgeSnapEnabled && mSnappedEdge != null)
			{
				return mSnapPoint;
			} else if(mWorkPlaneSnapEnabled && mWorkPlaneSnapped)
			{
				return mWPSnapPoint;
			} else
			{
				Vect3 point;
				if(!IntersectWorkPlane(pMousepos, out point))
					return Vect3.Zero;
				return point;
			}
		}
		/// <summary>
		/// Picks the closest point in the workplane coord sys to the point which is picked by the
		/// given mouse pos.
		/// </summary>
		/// <param name="pMousepos">Mouse pos, screen - top left 0 0, pixels - whole numbers.</param>
		/// <returns>Intersection point in world coords or undefined if no intersection can be
		/// performed.</returns>
		protected bool IntersectWorkPlane(Vect2F pMousepos, out Vect3 pPoint)
		{
			// Unlike SnapToWorkplane, this throws when there is no work plane, so callers need one
			// to exist.
			if(this.mManager.Workplane == null)
			{
				throw new CustomGeometryException("There is no workplane.");
			}
			return this.mManager.Workplane.WorkPlane.Intersect(this.Control.Renderer.PickRay(pMousepos), out pPoint);
		}
		#endregion

		#region Constraints
		protected Vect3 VerticalConstraint(Vect3 pPosition)
		{
			Vect3 startpos = pPosition;
			Vect3 endpos = startpos + new Vect3(0,0,1);
			// If the view direction is parallel to UpDir, the tangent is zero and the three points
			// do not span a plane.
			Vect3 tangent = Vect3.Cross(this.CenteredCamera.UpDir, Vect3.Normalize(this.CenteredCamera.LookAtPoint - this.CenteredCamera.EyeLocation));
			Vect3 tempVert = startpos + tangent;
			// The plane holds the world Z axis through pPosition and the camera right vector. The
			// pick ray's z on it gives the height, and X and Y are kept from pPosition.
			Plane3 someref = new Plane3(startpos, endpos, tempVert);
			Intersection isection = IntersectionUtil.Intersect(this.Control.Renderer.PickRay(mLastMousepos), someref);
			// Bring edge in line with the new dir.
			if(isection.IntersectionType == IntersectionType.PointIntersection)
			{
				return new Vect3(pPosition.XY, isection.GetVect3().z);
			}
			return pPosition;
		}
		protected Vect3 PerpendicularConstraint(Vect3 pPosition)
		{
			Vect2F refscreenspace = PresentationUtils.ProjectToViewport(this.Control.Renderer, pPosition.ToVect3F());
			// Screen direction of the work plane normal at pPosition. The mouse is projected onto
			// that 2D line so only motion along the normal counts. If the normal points straight
			// at the camera, this direction has zero length.
			Vect2F depthdir = (PresentationUtils.ProjectToViewport(this.Control.Renderer, (pPosition + this.mManager.Workplane.WorkPlane.Normal).ToVect3F()) - refscreenspace).Normalized;
			Vect2F proj_mouse_toedge = Vect2F.Dot(this.mLastMousepos - refscreenspace, depthdir) * depthdir + refscreenspace;
			RayF pickray = this.Control.Renderer.PickRay(proj_mouse_toedge);
			Vect3 lookAt = mManager.Workplane.WorkPlane.AxisX;
			// The reference plane contains pPosition and the plane normal, because its own normal
			// is normal x AxisX, which lies in the work plane. The pick ray then meets it at a
			// point whose offset from pPosition runs mostly along the normal.
			Vect3 tangent1 = Vect3.Cross(mManager.Workplane.WorkPlane.Normal, lookAt);
			Plane3 reference = new Plane3(pPosition, tangent1);
			double l;
			Intersection result = IntersectionUtil.Intersect(pickray, reference);
			if(result.IntersectionType == IntersectionType.PointIntersection)
			{
				Vect3 isection = result.GetVect3();
				l = Vect3.Distance(ref isection, ref pPosition);
				// Flip offset if the intersection is "below" the vertex.
				if(Vect3.Dot(Vect3.Normalize(isection - pPosition), mManager.Workplane.WorkPlane.Normal) < 0)
				{
					l *= -1;
				}
			}
			else
			{
				// With no hit, l is zero and pPosition is returned unchanged.
				l = 0;
			}
			return pPosition + l * mManager.Workplane.WorkPlane.Normal;
		}
		/// <summary>
		/// Constrains a position to the normal of the given reference face.
		/// </summary>
		protected Vect3 PerpendicularConstraint(Vect3 pPosition, WireframeFace pReferenceFace)
		{
			// Similar to the VerticalConstraint function, but utilising the seedface for the alignement
			// constraint. No real need for a seed vertex.
			RayF pickray = this.Control.Renderer.PickRay(this.mLastMousepos);
			// The plane through the face center, the center offset along the normal, and pPosition
			// contains the normal direction at pPosition. If pPosition lies on the normal line
			// through the center, the three points are collinear.
			Plane3 reference = new Plane3(pReferenceFace.Center, pReferenceFace.Center + pReferenceFace.Normal, pPosition);
			Intersection result = IntersectionUtil.Intersect(pickray, reference);
			if(result.IntersectionType == IntersectionType.PointIntersection)
			{
				// Projection of the new vertices position vector onto the seed normal.
				Vect3 refnormal = pReferenceFace.Normal;
				// Only the component of the hit offset along the face normal is kept, so the
				// result moves only along the normal from pPosition.
				return ((result.GetVect3() - pPosition) * refnormal) * refnormal + pPosition;
			} else
			{
				// Vect3.Zero is returned when nothing is hit, the same as in ParallelConstraint
				// and AngleConstraint. Callers cannot tell this apart from a real origin result.
				return Vect3.Zero;
			}
		}
		protected Vect3 ParallelConstraint(Vect3 pPosition, WireframeEdge pReferenceEdge)
		{
			Plane3 reference;
			// If that point is on the line, we take a differnet vector.
			if(pReferenceEdge.Line.ContainsPoint(pPosition))
			{
				reference = new Plane3(pReferenceEdge.StartVertex.Coords, pReferenceEdge.EndVertex.Coords, pReferenceEdge.EndVertex.Coords + Vect3.UnitZ);
			} else
			{
				reference = new Plane3(pReferenceEdge.StartVertex.Coords, pReferenceEdge.EndVertex.Coords, pPosition);
			}
			Intersection result = IntersectionUtil.Intersect(this.Control.Renderer.PickRay(this.mLastMousepos), reference);
			if(result.IntersectionType == IntersectionType.PointIntersection)
			{
				Vect3 refdir = Vect3.Normalize(pReferenceEdge.Direction);
				// Keeps only the hit offset along the edge direction, so pPosition slides parallel
				// to the edge.
				return ((result.GetVect3() - pPosition) * refdir) * refdir + pPosition;
			} else
			{
				return Vect3.Zero;
			}
		}
		/// <summary>
		/// Constraints a new position of a vertex to angles specified in the projection plane.
		/// </summary>
		protected Vect3 AngleConstraint(Vect3 pPosition, WorkPlane pWorkPlane, out double pLength, out double pAngle)
		{
			// The out values stay zero when no constrained point can be built.
			pLength = 0; pAngle = 0;
			Vect3 isection;
			bool pickres = pWorkPlane.Intersect(this.Control.Renderer.PickRay(this.mLastMousepos), out isection);
			// Both the pick hit and pPosition must lie in the work plane; otherwise the angle
			// would be taken from an offset that leaves the plane, and Vect3.Zero is returned.
			bool posres = pWorkPlane.Plane.ContainsPoint(pPosition, ref WireframeModel.Apx);
			if(pickres && posres)
			{
				Vect3 projDir = pWorkPlane.InverseTransform.AffineTransformWithoutTranslation(isection - pPosition);
				// We snap the angle in 15 degrees steps
				pAngle = projDir.XY.Angle;
				// Truncation picks the 15-degree step at or below the angle; the next test rounds
				// up when the remainder exceeds 7.5 degrees. Example: 40 degrees gives step 2
				// (30), remainder 10, so 45 is used.
				int mulangle = (int)(pAngle / (Math.PI / 12.0));
				double delta = pAngle - mulangle *
					(Math.PI / 12.0);
				pAngle = mulangle * (Math.PI / 12.0);
				if(delta > (Math.PI / 24.0)) { pAngle += (Math.PI / 12.0); }
				pLength = projDir.Length;
				// The snapped direction is rebuilt in work plane XY with the unsnapped projected
				// length and mapped back to world without translation, so the result stays in the
				// work plane through pPosition.
				return pPosition + pWorkPlane.Transform.AffineTransformWithoutTranslation(new Vect3(pLength * Math.Cos(pAngle), pLength * Math.Sin(pAngle), 0));
			}
			else
			{
				return Vect3.Zero;
			}
		}
		/// <summary>
		/// Tests whether the direction from the projected point to the mouse is close to the
		/// projected vertical direction at that point.
		/// </summary>
		/// <param name="pPosition">Vertex position in world coords</param>
		/// <returns>True, when possible.</returns>
		protected bool SnapToVertical(Vect3 pPosition)
		{
			Vect2F refscreenspace = PresentationUtils.ProjectToViewport(this.Control.Renderer, pPosition.ToVect3F());
			// True when the angle between the screen projection of world Z at pPosition and the
			// direction to the last mouse position is below 0.2 radians, about 11.5 degrees. The
			// dot product is clamped before Acos. A mouse exactly on the projected point gives a
			// zero vector to normalize.
			return (BaseMath.NearZero(BaseMath.AcosSafe(
			                     Vect2F.Normalize(PresentationUtils.ProjectToViewport(this.Control.Renderer,
			                    							(pPosition + Vect3.UnitZ).ToVect3F()) - refscreenspace)
			                     				* Vect2F.Normalize(mLastMousepos - refscreenspace)), 0.2));
		}
		#endregion
		
		#region Feedback
		protected override void DrawFeedbackCore ()
		{
			base.DrawFeedbackCore ();
			// Snap feedback
			if(mSnappedVertex != null || mSnappedEdge != null)
			{
				Vect2F feedbackMousepos = PresentationUtils.ProjectToViewport(this.Control.Renderer, this.mSnapPoint.ToVect3F());
				this.FeedbackGroup.Add(new Line2D(new Vect2F(feedbackMousepos.x - 6, feedbackMousepos.y), new Vect2F(feedbackMousepos.x + 6, feedbackMousepos.y), this.FeedbackColor));
				this.FeedbackGroup.Add(new Line2D(new Vect2F(feedbackMousepos.x, feedbackMousepos.y - 6), new Vect2F(feedbackMousepos.x, feedbackMousepos.y + 6), this.FeedbackColor));
			} else
			{
				if(mWorkPlaneSnapped)
				{
					Vect2F feedbackMousepos = PresentationUtils.ProjectToViewport(this.Control.Renderer, this.mWPSnapPoint.ToVect3F());
					this.FeedbackGroup.Add(
						new Line2D(
							new Vect2F(feedbackMousepos.x - 6, feedbackMousepos.y),
							new Vect2F(feedbackMousepos.x + 6, feedbackMousepos.y),
							this.FeedbackColor));
					this.FeedbackGroup.Add(
						new Line2D(
							new Vect2F(feedbackMousepos.x, feedbackMousepos.y - 6),
							new Vect2F(feedbackMousepos.x, feedbackMousepos.y + 6),
							this.FeedbackColor));
				}
			}
		}
		#endregion
		
		#region Workplane
		/// <summary>
		/// Shows the workplane context menu at the given location.
		/// </summary>
		public void PopupWorkplaneContextMenu(System.Drawing.Point pLocation)
		{
			ContextMenu workplanepopup = new ContextMenu(
				new MenuItem[]{
					new MenuItem(CultureData.CG_Elevate, this.OnElevate),
					new MenuItem(CultureData.CG_Drag, this.OnDrag),
					new MenuItem(CultureData.CG_RotateX, this.OnRotX),
					new MenuItem(CultureData.CG_RotateY, this.OnRotY),
					new MenuItem(CultureData.CG_RotateZ, this.OnRotZ),
					new MenuItem(CultureData.CG_ClickPlane, this.OnClickPlane),
					new MenuItem(CultureData.CG_Restore, this.OnRestore)});
			workplanepopup.Show(this.Control, pLocation);
		}
		protected virtual void OnElevate(object sender, EventArgs e)
		{
			if(!this.IsWorkplaneMoving)
				this.mSavedWP = this.mManager.Workplane.WorkPlane.Copy();
			this.SetState(CustomGeometryTool.States.WorkPlaneElevation);
		}
		protected virtual void OnDrag(object sender, EventArgs e)
		{
			if(!this.IsWorkplaneMoving)
				this.mSavedWP = this.mManager.Workplane.WorkPlane.Copy();
			this.SetState(CustomGeometryTool.States.WorkPlaneDrag);
		}
		protected virtual void OnRotX(object sender, EventArgs e)
		{
			this.SetState(States.WorkPlaneRotX);
			this.mManager.Palette.ShowSingleCoordControl("angle");
			this.mManager.Palette.CoordsControl.AbsRelSwitchEnabled = false;
			this.mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
		}
		protected virtual void OnRotY(object sender, EventArgs e)
		{
			this.SetState(States.WorkPlaneRotY);
			this.mManager.Palette.ShowSingleCoordControl("angle");
			this.mManager.Palette.CoordsControl.AbsRelSwitchEnabled = false;
			this.mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
		}
		protected virtual void OnRotZ(object sender, EventArgs e)
		{
			this.SetState(States.WorkPlaneRotZ);
			this.mManager.Palette.ShowSingleCoordControl("angle");
			this.mManager.Palette.CoordsControl.AbsRelSwitchEnabled = false;
			this.mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
		}
		protected virtual void OnClickPlane(object sender, EventArgs e)
		{
			this.SetState(States.WorkPlaneClickPlane);
		}
		protected virtual void OnRestore(object sender, EventArgs e)
		{
			this.mManager.SetDefaultWorkPlane();
		}
		protected virtual void OnPaletteApplied(object sender, EventArgs e)
		{
			switch(this.mState)
			{
				case States.WorkPlaneRotX:
				{
					double angle = this.mManager.Palette.CoordsControl.GetScalar();
					WorkPlane wp = this.mManager.Workplane.WorkPlane;
					this.mManager.SetWorkPlane(
						new WorkPlane(wp.AxisX,
						                             Vect3.Rotate(wp.AxisY, BaseMath.Deg2Rad(angle), Axis.X),
						                             Vect3.Rotate(wp.Normal, BaseMath.Deg2Rad(angle), Axis.X),
						                             wp.Origin,
						                             wp.Bounds));
					this.SetState(States.Idle);
					break;
				}
				case States.WorkPlaneRotY:
				{
					double angle = this.mManager.Palette.CoordsControl.GetScalar();
					WorkPlane wp = this.mManager.Workplane.WorkPlane;
					this.mManager.SetWorkPlane(
						new WorkPlane(Vect3.Rotate(wp.AxisX, BaseMath.Deg2Rad(angle), Axis.Y),
						                             wp.AxisY,
						                             Vect3.Rotate(wp.Normal, BaseMath.Deg2Rad(angle), Axis.Y),
						                             wp.Origin,
						                             wp.Bounds));
					this.SetState(States.Idle);
					break;
				}
				case States.WorkPlaneRotZ:
				{
					double angle = this.mManager.Palette.CoordsControl.GetScalar();
					WorkPlane wp = this.mManager.Workplane.WorkPlane;
					this.mManager.SetWorkPlane(
						new WorkPlane(Vect3.Rotate(wp.AxisX, BaseMath.Deg2Rad(angle), Axis.Z),
						                             Vect3.Rotate(wp.AxisY, BaseMath.Deg2Rad(angle), Axis.Z),
						                             wp.Normal,
						                             wp.Origin,
						                             wp.Bounds));
					this.SetState(States.Idle);
					break;
				}
				case States.WorkPlaneElevation:
				{
					double elevation = this.mManager.Palette.CoordsControl.GetScalar();
					// Elevation is applied from the saved plane, so the value is absolute relative
					// to where elevation started, not added to the mouse preview.
					this.mManager.SetWorkPlane(this.mSavedWP);
					this.mManager.MoveWorkPlane(this.mManager.Workplane.WorkPlane.Normal * elevation);
					this.SetState(States.Idle);
					break;
				}
				case States.WorkPlaneDrag:
				{
					// Two relative moves first bring the origin to the world origin and then to
					// the entered coordinates, which sets the origin absolutely.
					this.mManager.MoveWorkPlane(-this.mManager.Workplane.WorkPlane.Origin);
					this.mManager.MoveWorkPlane(this.mManager.Palette.CoordsControl.GetVect3());
					this.SetState(States.Idle);
					break;
				}
			}
		}
		protected virtual void OnPaletteDiscarded(object sender, EventArgs e)
		{
			// Elevation and drag are not reset here. Their mouse preview stays and the state
			// continues.
			switch(this.mState)
			{
				case States.WorkPlaneRotX:
				case States.WorkPlaneRotY:
				case States.WorkPlaneRotZ:
					this.SetState(States.Idle);
					break;
			}
		}
		#endregion

		/// <summary>
		/// Holds states used by the CG-tools. Before any CG-level operation or when one operation
		/// has been completed, the tool is normally in Idle-state, waiting for an input event to
		/// switch state to further execute the operation.
		/// </summary>
		public enum States
		{
			#region Common States
			/// <summary>
			/// Waiting for input.
			/// </summary>
			Idle,
			/// <summary>
			/// In workplane elevation mode.
			/// </summary>
			WorkPlaneElevation,
			/// <summary>
			/// In workplane drag mode.
			/// </summary>
			WorkPlaneDrag,
			/// <summary>
			/// In workplane rotation mode around the X axis.
			/// </summary>
			WorkPlaneRotX,
			/// <summary>
			/// In workplane rotation mode around the Y axis.
			/// </summary>
			WorkPlaneRotY,
			/// <summary>
			/// In workplane rotation mode around the Z axis.
			/// </summary>
			WorkPlaneRotZ,
			/// <summary>
			/// User can click on a plane to align the WP to a face.
			/// </summary>
			WorkPlaneClickPlane,
			#endregion
			#region TranslationTool
			/// <summary>
			/// Each tool's states live in one shared enum, so values need to stay unique across
			/// tools.
			/// </summary>
			TranslationFreeVertexSelection,
			TranslationFree,
			TranslationInWorkplaneVertexSelection,
			TranslationInWorkplane,
			TranslationElevate,
			#endregion
			#region ExtrudeTool
			AxisSelection,
			DrawAxisFirstPoint,
			DrawAxisSecondPoint,
			AxisSelectionOnWorkplane,
			#endregion
			#region MirrorTool
			MirrorFaceSelection,
			DrawMirrorFaceFirstPoint,
			DrawMirrorFaceSecondPoint,
			DrawMirrorFaceThirdPoint,
			DrawMirrorSegmentFirstPoint,
			DrawMirrorSegmentSecondPoint,
			#endregion
			#region SelectionTool
			MouseDown,
			MouseDownOnVertex,
			MouseDownOnSelected,
			/// <summary>
			/// Starts when a vertex is moved around.
			/// </summary>
			VertexDragStarted,
			/// <summary>
			/// Starts when a new 2D-Lasso is being drawn.
			/// </summary>
			LassoStarted,
			/// <summary>
			/// Starts when some points of the lasso have been defined already and the mouse button is
			/// not pressed any longer.
			/// </summary>
			ClickDragLassoStarted,
			#endregion
			#region CreateEdgeTool
			/// <summary>
			/// The first path point has been picked and now the user can pick the second edge point.
			/// </summary>
			SelectingSecondPoint,
			/// <summary>
			/// A vertex should be angle-consrainted to the workplane.
			/// </summary>
			AngleConstraint,
			/// <summary>
			/// Constrains to "up".
			/// </summary>
			VerticalLine,
			/// <summary>
			/// Move along an other edge or workplane seed face.
			/// </summary>
			PerpendicularLine,
			PerpendicularLineFaceSelection,
			/// <summary>
			/// Move parallel along an other edge. Or two.
			/// </summary>
			ParallelLine,
			ParallelLineEdgeSelection,
			#endregion
			#region ExtrudeTool
			/// <summary>
			/// This state is set when the user has picked an edge and then chooses the extrude or displace property to
			/// swipe the edge.
			/// </summary>
			Extruding,
			#endregion
			#region WorkSpace
			/// <summary>
			/// Opens up a context menu.
			/// </summary>
			Popup,
			/// <summary>
			/// Distributes when segments are selected.
			/// </summary>
			DistributingMultiSegments
			#endregion
		}
		public enum PickingMethod
		{
			/// <summary>
			/// Picking functions act only on wireframe elements, mainly using projections of the elements to the screen plane
			/// and performing 2D tests.
			/// </summary>
			Wireframe,
			/// <summary>
			/// Picking functions use the scene graph as reference to pick and run intersection tests on visual objects. Always
			/// prefer this picking method if the accuracy and performance is similar to the wireframe method.
			/// </summary>
			VisualObject
		}
	}
}
