/*
 * Draws horizontal edges where a level plane through a picked point cuts the wireframe. Mouse
 * moves pick a non-horizontal face and show the cut as red feedback lines, a left-button release
 * adds those cuts as edges in one operation, and palette input cuts the whole wireframe at a typed
 * point. GetSegments sets mHitPoint and mLastHitFace, which the other handlers read afterwards. A
 * right click released where it was pressed toggles between graphical and numerical input.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.CustomGeometry
{
	public class CGHorizontalSegmentTool: CustomGeometryTool
	{
		/// <summary>
		/// World point of the latest pick; its Z sets the height of the cutting plane, and it is
		/// shown in the coordinates control.
		/// </summary>
		private Vect3 mHitPoint;
		/// <summary>
		/// Face hit most recently by GetSegments; used as a fallback pick target and to choose the
		/// group for palette-applied edges.
		/// </summary>
		private WireframeFace mLastHitFace;
		private bool mLimitedToFace;
		public bool LimitedToFace
		{
			set
			{
				mLimitedToFace = value;
			}
			get
			{
				return mLimitedToFace;
			}
		}

		#region Constructors
		public CGHorizontalSegmentTool(WireframeModel pWireframe, CustomGeometryManager pManager): base(pWireframe, pManager)
		{}

		#endregion

		#region Overrides
		protected override void OnAttached()
		{
			base.OnAttached();

			// Snapping lets picks land on vertices and edges, which the fallback in GetSegments
			// depends on.
			mVertexSnapEnabled = true;
			mEdgeSnapEnabled = true;	
			mManager.Palette.ShowXYZCoordsControl();
		}
		
		protected override bool OnLeftButtonUp(Vect2F pMousepos)
		{
			if(base.OnLeftButtonUp(pMousepos))
				return true;

			List<LineSegment3> lSegments;
			WireframeFace lFace;
			if(GetSegments(pMousepos, out lSegments, out lFace))
			{
				mWireframe.CallActionStarted();
				// New edges join the hit face's group when it is grouped, otherwise the manager's
				// group.
				mWireframe.BeginOperation(lFace.IsGrouped == true ? lFace.Group : mManager.Group);
				foreach(LineSegment3 lSegment in lSegments)
					mWireframe.AddEdge(lSegment, null);
				mWireframe.EndOperation();

                Wireframe.UpdateViews(mManager.ViewFilter, true);
				Scene.CommitChanges(null);
				Control.Invalidate();
				return true;
			}
			
			return false;
		}	

		protected override bool OnRightButtonUp(Vect2F pMousepos)
		{
			if(base.OnRightButtonUp(pMousepos))
				return true;
			
			mHitPoint = Vect3.Zero;
			// The toggle needs a hit and a release at exactly the press position; a right-button
			// drag falls through and returns false.
			if(Pick(pMousepos, out mHitPoint) != null &&
			   pMousepos.x == MouseDownPos.x && pMousepos.y == MouseDownPos.y)
			{
				// Toggle input mode
				if(mManager.InputMode == CustomGeometryManager.InputModes.Graphical)
					mManager.InputMode = CustomGeometryManager.InputModes.Numerical;
				else
					mManager.InputMode = CustomGeometryManager.InputModes.Graphical;

				return true;
			}
			
			return false;
		}	

		protected override bool OnMouseMove(Vect2F pMousepos, MouseButtons pButton)
		{
			// In numerical mode moves are consumed before base handling, so no feedback is drawn.
			if(mManager.InputMode == CustomGeometryManager.InputModes.Numerical)
				return true;

			base.OnMouseMove(pMousepos, pButton);
			
			// Cleared before recomputing, so stale lines vanish even when no face is hit.
			FeedbackGroup.Clear();
			
			List<LineSegment3> lSegments;
			WireframeFace lFace;
			if(GetSegments(pMousepos, out lSegments, out lFace))
			{
				// Draw feedback line
				foreach(LineSegment3 lLine in lSegments)
					FeedbackGroup.Add(new Line3D((Vect3F)lLine.Start, (Vect3F)lLine.End, Vect4F.Red));
				
				//Update coords info
				mManager.Palette.CoordsControl.Set(mHitPoint, Vect3.Zero, CoordsControl.CoordSysTypes.World, Vect3.Zero);

				Scene.CommitChanges(null);
				Control.Invalidate();
				return true;
			}			
			return false;
		}
		
		protected override void OnPaletteApplied(object sender, EventArgs e)
		{
			// Unlike GetSegments, this cuts the whole wireframe rather than one face.
			AddHorizontalSegments(mManager.Palette.CoordsControl.GetVect3());
			
			mManager.MoveFocusOnPaletteOwner();
			DrawFeedback();

            Wireframe.UpdateViews(mManager.ViewFilter, true);
			Scene.CommitChanges(null);
			Control.Invalidate();
		}
		#endregion

		#region public Methods
		// participates in OnPaletteApplied
		protected void AddHorizontalSegments(Vect3 pPoint)
		{
			// The +Z normal makes this the level plane at pPoint's height.
			Plane3 lPlane = new Plane3(pPoint, Vect3.UnitZ);
			mWireframe.CallActionStarted();
			// mLastHitFace is null until a face has been hit, so the manager's group is used then.
			mWireframe.BeginOperation(mLastHitFace != null && mLastHitFace.IsGrouped == true ? mLastHitFace.Group : mManager.Group);
			foreach(LineSegment3 lSegment in mWireframe.GetSplittingLines(lPlane))
				mWireframe.AddEdge(lSegment, null);
			mWireframe.EndOperation();
		}	

		// participates in OnMouseMove and in OnLeftButtonUp
		protected bool GetSegments(Vect2F pMousepos, out List<LineSegment3> pSegments, out WireframeFace pFace)
		{
			pSegments = new List<LineSegment3>();
			
			WireframeFace lFace;
			mHitPoint = Vect3.Zero;
			// PickFace also writes mHitPoint.
			lFace = PickFace(pMousepos, out mHitPoint);
			
			// Hack: Get another chance via pick. Problem appears usually at vertex or edge of curved surface faces
			if(lFace == null && mLastHitFace != null)
			{	
				// The retry runs only when a face was hit before; a non-vertical edge or a vertex
				// that belongs to that face selects it again, and mHitPoint then comes from this
				// pick.
				WireframeElement lElement = Pick(pMousepos, out mHitPoint);
				if(lElement != null)
				{
					if(lElement is WireframeEdge && (lElement as WireframeEdge).IsVertical == false)
					{
						WireframeEdge lEdge = lElement as WireframeEdge;
						if(mLastHitFace.HasEdge(lEdge) == true)
							lFace = mLastHitFace;
					}
					
					if(lElement is WireframeVertex)
					{
						WireframeVertex lVertex = lElement as WireframeVertex;
						if(mLastHitFace.HasVertex(lVertex) == true)
							lFace = mLastHitFace;
					}
				}
			}
			
			// A face whose normal is approximately +Z or -Z is rejected, so a level plane is never cut
			// against a face that is itself level.
			if(lFace != null && lFace.IsHorizontal == false)
			{
				pFace = lFace;
				mLastHitFace = lFace;
				Plane3 lPlane = new Plane3(mHitPoint, Vect3.UnitZ);
				foreach(LineSegment3 lSegment in mWireframe.GetSplittingLines(lPlane, lFace, mLimitedToFace, false))
					pSegments.Add(lSegment);
								
				return true;
			}
			
			// On failure the caller gets a null face and an empty, non-null list.
			pFace = null;
			return false;
		}
		#endregion
	}
}
