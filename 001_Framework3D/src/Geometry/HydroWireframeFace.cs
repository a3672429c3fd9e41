/*
 * Holds one planar face of the wireframe model together with its infill data, and builds the grid
 * of sashes that fills it. Infill type, alignment, name and edit id are stored in a
 * HydroWireframeFaceResource, which is installed as the valid resource, and the face owns an
 * InfillGrid group that moves with it between groups. UpdateModelObject drives the main flow. When
 * its flags are cleared it fills parameters from the insertion polygon, sash sizes and edge sides,
 * has InfillType generate EndInfillType, refreshes sash profiles and drawing data, resizes the
 * sashes, and then updates the edges, vertices and faces of the child sashes. Geometry helpers
 * project the contour into a 2D frame built from Normal to find the bottom-left vertex, number
 * sides, place symbols and lay sashes side by side. Type links are resolved by name, and "---"
 * marks no type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;
using Kernel.dotnet.Framework;

namespace Framework3D.Geometry
{
	/// <summary>
	/// Face type used both as a top-level face and as a face inside another face's sash grid;
	/// IsIntoInfillGrid tells the two apart.
	/// </summary>
	[Serializable]
	public class HydroWireframeFace: RenviRen.Structure.RenviRenWireframeFace, Kernel.dotnet.Framework.IHydroWireframeFace
	{
		/// <summary>
		/// Read and written through the face resource. Without a HydroWireframeFaceResource the
		/// getter returns UndefinedPosition and the setter does nothing.
		/// </summary>
		public Kernel.dotnet.Framework.PositionEnum Alignement
		{
			get
			{
				Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (pResource != null)
				{
					return pResource.Alignement;
				}
				return
					Kernel.dotnet.Framework.PositionEnum.UndefinedPosition;
			}
			set
			{
				Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (pResource != null)
					pResource.Alignement = value;
			}
		}
		/// <summary>
		/// Consumed once: UpdateModelObject passes it into sash sizing and resets it to false after
		/// resizing a non-empty grid.
		/// </summary>
		[Welnevan.Serialization.Attributes.SkipAttribute]
		public bool ForceEqualSash { get; set; }
		/// <summary>
		/// Besides storing the type, the setter copies the type's name into the resource, or "---"
		/// when set to null; InfillTypeName and HasInfillResource read that name back.
		/// </summary>
		public virtual Kernel.dotnet.Framework.InfillTypeReferencePtr InfillType
		{
			get
			{
				Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (pResource != null)
				{
					return pResource.InfillType;
				}
				else
				{
					return null;
				}
			}
			set
			{
				Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (pResource != null)
				{
					pResource.InfillType = value;

					if (value != null)
						pResource.Name = value.Name;
					else
						pResource.Name = "---";


				}
			}
		}
		/// <summary>
		/// Returns "" when there is no face resource, so HasInfillResource then reports true,
		/// because only "---" counts as no infill.
		/// </summary>
		public virtual string InfillTypeName
		{
			get
			{
				Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (pResource != null)
				{
					return pResource.Name;
				}
				else
				{
					return "";
				}
			}
		}
		/// <summary>
		/// Starts as an empty EndInfillType object rather than null; UpdateModelObject replaces it
		/// and releases the object it replaced.
		/// </summary>
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private Kernel.dotnet.Framework.EndInfillType mpEndInfillType = new Kernel.dotnet.Framework.EndInfillType();
		public virtual Kernel.dotnet.Framework.EndInfillType EndInfillType
		{
			get
			{
				return mpEndInfillType;
			}
			set
			{
				mpEndInfillType = value;
			}
		}


		/// <summary>
		/// Forwards to the base class; InvalidateDerivedDataRecursively calls it on this face and
		/// on each face of the grid's sashes.
		/// </summary>
		public void InvalidateDerivedData()
		{
			base.InvalidateDerivedData();
		}

		/// <summary>
		/// Collects errors added by SetInfillAlignementFromEdges. Nothing in this class clears it;
		/// callers reach it through Errors.
		/// </summary>
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private List<Framework3D.VirtualDatabase.Error> mErrors = new List<Framework3D.VirtualDatabase.Error>();
		/// <summary>
		/// Runs the base update first, then caches the gravity center. GravityCenter calls this
		/// lazily whenever mIsDerivedDataReady is false.
		/// </summary>
		protected override void UpdateDerivedProperties()
		{
			base.UpdateDerivedProperties();
			mGravityCenter = CalculateGravityCenter();
		}

		/// <summary>
		/// Stored in the face resource; UpdateInfillFramework passes it to each cloned sash and
		/// UpdateModelObject passes it to GenerateModelObject.
		/// </summary>
		public virtual Kernel.dotnet.ObjectId EditId
		{
			get
			{
				Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (pResource != null)
				{
					return pResource.EditId;
				}
				return null;
			}
			set
			{
				Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (pResource != null)
				{
					pResource.EditId = value;
				}
			}
		}

		[Welnevan.Serialization.Attributes.SkipAttribute]
		private ModelExecutionStatusEnum mModelStatus;
		public ModelExecutionStatusEnum ModelStatus
		{
			get
			{
				return mModelStatus;
			}
			set
			{
				mModelStatus = value;
			}
		}
		/// <summary>
		/// True when the owning group is a parametric building block.
		/// </summary>
		public bool IsIntoBlock
		{
			get { return Group is Welnevan.ParametricBlocks.BuildingBlockWireframeObject; }
		}

		/// <summary>
		/// True when this face belongs to a sash, that is, it lies inside another face's infill
		/// grid.
		/// </summary>
		public bool IsIntoInfillGrid
		{
			get { return Group is HydroWireframeSash; }
		}
		/// <summary>
		/// Parameterless path: it creates neither a resource nor an InfillGrid.
		/// AfterFullDeserializationImpl creates the grid if none was restored.
		/// </summary>
		public HydroWireframeFace()
		{
			mModelStatus = ModelExecutionStatusEnum.Undefined;
			mFuSymbolNo = new List<int>();
			mInfillClass = Kernel.dotnet.Framework.InfillClassEnum.eNoInfillClass;
		}
		#region Error

		public List<Framework3D.VirtualDatabase.Error> Errors
		{
			get { return mErrors; }
		}

		#endregion

		#region Drawing infill data

		/// <summary>
		/// Symbol numbers filled by RefreshInfillDrawingData. GetInfillSymbollLines reads slots 0,
		/// 1 and 2, and a zero in a slot means no symbol there.
		/// </summary>
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private List<int> mFuSymbolNo;
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private int mFuSymbolType;

		public List<int> FuSymbolNo
		{
			get
			{
				return mFuSymbolNo;
			}

			set
			{
				mFuSymbolNo = value;
			}
		}

		public int FuSymbolType
		{
			get
			{
				return mFuSymbolType;
			}

			set
			{
				mFuSymbolType = value;
			}
		}

		#endregion

		#region Technic data
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private string msCodeName = "";
		public string CodeName
		{
			get
			{
				return msCodeName;
			}

			set
			{
				msCodeName = value;
			}
		}
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private string msThickness = "";
		public string Thickness
		{
			get
			{
				return msThickness;
			}

			set
			{
				msThickness = value;
			}
		}
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private string msComposition = "";
		public string Composition
		{
			get
			{
				return msComposition;
			}

			set
			{
				msComposition = value;
			}
		}




		#endregion

		#region IHydroWireframeFace Members
		[Welnevan.Serialization.Attributes.SkipAttribute]
		public virtual Tuple<int, int> InfillId
		{ get; set; }


		/// <summary>
		/// Defaults to eNoInfillClass; GetMoreBottomLeftEdgeAndNode takes a separate path for
		/// eCasement.
		/// </summary>
		private Kernel.dotnet.Framework.InfillClassEnum mInfillClass;
		public Kernel.dotnet.Framework.InfillClassEnum InfillClass { get { return mInfillClass; } set { mInfillClass = value; } }
		/// <summary>
		/// Cleared by InvalidateModelObject and set again at the start of UpdateModelObject's
		/// regeneration step.
		/// </summary>
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private bool isModelObjectValid;
		public bool IsModelObjectValid { get { return isModelObjectValid; } }
		/// <summary>
		/// Cleared by InvalidateGeometry; when false, UpdateModelObject re-stretches the sash grid.
		/// </summary>
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private bool isGeometryValid;
		public bool IsGeometryValid { get { return isGeometryValid; } }
		/// <summary>
		/// Builds a new list on each call. The foreach casts every edge to HydroWireframeEdge, so
		/// any other edge type in AllEdges throws InvalidCastException.
		/// </summary>
		public virtual List<Kernel.dotnet.Framework.IHydroWireframeEdge> AllIEdges
		{
			get
			{
				List<Kernel.dotnet.Framework.IHydroWireframeEdge> newList = new List<Kernel.dotnet.Framework.IHydroWireframeEdge>();
				foreach (HydroWireframeEdge edge in AllEdges)
				{
					newList.Add(edge);
				}
				return newList;
			}
		}
		internal void SetHidden(bool isHidden)
		{
			this.IsHidden = isHidden;
		}
		#endregion

		#region Constructor
		/// <summary>
		/// The resource is installed before InfillGrid is created because every resource-backed
		/// property reads ValidResource. The InfillGrid setter then joins the new grid to Group, if
		/// there is one, and sets its ParentFace.
		/// </summary>
		public HydroWireframeFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, WireframeModel pModel, Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext, string pCustomId = null) :
			base(pVerts, pEdges, pModel, pViewContext, pCustomId)
		{
			mModelStatus = ModelExecutionStatusEnum.Undefined;
			mFuSymbolNo = new List<int>();
			mInfillClass = Kernel.dotnet.Framework.InfillClassEnum.eNoInfillClass;
			Framework3D.VirtualDatabase.HydroWireframeFaceResource resource = new Framework3D.VirtualDatabase.HydroWireframeFaceResource(pViewContext);
			ResourceCollection.SetValidResource(resource, null);
			InfillGrid = new HydroWireframeInfillGroup(Wireframe, this);
			 
		}

#endregion

		#region Infill Data

		#region HydroWireframeFace

		/// <summary>
		/// Serialized as a reference. The face owns this grid, and the setter keeps the grid's
		/// parent group in step with the face's group.
		/// </summary>
		[Welnevan.Serialization.Attributes.RefAttribute]
		private HydroWireframeInfillGroup mInfillGrid = null;

		public HydroWireframeInfillGroup InfillGrid
		{
			get
			{
				return mInfillGrid;
			}

			// Detaches the old grid from its parent group and clears its ParentFace, then adds the
			// new grid to this face's Group and points it back here. Assigning the current grid
			// again does nothing.
			set
			{
				if (value != mInfillGrid)
				{
					if (mInfillGrid != null)
					{
						if (mInfillGrid.ParentGroup != null)
						{
							mInfillGrid.ParentGroup.RemoveGroup(mInfillGrid);
						}
						mInfillGrid.ParentFace = null;
					}

					mInfillGrid = value;

					if (mInfillGrid != null)
					{
						if (Group != null)
						{
							Group.AddGroup(mInfillGrid);
						}
						mInfillGrid.ParentFace = this;
					}
				}
			}
		}
		/// <summary>
		/// Moves the infill grid along with the face: the grid is removed from its old parent group
		/// before the base group changes and added to the new group afterwards.
		/// </summary>
		public override WireframeGroup Group
		{
			get
			{
				return base.Group;
			}
			set
			{
				if (Group != value)
				{
					if (mInfillGrid != null)
						if (mInfillGrid.ParentGroup != null)
							mInfillGrid.ParentGroup.RemoveGroup(mInfillGrid);

					base.Group = value;

					if (mInfillGrid != null)
						if (Group != null)
							Group.AddGroup(mInfillGrid);
				}
			}
		}
		/// <summary>
		/// Null when the model is not a HydroWireframeModel; InfillGrid creation and
		/// UpdateInfillFramework then receive null.
		/// </summary>
		public HydroWireframeModel Wireframe
		{
			get { return mModel as HydroWireframeModel; }
		}

		#endregion

		#region Covering Faces
		[Welnevan.Serialization.Attributes.RefAttribute]
		private HydroWireframeCoveringFace mCoveringFace = null;

		/// <summary>
		/// Keeps a two-way link: the face is removed from the old covering face's Faces and added
		/// to the new one, and both are flagged NeedsUpdate. Assigning the same value returns
		/// early, so Faces gets no duplicate entry.
		/// </summary>
		public HydroWireframeCoveringFace CoveringFace
		{
			get
			{
				return mCoveringFace;
			}
			set
			{
				if (mCoveringFace == value)
					return;

				if (mCoveringFace != null)
				{
					mCoveringFace.Faces.Remove(this);
					mCoveringFace.NeedsUpdate = true;
				}

				mCoveringFace = value;

				if (mCoveringFace != null)
				{
					mCoveringFace.Faces.Add(this);
					mCoveringFace.NeedsUpdate = true;
				}
			}
		}
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private Kernel.dotnet.SceneGraph.Infill sceneInfill;
		public Kernel.dotnet.SceneGraph.Infill SceneInfill
		{
			get
			{
				return sceneInfill;
			}

			set
			{
				sceneInfill = value;
			}
		}


		#endregion
		#endregion

		#region IModelObject Members

		/// <summary>
		/// Does nothing when the model has no scene updater.
		/// </summary>
		public void InvalidateGraphElement()
		{
			Wireframe.Scene_Updater?.Invalidate(this);
		}

		#endregion

		protected override void BeforeDeserializationImpl(Welnevan.Serialization.DeserializationContext ctx)
		{
			base.BeforeDeserializationImpl(ctx);
		}

		/// <summary>
		/// Faces restored without a grid get a fresh empty one after the base deserialization has
		/// finished.
		/// </summary>
		protected override void AfterFullDeserializationImpl(Welnevan.Serialization.DeserializationContext ctx)
		{
			base.AfterFullDeserializationImpl(ctx);

			if (InfillGrid == null)
				InfillGrid = new HydroWireframeInfillGroup(Wireframe, this);			
		}

		/// <summary>
		/// Recomputes derived data, including the gravity center, right away instead of waiting for
		/// GravityCenter.
		/// </summary>
		public void InitProjectElementData()
		{
			UpdateDerivedProperties();
		}

		/// <summary>
		/// Compares against the "---" marker written by the InfillType setter.
		/// </summary>
		public bool HasInfillResource()
		{
			return (InfillTypeName != "---");
		}

		/// <summary>
		/// Check if a edge is on left (true) or on right (false)
		/// </summary>

		public virtual bool IsOnLeftOfEdge(Kernel.dotnet.Framework.IHydroWireframeEdge edg)
		{
			// Builds a frame whose origin is the edge start and whose axes are yp = direction ×
			// Normal, the edge direction and Normal, then maps Center into it. A negative first
			// coordinate counts as left. For example, direction (1,0,0) with Normal (0,0,1) gives
			// yp = (0,-1,0), so a center at y = +1 gets -1 and lies on the left.
			HydroWireframeEdge edge = (HydroWireframeEdge)edg;

			Vect3 xp = Vect3.Normalize(edge.Segment.DirectionVector);
			Vect3 yp = Vect3.Cross(xp, Normal);
			Matrix4x4 t = Matrix4x4.Invert(Matrix4x4.CreateTransform(yp, xp, Normal, edge.Segment.Start));
			Vect3 center = t.HomogeneTransform(Center);
			bool isOnLeft = center.x < 0;
			// Mirrored edges swap the answer, which amounts to an exclusive-or of the side test
			// and the flag.
			return (isOnLeft && !edge.Mirrored) || (!isOnLeft && edge.Mirrored);
		}
		public virtual void GetMoreBottomLeftEdgeAndNode(ref Kernel.dotnet.Framework.IHydroWireframeVertex vtx, ref Kernel.dotnet.Framework.IHydroWireframeEdge edg)
		{
			// Both outputs are reset first, so a face with fewer than three coordinates returns
			// two nulls.
			vtx = null;
			edg = null;
			if (VertexCoordinates.Count < 3)
				return;

			if(InfillClass == Kernel.dotnet.Framework.InfillClassEnum.eCasement)

			{
				// Casement faces: takes the edge whose endpoints have the lowest mean y, and picks
				// as vertex the endpoint with the smaller z. The method returns here without
				// running the 2D search.
				HydroWireframeEdge mostBottomEdg = (HydroWireframeEdge)AllEdges.OrderBy(e => ((e.StartVertex.Coords.y + e.EndVertex.Coords.y) / 2)).FirstOrDefault();
				if (mostBottomEdg != null)
				{
					if (mostBottomEdg.StartVertex.Coords.z < mostBottomEdg.EndVertex.Coords.z)
					{
						vtx = mostBottomEdg.StartVertex;
					}
					else
					{
						vtx = mostBottomEdg.EndVertex;
					}
				}
				edg = mostBottomEdg;
				return;// We cannnot test other facecase
			}
			else
			{
			
				// Other faces: the coordinates are mapped into a 2D frame built from Normal and
				// Center, so the bottom-left search works for any plane orientation.
				Matrix4x4 trsfMat_2D_3D = Utility.GetMatrixCoordinateSystemFromNormal(Normal, Center);
				Matrix4x4 trsfMat_3D_2D = trsfMat_2D_3D.Inverse;
				List<Vect3> vertexCoordinates2d = Utility.HomogenTransform3d(VertexCoordinates, trsfMat_3D_2D);

				int mostBottomLeftVtx = Utility.GetBottomLeftVertexIndex(vertexCoordinates2d);

				Vect3 pt = VertexCoordinates[mostBottomLeftVtx];
				Vect3 pt_next;

				// The following vertex wraps around: with four vertices, index 3 is followed by
				// index 0.
				if (mostBottomLeftVtx == VertexCount - 1) pt_next = VertexCoordinates[0];
				else pt_next = VertexCoordinates[mostBottomLeftVtx + 1];

				// IndexOf maps coordinates back to vertex indices, and the result edge is the one
				// containing both vertices; if none matches, edg stays null.
				int vtxIndex = IndexOf(pt);
				int nextVtx = IndexOf(pt_next);

				vtx = (HydroWireframeVertex)GetVertex(vtxIndex);
				foreach (HydroWireframeEdge wed in AllEdges)
				{
					if (wed.HasVertex(GetVertex(vtxIndex)) && wed.HasVertex(GetVertex(nextVtx)))
					{
						edg = wed;
						return;
					}
				}
			}
		}

		public virtual void GetNextEdgeAndNode(Kernel.dotnet.Framework.IHydroWireframeVertex vtx, Kernel.dotnet.Framework.IHydroWireframeEdge edg, ref Kernel.dotnet.Framework.IHydroWireframeVertex vtxNext, ref Kernel.dotnet.Framework.IHydroWireframeEdge edgNext)
		{
			// we assume that the vertex is on the edge
			HydroWireframeVertex vertex = vtx as HydroWireframeVertex;
			// vtx is expected to be an endpoint of edg. The next vertex is edg's other endpoint.
			HydroWireframeEdge currentEdge = edg as HydroWireframeEdge;
			
			vtxNext = (HydroWireframeVertex)currentEdge.OppositeVertex(vertex);

			edgNext = null;
			// Keeps the last edge in AllEdges that touches vtxNext and differs from edg; on a
			// simple contour each vertex has exactly two edges, so this is the continuing edge.
			foreach (HydroWireframeEdge e in AllEdges)
			{
				if (e.EndVertex == vtxNext || e.StartVertex == vtxNext)
				{
					if (e != edg)
					{
						edgNext = e;
					}
				}
			}
		}

		/// <summary>
		/// Numbers the sides of the contour starting at 1 with the bottom-left edge and walking on
		/// edge by edge; an edge parallel to the one before it keeps the same number. For example,
		/// if a bottom side is split into collinear edges A and B, both get 1 and the next vertical
		/// edge gets 2. The method returns -1 when the walk comes back to the first edge without
		/// meeting the given edge.
		/// </summary>
		public int GetEdgeIndexSide(HydroWireframeEdge edge)
		{
			Kernel.dotnet.Framework.IHydroWireframeEdge firstEdge = null;
			Kernel.dotnet.Framework.IHydroWireframeVertex currentVtx = null;
			GetMoreBottomLeftEdgeAndNode(ref currentVtx, ref firstEdge);
			if (firstEdge == edge)
				return 1;

			int n = 1;
			Kernel.dotnet.Framework.IHydroWireframeEdge currentEdge = firstEdge;
			Kernel.dotnet.Framework.IHydroWireframeVertex currentVtx2 = currentVtx;
			Kernel.dotnet.Framework.IHydroWireframeEdge nextEdge = null;
			Kernel.dotnet.Framework.IHydroWireframeVertex nextVtx = null;
			// nextEdge starts as null, so the loop body runs at least once before the stop test
			// can match firstEdge.
			while (nextEdge != firstEdge)
			{

				GetNextEdgeAndNode(currentVtx2, currentEdge, ref nextVtx, ref nextEdge);

				Vect3 v1 = ((HydroWireframeEdge)currentEdge).Direction.Normalized;
				Vect3 v2 = ((HydroWireframeEdge)nextEdge).Direction.Normalized;
				if (!v1.IsParallelTo(v2))
					n++;
				if (nextEdge == edge)
					return n;

				currentEdge = nextEdge;
				currentVtx2 = nextVtx;
			}
			return -1;
		}

		// Non colinear vertices
		/// <summary>
		/// Get the list of all non colinear vertices. Vertice that are colinear with the previous and next one are not taken into account.
		/// THIS DOES NOT MEAN THAT THE FACE IS PLANAR! Use IsCoplanar in stead.
		/// </summary>

		public void GetNonColinearVertexList(List<Vect3> aList)
		{
			// The first vertex is compared with its wrap-around neighbours, the last and the
			// second. For unit vectors the cross length is the sine of the angle between them, so
			// points whose neighbours run straight through, or fold straight back, within 0.001
			// are left out.
			Vect3 v1 = VertexCoordinates[VertexCoordinates.Count - 1] - VertexCoordinates[0];
			v1.Normalize();
			Vect3 v2 = VertexCoordinates[1] - VertexCoordinates[0];
			v2.Normalize();

			if (!Utility.NearEqual(Vect3.Cross(v1, v2).Length, 0, 0.001))
				aList.Add(VertexCoordinates[0]);

			// Interior vertices: for a contour (0,0),(1,0),(2,0),(2,2),(0,2), vertex (1,0) has
			// directions (-1,0) and (1,0), whose cross product is zero, so it is skipped.
			for (int i = 1; i < VertexCoordinates.Count - 1; i++)
			{
				v1 = VertexCoordinates[i - 1] - VertexCoordinates[i];
				v1.Normalize();
				v2 = VertexCoordinates[i + 1] - VertexCoordinates[i];
				v2.Normalize();
				if (!Utility.NearEqual(Vect3.Cross(v1, v2).Length, 0, 0.001))
					aList.Add(VertexCoordinates[i]);
			}

			// The last vertex wraps to vertex 0 as its following neighbour.
			v1 = VertexCoordinates[VertexCoordinates.Count - 2] - VertexCoordinates[VertexCoordinates.Count - 1];
			v1.Normalize();
			v2 = VertexCoordinates[0] - VertexCoordinates[VertexCoordinates.Count - 1];
			v2.Normalize();
			if (!Utility.NearEqual(Vect3.Cross(v1, v2).Length, 0, 0.001))
				aList.Add(VertexCoordinates[VertexCoordinates.Count - 1]);
		}
		/// <summary>
		/// Cached by UpdateDerivedProperties and not serialized.
		/// </summary>
		[Welnevan.Serialization.Attributes.SkipAttribute]
		private Vect3 mGravityCenter;
		public Vect3 GravityCenter
		{
			get
			{
				if (!mIsDerivedDataReady)
				{
					UpdateDerivedProperties();
				}
				return mGravityCenter;
			}
		}

		/// <summary>
		/// Plain average of the non-collinear vertices, not an area centroid, so extra points along
		/// a straight side do not shift it. For example, square corners (0,0),(2,0),(2,2),(0,2)
		/// plus (1,0) give (1,1). An empty list returns the origin.
		/// </summary>
		private Vect3 CalculateGravityCenter()
		{
			Vect3 gravityCenter = new Vect3(0, 0, 0);
			List<Vect3> aList = new List<Vect3>();

			GetNonColinearVertexList(aList);

			foreach (Vect3 t in aList)
				gravityCenter = gravityCenter + t;

			if (aList.Count > 0)
				gravityCenter /= aList.Count;
			return gravityCenter;
		}

		public void GetInfillSymbollLines(List<List<Vect3>> list, List<int> lineTypes)
		{
			Vect2 v;

			// FuSymbolNo slots 0 to 2 are indexed directly below, so the list must hold at least
			// three entries whenever it is not empty.
			if (VertexCoordinates.Count >= 3 && FuSymbolNo.Count > 0)
			{
				List<Vect3> nonColinearVertices = new List<Vect3>();
				GetNonColinearVertexList(nonColinearVertices);

				// The contour must turn positively about Normal. It is reversed once, and if it
				// still fails, as a degenerate contour can, nothing is drawn.
				if (!Utility.IsPositiveRotation(nonColinearVertices, Normal))
				{
					nonColinearVertices.Reverse();
					if (!Utility.IsPositiveRotation(nonColinearVertices, Normal))
						return;
				}

				Vect3 gravityCenter = GravityCenter;
				

				// local maps from the plane frame at the gravity center to 3D; local2 maps 3D
				// points into that frame.
				Matrix4x4 local = Utility.GetMatrixCoordinateSystemFromNormal(Normal, gravityCenter);
				Matrix4x4 local2 = local.Inverse;
				List<Vect3> vertexCoordinates2d = Utility.HomogenTransform3d(nonColinearVertices, local2);
				
				// Rotates the list until the bottom-left vertex comes first: with index 2 in
				// [a,b,c,d], two moves give [c,d,a,b].
				int mostBottomLeftVtx;
				for (mostBottomLeftVtx = Utility.GetBottomLeftVertexIndex(vertexCoordinates2d) ; mostBottomLeftVtx > 0 ; mostBottomLeftVtx--)
				{
					vertexCoordinates2d.Add(vertexCoordinates2d[0]);
					vertexCoordinates2d.RemoveAt(0);
				}

				// Repeats the last point until there are at least four points; a triangle gets its
				// third point twice.
				while (vertexCoordinates2d.Count <= 3)
				{
					vertexCoordinates2d.Add(vertexCoordinates2d[vertexCoordinates2d.Count - 1]);
				}

				Vect3 baricenter = local2.HomogeneTransform(gravityCenter);
				Vect2 baricenter2=new Vect2(baricenter.x, baricenter.y);
				// Each point is moved to the barycenter, scaled by 0.9 and moved back, so the
				// contour shrinks by ten percent about it. A point 10 units to the right ends up 9
				// units to the right.
				Matrix4x4 matrixScale = new Matrix4x4(0.9, 0, 0, 0, 0, 0.9, 0, 0, 0, 0, 0.9, 0, 0, 0, 0, 1);
				
				Matrix4x4 matrix3 = Matrix4x4.CreateTranslation(baricenter);
				for (int i = 0; i < vertexCoordinates2d.Count; i++)
				{
					vertexCoordinates2d[i] = matrix3.Inverse.HomogeneTransform(vertexCoordinates2d[i]);
					vertexCoordinates2d[i] = matrixScale.HomogeneTransform(vertexCoordinates2d[i]);
					vertexCoordinates2d[i] = matrix3.HomogeneTransform(vertexCoordinates2d[i]);
				}

				double xMinAbsolute = 0, xMaxAbsolute = 0;
				// The x range of the shrunk contour sets where the side symbols go.
				Utility.GetMinMaxX(vertexCoordinates2d, ref xMinAbsolute, ref xMaxAbsolute);


				// Slot 0 goes halfway between the barycenter and the minimum x, slot 1 at the
				// barycenter and slot 2 halfway to the maximum x. With barycenter x 0 and range
				// -900 to 900 they land at -450, 0 and 450, all at the barycenter's y.
				if (FuSymbolNo[0] != 0)
				{
					v = new Vect2(baricenter2.x - 0.5 * (baricenter2.x - xMinAbsolute), baricenter2.y);
					InheritedInterface.GetInfillSymbollLinesWithLineType(FuSymbolNo[0], FuSymbolType, list, lineTypes, v);
				}
				if (FuSymbolNo[1] != 0)
				{
					v = new Vect2(baricenter2.x, baricenter2.y); 
					InheritedInterface.GetInfillSymbollLinesWithLineType(FuSymbolNo[1], FuSymbolType, list, lineTypes, v);
				}
				if (FuSymbolNo[2] != 0)
				{
					v = new Vect2(baricenter2.x + 0.5 * (xMaxAbsolute - baricenter2.x), baricenter2.y); 
					InheritedInterface.GetInfillSymbollLinesWithLineType(FuSymbolNo[2], FuSymbolType, list, lineTypes, v);
				}

				// Maps every line in list from the plane frame back to 3D, including any lines the
				// list already held on entry.
				for (int j = 0; j < list.Count; j++)
				{
					for (int i = 0; i < list[j].Count; i++)
						list[j][i] = local.HomogeneTransform(list[j][i]);
				}
			}
		}
		/// <summary>
		/// Takes the largest minimum insert-line offset over the edges of every face reached by
		/// GetCoplanarFaces. Each edge supplies its L or R value according to which side of it this
		/// face lies. The -1E10 start marks no edges and then yields 0.
		/// </summary>
		public double GetMaxOffsetInsertLine()
		{
			double offset = -1E10;
			HashSet<HydroWireframeFace> faces = GetCoplanarFaces(this);
			foreach(HydroWireframeFace face in faces)
			{
				foreach(HydroWireframeEdge edge in face.AllEdges)
				{
					if (IsOnLeftOfEdge(edge))
						offset = Math.Max(offset, edge.GetMinOffsetInsertLineL);
					else
						offset = Math.Max(offset, edge.GetMinOffsetInsertLineR);
				}
			}
			if (offset != -1E10)
				return offset;
			return 0;
		}

		/// <summary>
		/// Depth-first flood over edges shared by exactly two faces whose unit normals are
		/// approximately equal. The set doubles as the visited list, so shared faces and cycles are
		/// entered once. Normals pointing opposite ways do not connect.
		/// </summary>
		private static void GetCoplanarFaces(HydroWireframeFace face, HashSet<HydroWireframeFace> faces)
		{
			if (faces.Contains(face))
				return;
			faces.Add(face);
			List<HydroWireframeFace> aFaces = new List<HydroWireframeFace>();
			foreach (HydroWireframeEdge edge in face.AllEdges)
			{
				if (edge.FaceCount == 2)
				{
					Vect3 n1 = edge.FirstFace.Normal;
					n1.Normalize();
					Vect3 n2 = edge.SecondFace.Normal;
					n2.Normalize();
					if (n1.ApproximateEquals(ref n2))
					{
						if (edge.FirstFace == face)
							GetCoplanarFaces((HydroWireframeFace)edge.SecondFace, faces);
						else if (edge.SecondFace == face)
							GetCoplanarFaces((HydroWireframeFace)edge.FirstFace, faces);
					}
				}
			}
		}
		/// <summary>
		/// The result always contains the face itself.
		/// </summary>
		public static HashSet<HydroWireframeFace> GetCoplanarFaces(HydroWireframeFace face)
		{
			HashSet<HydroWireframeFace> faces = new HashSet<HydroWireframeFace>();
			GetCoplanarFaces(face, faces);
			return faces;
		}
		/// <summary>
		/// Takes the first defined infill alignment found among the edges, using AlignementInfillL
		/// when this face is on an edge's left and AlignementInfillR otherwise. Edges without an
		/// EdgeType are skipped.
		/// </summary>
		public void SetInfillAlignementFromEdges()
		{
			PositionEnum alignement = PositionEnum.UndefinedPosition;
			foreach(HydroWireframeEdge edge in AllEdges)
			{
				if(edge.EdgeType != null)
				{
					if (IsOnLeftOfEdge(edge) && edge.EdgeType.AlignementInfillL != PositionEnum.UndefinedPosition)
					{
						// A second, different defined value adds an Error(2) and stops the scan,
						// and the first value is still applied below. For values A, A, B this
						// gives one error and Alignement A.
						if(alignement != Kernel.dotnet.Framework.PositionEnum.UndefinedPosition && alignement != edge.EdgeType.AlignementInfillL)
						{
							Framework3D.VirtualDatabase.Error error = new Framework3D.VirtualDatabase.Error(2);
							mErrors.Add(error);
							break;
						}
						else if(alignement == Kernel.dotnet.Framework.PositionEnum.UndefinedPosition)
							alignement = edge.EdgeType.AlignementInfillL;
					}
					else if(!IsOnLeftOfEdge(edge) && edge.EdgeType.AlignementInfillR != PositionEnum.UndefinedPosition)
					{
						if(alignement != Kernel.dotnet.Framework.PositionEnum.UndefinedPosition && alignement != edge.EdgeType.AlignementInfillR)
						{
							Framework3D.VirtualDatabase.Error error = new Framework3D.VirtualDatabase.Error(2);
							mErrors.Add(error);
							break;
						}
						else if (alignement == Kernel.dotnet.Framework.PositionEnum.UndefinedPosition)
							alignement = edge.EdgeType.AlignementInfillR;
					}
				}
			}

			// When no edge defines an alignment, the stored Alignement is left unchanged.
			if (alignement != Kernel.dotnet.Framework.PositionEnum.UndefinedPosition)
			{
				this.Alignement = alignement;
			}
		}

		/// <summary>
		/// Uses the same side rule as SetInfillAlignementFromEdges and returns at the first edge
		/// that defines an alignment for this face's side.
		/// </summary>
		public bool HasFixedAlignementFromEdges()
		{
			foreach(HydroWireframeEdge edge in AllEdges)
			{
				if ((IsOnLeftOfEdge(edge) && edge.EdgeType != null && edge.EdgeType.AlignementInfillL != PositionEnum.UndefinedPosition) || (!IsOnLeftOfEdge(edge) && edge.EdgeType != null && edge.EdgeType.AlignementInfillR != PositionEnum.UndefinedPosition))
				{
					return true;
				}
			}
			return false;
		}

		#region	Infill framework management
		/// <summary>
		/// Rebuilds the grid from the wireframe model that the static interface object returns for
		/// the resource's infill type. The grid is cleared, each root sash is cloned into it with
		/// this face's EditId inside an operation group, then it is invalidated, redrawn and linked
		/// to element types. With no model the grid stays empty, and ResetLockTree runs in both
		/// cases.
		/// </summary>
		public void UpdateInfillFramework()
		{
			Framework3D.VirtualDatabase.HydroWireframeFaceResource pResource = this.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
			HydroWireframeModel model = Framework3D.AmadeusInterface.InterfClass.amadeusInterface.GetWireframeModel(pResource.InfillType);
			InfillGrid.Clear();

			if (model != null)
			{
				Wireframe.PushOperationGroup(InfillGrid);
				foreach (HydroWireframeSash sash in model.RootSashes)
				{
					InfillGrid.AddGroup(sash.Clone(Wireframe, EditId));
				}
				InfillGrid.InvalidateModelObject(true);
				InvalidateGraphElement();
				LinkElementType();
				Wireframe.PopOperationGroup(true);
			}
			InfillGrid.ResetLockTree();
		}


		/// <summary>
		/// Recomputes the insertion polygon on every access and anchors the frame at its first
		/// point.
		/// </summary>
		public Matrix4x4 LocalCoordinateSystem
		{
			get
			{
				List<Vect3> infillPolygon = CalculateInfillInsertionPolygon();
				return Utility.GetMatrixCoordinateSystemFromNormal(Normal, infillPolygon[0]);
			}
		}


		/// <summary>
		/// Offsets each side of the contour inward by the InfillOffset of its edge's EndEdgeType,
		/// taken for this face's side, and then orients the result.
		/// </summary>
		public List<Vect3> CalculateInfillInsertionPolygon()
		{
			
			List<Vect2> vl = new List<Vect2>();
			List<HydroWireframeVertex> lHVertex = new List<HydroWireframeVertex>();
			List<Vect3> lVect3 = new List<Vect3>();
			List<Vect3> aListVect3 = new List<Vect3>();
			foreach (HydroWireframeVertex v in Verts)
			{
				lHVertex.Add(v);
			}
			Vect2 insertBase = new Vect2(0, 0);
			Vect2 insertWidthVl = new Vect2(0, 0);
			for (int i = 0; i < lHVertex.Count; i++)
			{
				HydroWireframeVertex v = lHVertex[i];
				HydroWireframeVertex nextv = i == lHVertex.Count - 1 ? lHVertex[0] : lHVertex[i + 1];
				lVect3.Add(v.Coords);
				HydroWireframeEdge edge = null;
			
				// Finds the edge joining vertex i and the next vertex in Verts order. If none is
				// found, the previous edge's offset is used again.
				foreach (HydroWireframeEdge e in AllEdges)
				{
					if ((v == e.StartVertex && nextv == e.EndVertex) || (v == e.EndVertex && nextv == e.StartVertex))
					{
						edge = e;
						break;
					}
				}

				if (edge != null)
				{
					Side side = IsOnLeftOfEdge(edge) ? Side.LeftSide : Side.RightSide;
					insertWidthVl = edge.EndEdgeType.InfillOffset(side);
				}

				// Each entry pairs this side's offset x with the previous side's. With x offsets
				// 10, 20, 30 and 40 the list becomes (10,0),(20,10),(30,20),(40,30), and the line
				// after the loop turns the first entry into (10,40).
				vl.Add(new Vect2(insertWidthVl.x, insertBase.x));
				insertBase = insertWidthVl;
			}
			vl[0] = new Vect2(vl[0].x, vl[vl.Count - 1].x);

			// The extra distance d is the negated y of the offset taken last in the loop.
			double d = -insertWidthVl.y;
			aListVect3 = Utility.ResizePolygonWithOffsets(lVect3, vl, d);
			// Forces a positive turn about Normal before the 2D reorientation.
			if (!Utility.IsPositiveRotation(aListVect3, Normal))
				aListVect3.Reverse();

			// The points are taken into the plane frame anchored at the first resized point,
			// reordered by GetOrientedPolygon in 2D, and mapped back with the same matrix.
			Matrix4x4 matrix = Utility.GetMatrixCoordinateSystemFromNormal(Normal, aListVect3[0]);

			List<Vect3> doesThisVariableHaveAStupidNameAndDeservesToBeDeleted = Utility.HomogenTransform3d(aListVect3, matrix.Inverse);
			doesThisVariableHaveAStupidNameAndDeservesToBeDeleted = Utility.GetOrientedPolygon(doesThisVariableHaveAStupidNameAndDeservesToBeDeleted);
			aListVect3 = Utility.HomogenTransform3d(doesThisVariableHaveAStupidNameAndDeservesToBeDeleted, matrix);
			return aListVect3;
		}

		/// <summary>
		/// Clears the flag so that the next UpdateModelObject regenerates EndInfillType. With
		/// invalidateChildren set, the grid's sashes are invalidated too.
		/// </summary>
		public void InvalidateModelObject( bool invalidateChildren = false)
		{
			isModelObjectValid = false;
			if (invalidateChildren)
			{
				InfillGrid.InvalidateModelObject(invalidateChildren);
			}
		}

		/// <summary>
		/// Clears the flag so that the next UpdateModelObject re-stretches the sash grid,
		/// optionally cascading into the grid.
		/// </summary>
		public void InvalidateGeometry( bool invalidateChildren = false)
		{
			isGeometryValid = false;
			if (invalidateChildren)
			{
				InfillGrid.InvalidateGeometry(invalidateChildren);
			}
		}
		public bool UpdateModelObject(Framework3D.VirtualDatabase.Framework fwk, Kernel.dotnet.H_ErrorPtr error)
		{
			// The result starts out true. Any failed update below clears it.
			bool isValid = true;
			bool hasChanged = false;
			// Regeneration only runs after InvalidateModelObject. The flag is set back first, so a
			// failed generation is not retried until the next invalidation.
			if (!isModelObjectValid)
			{
				isModelObjectValid = true;
				int currentAlignement = (int)Alignement;
				// The previous object is kept to detect a change and to release it once it has
				// been replaced.
				EndInfillType currentEndInfillType = EndInfillType;
				if (InfillType != null)
				{
					EndInfillTypeModelParameter parameters = new EndInfillTypeModelParameter();
					FillParameters(parameters,this.ForceEqualSash);
					// The type's own model is refreshed first when needed, with its error list
					// cleared, before it generates this face's object.
					if (!InfillType.IsModelObjectValid)
					{
						InfillType.Errors.Clear();
						InfillType.UpdateModelObject(fwk.CFramework, InfillType.Errors);
					}
					EndInfillType = InfillType.GenerateModelObject(fwk.CFramework, parameters, EditId, error);
					// A null result marks failure and is replaced by an empty EndInfillType, so
					// later code always sees an object.
					isValid = EndInfillType != null;
				}
				if (!isValid)
					EndInfillType = new EndInfillType();


				// Without an infill type, a change means the stored object is not a null pointer;
				// otherwise the new and old objects are compared with PointersAreEquals.
				if (InfillType == null && !(EndInfillType.is_nullptr()))
					hasChanged = true;
				else
					hasChanged = !EndInfillType.PointersAreEquals(currentEndInfillType);

				// Sash edge profile names and symbol and technical data come from EndInfillType,
				// so both are refreshed only when it changes.
				if (hasChanged)
				{ 
					UpdateSashProfiles();
					RefreshInfillDrawingData();
				}	

				if (currentEndInfillType != null && !ReferenceEquals(currentEndInfillType, EndInfillType))
				{
					(currentEndInfillType).Release();
				}
			}

			// PushVariables1 here and PopVariables1 below are guarded by the same non-empty test,
			// so they always pair. Each child update call sits left of the && so it runs even
			// after an earlier failure.
			if (!InfillGrid.IsEmpty)
			{
				Framework3D.AmadeusInterface.InterfClass.amadeusInterface.PushVariables1(fwk.CFramework, EndInfillType);
				isValid = this.UpdateEdgeModelObjectChildren(fwk, error) && isValid;
			}

			if (!isGeometryValid)
			{
				isGeometryValid = true;
				if (!InfillGrid.IsEmpty)
				{
					// Resizing uses ForceEqualSash once and then clears it, so later updates size
					// the sashes normally.
					this.ResizeInfillFrameworkGrid(this.ForceEqualSash);
					this.ForceEqualSash = false;
				}
				hasChanged = true;
			}

			// Child edge geometry is updated after the grid has been stretched, and before vertex
			// and face model objects, which run inside the same variable scope.
			if (!InfillGrid.IsEmpty)
			{
				this.UpdateEdgeGeometryChildren();
				isValid = this.UpdateVertexModelObjectChildren(fwk, error) && isValid;
				isValid = this.UpdateFaceModelObjectChildren(fwk, error) && isValid;
				Framework3D.AmadeusInterface.InterfClass.amadeusInterface.PopVariables1(fwk.CFramework);
			}

			return isValid;
			
		}

		/// <summary>
		/// Builds the generation input from the sash side lengths, the alignment and the insertion
		/// polygon, with the polygon expressed in the plane frame anchored at its first point.
		/// </summary>
		private void FillParameters(EndInfillTypeModelParameter parameter, bool forceEqualSash)
		{
			parameter.sashDimensions = GetSashDimensions(forceEqualSash);
			parameter.alignment = (int)Alignement;
			parameter.InsertionPolygon = this.CalculateInfillInsertionPolygon();
			Matrix4x4 trsfMat = Utility.GetMatrixCoordinateSystemFromNormal(Normal, parameter.InsertionPolygon[0]);
			parameter.InsertionPolygon = Utility.HomogenTransform3d(parameter.InsertionPolygon, trsfMat.Inverse);
			
			// EdgeInfos is keyed by side number from GetEdgeIndexSide, and the first edge found
			// for a side wins. The int is 0 when this face lies left of the edge and 1 otherwise.
			foreach(HydroWireframeEdge edge in AllEdges)
			{
				int side = this.GetEdgeIndexSide(edge);
				if (!parameter.EdgeInfos.ContainsKey(side))
				{
					parameter.EdgeInfos[side] = new Tuple<EndEdgeType, int>(edge.EndEdgeType, IsOnLeftOfEdge(edge) ? 0 : 1);
				}
			}
		}
		/// <summary>
		/// Reaches one level only: the faces of the sashes directly in this grid, not any grids
		/// nested inside those faces.
		/// </summary>
		public void InvalidateDerivedDataRecursively()
		{
			this.InvalidateDerivedData();

			if (!InfillGrid.IsEmpty)
			{
				foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
				{
					HydroWireframeSash sash = (HydroWireframeSash)elt;
					foreach (HydroWireframeFace face in sash.AllFaces)
					{
						face.InvalidateDerivedData();
					}
				}
			}
		}
		/// <summary>
		/// Computes sash polygons in clearance mode, forced when requested, with SASH_Z loaded from
		/// EndInfillType. Each root sash is stretched to the polygon at the same index, and any
		/// extra sashes or polygons are ignored. The result reports whether any sash changed;
		/// changed sashes have their geometry invalidated.
		/// </summary>
		private bool ResizeInfillFrameworkGrid(bool forceEqualSash)
		{
			List<Vect3> infillPolygon = CalculateInfillInsertionPolygon();
			List<List<Vect3>> listPolygonSash = GetSashPolygons(infillPolygon,forceEqualSash ? DimensionType.ForceClearance : DimensionType.Clearance, true);

			bool hasChanged = false;
			List<HydroWireframeSash> rootSash = InfillGrid.Sash;
			for (int i = 0; i < rootSash.Count && i < listPolygonSash.Count; i++)
			{
				HydroWireframeSash sash = rootSash[i];
				bool sashHasChanged = sash.StretchSashGrid(listPolygonSash[i]);
				if (sashHasChanged)
					sash.InvalidateGeometry(true);
				hasChanged |= sashHasChanged;
			}

			return hasChanged;
		}

		private List<List<Vect3>> GetOrthogonalSashPolygons(List<Kernel.dotnet.Framework.InfillSashOffset> listSashOffset, double totalSashWidthWithoutExtOffset, DimensionType dimensionType)
		{
			double sashOffsetWidth = 0;
			// Sums the inner joints: for each neighbouring pair, entry i-1's SASH_R plus entry i's
			// SASH_L. Three sashes with 5 on every side give two joints of 10, that is 20.
			for (int i = 1; i < listSashOffset.Count; i++)
			{
				Kernel.dotnet.Framework.InfillSashOffset sashOffsetR = listSashOffset[i - 1];
				Kernel.dotnet.Framework.InfillSashOffset sashOffsetL = listSashOffset[i];
				sashOffsetWidth += sashOffsetR.SASH_R + sashOffsetL.SASH_L;
			}

			double fixedWidthTotal = 0;
			if (dimensionType == DimensionType.Clearance || dimensionType == DimensionType.ForceClearance)
			{
				List<HydroWireframeSash> rootSash = InfillGrid.Sash;
				for (int i = 0; i < rootSash.Count; i++)
				{
					if (!rootSash[i].LockRoot(Framework3D.VirtualDatabase.LockDimensionInfo.LockOrientation.Horizontal).Locked)
						fixedWidthTotal += listSashOffset[i].ABREITE_L + listSashOffset[i].ABREITE_R;
				}
			}
			List<Framework3D.VirtualDatabase.LockDimensionInfo.SashInfo> currentSashInfos = InfillGrid.Sashes(Framework3D.VirtualDatabase.LockDimensionInfo.LockOrientation.Horizontal);
			double totalInfillGridWidth = 0;
			// In forced mode every sash width is reset to 1000 plus its ABREITE_L and ABREITE_R
			// before scaling, so the sashes start equal. Two sashes with 30 and 30 become 1060
			// each, 2120 in total.
			if (dimensionType == DimensionType.ForceClearance)
			{
				for (int i = 0; i < currentSashInfos.Count; i++)
				{
					Framework3D.VirtualDatabase.LockDimensionInfo.SashInfo info = currentSashInfos[i];
					Kernel.dotnet.Framework.InfillSashOffset offset = listSashOffset[i];
					info.Width = 1000 + offset.ABREITE_L + offset.ABREITE_R;
					totalInfillGridWidth += info.Width;
				}
			}
			else
			{
				totalInfillGridWidth = InfillGrid.Width;
			}
			double currentMinimumTotalWidth = InfillGrid.GetMinSize(Framework3D.VirtualDatabase.LockDimensionInfo.LockOrientation.Horizontal);

			// Example: total 2120 with a grid minimum of 400 gives 1720 lockable. An available
			// 2000 with 20 of joints gives 2000 - (20 + 400) = 1580, and the factor is 1580 / 1720
			// ≈ 0.9186.
			double currentLockableTotalWidth = totalInfillGridWidth - currentMinimumTotalWidth;
			double totalLockableSashOffsetWidth = totalSashWidthWithoutExtOffset - (sashOffsetWidth + currentMinimumTotalWidth);

			// The scale factor maps the current lockable width onto the available lockable width.
			// Locked sashes keep their width, and unlocked ones are multiplied by this factor. If
			// the current width equals the minimum total, the widths are kept unscaled.
			double multiplicator = currentLockableTotalWidth != 0 ? totalLockableSashOffsetWidth / currentLockableTotalWidth : 1;

			List<double> sashDimensions = new List<double>();
			switch (dimensionType)
			{
				// Wireframe mode scales the whole width of each unlocked sash.
				case DimensionType.Wireframe:
					for (int i = 0; i < currentSashInfos.Count; i++)
					{
						sashDimensions.Add(currentSashInfos[i].Width * (currentSashInfos[i].Locked ? 1 : multiplicator));
					}
					break;
				// Clearance modes scale only the part above MinWidth. With the numbers above and
				// MinWidth 200, each sash gets (1060 - 200) × 0.9186 + 200 ≈ 990, and two of them
				// plus the 20 of joints fill the 2000.
				case DimensionType.Clearance:
				case DimensionType.ForceClearance:
					for (int i = 0; i < currentSashInfos.Count; i++)
						sashDimensions.Add((currentSashInfos[i].Width - currentSashInfos[i].MinWidth) * (currentSashInfos[i].Locked ? 1 : multiplicator) + currentSashInfos[i].MinWidth);
					break;
			}

			return DefineSashPolygonsWithDimensions(sashDimensions, listSashOffset);
		}

		/// <summary>
		/// Collects the outer offsets of the grid: bottom and left come from the first sash entry,
		/// right and top from the last, paired in the order bottom, right, top, left. With one sash
		/// both ends are the same entry.
		/// </summary>
		private List<Vect2> GetSashOffsets(List<Kernel.dotnet.Framework.InfillSashOffset> listSashOffset)
		{
			List<Vect2> ret = new List<Vect2>();
			ret.Add(new Vect2(listSashOffset[0].SASH_B, listSashOffset[0].SASH_L));
			ret.Add(new Vect2(listSashOffset[listSashOffset.Count - 1].SASH_R, listSashOffset[listSashOffset.Count - 1].SASH_B));
			ret.Add(new Vect2(listSashOffset[listSashOffset.Count - 1].SASH_T, listSashOffset[listSashOffset.Count - 1].SASH_R));
			ret.Add(new Vect2(listSashOffset[0].SASH_L, listSashOffset[0].SASH_T));
			return ret;
		}
		/// <summary>
		/// Works only on a four-point destination and a non-empty grid, and returns an empty list
		/// otherwise.
		/// </summary>
		private List<List<Vect3>> GetSashPolygons(List<Vect3> Destination, DimensionType dimensionType, bool loadSashOffset_Z_from_EndInfillType = false)
		{
			List<List<Vect3>> ret = new List<List<Vect3>>();
			if (InfillGrid.IsEmpty || Destination.Count < 4 || Destination.Count > 4)
				return ret;

			List<Kernel.dotnet.Framework.InfillSashOffset> listSashOffset = UpdateListSashOffsets(loadSashOffset_Z_from_EndInfillType);
			List<Vect2> sashOffsets = GetSashOffsets(listSashOffset);
			// The destination is first shrunk by the outer sash offsets. The second bounding-box
			// entry's x and y are then checked, and its x becomes the width available to the
			// orthogonal layout.
			List<Vect3> ptNormalizedD = Utility.ResizePolygonWithOffsets(Destination, sashOffsets, 0);
			Vect3[] boundingBoxInfo = Utility.GetInternalBoundingBoxInfo(ptNormalizedD);
			// When either component is under 0.001, the layout falls back to the non-orthogonal
			// sash polygons from Utility.
			if (boundingBoxInfo[1].x < 0.001 || boundingBoxInfo[1].y < 0.001)
			{
				return Utility.GetNonOrthogonalSashPolygons(Destination, listSashOffset, InfillGrid.ChildCount);
			}
			else
			{
				return GetOrthogonalSashPolygons(listSashOffset, boundingBoxInfo[1].x, dimensionType);
			}
		}

		/// <summary>
		/// Lays the root sashes side by side along the insertion polygon. Sash i is SASH_L + SASH_R
		/// + dimensions[i] wide and starts at the sum of the widths before it, so dimensions of 990
		/// and 990 with offsets of 5 give widths of 1000 at offsets 0 and 1000. dimensions and
		/// listSashOffset need at least one entry per root sash.
		/// </summary>
		public List<List<Vect3>> DefineSashPolygonsWithDimensions(List<double> dimensions, List<Kernel.dotnet.Framework.InfillSashOffset> listSashOffset = null)
		{
			List<List<Vect3>> ret = new List<List<Vect3>>();
			List<Vect3> infillPolygon = CalculateInfillInsertionPolygon();
			if (infillPolygon.Count < 4)
				return ret;

			if (listSashOffset == null)
				listSashOffset = UpdateListSashOffsets();

			List<HydroWireframeSash> rootSash = InfillGrid.Sash;
			double glazingOffset = 0;
			for (int i = 0; i < rootSash.Count; i++)
			{
				double width = listSashOffset[i].SASH_L + listSashOffset[i].SASH_R + dimensions[i];
				ret.Add(Utility.SashDestination(i, InfillGrid.ChildCount, infillPolygon, listSashOffset[i], glazingOffset, width));
				glazingOffset += width;
			}

			return ret;
		}

		private List<Kernel.dotnet.Framework.InfillSashOffset> UpdateListSashOffsets(bool loadSashOffset_Z_from_EndInfillType = false)
		{
			// The type's offset list is used if it has entries; otherwise one default entry is
			// created per grid child.
			List<Kernel.dotnet.Framework.InfillSashOffset> listSashOffset = InfillType.SashOffset;

			if (listSashOffset == null || listSashOffset.Count == 0)
			{
				listSashOffset = new List<Kernel.dotnet.Framework.InfillSashOffset>();
				for (int i = 0; i < InfillGrid.ChildCount; i++)
				{
					listSashOffset.Add(new Kernel.dotnet.Framework.InfillSashOffset());
				}
			}
			else if (listSashOffset.Count < InfillGrid.ChildCount)
			{
				// A short list is padded with default entries up to the child count, so 1 entry
				// for 3 children gets 2 more.
				for (int i = InfillGrid.ChildCount - listSashOffset.Count; i > 0; i--)
				{
					listSashOffset.Add(new Kernel.dotnet.Framework.InfillSashOffset());
				}
			}

			List<HydroWireframeSash> rootSash = InfillGrid.Sash;

			double z = 0;
			// ABREITE values are read from each root sash. SASH_Z comes from EndInfillType keys
			// numbered from 1, so the first sash reads "SASH1_Z".
			for (int i = 0; i < rootSash.Count; i++)
			{
				rootSash[i].GetAbreite(out listSashOffset[i].ABREITE_L, out listSashOffset[i].ABREITE_R, out listSashOffset[i].ABREITE_T, out listSashOffset[i].ABREITE_B);

				if (loadSashOffset_Z_from_EndInfillType)
				{
					EndInfillType.Getd("SASH" + (i + 1) + "_Z", ref z);
					listSashOffset[i].SASH_Z = z;
				}
			}
			return listSashOffset;

		}

		/// <summary>
		/// Returns, for each sash polygon, its side lengths in point order with the last side
		/// closing back to the first point; a 1000 by 2000 rectangle yields four lengths
		/// alternating 1000 and 2000. Only a four-point insertion polygon yields any polygons.
		/// </summary>
		private List<List<double>> GetSashDimensions(bool ForceEqualSash)
		{
			List<List<double>> ret = new List<List<double>>();
			List<Vect3> infillPolygon = CalculateInfillInsertionPolygon();
			if (infillPolygon.Count == 4)
			{
				List<List<Vect3>> listPolygonSash = GetSashPolygons(infillPolygon, ForceEqualSash ? DimensionType.ForceClearance : DimensionType.Clearance, false);
				foreach (List<Vect3> polygon in listPolygonSash)
				{
					List<double> dimensions = new List<double>();
					for (int i = 0; i < polygon.Count; i++)
					{
						int next = i != polygon.Count - 1 ? i + 1 : 0;
						dimensions.Add((polygon[i] - polygon[next]).Length);
					}
					ret.Add(dimensions);
				}
			}
			return ret;

		}
		/// <summary>
		/// Updates every edge of every sash without stopping at a failure, and returns false if any
		/// update failed.
		/// </summary>
		protected bool UpdateEdgeModelObjectChildren(Framework3D.VirtualDatabase.Framework fwk, Kernel.dotnet.H_ErrorPtr error)
		{
			bool isValid = true;
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeEdge edge in sash.AllEdges)
					isValid = edge.UpdateModelObject(fwk, error) && isValid;
			}
			return isValid;
		}

		/// <summary>
		/// Unlike the other child updates, this step returns no status.
		/// </summary>
		protected void UpdateEdgeGeometryChildren()
		{
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeEdge edge in sash.AllEdges)
					edge.UpdateGeometry();
			}
		}

		/// <summary>
		/// Same pattern for sash vertices: all are updated and failures are combined into the
		/// result.
		/// </summary>
		protected bool UpdateVertexModelObjectChildren(Framework3D.VirtualDatabase.Framework fwk, Kernel.dotnet.H_ErrorPtr error)
		{
			bool isValid = true;
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeVertex vertex in sash.Verts)
					isValid = vertex.UpdateModelObject(fwk, error) && isValid;
			}
			return isValid;
		}

		/// <summary>
		/// Each child face runs its own UpdateModelObject, which recurses into that face's grid.
		/// </summary>
		protected bool UpdateFaceModelObjectChildren(Framework3D.VirtualDatabase.Framework fwk, Kernel.dotnet.H_ErrorPtr error)
		{
			bool isValid = true;
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeFace face in sash.AllFaces)
					isValid = face.UpdateModelObject(fwk, error) && isValid;
			}
			return isValid;
		}
		#endregion

		#region Technic and drawing data management
		/// <summary>
		/// FuSymbolNo is always cleared, and FuSymbolType falls back to 0 when there is no type or
		/// the model status is ErrorDuringExecution. Technical data is overwritten only when
		/// GetTechnicalData succeeds, so otherwise the previous values stay.
		/// </summary>
		public void RefreshInfillDrawingData()
		{
			Kernel.dotnet.Framework.InfillTypeReferencePtr infillType = InfillType;
			int fuSymbolType = 0;
			FuSymbolNo.Clear();
			if (infillType != null)
			{
				if (ModelStatus != ModelExecutionStatusEnum.ErrorDuringExecution && EndInfillType != null)
				{
					EndInfillType.GetDrawingData(FuSymbolNo, ref fuSymbolType);
					string codeName, composition, thickness;
					if (EndInfillType.GetTechnicalData(out codeName, out composition, out thickness))
					{
						CodeName = codeName;
						Composition = composition;
						Thickness = thickness;
					}
				}
			}
			FuSymbolType = fuSymbolType;
		}
		/// <summary>
		/// Resolves the names used inside the grid against the lists of this face's infill type;
		/// nothing happens without a type.
		/// </summary>
		public void LinkElementType()
		{
			if (InfillType != null)
			{
				LinkElementType(InfillType.EdgeTypes, InfillType.NodeTypes, InfillType.InfillTypes);
			}
		}
		private void LinkElementType(Kernel.dotnet.Framework.EdgeTypeReferenceList edgeTypes, Kernel.dotnet.Framework.NodeTypeReferenceList nodeType, Kernel.dotnet.Framework.InfillTypeReferenceList infillType)
		{
			LinkElementType(edgeTypes);
			LinkElementType(nodeType);
			LinkElementType(infillType);
		}
		# region Part for in house management of element type 

		/// <summary>
		/// "---" clears a vertex's node type; any other name is looked up in nodeTypes through its
		/// indexer.
		/// </summary>
		protected void LinkElementType(Kernel.dotnet.Framework.NodeTypeReferenceList nodeTypes)
		{
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeVertex v in sash.Verts)
				{
					if (v.NodeTypeName == "---")
						v.NodeType = null;
					else
						v.NodeType = nodeTypes[v.NodeTypeName];
				}
			}
		}
		/// <summary>
		/// Same name rule for the sash edges against edgeTypes.
		/// </summary>
		protected void LinkElementType(Kernel.dotnet.Framework.EdgeTypeReferenceList edgeTypes)
		{
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeEdge e in sash.AllEdges)
				{
					if (e.EdgeTypeName == "---")
						e.EdgeType = null;
					else
						e.EdgeType = edgeTypes[e.EdgeTypeName];
				}
			}
		}
		/// <summary>
		/// Linked infill types are marked as used, and each child face then links its own grid
		/// against its own infill type, so nested grids are resolved level by level.
		/// </summary>
		protected void LinkElementType(Kernel.dotnet.Framework.InfillTypeReferenceList infillTypes)
		{
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeFace f in sash.AllFaces)
				{
					if (f.InfillTypeName == "---")
						f.InfillType = null;
					else
					{
						f.InfillType = infillTypes[f.InfillTypeName];
						f.InfillType.IsUsed = true;
					}
					f.LinkElementType();
				}
			}
		}
		#endregion

		#region Check the IsUsed flag
		/// <summary>
		/// Resets the used flag on every edge, node and infill type of this face's type, then sets
		/// it again for names that occur in the grid. Nothing runs without a type or with an empty
		/// grid.
		/// </summary>
		public void CheckIsUsed()
		{
			if (InfillType != null)
			{
				if (!InfillGrid.IsEmpty)
				{
					foreach (Kernel.dotnet.Framework.EdgeTypeReferencePtr item in InfillType.EdgeTypes)
						item.IsUsed = false;

					CheckIsUsed(InfillType.EdgeTypes);

					foreach (Kernel.dotnet.Framework.NodeTypeReferencePtr item in InfillType.NodeTypes)
						item.IsUsed = false;

					CheckIsUsed(InfillType.NodeTypes);

					foreach (Kernel.dotnet.Framework.InfillTypeReferencePtr item in InfillType.InfillTypes)
						item.IsUsed = false;

					CheckIsUsed(InfillType.InfillTypes);
				}
			}
		}

		protected void CheckIsUsed(Kernel.dotnet.Framework.NodeTypeReferenceList nodeTypes)
		{
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeVertex v in sash.Verts)
				{
					// Names not found in the list, such as the none marker, are skipped.
					Kernel.dotnet.Framework.NodeTypeReferencePtr nodeType = nodeTypes[v.NodeTypeName];
					if (nodeType != null)
						nodeType.IsUsed = true;
				}
			}
		}
		/// <summary>
		/// Edge type names without a match in the list leave no mark.
		/// </summary>
		protected void CheckIsUsed(Kernel.dotnet.Framework.EdgeTypeReferenceList edgeTypes)
		{
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeEdge e in sash.AllEdges)
				{
					Kernel.dotnet.Framework.EdgeTypeReferencePtr edgeType = edgeTypes[e.EdgeTypeName];
					if (edgeType != null)
						edgeType.IsUsed = true;
				}
			}
		}
		/// <summary>
		/// After marking, each child face repeats the check against its own type's lists.
		/// </summary>
		protected void CheckIsUsed(Kernel.dotnet.Framework.InfillTypeReferenceList infillTypes)
		{
			foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in InfillGrid.Children)
			{
				HydroWireframeSash sash = (HydroWireframeSash)elt;
				foreach (HydroWireframeFace f in sash.AllFaces)
				{
					Kernel.dotnet.Framework.InfillTypeReferencePtr infillType = infillTypes[f.InfillTypeName];
					if (infillType != null)
						infillType.IsUsed = true;
					f.CheckIsUsed();
				}
			}
		}
		#endregion

		#endregion

		/// <summary>
		/// Cuts the face along its intersection line with splitPlane. Any intersection result other
		/// than a line, as with parallel planes, gives an empty list.
		/// </summary>
		public List<Welnevan.Math.Geometry.LineSegment3> SplitByPlane(Welnevan.Math.Geometry.Plane3 splitPlane, bool excludeContour = false)
		{
			List<Welnevan.Math.Geometry.LineSegment3> ret = new List<Welnevan.Math.Geometry.LineSegment3>();
			Welnevan.Math.Geometry.Intersection intersect = Welnevan.Math.Geometry.IntersectionUtil.Intersect(Plane, splitPlane);
			if (intersect == Welnevan.Math.Geometry.IntersectionType.LineLine)
			{
				Welnevan.Math.Geometry.Line3 intersection = (Welnevan.Math.Geometry.Line3)intersect.IntersectionData;

				// The face and the line are taken into the face's 2D frame, clipped against the
				// contour, and each piece is mapped back with Transform at z = 0.
				Welnevan.Math.Geometry.SimplePolygon2 face = GetPolygon2D(InverseTransform);
				Welnevan.Math.LinearAlgebra.Vect2 p1 = InverseTransform.HomogeneTransform(intersection.PointOnLine).XY;
				Welnevan.Math.LinearAlgebra.Vect2 p2 = InverseTransform.HomogeneTransform(intersection.PointOnLine + intersection.DirectionVector).XY;
				Welnevan.Math.Geometry.Line2 splitAxis = new Welnevan.Math.Geometry.Line2(new Welnevan.Math.Geometry.LineSegment2(p1, p2));

				List<Welnevan.Math.Geometry.LineSegment2> lines = Utility.CutByContour(face, splitAxis);
				foreach (Welnevan.Math.Geometry.LineSegment2 segment in lines)
				{
					bool add = true;
					// With excludeContour, a piece matching a contour segment in either direction,
					// within the large tolerance, is dropped.
					if (excludeContour)
						foreach (Welnevan.Math.Geometry.LineSegment2 l in face.ContourLines)
							if ((Welnevan.Math.ApproximateComparer.LargeTolerance.Equals(l.Start, segment.Start) && Welnevan.Math.ApproximateComparer.LargeTolerance.Equals(l.End, segment.End)) || (Welnevan.Math.ApproximateComparer.LargeTolerance.Equals(l.Start, segment.End) && Welnevan.Math.ApproximateComparer.LargeTolerance.Equals(l.End, segment.Start)))
							{
								add = false;
								break;
							}
					if (add)
					{
						Welnevan.Math.LinearAlgebra.Vect3 v1 = Transform.HomogeneTransform(new Welnevan.Math.LinearAlgebra.Vect3(segment.Start, 0));
						Welnevan.Math.LinearAlgebra.Vect3 v2 = Transform.HomogeneTransform(new Welnevan.Math.LinearAlgebra.Vect3(segment.End, 0));

						ret.Add(new Welnevan.Math.Geometry.LineSegment3(v1, v2));
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Sash numbers start at 1, so the second sash reads keys such as "SASH_2_TOP". Edges of
		/// the matching sash class take the name and are invalidated, while a missing key leaves
		/// that side unchanged.
		/// </summary>
		internal void UpdateSashProfiles()
		{
			bool hasChanged = false;
			int i = 1;
			foreach (HydroWireframeSash sash in InfillGrid.Sash)
			{
				string left = null;
				string right = null;
				string top = null;
				string bottom = null;
				if (this.EndInfillType != null)
				{
					this.EndInfillType.Gets("SASH_" + i + "_LEFT", ref left);
					this.EndInfillType.Gets("SASH_" + i + "_RIGHT", ref right);
					this.EndInfillType.Gets("SASH_" + i + "_TOP", ref top);
					this.EndInfillType.Gets("SASH_" + i + "_BOTTOM", ref bottom);
				}

				foreach (HydroWireframeEdge edge in sash.AllEdges)
				{
					switch (edge.EdgeClass)
					{
						case Kernel.dotnet.Framework.EdgeClassEnum.eSashBottom:
							if (bottom != null)
							{
								edge.EdgeTypeName = bottom;
								edge.InvalidateModelObject();
								hasChanged = true;
							}
							break;
						case Kernel.dotnet.Framework.EdgeClassEnum.eSashTop:
							if (top != null)
							{
								edge.EdgeTypeName = top;
								edge.InvalidateModelObject();
								hasChanged = true;
							}
							break;
						case Kernel.dotnet.Framework.EdgeClassEnum.eSashLeft:
							if (left != null)
							{
								edge.EdgeTypeName = left;
								edge.InvalidateModelObject();
								hasChanged = true;
							}
							break;
						case Kernel.dotnet.Framework.EdgeClassEnum.eSashRight:
							if (right != null)
							{
								edge.EdgeTypeName = right;
								edge.InvalidateModelObject();
								hasChanged = true;
							}
							break;
					}
				}
				i++;
			}

			// Names alone do not update the linked types, so the types are relinked after any
			// rename.
			if (hasChanged)
				this.LinkElementType();
		}

		/// <summary>
		/// Needs a covering face; edges are classified in that face's 2D frame against the center
		/// of this face's bounding box.
		/// </summary>
		public void getOverlaps(out double bottom, out double right, out double top, out double left)
		{
			bottom = double.MinValue;
			right = double.MinValue;
			top = double.MinValue;
			left = double.MinValue;
			Matrix4x4 mat = CoveringFace.Transform2Dto3D.Inverse;
			foreach (HydroWireframeEdge edge in this.AllEdges)
			{
				AABB3 boundingBox = this.BoundingBox;
				boundingBox = new AABB3(Utility.HomogenTransform3d(boundingBox.Corners.ToList(), mat));
				AABB2 aABB = boundingBox.XY;
				Vect2 start = Utility.HomogeneTransform(edge.StartVertex.Coords, mat).ToVect2();
				Vect2 end = Utility.HomogeneTransform(edge.EndVertex.Coords, mat).ToVect2();
				LineSegment2 line = new LineSegment2(start, end);
				// An edge counts as left or right only when both ends lie on one side of the
				// center, and it is tested left, right, top, bottom in that order. An edge
				// crossing both center lines counts for no side.
				bool goingLeft = line.Start.x < aABB.Center.x && line.End.x < aABB.Center.x;
				bool goingRight = line.Start.x > aABB.Center.x && line.End.x > aABB.Center.x;
				bool goingTop = line.Start.y > aABB.Center.y && line.End.y > aABB.Center.y;
				bool goingBottom = line.Start.y < aABB.Center.y && line.End.y < aABB.Center.y;

				if (goingLeft)
				{
					double value = Double.MinValue;
					// Each side keeps the largest "WIDTH_ML" value found; sides with no value
					// found go from the double.MinValue start to 0.
					if (edge.EndEdgeType.Getd("WIDTH_ML", out value))
					{
						left = Math.Max(left, value);
					}
				}
				else if (goingRight)
				{
					double value = Double.MinValue;
					if (edge.EndEdgeType.Getd("WIDTH_ML", out value))
					{
						right = Math.Max(right, value);
					}
				}
				else if (goingTop)
				{
					double value = Double.MinValue;
					if (edge.EndEdgeType.Getd("WIDTH_ML", out value))
					{
						top = Math.Max(top, value);
					}
				}
				else if (goingBottom)
				{
					double value = Double.MinValue;
					if (edge.EndEdgeType.Getd("WIDTH_ML", out value))
					{
						bottom = Math.Max(bottom, value);
					}
				}
			}
			bottom = (bottom == Double.MinValue) ? 0 : bottom;
			right = (right == Double.MinValue) ? 0 : right;
			top = (top == Double.MinValue) ? 0 : top;
			left = (left == Double.MinValue) ? 0 : left;
		}

		/// <summary>
		/// Works in the face's own frame. Each side keeps the largest ABREITE of its edges,
		/// starting from 0, so negative values never win.
		/// </summary>
		public void GetAbreite(out double left, out double right, out double top, out double bottom)
		{
			left = 0;
			right = 0;
			top = 0;
			bottom = 0;
			Matrix4x4 mat = InverseTransform;
			AABB3 boundingBox = this.BoundingBox;
			boundingBox = new AABB3(Utility.HomogenTransform3d(boundingBox.Corners.ToList(), mat));
			AABB2 aABB = boundingBox.XY;
			foreach (HydroWireframeEdge edge in this.AllEdges)
			{
				Vect2 start = Utility.HomogeneTransform(edge.StartVertex.Coords, mat).ToVect2();
				Vect2 end = Utility.HomogeneTransform(edge.EndVertex.Coords, mat).ToVect2();
				LineSegment2 line = new LineSegment2(start, end);
				// Mirrored edges are reversed first, so the direction test below sees them in face
				// order.
				if (edge.Mirrored)
				{
					line.Revert();
				}

				bool goingLeft = line.Start.x < aABB.Center.x && line.End.x < aABB.Center.x;
				bool goingRight = line.Start.x > aABB.Center.x && line.End.x > aABB.Center.x;
				bool goingTop = line.Start.y > aABB.Center.y && line.End.y > aABB.Center.y;
				bool goingBottom = line.Start.y < aABB.Center.y && line.End.y < aABB.Center.y;

				// The direction decides L or R. On a counter-clockwise contour (bottom going +x,
				// right going up, top going -x, left going down) every side uses Abreite_L;
				// clockwise, every side uses Abreite_R.
				if (goingLeft)
				{
					if (line.DirectionVector.y > 0)
					{
						left = Math.Max(left, edge.Abreite_R);
					}
					else
					{
						left = Math.Max(left, edge.Abreite_L);
					}
				}
				else if (goingRight)
				{
					if (line.DirectionVector.y > 0)
					{
						right = Math.Max(right, edge.Abreite_L);
					}
					else
					{
						right = Math.Max(right, edge.Abreite_R);
					}
				}
				else if (goingTop)
				{
					if (line.DirectionVector.x > 0)
					{
						top = Math.Max(top, edge.Abreite_R);
					}
					else
					{
						top = Math.Max(top, edge.Abreite_L);
					}
				}
				else if (goingBottom)
				{
					if (line.DirectionVector.x > 0)
					{
						bottom = Math.Max(bottom, edge.Abreite_L);
					}
					else
					{
						bottom = Math.Max(bottom, edge.Abreite_R);
					}
				}
			}

		}
		/// <summary>
		/// Starts from the distance of a lock node spanning the face's bounding box and subtracts
		/// the distances of the nodes the root marks for resizing; needs a covering face.
		/// </summary>
		public double GetMinSize(Framework3D.VirtualDatabase.LockDimensionInfo.LockOrientation orientation, Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionRoot root)
		{

			Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionNode faceNode = new Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionNode(this.BoundingBox.Min, this.BoundingBox.Max, root.Direction(), orientation);
			List<Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionNode> toResize = new List<Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionNode>();
			root.ComputeListNodesToResize(faceNode, out toResize, this.CoveringFace.GetEdgesHashSet);
			double minSize = faceNode.Distance;
			toResize.ForEach(n => minSize -= n.Distance);

			//Meaning it's a U face
			if (toResize.Count == 1 && toResize[0].EqualsPlanes(faceNode))
			{
				double left, right, top, bottom;
				GetAbreite(out left, out right, out top, out bottom);
				minSize += (orientation == Framework3D.VirtualDatabase.LockDimensionInfo.LockOrientation.Vertical ? top + bottom : left + right);
			}
			else
			{
				foreach (Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionNode node in toResize)
				{
					minSize += Utility.GetDimensionMinSize(orientation, node, root, this.Group);
				}
			}

			//Check if any of the faces having the current face as direct parent are infillGrids to count their minSize
			foreach (HydroWireframeFace face in this.CoveringFace.Faces)
			{
				// For faces of the covering face inside this node, locked sashes count their
				// locked distance and the others their minimum. Vertical roots take the largest,
				// horizontal ones the sum, so 300 and 500 give 500 vertically and 800
				// horizontally.
				if (faceNode.contains(face))
				{
					double maxSash = 0;
					foreach (HydroWireframeSash sash in face.InfillGrid.Children)
					{
						double size;
						bool locked = (root.isVertical() ? sash.VerticalRoot.Locked : sash.HorizontalRoot.Locked);
						if (locked)
						{
							size = root.isVertical() ? sash.VerticalRoot.Distance : sash.HorizontalRoot.Distance;
						}
						else
						{
							size = sash.GetMinSize(orientation);
						}
						if (root.isVertical())
						{
							maxSash = Math.Max(maxSash, size);
						}
						else
						{
							maxSash += size;
						}
					}
					minSize += maxSash;
				}
			}
			return minSize;
		}
		public void GetFaceGlazingSize(out double width, out double height)
		{
			width = 0;
			height = 0;
			// A typed face without sashes returns its 2D bounding-box size minus its ABREITE: 1000
			// by 2000 with 50 left and right and 60 top and bottom gives 900 by 1880.
			if (InfillType != null && InfillGrid.IsEmpty)
			{ 
				Welnevan.Math.Geometry.SimplePolygon2 s2d = GetPolygon2D(InverseTransform);
				width = s2d.BoundingBox.Max.x - s2d.BoundingBox.Min.x;
				height = s2d.BoundingBox.Max.y - s2d.BoundingBox.Min.y;
				double left;
				double right;
				double top;
				double bottom;
				GetAbreite(out left, out right, out top, out bottom);
				width = width - (left + right);
				height = height - (top + bottom);
				return;
			}
			
				// Otherwise both width and height are summed over the glazing sizes of all faces
				// in the sashes, recursively; an untyped face with an empty grid returns 0 and 0.
				foreach (Welnevan.AppFwExt.ProjectFramework.ICoreProjectElement elt in this.InfillGrid.Children)
				{
					HydroWireframeSash sash = ((HydroWireframeSash)elt);
					foreach (HydroWireframeFace face in sash.AllFaces)
					{
						double faceWidth;
						double faceHeight;
						face.GetFaceGlazingSize(out faceWidth, out faceHeight);
						width = width + faceWidth;
						height = height + faceHeight;
					}
				}
		}
	}
}
