/*
 * Extends the polygon tool so that a face can be extruded into a prism. The face is either a
 * polygon just closed with three or more vertices or a face taken from the current selection, and
 * getting one moves the tool into the Extruding state. While extruding, mouse movement sets a
 * signed height, and the palette can supply a typed height instead. A left click or palette apply
 * builds a WireframePrism from the face's coordinates and the workplane, possibly removing the
 * source face first, then returns to Idle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Math.Geometry;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.CustomGeometry {
  public class CGPrismTool : CGPolygonTool {
	/// <summary>
	/// Signed extrusion distance along the face normal, written by OnMouseMove and OnPaletteApplied
	/// and read by DrawFeedbackCore and CreatePrism.
	/// </summary>
	protected double mHeight;
	

	public CGPrismTool(WireframeModel pWireframe, CustomGeometryManager pManager) : base(pWireframe, pManager) {
	}
	
	public override void Reset() {
	  base.Reset();
	  mState = States.Idle;
	}
	
	
	public override void Reset(CGSelection pSelection) {
	  WireframePolygon wPoly;
	  // The grouped-face check runs first and the single-face check second, so if both match,
	  // mFaceAdded ends up holding the single face.
	  if (pSelection.ContainsAGroupedFace(out wPoly)){
		mFaceAdded = wPoly.Face;
		
		SetState(States.Extruding);
		
		mWireframe.CallActionStarted();
	  }
	  WireframeFace wFace;
      if (pSelection.ContainsASingleFace(out wFace)){
		mFaceAdded = wFace;
		
		SetState(States.Extruding);
		
		mWireframe.CallActionStarted();
	  }
	}
	
	public override void OnEnterState(States pState) {
	  base.OnEnterState(pState);
	  if (pState == States.Extruding) {
		
		mManager.Palette.ShowSingleCoordControl("height");
	  }
	}
	
	public override void OnLeaveState(States pState) {
	  base.OnLeaveState(pState);
	  if (pState == States.Extruding) {
		// Dropping the face on leaving Extruding means a later extrusion must supply a new one
		// through selection or drawing.
		mFaceAdded = null;
	  }
	}
	
	
	protected override  bool OnMouseMove(Welnevan.MathF.LinearAlgebra.Vect2F pMousepos,
								MouseButtons pButton) {
	  if (State == States.Extruding) {
		Vect2F v0 = PresentationUtils.ProjectToViewport(Control.Renderer, mFaceAdded.Origin.ToVect3F());
		Vect2F v1 = PresentationUtils.ProjectToViewport(Control.Renderer, (mFaceAdded.Origin + mFaceAdded.Normal).ToVect3F());
		// The cursor is projected onto the screen line through the projected origin along the
		// projected normal. With v0=(100,100), direction (0,-1) and the mouse at (130,60), the dot
		// product is 40, so vX=(100,60).
		Vect2F v01 = v0;
		Vect2F v01dir = (v1 - v0).Normalized;
		Vect2F vX = Vect2F.Dot(pMousepos - v01, v01dir) * v01dir + v01;
		MathF.Geometry.RayF ray = Control.Renderer.PickRay(vX);
		// This plane contains both the face normal and the origin-to-vertex-1 direction, so the
		// pick ray through vX can meet it at a point offset along the normal.
		Vect3 normal = mFaceAdded.GetVertex(1).Coords - mFaceAdded.Origin;
		Vect3 minx = Vect3.Cross(mFaceAdded.Normal, normal);
		Plane3 plane = new Plane3(mFaceAdded.Origin, minx);
		Intersection isec = IntersectionUtil.Intersect((Ray3)ray, plane);
		if (isec.IntersectionType == IntersectionType.Point) {
		  Vect3 isecPnt = isec.GetVect3();
		  
		  mHeight = Vect3.GetLength(isecPnt - mFaceAdded.Origin);
		  // The height is negative when the hit point lies on the back side of the face normal.
		  if (Vect3.Dot(Vect3.Normalize(isecPnt-mFaceAdded.Origin), mFaceAdded.Normal) < 0.0) {
			mHeight = -mHeight;  
		  }
		}
		else {
		  // A ray parallel to the plane, or any other non-point result, collapses the preview to
		  // zero height.
		  mHeight = 0.0;
		}
		
		mManager.Palette.CoordsControl.Set(mHeight, 0.0, CoordsControl.CoordSysTypes.Length,
										   mFaceAdded.VertexCoordinates[0]);
		
		DrawFeedback();
	  }
	  else {
		base.OnMouseMove(pMousepos, pButton);
	  }
	  
	  DrawFeedback();
	  Scene.CommitChanges(null);
      Control.Invalidate();
	  
	  return false;
	}

	
	

	protected override bool OnLeftButtonUp(Vect2F pMousepos) {
	  if (State == States.Extruding) {
		CreatePrism();
                Wireframe.UpdateViews(mManager.ViewFilter, true);
	    Scene.CommitChanges(null);
        Control.Invalidate();
		SetState(States.Idle);	
	  }
	  else {
		// Vertex count before the base call: a drop from three or more to zero with mFaceAdded set
		// means the base closed a polygon, which then becomes the face to extrude.
		int verts = mVertices.Count;
		
		base.OnLeftButtonUp(pMousepos);
		
		if (verts >=3 && mVertices.Count == 0 && mFaceAdded != null) {
	      SetState(States.Extruding);
		}
	  }
	  return true;
	}
	

	protected override bool OnRightButtonUp(Vect2F pMousepos) {
	  if (mState == States.Extruding) {
		  // A right click released where it was pressed toggles graphical input to numerical, and
		  // a drag is not consumed.
		  if (pMousepos.x == MouseDownPos.x && pMousepos.y == MouseDownPos.y) {
			if (mManager.InputMode == CustomGeometryManager.InputModes.Graphical) {
			  mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
			}
			return true;
		  }
		  return false;
	  }
	  else {
		return base.OnRightButtonUp(pMousepos);
	  }
	}
	
	protected override bool OnKeyDown(KeyEventArgs e) {
	  if (State == States.Extruding) {
		// Escape cancels the extrusion without creating a prism, and other keys are swallowed
		// while extruding.
		if (e.KeyCode == Keys.Escape) {
		  SetState(States.Idle);
		}
	  }
	  else {
		base.OnKeyDown(e);
	  }
	  return true;
	}


	protected override void DrawFeedbackCore() {
	  if (State == States.Extruding) {
		// Draws vertical edges from each vertex to its offset copy, then the top outline shifted
		// by Normal*mHeight.
		foreach (WireframeVertex vert in mFaceAdded.Verts) {
		  Vect2F v0 = PresentationUtils.ProjectToViewport(Control.Renderer, vert.Coords.ToVect3F());
		  Vect2F v1 = PresentationUtils.ProjectToViewport(Control.Renderer,
														  (vert.Coords + mFaceAdded.Normal*mHeight).ToVect3F());
		  FeedbackGroup.Add(new Line2D(v0, v1, FeedbackColor));
		}
		foreach (WireframeEdge edge in mFaceAdded.AllEdges) {
		  Vect2F v0 = PresentationUtils.ProjectToViewport(Control.Renderer,
														(edge.StartVertex.Coords + mFaceAdded.Normal*mHeight).ToVect3F());
		  Vect2F v1 = PresentationUtils.ProjectToViewport(Control.Renderer,
														  (edge.EndVertex.Coords + mFaceAdded.Normal*mHeight).ToVect3F());
		  FeedbackGroup.Add(new Line2D(v0, v1, FeedbackColor));
		}
	  }
	  else {
		base.DrawFeedbackCore();
	  }
	}
		

	protected override void OnPaletteApplied(object sender, System.EventArgs e) {
	  if (mState == States.Extruding) {
		mHeight = mManager.Palette.CoordsControl.GetScalar();
		CreatePrism();
		SetState(States.Idle);
	  }
	  else {
		int verts = mVertices.Count;
		base.OnPaletteApplied(sender, e);
		if (verts >=3 && mVertices.Count == 0 && mFaceAdded != null) {
		  SetState(States.Extruding);
		}
	  }
	  mManager.MoveFocusOnPaletteOwner();
	  DrawFeedback();
	}
	
	
	protected void CreatePrism() {
	  // Coordinates are captured before any vertex removal so the prism still gets the face
	  // outline.
	  var coords = mFaceAdded.VertexCoordinates;
	  if (mFaceAdded.Group == null || !(mFaceAdded.Group is WireframeObject)) {
		// Loose faces are deleted only if no vertex has degree above 2, which keeps vertices
		// shared with other edges.
		bool shouldRemove = true;
		foreach (WireframeVertex vtx in mFaceAdded.Verts) {
		  if (vtx.Degree > 2) {
			shouldRemove = false;
			break;
		  }
		}
		if (shouldRemove) {
		  mWireframe.BeginOperation(mFaceAdded.Group);
		  // Copies the vertex list so removal does not alter the collection being enumerated.
		  foreach (WireframeVertex vert in new List<WireframeVertex>(mFaceAdded.Verts)) {
			mWireframe.RemoveVertex(vert);
		  }
		  mWireframe.EndOperation();
		}
	  }
	  else if (mFaceAdded.Group is WireframePolygon) {
		mWireframe.RemoveGroup(mFaceAdded.Group);
	  }
	  
	  WireframePrism wPrism = new WireframePrism(mHeight, coords,
										  mManager.Workplane.WorkPlane.Copy()); 
	  mManager.Group.AddGroup(wPrism);
	  wPrism.Recreate();
    }
  }
}
