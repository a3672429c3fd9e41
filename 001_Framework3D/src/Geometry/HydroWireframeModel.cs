/*
 * Holds a wireframe of vertices, edges and faces for a construction and keeps three other layers
 * in step with it: an operation-group stack that decides which group new elements join, covering
 * faces that group neighbouring faces lying on roughly the same plane, and type references linked
 * to elements by name. Topological edits never reshape a face in place. Splitting or merging edges
 * and faces builds replacement faces, adds them, then removes the old faces and edges through the
 * core removal helpers. Edits run between PushOperationGroup and PopOperationGroup, and popping
 * refreshes covering faces, so pushes and pops must stay paired. FillWith turns polyline lists
 * into a new construction group: it deduplicates points, splits edges at touching vertices and
 * crossings, then adds everything in one operation.
 */
using System.Collections.Generic;
using System;
using System.Linq;
using System.Xml.Serialization;
using Framework3D.AfterExecution;

using Welnevan.Wireframe;
using Welnevan.Serialization.Attributes;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math;
using Welnevan.ParametricBlocks;
using Welnevan.AppFwExt.ProjectFramework;
using GlmSharp;
using Kernel.dotnet;
using Kernel.dotnet.Framework;

namespace Framework3D.Geometry
{
	/// <summary>
	/// Specialises the base wireframe model so that the vertices, edges and faces it creates are
	/// Hydro subclasses. Most methods here cast elements to those subclasses and depend on the
	/// factory overrides below for that.
	/// </summary>
	[Serializable]
	public class HydroWireframeModel : RenviRen.Structure.RenviRenWireframeModel
	{

		/// <summary>
		/// Backing store for the gutter, ridge and symmetrical ridge reference edges; the three
		/// public properties only forward to it.
		/// </summary>
		[Skip]
		private EdgesReferences mEdgesReferences = new EdgesReferences();

		[Skip]
		public Framework3D.VirtualDatabase.Scene_Updater Scene_Updater { get; set; }

		/// <summary>
		/// Root of the scene graph, created from the view context in each constructor and
		/// replaceable through SceneGraphRoot.
		/// </summary>
		[Skip]
		private Framework3D.AfterExecution.SG_Element mSceneGraphRoot;

		[Skip]
		private bool bCuttingErrorRisk;

        public int StrapN = 3;
        
		#region Construction

		/// <summary>
		/// Set of all covering faces. Each face refers to at most one of them through its
		/// CoveringFace property. RebuildCoveringFaces, UpdateCoveringFaces and the rotation update
		/// are the code here that keeps the set and the per-face references consistent.
		/// </summary>
		public HashSet<HydroWireframeCoveringFace> CoveringFaces { get; set; } = new HashSet<HydroWireframeCoveringFace>();
		/// <summary>
		/// Passes null as the base's second argument and pushes DefaultOperationGroup. The stack
		/// therefore starts with the base's current group beneath it, and Peek in the move methods
		/// has an entry to read from the start.
		/// </summary>
		public HydroWireframeModel(IViewContext pViewContext = null)
			: base(pViewContext, null)
		{
			mSceneGraphRoot = new Framework3D.AfterExecution.SG_Element(pViewContext);
			PushOperationGroup( DefaultOperationGroup );
		}

		/// <summary>
		/// Builds the same state as the single-argument constructor.
		/// </summary>
		public HydroWireframeModel(IViewContext pViewContext, Enum pViewType)
			: base(pViewContext, null)
		{
			mSceneGraphRoot = new Framework3D.AfterExecution.SG_Element(pViewContext);
			PushOperationGroup( DefaultOperationGroup );

		}

		/// <summary>
		/// Detaches each face listed by Faces from its covering face, then empties the covering
		/// face set.
		/// </summary>
		public void ClearCoveringFaces()
		{
			foreach (HydroWireframeFace f in Faces)
				f.CoveringFace = null;
			CoveringFaces.Clear();
		}


		/// <summary>
		/// An element counts as root when its group is RootGroup, a building block, or a direct
		/// child of RootGroup. Elements nested two or more levels below the root are left out, so
		/// the type linking, usage checks and model updates that use these properties never visit
		/// them.
		/// </summary>
		public IEnumerable<WireframeEdge> RootEdges
		{ get { return mEdges.Where(edge => edge.Group == RootGroup || edge.Group is BuildingBlockWireframeObject || edge.Group.ParentGroup == RootGroup); } }

		public IEnumerable<WireframeFace> RootFaces
		{ get { return mFaces.Where(face => face.Group == RootGroup || face.Group is BuildingBlockWireframeObject || face.Group.ParentGroup == RootGroup); } }

		public IEnumerable<WireframeVertex> RootVerts
		{ get { return mVerts.Where(vert => vert.Group == RootGroup || vert.Group is BuildingBlockWireframeObject || vert.Group.ParentGroup == RootGroup); } }

		/// <summary>
		/// Reads the group on top of mOperationGroups, which is the current operation group, and
		/// keeps the vertices whose group is one of its direct subgroups. Vertices held directly by
		/// that group are not returned.
		/// </summary>
		public IEnumerable<WireframeVertex> CurrentVisibleVerts
		{
			get
			{
				WireframeGroup CurrentGroup = mOperationGroups.Peek();
				return mVerts.Where(vert => CurrentGroup.SubGroups.Contains(vert.Group));
			}
		}

		/// <summary>
		/// Scans only the direct subgroups of RootGroup and builds a new list on each call.
		/// Removing groups while iterating the returned list therefore does not disturb the
		/// iteration, but every call pays for a rescan.
		/// </summary>
		public List<HydroWireframeSash> RootSashes
		{
			get
			{
				List<HydroWireframeSash> root_sashes = new List<HydroWireframeSash>();
				foreach (WireframeGroup group in RootGroup.SubGroups)
				{
					if (group is HydroWireframeSash)
						root_sashes.Add(group as HydroWireframeSash);
				}
				return root_sashes;
			}
		}

		/// <summary>
		/// Same scan as RootSashes, for construction groups; Clear and OrganizeDataStructure rely
		/// on getting a fresh list.
		/// </summary>
		public List<HydroWireframeConstructionGroup> RootConstructions
		{
			get
			{
				List<HydroWireframeConstructionGroup> root_constructs = new List<HydroWireframeConstructionGroup>();
				foreach (WireframeGroup group in RootGroup.SubGroups)
				{
					if (group is HydroWireframeConstructionGroup)
						root_constructs.Add(group as HydroWireframeConstructionGroup);
				}
				return root_constructs;
			}
		}

		public bool CuttingErrorRisk { get => bCuttingErrorRisk; set => bCuttingErrorRisk = value; }

		#endregion

		#region Scene Graph

		public Framework3D.AfterExecution.SG_Element SceneGraphRoot { get => mSceneGraphRoot; set => mSceneGraphRoot = value; }

		#endregion

		#region  EdgesReferences

		/// <summary>
		/// The reference edges live in mEdgesReferences rather than in the element collections, so
		/// removing or replacing an edge does not update them here.
		/// </summary>
		public HydroWireframeEdge edgeGutterReference
		{
			get
			{
				return mEdgesReferences.edgeGutterReference;
			}
			set
			{
				mEdgesReferences.edgeGutterReference = value;
			}
		}
		public HydroWireframeEdge edgeRidgeReference
		{
			get
			{

				return mEdgesReferences.edgeRidgeReference;
			}
			set
			{
				mEdgesReferences.edgeRidgeReference = value;
			}
		}

		public HydroWireframeEdge edgeRidgeSymetricalReference
		{
			get
			{
				return mEdgesReferences.edgeRidgeSymetricalReference;
			}
			set
			{
				mEdgesReferences.edgeRidgeSymetricalReference = value;
			}
		}

		#endregion

		#region Project Extension

		/// <summary>
		/// Each PushOperationGroup adds two entries: the group that was current, then the new one.
		/// PopOperationGroup removes both. The top entry is therefore the current group, and the
		/// one below it is what a pop restores.
		/// </summary>
		[Skip]
		private Stack<WireframeGroup> mOperationGroups = new Stack<WireframeGroup>();

		/// <summary>
		/// Infill grids parked by face id between SaveChildrenGroups and
		/// RestoreFacesChildrenGroups.
		/// </summary>
		[Skip]
		private Dictionary<string, HydroWireframeInfillGroup> mGroupCollection = new Dictionary<string, HydroWireframeInfillGroup>();

		/// <summary>
		/// Exposes the live dictionary, so changes made by callers affect what the restore finds.
		/// </summary>
		public Dictionary<string, HydroWireframeInfillGroup> GroupCollection
		{ get { return mGroupCollection; } }

		/// <summary>
		/// Walks the raw vertex, edge and face collections, not just the root ones, casting each
		/// element to its Hydro type as the foreach declarations require.
		/// </summary>
		public void InitProjectElementData()
		{
			foreach (HydroWireframeVertex vert in mVerts)
			{
				vert.InitProjectElementData();
			}
			foreach (HydroWireframeEdge edge in mEdges)
			{
				edge.InitProjectElementData();
			}
			foreach (HydroWireframeFace face in mFaces)
			{
				face.InitProjectElementData();
			}
		}

		#endregion

		#region Wireframe Element Operation

		/// <summary>
		/// The base model builds elements through these three overrides, which is what lets the
		/// casts to Hydro types elsewhere in this class succeed for the elements it creates.
		/// </summary>
		protected override WireframeVertex CreateVertex(Vect3 pCoords, string pCustomId = null)
		{
			return new HydroWireframeVertex(pCoords, this, ViewContext, pCustomId);
		}

		protected override WireframeEdge CreateEdge(WireframeVertex pStart, WireframeVertex pEnd, string pCustomId = null)
		{
			return new HydroWireframeEdge(pStart, pEnd, this, ViewContext, pCustomId);
		}
		protected override WireframeFace CreateFace(IEnumerable<WireframeVertex> pVerts, IEnumerable<WireframeEdge> pEdges, string pCustomId = null)
		{
			return new HydroWireframeFace(pVerts, pEdges, this, ViewContext, pCustomId);
		}

		/// <summary>
		/// Invalidates the graph element of every edge in AllEdges; NodesInvalidate below does the
		/// same for the vertices in Verts.
		/// </summary>
		public void EdgesInvalidate()
		{
			foreach (var edge in AllEdges)
				((HydroWireframeEdge)edge).InvalidateGraphElement();
		}
		public void NodesInvalidate()
		{
			foreach (var vert in Verts)
				((HydroWireframeVertex)vert).InvalidateGraphElement();
		}
		/// <summary>
		/// Link node to node type
		/// </summary>
		protected void LinkElementType(NodeTypeReferenceList nodeTypes)
		{
			// Resolves each root vertex's node type by indexing the list with its stored name. The
			// name "---" means no type and clears the reference instead of being looked up.
			foreach (HydroWireframeVertex Vert in RootVerts)
			{
				if (Vert.NodeTypeName == "---")
					Vert.NodeType = null;
				else
					Vert.NodeType = nodeTypes[Vert.NodeTypeName];
			}
		}
		/// <summary>
		/// Link edge to edge type
		/// </summary>
		protected void LinkElementType(EdgeTypeReferenceList edgeTypes)
		{
			// Same name-to-reference resolution for root edges, with "---" clearing the edge type.
			foreach (HydroWireframeEdge edge in RootEdges)
			{
				if (edge.EdgeTypeName == "---")
					edge.EdgeType = null;
				else
					edge.EdgeType = edgeTypes[edge.EdgeTypeName];
			}
		}

		/// <summary>
		/// Link infill to infill type
		/// </summary>
		protected void LinkElementType(InfillTypeReferenceList infillTypes, bool inDepth = true)
		{
			// Resolves the infill types of root faces; with inDepth set, each face then also links
			// the types of its own content.
			foreach (HydroWireframeFace face in RootFaces)
			{
				if (face.InfillTypeName == "---")
					face.InfillType = null;
				else
					face.InfillType = infillTypes[face.InfillTypeName];
				if (inDepth)
					face.LinkElementType();
			}
		}

		/// <summary>
		/// Links edges, then vertices, then faces; the inDepth flag only reaches the face step.
		/// </summary>
		public void LinkElementType(EdgeTypeReferenceList edgeTypes, NodeTypeReferenceList nodeType,
			InfillTypeReferenceList infillType, bool inDepth = true)
		{
			LinkElementType(edgeTypes);
			LinkElementType(nodeType);

			LinkElementType(infillType, inDepth);
		}

		/// <summary>
		/// Clears IsUsed on every node type, then sets it for the types referenced by root
		/// vertices. A type referenced only by deeper elements therefore ends up reported as
		/// unused.
		/// </summary>
		public void CheckIsUsed(NodeTypeReferenceList nodeTypes)
		{
			foreach (NodeTypeReferencePtr nodeType in nodeTypes)
				nodeType.IsUsed = false;

			foreach (HydroWireframeVertex vert in RootVerts)
			{
				if (vert.NodeType != null)
					vert.NodeType.IsUsed = true;
			}
		}

		public void CheckIsUsed(EdgeTypeReferenceList edgeTypes)
		{
			foreach (EdgeTypeReferencePtr edgeType in edgeTypes)
				edgeType.IsUsed = false;

			foreach (HydroWireframeEdge edge in RootEdges)
			{
				if (edge.EdgeType != null)
					edge.EdgeType.IsUsed = true;
			}
		}

		/// <summary>
		/// Besides flagging each referenced infill type, asks the face to run its own usage check.
		/// Faces with no type are skipped entirely, including their own contents.
		/// </summary>
		public void CheckIsUsed(InfillTypeReferenceList infillTypes)
		{
			foreach (InfillTypeReferencePtr infillType in infillTypes)
				infillType.IsUsed = false;

			foreach (HydroWireframeFace face in RootFaces)
			{
				if (face.InfillType != null)
				{
					face.InfillType.IsUsed = true;
					face.CheckIsUsed();
				}
			}
		}

		/// <summary>
		/// Flags types by indexing the list with each root face's stored name instead of its linked
		/// reference. The result therefore reflects names even before LinkElementType has resolved
		/// them.
		/// </summary>
		public void CheckIsUsedByName(InfillTypeReferenceList infillTypes)
		{
			foreach (InfillTypeReferencePtr infillType in infillTypes)
				infillType.IsUsed = false;

			foreach (HydroWireframeFace face in RootFaces)
			{
				infillTypes[face.InfillTypeName].IsUsed = true;
			}
		}

		/// <summary>
		/// Runs the three usage checks in the order edges, nodes, infills.
		/// </summary>
		public void CheckIsUsed(EdgeTypeReferenceList edgeTypes, NodeTypeReferenceList nodeType, InfillTypeReferenceList infillType)
		{
			CheckIsUsed(edgeTypes);
			CheckIsUsed(nodeType);

			CheckIsUsed(infillType);
		}

		/// <summary>
		/// Alias for RemoveGroup, which removes the group's vertices (and with them their edges and
		/// faces) and its subgroups.
		/// </summary>
		public void Clear(WireframeGroup group)
		{
			RemoveGroup(group);
		}

		/// <summary>
		/// Example: with G0 current, pushing G1 leaves the stack ending G0, G1 and makes G1
		/// current. The matching pop discards G1, reads G0 and discards it too. Because the
		/// previous group is saved on the stack, nested pushes unwind in reverse order.
		/// </summary>
		public void PushOperationGroup(WireframeGroup group)
		{
			mOperationGroups.Push(mOperationGroup);
			mOperationGroups.Push(group);
			mOperationGroup = group;
		}

		/// <summary>
		/// Before leaving the current group, an empty sash is removed from the model. Unless
		/// updateCoveringPlane is false, covering faces are then updated and the group's covering
		/// planes invalidated. Only after that is the previous group restored.
		/// </summary>
		public WireframeGroup PopOperationGroup(bool updateCoveringPlane = true)
		{
			if (mOperationGroup != null)
			{
				if (mOperationGroup is HydroWireframeSash && mOperationGroup.IsEmpty)
					RemoveGroup(mOperationGroup);
				if (updateCoveringPlane)
				{
					UpdateCoveringFaces();
					mOperationGroup.InvalidateCoveringPlanes();
				}
			}
			// Discards the current group, reads the saved previous group below it, and discards
			// that too, matching the two entries PushOperationGroup added.
			mOperationGroups.Pop();
			mOperationGroup = mOperationGroups.Peek();
			mOperationGroups.Pop();

			return mOperationGroup;
		}
		/// <summary>
		/// Shifts each vertex's HCoords by the difference between its coordinates transformed by
		/// the CreateScale(scale) matrix and its current coordinates, so the shift does not depend
		/// on any offset HCoords already held.
		/// </summary>
		public void HomogenousTransform(IEnumerable<WireframeVertex> pVertices, Vect3 scale)
		{
			var transform = Welnevan.Math.LinearAlgebra.Matrix4x4.CreateScale(scale);
			foreach (HydroWireframeVertex vert in pVertices)
			{
				vert.HCoords += transform.HomogeneTransform(vert.Coords) - vert.Coords;

				// Invalid Edge geometry
				foreach (HydroWireframeEdge edge in vert.AllEdges)
				{
					// For each edge at the vertex, both endpoint vertices have their geometry
					// invalidated instead of the edge itself, which also reaches the far end of
					// the edge.
					var edgeStartVertex = edge.StartVertex;
					edgeStartVertex.InvalidateGeometry();
					edgeStartVertex = edge.EndVertex;
					edgeStartVertex.InvalidateGeometry();
				}

				// Invalid Faces geometry
				foreach (HydroWireframeFace face in vert.AllFaces)
				{
					// Faces at the vertex lose their geometry and derived data. Covering faces are
					// not flagged, unlike in the move methods that update them.
					face.InvalidateGeometry(false);
					face.InvalidateDerivedData();
				}
			}
		}
		/// <summary>
		/// Moves vertex i by offset i. A count mismatch throws before anything changes, and empty
		/// lists return before BeginOperation, so no operation is opened. The current group is
		/// reset to the stack top and the whole move runs as one operation on it. The group's query
		/// executor is invalidated and updated before EndOperation. Covering faces are not
		/// refreshed here.
		/// </summary>
		public void MoveVerticesWithoutCheck(List<HydroWireframeVertex> pVertices, List<Vect3> pOffsets)
		{
			if (pVertices.Count != pOffsets.Count)
			{
				throw new Exception("There must be same amount of vertex and offset.");
			}
			if (!pVertices.Any())
				return;
			mOperationGroup = mOperationGroups.Peek();
			BeginOperation(mOperationGroup);
			for (int i = 0; i < pVertices.Count; i++)
			{
				// Each moved vertex invalidates its own geometry and graph element, the model
				// object and graph element of every attached edge, and the geometry, derived data,
				// infill grid model object and graph element of every attached face.
				pVertices[i].HCoords += pOffsets[i];

				// Invalid vertices geometry
				pVertices[i].InvalidateGeometry();
				pVertices[i].InvalidateGraphElement();

				// Invalid Edge geometry
				foreach (HydroWireframeEdge edge in pVertices[i].AllEdges)
				{
					edge.InvalidateModelObject();
					edge.InvalidateGraphElement();
				}

				// Invalid Faces geometry
				foreach (HydroWireframeFace face in pVertices[i].AllFaces)
				{
					face.InvalidateGeometry(false);
					face.InvalidateDerivedData();
					face.InfillGrid.InvalidateModelObject(false);
					face.InvalidateGraphElement();
				}
			}
			mOperationGroup.QueryExecutor.Invalidate();
			mOperationGroup.QueryExecutor.Update();
			EndOperation();
		}

		/// <summary>
		/// Same move and validation as MoveVerticesWithoutCheck, but infill grids are left alone
		/// and the covering face of each touched face is flagged. UpdateCoveringFaces then runs
		/// after EndOperation; the flag matters because that method only revisits flagged covering
		/// faces.
		/// </summary>
		public void MoveVerticesInvalidModelObjectAndGeometry(List<HydroWireframeVertex> pVertices, List<Vect3> pOffsets)
		{
			if (pVertices.Count != pOffsets.Count)
			{
				throw new Exception("There must be same amount of vertex and offset.");
			}
			if (!pVertices.Any())
				return;
			mOperationGroup = mOperationGroups.Peek();
			BeginOperation(mOperationGroup);
			for (int i = 0; i < pVertices.Count; i++)
			{
				pVertices[i].HCoords += pOffsets[i];

				// Invalid vertices geometry
				pVertices[i].InvalidateGeometry();
				pVertices[i].InvalidateGraphElement();

				// Invalid Edge geometry
				foreach (HydroWireframeEdge edge in pVertices[i].AllEdges)
				{
					edge.InvalidateModelObject();
					edge.InvalidateGraphElement();
				}

				// Invalid Faces geometry
				foreach (HydroWireframeFace face in pVertices[i].AllFaces)
				{
					face.InvalidateGeometry(false);
					face.InvalidateDerivedData();
					face.InvalidateGraphElement();
					if (face.CoveringFace != null)
						face.CoveringFace.NeedsUpdate = true;
				}
			}
			mOperationGroup.QueryExecutor.Invalidate();
			mOperationGroup.QueryExecutor.Update();
			EndOperation();
			UpdateCoveringFaces();
		}

		/// <summary>
		/// Same move and flagging as MoveVerticesInvalidModelObjectAndGeometry. The offsets come
		/// precomputed from the caller; axisEdge and angle move no vertex and are used only
		/// afterwards to regroup covering faces and rotate their lock dimension trees.
		/// </summary>
		public void MoveVerticesAsRotation(List<HydroWireframeVertex> pVertices, List<Vect3> pOffsets, WireframeEdge axisEdge, double angle)
		{
			if (pVertices.Count != pOffsets.Count)
			{
				throw new Exception("There must be same amount of vertex and offset.");
			}
			if (!pVertices.Any())
				return;
			mOperationGroup = mOperationGroups.Peek();
			BeginOperation(mOperationGroup);
			for (int i = 0; i < pVertices.Count; i++)
			{
				pVertices[i].HCoords += pOffsets[i];

				// Invalid vertices geometry
				pVertices[i].InvalidateGeometry();
				pVertices[i].InvalidateGraphElement();

				// Invalid Edge geometry
				foreach (HydroWireframeEdge edge in pVertices[i].AllEdges)
				{
					edge.InvalidateModelObject();
					edge.InvalidateGraphElement();
				}

				// Invalid Faces geometry
				foreach (HydroWireframeFace face in pVertices[i].AllFaces)
				{
					face.InvalidateGeometry(false);
					face.InvalidateDerivedData();
					face.InvalidateGraphElement();
					if (face.CoveringFace != null)
						face.CoveringFace.NeedsUpdate = true;
				}
			}
			mOperationGroup.QueryExecutor.Invalidate();
			mOperationGroup.QueryExecutor.Update();
			EndOperation();
			UpdateCoveringFacesAfterRotation(axisEdge, angle);
		}

		/// <summary>
		/// Applies one shared offset to every vertex, with no count check. Attached edges only lose
		/// their graph element, and neither infill grids nor covering faces are touched.
		/// </summary>
		public void MoveVerticesWithoutCheck(List<HydroWireframeVertex> pVertices, Vect3 pOffsets)
		{
			if (!pVertices.Any())
				return;
			mOperationGroup = mOperationGroups.Peek();
			BeginOperation(mOperationGroup);
			for (int i = 0; i < pVertices.Count; i++)
			{
				pVertices[i].HCoords += pOffsets;

				// Invalid vertices geometry
				pVertices[i].InvalidateGeometry();
				pVertices[i].InvalidateGraphElement();

				// Invalid Edge geometry
				foreach (HydroWireframeEdge edge in pVertices[i].AllEdges)
				{
					edge.InvalidateGraphElement();
				}

				// Invalid Faces geometry
				foreach (HydroWireframeFace face in pVertices[i].AllFaces)
				{
					face.InvalidateGeometry(false);
					face.InvalidateDerivedData();
					face.InvalidateGraphElement();
				}
			}
			mOperationGroup.QueryExecutor.Invalidate();
			mOperationGroup.QueryExecutor.Update();
			EndOperation();
		}

		/// <summary>
		/// Root sashes are cleared in place, whereas root construction groups are removed from the
		/// model entirely. RootConstructions is read once into its own list, so the removals do not
		/// affect the loop.
		/// </summary>
		public void Clear()
		{
			foreach (HydroWireframeSash sash in RootSashes)
			{
				sash.Clear();
			}
			foreach (HydroWireframeConstructionGroup group in RootConstructions)
			{
				Clear(group);
			}
		}

		/// <summary>
		/// A duplicate id throws before any state changes. The edge joins the current operation
		/// group and both endpoints record it. The endpoints themselves are not added here; the
		/// caller adds them, as FillWith does before adding edges.
		/// </summary>
		public void AddEdge(WireframeEdge edge)
		{
			if (ElementLookup.ContainsKey(edge.CustomId.Id))
				throw new WireframeArgumentException("pEdge.CustomId.Id already exist in the ElementLookup.");

			// Add edge to lookup map
			ElementLookup.Add(edge.CustomId.Id, edge);

			edge.Group = mOperationGroup;
			mEdges.Add(edge); // Add edge to collection
			AddChild(edge);

			edge.StartVertex.AddEdgeLink(edge);
			edge.EndVertex.AddEdgeLink(edge);

			DoEdgeAdded(edge);
		}
		/// <summary>
		/// Endpoints are gathered before each removal because RemoveEdge can drop a vertex left
		/// with no edges. Afterwards, with merging on, each collected vertex left with exactly two
		/// edges that Utility.EdgesAreColinear accepts has them joined into one edge under the
		/// vertex's own group. Vertices already removed have no edges and fail the count test.
		/// </summary>
		public void RemoveEdge(List<WireframeEdge> ListOfEdges, bool mergeColinearEdge = true)
		{
			HashSet<WireframeVertex> vertices = new HashSet<WireframeVertex>();
			foreach (WireframeEdge edge in ListOfEdges)
			{
				vertices.Add(edge.StartVertex);
				vertices.Add(edge.EndVertex);
				RemoveEdge(edge);
			}

			foreach(HydroWireframeVertex vertice in vertices)
			{
				vertice.InvalidateModelObject();
				vertice.InvalidateGraphElement();
			}

			if (mergeColinearEdge)
			{ 
				// The filter is lazy, so each vertex's edge count is read when the loop reaches
				// it, after any earlier merge has run.
				IEnumerable<WireframeVertex> given2EdgeVertices = vertices.Where(v => v.EdgeCount == 2);
				foreach (HydroWireframeVertex vertex in given2EdgeVertices)
				{
					if (Utility.EdgesAreColinear(vertex.AllEdges.ElementAt(0), vertex.AllEdges.ElementAt(1)))
					{
						PushOperationGroup(vertex.Group);
						MergeColinearEdgesBetweenVertex(vertex.AllEdges.ElementAt(0), vertex.AllEdges.ElementAt(1), vertex);
						PopOperationGroup();
					}
				}
			}	
		}

		/// <summary>
		/// Works under the edge's own group so that replacement faces join it. With two faces on
		/// the edge, they are merged into one, or both dropped if their normals differ. With one
		/// face, that face is removed. With none or more than two, the faces are left as they are.
		/// The edge itself is removed last.
		/// </summary>
		public void RemoveEdge(WireframeEdge removedEdge)
		{
			PushOperationGroup(removedEdge.Group); // force operations group to contain edge group

			List<WireframeFace> intersectingFaces = removedEdge.AllFaces.ToList();
			if (intersectingFaces.Count == 2)
				MergeFacesWhenRemovingEdge(intersectingFaces[0] as HydroWireframeFace, intersectingFaces[1] as HydroWireframeFace, removedEdge);
			else if (intersectingFaces.Count == 1)
				RemoveFace(intersectingFaces[0]);
			RemoveEdgeCore(removedEdge);

			PopOperationGroup();
		}

		/// <summary>
		/// Detaches the edge without touching faces, so callers remove or rebuild the faces that
		/// use it first. An endpoint left with no edges is removed too; this is how edge removals
		/// also clear orphan vertices. The lookup entry goes only after both ends are handled, and
		/// the removal event fires last.
		/// </summary>
		protected void RemoveEdgeCore(WireframeEdge edge)
		{
			if (!ElementLookup.ContainsKey(edge.CustomId.Id))
				throw new WireframeArgumentException("pEdge.CustomId.Id is not present in the ElementLookup.");

			edge.Group = null;

			edge.StartVertex.RemoveEdgeLink(edge);
			if (edge.StartVertex.EdgeCount == 0)
				RemoveVertexCore(edge.StartVertex);

			edge.EndVertex.RemoveEdgeLink(edge);
			if (edge.EndVertex.EdgeCount == 0)
				RemoveVertexCore(edge.EndVertex);

			if (edge.Parent != null)
				RemoveChild(edge);
			mEdges.Remove(edge);

			ElementLookup.Remove(edge.CustomId.Id);

			DoEdgeRemoved(edge);
		}

		/// <summary>
		/// Same pattern as AddEdge: a duplicate id throws first, then the vertex joins the lookup,
		/// the current group and the child list.
		/// </summary>
		public void AddVertex(WireframeVertex vertex)
		{
			if (ElementLookup.ContainsKey(vertex.CustomId.Id))
				throw new WireframeArgumentException("pVertex.CustomId.Id already exist in the ElementLookup.");

			// Add to lookup map
			ElementLookup.Add(vertex.CustomId.Id, vertex);

			vertex.Group = mOperationGroup;
			mVerts.Add(vertex); // Add vertex to collection
			AddChild(vertex);

			DoVertexAdded(vertex);
		}
		/// <summary>
		/// Remove vertex and all its intersected edge as well as faces. Merge two collinear intersected edges in one.
		/// </summary>
		public void RemoveVertex(WireframeVertex vertex)
		{
			// Runs under the vertex's group. A vertex absent from the lookup is left alone, though
			// the push and pop still run. With no edges, the vertex is removed outright. Outside a
			// sash, two collinear edges are merged into one. A sash side vertex with three edges
			// keeps its collinear pair, which is then merged, and loses its other edge. In every
			// other case all its edges are removed, and the last removal takes the vertex with it.
			PushOperationGroup(vertex.Group); // force operations group to contain edge group

			if (ElementLookup.ContainsKey(vertex.CustomId.Id))
			{
				if (vertex.AllEdges.Count() == 0)
				{
					// remove lone vertex and do nothing else
					RemoveVertexCore(vertex);
				}
				if (vertex.Group is HydroWireframeSash==false && vertex.AllEdges.Count() == 2 && vertex.AllEdges.ElementAt(0).IsCollinear(vertex.AllEdges.ElementAt(1), ref ApproximateComparer.LargeTolerance))
				{
					// remove vertex and merge collinear edges
					RemoveVertexAndMergeColinearEdges(vertex);
				}

				else if (vertex.AllEdges.Count() == 3 && vertex.Group is HydroWireframeSash && (vertex.Group as HydroWireframeSash).SideVertices.Contains(vertex))
				{
					RemoveVertexAndMergeColinearEdgesIntoInfillGrid(vertex);
				}
				else
				{
					// remove all intersected edges
					RemoveEdge(vertex.AllEdges.ToList());
				}
				
			}
			PopOperationGroup();
		}

		/// <summary>
		/// Tries every pair from a snapshot of the vertex's edges, since merging changes them, and
		/// merges each collinear pair. Merging removes both old edges and usually the vertex with
		/// them. The lookup check before the final removal therefore matters, because
		/// RemoveVertexCore throws on a vertex that is already gone.
		/// </summary>
		private void RemoveVertexAndMergeColinearEdges(WireframeVertex vertex)
		{
			int i = 0;
			var vertexEdges = vertex.AllEdges.ToList();
			foreach (WireframeEdge edge0 in vertexEdges)
			{
				i++;
				foreach (WireframeEdge edge1 in vertexEdges.Skip(i))
				{
					if (edge0.IsCollinear(edge1, ref ApproximateComparer.LargeTolerance))
					{
						MergeColinearEdgesBetweenVertex(edge0, edge1, vertex);
					}
				}
			}
			if (ElementLookup.ContainsKey(vertex.CustomId.Id))
				RemoveVertexCore(vertex);
		}

		/// <summary>
		/// Keeps every edge that has a collinear partner at this vertex and removes the rest with
		/// merging on. Example: a side vertex with two collinear side edges and one inward edge
		/// loses the inward edge. It is then left with the two collinear edges, which RemoveEdge
		/// merges at this vertex, removing the vertex.
		/// </summary>
		private void RemoveVertexAndMergeColinearEdgesIntoInfillGrid(WireframeVertex vertex)
		{
			int i = 0;
			var EdgesCopy = new List<WireframeEdge>(vertex.AllEdges);
			List<WireframeEdge> EdgesToBeRemoved = new List<WireframeEdge>();
			foreach (WireframeEdge edge in vertex.AllEdges)
			{
				i++;
				WireframeEdge edge1 = vertex.AllEdges.Skip(i).ToList().Find(ed => ed.IsCollinear(edge, ref ApproximateComparer.LargeTolerance));
				if (edge1 != null)
				{
					if (!EdgesToBeRemoved.Contains(edge1))
					{
						EdgesToBeRemoved.Add(edge1);
					}
					if (!EdgesToBeRemoved.Contains(edge))
					{
						EdgesToBeRemoved.Add(edge);
					}
				}
			}
			EdgesToBeRemoved.ForEach(edge =>
			{
				EdgesCopy.Remove(edge);
			});
			RemoveEdge(EdgesCopy, true);
		}

		/// <summary>
		/// Removes only the vertex's own registrations, so callers make sure no edge still uses it.
		/// Throws if the id is not in the lookup, which is why callers check first.
		/// </summary>
		private void RemoveVertexCore(WireframeVertex vertex)
		{
			if (!ElementLookup.ContainsKey(vertex.CustomId.Id))
				throw new WireframeArgumentException("pVertex.CustomId.Id is not present in the ElementLookup.");

			vertex.Group = null;

			if (vertex.Parent != null)
				RemoveChild(vertex);
			mVerts.Remove(vertex);

			ElementLookup.Remove(vertex.CustomId.Id);

			DoVertexRemoved(vertex);
		}

		/// <summary>
		/// Replaces edgeA and edgeB, which meet at commonVertex, with one edge between their far
		/// ends. The new edge keeps edgeA's direction and copies edgeA's class, type and mirroring.
		/// Example: edgeA P→C with edgeB C→Q gives P→Q; edgeA C→P with edgeB Q→C gives Q→P. Faces
		/// on edgeA are rebuilt around the new edge. The old edges go last, which removes
		/// commonVertex once it has no edges.
		/// </summary>
		private void MergeColinearEdgesBetweenVertex(WireframeEdge edgeA, WireframeEdge edgeB, WireframeVertex commonVertex)
		{
			//Get opposite vertex edgeA and edgeB
			var vertexA = edgeA.OppositeVertex(commonVertex);
			WireframeVertex vertexB;
			if (vertexA == edgeA.StartVertex)
				vertexB = edgeB.OppositeVertex(commonVertex);
			else
			{
				vertexB = vertexA;
				vertexA = edgeB.OppositeVertex(commonVertex);
			}
			//Create new edge with same attribute as the first selected edge

			var newEdge = new HydroWireframeEdge(vertexA, vertexB, this, ViewContext, null);

			newEdge.EdgeClass = (edgeA as HydroWireframeEdge).EdgeClass;
			newEdge.EdgeType = (edgeA as HydroWireframeEdge).EdgeType;
			newEdge.Mirrored = (edgeA as HydroWireframeEdge).Mirrored;

			// update edge references in the non automatic mode
			HydroWireframeVertex commonHydroVertex = vertexA as HydroWireframeVertex;
			// At each far end whose end edges are set by hand, the first entry pointing at either
			// old edge is redirected to the new edge. Ends in automatic mode are not touched.
			if (!commonHydroVertex.EndEdges.AutomaticMode)
			{
				foreach (var endEdge in commonHydroVertex.EndEdges.EndEdges)
				{
					if (endEdge.Edge == edgeA || endEdge.Edge == edgeB)
					{
						endEdge.Edge = newEdge;
						break;
					}
				}
			}
			commonHydroVertex = vertexB as HydroWireframeVertex;
			if (!commonHydroVertex.EndEdges.AutomaticMode)
			{
				foreach (var endEdge in commonHydroVertex.EndEdges.EndEdges)
				{
					if (endEdge.Edge == edgeA || endEdge.Edge == edgeB)
					{
						endEdge.Edge = newEdge;
						break;
					}
				}
			}

			newEdge.StartVertex.InvalidateGeometry();
			newEdge.EndVertex.InvalidateGeometry();

			//Add Edge
			AddEdge(newEdge);

			List<HydroWireframeFace> createdFace = new List<HydroWireframeFace>();

			List<Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionTree> listHorizontalTree = new List<Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionTree>();
			List<Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionTree> listVerticalTree = new List<Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionTree>();
			// The lock dimension trees of each face's covering face are copied before the faces
			// are replaced, in the same reversed order as the rebuild loop. After
			// UpdateCoveringFaces, index i then restores the trees saved from the i-th old face
			// onto the covering face of the i-th new face.
			edgeA.AllFaces.Reverse().ToList().ForEach(face =>
			{
				listHorizontalTree.Add(new Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionTree((face as HydroWireframeFace).CoveringFace.HorizontalLockDimTree));
				listVerticalTree.Add(new Framework3D.VirtualDatabase.LockDimensionInfo.LockDimensionTree((face as HydroWireframeFace).CoveringFace.VerticalLockDimTree));
			});
			foreach (HydroWireframeFace face in edgeA.AllFaces.Reverse())
			{
				// The new face keeps every vertex except commonVertex and every edge except the
				// two merged ones, plus the new edge. It takes over the old face's infill grid
				// object, which is why the old face is removed with clearInfillGrid set to false.
				IEnumerable<WireframeVertex> NewFaceVerts = face.Verts.Where(v => v != commonVertex);
				List<WireframeEdge> intersectingEdges = face.AllEdges.Where(e => e != edgeA && e != edgeB).ToList();

				intersectingEdges.Add(newEdge);

				var infillGrid = face.InfillGrid;

				//Remove Previous Face
				RemoveFace(face, false);
				//Create New Face
				HydroWireframeFace createdFaceResult = new HydroWireframeFace(NewFaceVerts, intersectingEdges, this, ViewContext, null);

				createdFaceResult.InfillClass = face.InfillClass;
				createdFaceResult.InfillType = face.InfillType;
				createdFaceResult.InfillGrid = infillGrid;

				createdFaceResult.SetHidden(face.IsHidden);

				//Add Face
				AddFace(createdFaceResult, false);
				// Faces are added with the covering update switched off, so a single
				// UpdateCoveringFaces runs once all faces are rebuilt and before the saved trees
				// are put back.
				createdFace.Add(createdFaceResult);
			}

			UpdateCoveringFaces();

			int i = 0;
			createdFace.ForEach(face =>
				{
					face.CoveringFace.HorizontalLockDimTree = listHorizontalTree[i];
					face.CoveringFace.VerticalLockDimTree = listVerticalTree[i];
					i++;
				});

			RemoveEdgeCore(edgeA);
			RemoveEdgeCore(edgeB);
		}

		/// <summary>
		/// Uses the model's Edges collection as the candidates to split.
		/// </summary>
		public HydroWireframeVertex CreateVertexAndSplitExistingEdge(Vect3 position)
		{
			return CreateVertexAndSplitExistingEdge(position, Edges);
		}

		/// <summary>
		/// The vertex is always added. It splits the first candidate edge whose segment contains
		/// the position strictly inside, as tested by ContainsPointInside with the default
		/// tolerance. When no edge qualifies, the vertex stays without edges.
		/// </summary>
		public HydroWireframeVertex CreateVertexAndSplitExistingEdge(Vect3 position, IEnumerable<WireframeEdge> edges)
		{
			var vertex = new HydroWireframeVertex(position, this, ViewContext);
			AddVertex(vertex);

			var splittedEdge = edges.FirstOrDefault(e => e.Segment.ContainsPointInside(position, ref ApproximateComparer.Default)) as HydroWireframeEdge;
			if (splittedEdge != null)
			{
				SplitEdgeByVertex(splittedEdge, vertex);
			}

			return vertex;
		}

		/// <summary>
		/// Replaces the edge with edgeA (start to newVertex) and edgeB (newVertex to end), which
		/// copy its class, type and mirroring. Hand-set end edges at each original endpoint are
		/// redirected to the half that touches that endpoint. Each face on the edge is rebuilt with
		/// newVertex between the two endpoints, and the old edge is removed last.
		/// </summary>
		public void SplitEdgeByVertex(HydroWireframeEdge edge, HydroWireframeVertex newVertex)
		{
			HydroWireframeEdge edgeA = new HydroWireframeEdge(edge.StartVertex, newVertex, this, ViewContext);
			HydroWireframeEdge edgeB = new HydroWireframeEdge(newVertex, edge.EndVertex, this, ViewContext);

			// update edge references in the non automatic mode
			HydroWireframeVertex commonHydroVertex = edge.StartVertex;
			if (!commonHydroVertex.EndEdges.AutomaticMode)
			{
				foreach (var endEdge in commonHydroVertex.EndEdges.EndEdges)
				{
					if (endEdge.Edge == edge)
					{
						endEdge.Edge = edgeA;
						break;
					}
				}
			}
			commonHydroVertex = edge.EndVertex;
			if (!commonHydroVertex.EndEdges.AutomaticMode)
			{
				foreach (var endEdge in commonHydroVertex.EndEdges.EndEdges)
				{
					if (endEdge.Edge == edge)
					{
						endEdge.Edge = edgeB;
						break;
					}
				}
			}

			AddEdge(edgeA);
			AddEdge(edgeB);
			edge.StartVertex.InvalidateGeometry();
			edge.EndVertex.InvalidateGeometry();

			edgeA.EdgeClass = edge.EdgeClass;
			edgeB.EdgeClass = edge.EdgeClass;
			edgeA.EdgeType = edge.EdgeType;
			edgeB.EdgeType = edge.EdgeType;
			edgeA.Mirrored = edge.Mirrored;
			edgeB.Mirrored = edge.Mirrored;

			foreach (HydroWireframeFace face in edge.AllFaces.Reverse())
			{
				// Create new face
				List<WireframeVertex> vertices = face.Verts.ToList();
				int iA = vertices.IndexOf(edge.StartVertex);
				int iB = vertices.IndexOf(edge.EndVertex);
				// Example with face vertices V0,V1,V2,V3: splitting V1-V2 in either direction
				// inserts at the larger index, 2, giving V0,V1,N,V2,V3. Splitting the closing side
				// V3-V0 matches the first test and appends N after V3, so N sits between V3 and V0
				// cyclically.
				if ((iA == 0 && iB == vertices.Count - 1) || (iB == 0 && iA == vertices.Count - 1))
				{
					vertices.Add(newVertex);
				}
				else if (iB > iA)
					vertices.Insert(iB, newVertex);
				else
					vertices.Insert(iA, newVertex);

				List<WireframeEdge> edges = face.AllEdges.ToList();
				edges.Remove(edge);
				edges.Add(edgeB);
				edges.Add(edgeA);

				var infillGrid = face.InfillGrid;

				// Remove current face
				RemoveFace(face,false);

				// The new face reuses the old face's infill grid object and is added with its
				// covering faces updated at once, unlike the merge above, which defers that
				// update.
				HydroWireframeFace newFace = new HydroWireframeFace(vertices, edges, this, ViewContext);

				newFace.InfillClass = face.InfillClass;
				newFace.InfillType = face.InfillType;
				newFace.InfillGrid = infillGrid;

				newFace.SetHidden(face.IsHidden);

				// Add face
				AddFace(newFace, true);
			}

			// Remove edge
			RemoveEdgeCore(edge);
		}

		/// <summary>
		/// Same registration as AddEdge, then links the face into each of its vertices and edges.
		/// With updateCoveringFace false, the caller has to run UpdateCoveringFaces later, as
		/// MergeColinearEdgesBetweenVertex does.
		/// </summary>
		public void AddFace(WireframeFace face, bool updateCoveringFace = true)
		{
			if (ElementLookup.ContainsKey(face.CustomId.Id))
				throw new WireframeArgumentException("pVertex.CustomId.Id already exist in the ElementLookup.");

			// Add to lookup map
			ElementLookup.Add(face.CustomId.Id, face);

			face.Group = mOperationGroup;
			mFaces.Add(face);
			AddChild(face);

			foreach (WireframeVertex vertex in face.Verts)
			{
				vertex.AddFaceLink(face);
			}
			foreach (WireframeEdge edge in face.AllEdges)
			{
				edge.AddFaceLink(face);
			}

			DoFaceAdded(face);
			if (updateCoveringFace)
			{
				UpdateCoveringFaces();
			}
		}
		/// <summary>
		/// This base override always clears the infill grid, since it forwards with the default
		/// clearInfillGrid.
		/// </summary>
		public override void RemoveFace(WireframeFace face)
		{
			RemoveFace(face as HydroWireframeFace);
		}
		/// <summary>
		/// With clearInfillGrid false, the grid's content survives for a caller that saved the grid
		/// object beforehand. Either way the face is then given a fresh empty grid. The group's
		/// covering planes are invalidated while the face still has its group, and the group
		/// reference is cleared only after the covering faces are updated.
		/// </summary>
		public void RemoveFace(HydroWireframeFace face, bool clearInfillGrid = true)
		{
			if (!ElementLookup.ContainsKey(face.CustomId.Id))
				throw new WireframeArgumentException("pFace.CustomId.Id is not present in the ElementLookup.");
			if (clearInfillGrid)
            {
				face.InfillGrid.Clear();
            }
			
            face.InfillGrid.ParentFace = null; //InfillGrid must know that it has been removed
			face.InfillGrid = new HydroWireframeInfillGroup(this); //will allow garbage collector to work

			if (face.Parent != null)
				RemoveChild(face);

			face.CoveringFace = null;
			face.Group.InvalidateCoveringPlanes();
			// The links in the vertices and edges, the face list and the lookup go as a command, so
			// a command processor (a block's add) records the removal and its undo puts them back.
			Execute(new RemoveFaceCommand(face, this));

			UpdateCoveringFaces();
			face.Group = null;
		}

		/// <summary>
		/// Each endpoint reuses a vertex of the current operation group when Utility.FindVertex
		/// returns one within the large tolerance. Otherwise a new vertex is created, splitting
		/// whichever edge of splittedFace contains it. The face then split is the first one shared
		/// by both endpoints, which need not be splittedFace. If the endpoints share no face, the
		/// edge is added without splitting anything.
		/// </summary>
		public HydroWireframeEdge CreateEdgeAndSplitFace(Vect3 posStart, Vect3 posEnd, HydroWireframeFace splittedFace)
		{
			// create all points
			HydroWireframeVertex vertStart = Utility.FindVertex(OperationGroup.Verts, posStart);
			if (vertStart == null || !vertStart.Coords.ApproximateEquals(posStart, ref ApproximateComparer.LargeTolerance))
				vertStart = CreateVertexAndSplitExistingEdge(posStart, splittedFace.AllEdges);

			HydroWireframeVertex vertEnd = Utility.FindVertex(OperationGroup.Verts, posEnd);
			if (vertEnd == null || !vertEnd.Coords.ApproximateEquals(posEnd, ref ApproximateComparer.LargeTolerance))
				vertEnd = CreateVertexAndSplitExistingEdge(posEnd, splittedFace.AllEdges);

			// find face that the new edge belongs to
			HydroWireframeFace hostFace = vertStart.AllFaces.Intersect(vertEnd.AllFaces).FirstOrDefault() as HydroWireframeFace;

			// create edge
			HydroWireframeEdge addedEdge = new HydroWireframeEdge(vertStart, vertEnd, this, ViewContext);
			AddEdge(addedEdge);

			// split face with edge
			if (hostFace != null)
				SplitFaceByEdge(hostFace, addedEdge);

			vertStart.InvalidateGeometry();
			vertEnd.InvalidateGeometry();
			return addedEdge;
		}

		/// <summary>
		/// Example: for face vertices 0..5 and an edge from 1 to 4, vertsA is the inclusive slice
		/// 1,2,3,4 and verts keeps 0,1,4,5, so both pieces contain the new edge's endpoints. The
		/// indices are swapped first so that the slice runs forward whichever way the edge points.
		/// </summary>
		private void SplitFaceByEdge(HydroWireframeFace splittedFace, HydroWireframeEdge edge)
		{
			List<WireframeVertex> verts = splittedFace.Verts.ToList();
			int indexA = verts.IndexOf(edge.StartVertex);
			int indexB = verts.IndexOf(edge.EndVertex);
			if (indexB < indexA)
			{
				int tempIndex = indexA;
				indexA = indexB;
				indexB = tempIndex;
			}

			List<WireframeVertex> vertsA = verts.GetRange(indexA, indexB - indexA + 1);
			verts.RemoveRange(indexA + 1, indexB - indexA - 1);

			// Contour edges are looked up among the old face's edges plus the new edge, so each
			// piece is closed by the new edge.
			List<WireframeEdge> splittedFaceEdges = splittedFace.AllEdges.ToList();
			splittedFaceEdges.Add(edge);

			var normalVertsEdges = CollectContourEdgesDuringSplitFace(vertsA, splittedFaceEdges);
			var modifiedVertsEdges = CollectContourEdgesDuringSplitFace(verts, splittedFaceEdges);

			HydroWireframeFace modifiedFace = new HydroWireframeFace(verts, modifiedVertsEdges, this, ViewContext);
			HydroWireframeFace normalFace = new HydroWireframeFace(vertsA, normalVertsEdges, this, ViewContext);

			// Only the infill class and type are copied. The original's infill grid is not passed
			// on and is cleared when the original face is removed.
			modifiedFace.InfillClass = splittedFace.InfillClass;
			normalFace.InfillClass = splittedFace.InfillClass;
			modifiedFace.InfillType = splittedFace.InfillType;
			normalFace.InfillType = splittedFace.InfillType;
			AddFace(modifiedFace);
			AddFace(normalFace);
			RemoveFace(splittedFace);
		} 

		/// <summary>
		/// Walks consecutive vertex pairs cyclically, starting with the pair from the last vertex
		/// back to the first, and picks an edge joining each pair in either direction. Pairs with
		/// no matching edge are skipped, so the result can hold fewer edges than there are
		/// vertices.
		/// </summary>
		private List<WireframeEdge> CollectContourEdgesDuringSplitFace(List<WireframeVertex> vertices,IEnumerable<WireframeEdge> possibleEdges)
		{
			List<WireframeEdge> result = new List<WireframeEdge>();

			WireframeVertex previousVertex = vertices.Last();
			foreach (WireframeVertex vert in vertices)
			{
				WireframeEdge currentEdge = possibleEdges.FirstOrDefault(ed => (ed.StartVertex == previousVertex && ed.EndVertex == vert) || (ed.StartVertex == vert && ed.EndVertex == previousVertex));
				if (currentEdge != null)
				{
					result.Add(currentEdge);
				}
				previousVertex = vert;
			}
			return result;
		}

		/// <summary>
		/// A merged face is built only when the two normals compare equal; otherwise both faces are
		/// simply removed. The merged face's edges are the symmetric difference of the two edge
		/// sets, so shared edges drop out. Vertices touched by two or more shared edges lie inside
		/// a shared chain and are dropped too. Example: for a shared chain P-M-Q, M has a count of
		/// 2 and goes, while P and Q have a count of 1 and stay.
		/// </summary>
		private void MergeFacesWhenRemovingEdge(HydroWireframeFace faceA, HydroWireframeFace faceB, WireframeEdge removedEdge)
		{
			if (faceA.Normal == faceB.Normal)
			{ 
				HashSet<WireframeEdge> allEdges = new HashSet<WireframeEdge>(faceA.AllEdges);
				allEdges.SymmetricExceptWith(faceB.AllEdges);

				HashSet<WireframeEdge> commonEdges = new HashSet<WireframeEdge>(faceA.AllEdges);
				commonEdges.IntersectWith(faceB.AllEdges);

				var edgeCount = new Dictionary<WireframeVertex, int>();
				foreach (var edge in commonEdges)
				{
					if (edgeCount.ContainsKey(edge.StartVertex))
						edgeCount[edge.StartVertex]++;
					else
						edgeCount.Add(edge.StartVertex, 1);

					if (edgeCount.ContainsKey(edge.EndVertex))
						edgeCount[edge.EndVertex]++;
					else
						edgeCount.Add(edge.EndVertex, 1);
				}
				IEnumerable<WireframeVertex> commonVert = edgeCount.Where(v => v.Value > 1).Select(v => v.Key);

				//Find all the new vertices
				HashSet<WireframeVertex> newFaceVertices = new HashSet<WireframeVertex>();
				// Walks faceA's vertices, keeping the previous one in loop_vertex. The first time
				// the walk steps from a vertex that is not an end of the removed edge onto one
				// that is, faceB's whole vertex cycle is spliced in from that vertex onwards.
				// FaceA's own vertices are kept unless they are ends of the removed edge or shared
				// chain vertices, and the set drops repeats.
				var loop_vertex = faceA.Verts.Last();
				bool b_vertex_registered = false;
				foreach (var vertex in faceA.Verts)
				{
					if ((loop_vertex == removedEdge.StartVertex) || (loop_vertex == removedEdge.EndVertex))
					{
					}
					else if ((vertex == removedEdge.StartVertex) || (vertex == removedEdge.EndVertex))
					{
						if (!b_vertex_registered)
						{
							b_vertex_registered = true;
							//restocke tous les vertex de faceB à partir de start vertex jusqu'au end vertex
							var verts_b = faceB.Verts.ToList();
							int b_vert_index = verts_b.IndexOf(vertex);
							for (int i = 0; i < verts_b.Count; ++i)
							{
								var vert_b = verts_b.ElementAt(b_vert_index);
								if (!commonVert.Contains(vert_b))
								{
									newFaceVertices.Add(vert_b);
								}
								b_vert_index = (b_vert_index + 1 == verts_b.Count) ? 0 : b_vert_index + 1;
							}
						}
					}
					if ((vertex != removedEdge.StartVertex) && (vertex != removedEdge.EndVertex) && (!commonVert.Contains(vertex)))
					{
						newFaceVertices.Add(vertex);
					}
					loop_vertex = vertex;
				}

				HydroWireframeFace newFace = new HydroWireframeFace(newFaceVertices, allEdges, this, ViewContext);

				// Attributes come from faceA unless its infill type name is "---", in which case
				// faceB supplies them.
				var refInfillTypeFace = (faceA.InfillTypeName != "---") ? faceA : faceB;

				newFace.EndInfillType = refInfillTypeFace.EndInfillType;
				newFace.FuSymbolType = refInfillTypeFace.FuSymbolType;
				newFace.FuSymbolNo = refInfillTypeFace.FuSymbolNo;
				newFace.InfillClass = refInfillTypeFace.InfillClass;
				newFace.InfillType = refInfillTypeFace.InfillType;
				newFace.UpdateInfillFramework();
				// The merged face is added, updating covering faces, before both originals are
				// removed; each removal clears that original's infill grid.
				AddFace(newFace);

			}

			RemoveFace(faceA);
			RemoveFace(faceB);
		}
		/// <summary>
		/// An empty model counts as 3D. Otherwise, a face whose normal is not parallel to the first
		/// face's normal (cross product length above 1e-5) makes it 3D. Example: normals (0,0,1)
		/// and (0,1,0) give a cross length of 1, so the result is true. Opposite normals give 0 and
		/// count as one plane.
		/// </summary>
		public bool Is3D()
		{
			if (FaceCount <= 0)
				return true;
			Vect3 refNormal = mFaces[0].Normal;
			foreach (var face in AllFaces)
			{
				if (Math.Abs(Vect3.Cross(refNormal, face.Normal).Length) > 1e-5)
					return true;
			}
			return false;
		}
		/// <summary>
		/// Returns the zero vector whenever Is3D is true, including for an empty model, and
		/// otherwise the first face's normal.
		/// </summary>
		public Vect3 Normal()
		{
			Vect3 normal = new Vect3(0d, 0d, 0d);
			if (!Is3D())
				normal = mFaces[0].Normal;
			return normal;
		}
		#endregion
		#region Sash and Infill Management

		/// <summary>
		/// Runs SaveChildrenGroups for each root face; RestoreFacesChildrenGroups is the
		/// counterpart.
		/// </summary>
		public void SaveFacesChildrenGroups()
		{
			foreach (HydroWireframeFace face in RootFaces)
				SaveChildrenGroups(face);
		}
		/// <summary>
		/// Stamps the face's resource with its current id, then parks a non-empty infill grid in
		/// GroupCollection under that id and gives the face a new empty grid. Dictionary.Add throws
		/// if that id is already parked, so each save of a face needs a restore before the next
		/// save.
		/// </summary>
		public void SaveChildrenGroups(HydroWireframeFace f)
		{
			Framework3D.VirtualDatabase.HydroWireframeFaceResource resource = f.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
			resource.WireframeElementId = f.CustomId;
			if (f.InfillGrid.IsEmpty == false)
			{
				GroupCollection.Add(f.CustomId.Id, f.InfillGrid);
				f.InfillGrid = new HydroWireframeInfillGroup(this);
			}
		}

		public void RestoreFacesChildrenGroups()
		{
			// Works on a copy of RootFaces. Grids are matched through the id stored in each face's
			// resource, not the face's current id, so a face whose id changed since saving still
			// gets its grid back. The resource is then restamped with the current id.
			foreach (HydroWireframeFace face in new List<WireframeFace>(RootFaces))
			{
				// on restaure le groupe car il n'est identifié que par son nom
				Framework3D.VirtualDatabase.HydroWireframeFaceResource resource = face.ValidResource as Framework3D.VirtualDatabase.HydroWireframeFaceResource;
				if (resource.WireframeElementId != null && GroupCollection.ContainsKey(resource.WireframeElementId.Id))
				{
					face.InfillGrid.Clear();
					face.InfillGrid = GroupCollection[resource.WireframeElementId.Id];
					GroupCollection.Remove(resource.WireframeElementId.Id); // le groupe est ajouté à la liste au sauvegarde
					face.InfillGrid.InvalidateModelObject(false);
				}
				resource.WireframeElementId = face.CustomId;
			}
			// Grids that no face claimed are cleared, and the dictionary is emptied for the next
			// save.
			foreach (KeyValuePair<string, HydroWireframeInfillGroup> notRestoredGroup in GroupCollection)
			{
				notRestoredGroup.Value.Clear();
			}
			GroupCollection.Clear();
		}

		#endregion

		#region Model Handling

		/// <summary>
		/// Uses &amp;= so that all three passes run even after one fails; the result is true only
		/// if every element update succeeded. Covering faces are updated afterwards in either case.
		/// </summary>
		public bool UpdateModelObject(Framework3D.VirtualDatabase.Framework fwk, H_ErrorPtr error)
		{
			bool allok = true;

			allok &= UpdateEdgesModelObject(fwk, error);
			allok &= UpdateVertexModelObject(fwk, error);
			allok &= UpdateFacesModelObject(fwk, error);

			UpdateCoveringFaces();
			return allok;
		}

		public bool UpdateEdgesModelObject(Framework3D.VirtualDatabase.Framework fwk, H_ErrorPtr error)
		{
			bool allok = true;
			foreach (HydroWireframeEdge edge in RootEdges)
			{
				// The element's EditId is pushed on the error object for the length of its update
				// and popped after. Edges also refresh their geometry after the model object
				// update, whatever its result.
				error.PushId(edge.EditId);
				allok &= edge.UpdateModelObject(fwk, error);
				edge.UpdateGeometry();
				error.PopId();
			}
			return allok;
		}

		public bool UpdateVertexModelObject(Framework3D.VirtualDatabase.Framework fwk, H_ErrorPtr error)
		{
			bool allok = true;
			foreach (HydroWireframeVertex vert in RootVerts)
			{
				error.PushId(vert.EditId);
				allok &= vert.UpdateModelObject(fwk, error);
				error.PopId();
			}
			return allok;
		}

		public bool UpdateFacesModelObject(Framework3D.VirtualDatabase.Framework fwk, H_ErrorPtr error)
		{
			bool allok = true;
			foreach (HydroWireframeFace face in RootFaces)
			{
				error.PushId(face.EditId);
				allok &= face.UpdateModelObject(fwk, error);
				error.PopId();
			}
			return allok;
		}

		/// <summary>
		/// Pushes the current group once, not the paired push of PushOperationGroup, around the
		/// base call, and pops it after, leaving the stack as it was.
		/// </summary>
		public void InvalidateAllCoveringPlanes()
		{
			mOperationGroups.Push(mOperationGroup);
			base.InvalidateAllCoveringPlanes();
			mOperationGroups.Pop();
		}

		/// <summary>
		/// Moves every element whose group is not a building block, infill group, sash or
		/// construction group into the first root construction group, creating one under RootGroup
		/// if none exists. Empty groups of other kinds, except RootGroup, are then removed. The CG
		/// group's covering planes are dropped and it is reset, along with the removed-group list.
		/// Root construction groups force a covering plane update only if some element was moved.
		/// </summary>
		public void OrganizeDataStructure()
		{
			bool b_covering_plane_to_update = false;
			//Give default parent group for wireframe element that are not larger.
			HydroWireframeConstructionGroup defaultConstructionGroup = RootConstructions.FirstOrDefault();
			// Iterates a copy of Elements, since reassigning groups can change what the model
			// lists.
			List<WireframeElement> VertxEdgesAndFacesOfModel = new List<WireframeElement>(Elements);
			foreach (WireframeElement element in VertxEdgesAndFacesOfModel)
			{
				if (element.Group is BuildingBlockWireframeObject)
					continue;
				else if (element.Group is HydroWireframeInfillGroup)
					continue;
				else if (element.Group is HydroWireframeSash)
					continue;
				else if (element.Group is HydroWireframeConstructionGroup)
					continue;
				else
				{
					if (defaultConstructionGroup == null)
					{
						defaultConstructionGroup = new HydroWireframeConstructionGroup(this);
						RootGroup.AddGroup(defaultConstructionGroup);
					}
					element.Group = defaultConstructionGroup;
					b_covering_plane_to_update = true;
					continue;
				}
			}

			//Remove all group with this type who has no child element
			List<WireframeGroup> emptyGroupOfModel = new List<WireframeGroup>();
			// AllGroups is only read here; removal waits for the next loop so that this
			// enumeration is not modified.
			foreach (WireframeGroup group in AllGroups)
			{
				if (group.Elements.Count() == 0 && !group.Equals(RootGroup) && !(group is BuildingBlockWireframeObject) && !(group is HydroWireframeInfillGroup) && !(group is HydroWireframeSash) && !(group is HydroWireframeConstructionGroup))
				{
					emptyGroupOfModel.Add(group);
				}
			}
			foreach (WireframeGroup group in emptyGroupOfModel)
			{
				RemoveGroup(group);
			}

			//Refresh Covering plane.
			if (CGGroup != null)
			{
				CGGroup.ForceDropCoveringPlanes();
				_cgGroup = null;
			}    
			if (_removedGroups.Count > 0)
			{
				_removedGroups.Clear();
			}

			if (b_covering_plane_to_update == true)
			{
				RootConstructions.ForEach(group => { group.ForceUpdateCoveringPlanes();
                });
			}
		}
		/// <summary>
		/// Drops covering planes first. Then the group's vertices go through RemoveVertex, which
		/// takes their edges and faces along, then its subgroups depth first, and finally the group
		/// is detached from its parent. Both the vertex and subgroup lists are copied because
		/// removal changes them.
		/// </summary>
		public void RemoveGroup(WireframeGroup pGroup)
		{
			pGroup.ForceDropCoveringPlanes();
			foreach (WireframeVertex vertex in new List<WireframeVertex>(pGroup.Verts))
			{
				RemoveVertex(vertex);		
			}
			foreach (var group in pGroup.SubGroups.ToArray())
				RemoveGroup(group);
			if(pGroup.ParentGroup != null)
				pGroup.ParentGroup.RemoveGroup(pGroup);
			_removedGroups.Remove(pGroup);
		}

		#endregion


        /// <summary>
        /// Pads listSashOffset with default offsets until there is at least one per root sash. A
        /// null or empty list is replaced, while a short list passed in is extended in place. The
        /// polygon is split into one destination per root sash, sash i takes polygon i, and a
        /// sash's geometry is invalidated only when StretchSashGrid returns true.
        /// </summary>
        public void ResizeInsideInsertPolygon(List<Vect3> Destination, List<Kernel.dotnet.Framework.InfillSashOffset> listSashOffset)
        {
            int i = 0;
			if(listSashOffset == null || listSashOffset.Count == 0)
            {
				listSashOffset = new List<InfillSashOffset>();
				for(int k = 0; k < RootSashes.Count; k++)
                {
					listSashOffset.Add(new InfillSashOffset());
				}
            }
			else if(listSashOffset.Count < RootSashes.Count)
            {
                for (int k = RootSashes.Count - listSashOffset.Count; k > 0; k--)
                {
					listSashOffset.Add(new InfillSashOffset());
				}
			}
			List<List<Vect3>> SashDestination = Utility.GetNonOrthogonalSashPolygons(Destination, listSashOffset, RootSashes.Count);
            foreach (HydroWireframeSash sash in RootSashes)
            {
                if (sash.StretchSashGrid(SashDestination[i]))
                    sash.InvalidateGeometry(true);
                i++;
            }
        }

		/// <summary>
		/// Returns the 2D cross product in the XZ plane of (point3 - point1) and (point2 - point1);
		/// the y differences are computed but do not enter the result. Its sign tells which side of
		/// the line through point1 and point2 point3 lies on. Example: with point1 (0,0,0) and
		/// point2 (1,0,0), point3 (0,0,1) gives -1, point3 (0,0,-1) gives +1, and a point on the
		/// line gives 0.
		/// </summary>
		public double VectorProduct(Vect3 point1, Vect3 point2, Vect3 point3)
		{
			double X1X0 = point3.x - point1.x;
			double Y1Y0 = point3.y - point1.y;
			double Z1Z0 = point3.z - point1.z;
			double X2X0 = point2.x - point1.x;
			double Y2Y0 = point2.y - point1.y;
			double Z2Z0 = point2.z - point1.z;

			var res = X1X0 * Z2Z0 - X2X0 * Z1Z0;

			return res;
		}
        /// <summary>
        /// Treats point3 as lying on segment point1-point2 when its distances to the two ends add
        /// up to within 1 of the segment length, measured in 3D. Example: with ends (0,0,0) and
        /// (10,0,0) and point3 (5,0,2), each distance is about 5.385 and their sum 10.77 is within
        /// 1 of 10, so the result is true although the point is 2 units off the segment.
        /// </summary>
        private bool CheckPointOnLine(Vect3 point1, Vect3 point2, Vect3 point3)
        {
			var c1 = Math.Sqrt((point2.x - point1.x) * (point2.x - point1.x) + (point2.y - point1.y) * (point2.y - point1.y) + (point2.z - point1.z) * (point2.z - point1.z));
			var c2 = Math.Sqrt((point3.x - point1.x) * (point3.x - point1.x) + (point3.y - point1.y) * (point3.y - point1.y) + (point3.z - point1.z) * (point3.z - point1.z));
			var c3 = Math.Sqrt((point2.x - point3.x) * (point2.x - point3.x) + (point2.y - point3.y) * (point2.y - point3.y) + (point2.z - point3.z) * (point2.z - point3.z));
			if (c1 + 1 >= c2 + c3 && c1 - 1 <= c2 + c3)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Same test with exact equality of the floating-point sum, so only points whose distances
		/// add up exactly count. IntersectCheck uses it for the touching cases.
		/// </summary>
		private bool CheckPointOnLineForIntersect(Vect3 point1, Vect3 point2, Vect3 point3)
		{
			var c1 = Math.Sqrt((point2.x - point1.x) * (point2.x - point1.x) + (point2.y - point1.y) * (point2.y - point1.y) + (point2.z - point1.z) * (point2.z - point1.z));
			var c2 = Math.Sqrt((point3.x - point1.x) * (point3.x - point1.x) + (point3.y - point1.y) * (point3.y - point1.y) + (point3.z - point1.z) * (point3.z - point1.z));
			var c3 = Math.Sqrt((point2.x - point3.x) * (point2.x - point3.x) + (point2.y - point3.y) * (point2.y - point3.y) + (point2.z - point3.z) * (point2.z - point3.z));
			if (c1 == c2 + c3)
				return true;
			else
				return false;
		}

		/// <summary>
		/// Segments cross when each one's endpoints lie strictly on opposite sides of the other's
		/// line in the XZ plane. Failing that, an endpoint lying exactly on the other segment also
		/// counts as an intersection.
		/// </summary>
		private bool IntersectCheck(Vect3 point1, Vect3 point2, Vect3 point3, Vect3 point4)
		{
			var v1 = VectorProduct(point3, point4, point1);
			var v2 = VectorProduct(point3, point4, point2);
			var v3 = VectorProduct(point1, point2, point3);
			var v4 = VectorProduct(point1, point2, point4);
			if ((v1 > 0 && v2 < 0) || (v1 < 0 && v2 > 0))
			{
				if ((v3 > 0 && v4 < 0) || (v3 < 0 && v4 > 0))
					return true;
			}
			if (CheckPointOnLineForIntersect(point3, point4, point1))
				return true;
			if (CheckPointOnLineForIntersect(point3, point4, point2))
				return true;
			if (CheckPointOnLineForIntersect(point1, point2, point3))
				return true;
			if (CheckPointOnLineForIntersect(point1, point2, point4))
				return true;

			return false;
		}

		/// <summary>
		/// Writes each line as a·x + b·z = c in the XZ plane and solves with Cramer's rule,
		/// returning y = 0. The lines are infinite, so the point may lie outside both segments.
		/// Parallel lines (determinant 0) return the sentinel with double.MaxValue in x and z,
		/// which MakeIntersectEdges checks. Example: A(0,0,0), B(2,0,2), C(0,0,2) and D(2,0,0) give
		/// det = -8 and the point (1,0,1).
		/// </summary>
		public Vect3 PointOfLinesIntersection(Vect3 A, Vect3 B, Vect3 C, Vect3 D)
		{
			double a1 = B.z - A.z;
			double b1 = A.x - B.x;
			double c1 = a1 * (A.x) + b1 * (A.z);

			double a2 = (D.z) - C.z;
			double b2 = C.x - (D.x);
			double c2 = a2 * (C.x) + b2 * (C.z);

			double det = a1 * b2 - a2 * b1;
			if (det == 0)
				return new Vect3(double.MaxValue, 0d, double.MaxValue); //Lines are parallel // Because we want a result out of range

			double x = (b2 * c1 - b1 * c2) / det;
			double z = (a1 * c2 - a2 * c1) / det;
			return new Vect3(x, 0d, z);
		}

		/// <summary>
		/// Keeps the list ordered by XZ distance from startEdgeVert: inputVer goes before the first
		/// vertex that is farther away, or at the end. Example: with distances 2 and 5 and a new
		/// vertex at 3, it goes in at index 1. A vertex at an equal distance goes after the
		/// existing one.
		/// </summary>
		public void PutVertToList(List<HydroWireframeVertex> list, HydroWireframeVertex inputVer, WireframeVertex startEdgeVert)
		{
			int index = list.Count;
			foreach (HydroWireframeVertex vert in list)
			{
				double distanceIn = Math.Sqrt(Math.Pow(inputVer.Coords.x - startEdgeVert.Coords.x, 2) + Math.Pow(inputVer.Coords.z - startEdgeVert.Coords.z, 2));
				double distanceOut = Math.Sqrt(Math.Pow(vert.Coords.x - startEdgeVert.Coords.x, 2) + Math.Pow(vert.Coords.z - startEdgeVert.Coords.z, 2));
				if (distanceIn < distanceOut)
				{
					index = list.IndexOf(vert);
					break;
				}
			}
			list.Insert(index, inputVer);
		}

		/// <summary>
		/// Matches edges that join the same two vertex objects in either direction; it compares
		/// references, not positions.
		/// </summary>
		static private Predicate<HydroWireframeEdge> edgeEqualPredicate(HydroWireframeEdge edge1)
		{
			return (edge2 =>
				((edge1.StartVertex == edge2.StartVertex) && (edge1.EndVertex == edge2.EndVertex)) ||
					((edge1.StartVertex == edge2.EndVertex) && (edge1.EndVertex == edge2.StartVertex)));
		}

		/// <summary>
		/// Each edge with other vertices on it, by the loose CheckPointOnLine test, is replaced by
		/// a chain through them in order of distance from its start. Chain pieces that already
		/// exist in the list are not added twice. Example: vertices at distances 4 and 7 from S on
		/// edge S-E give S-v4, v4-v7 and v7-E. Removals and additions wait until all edges are
		/// scanned, so new pieces are not re-examined in this call.
		/// </summary>
		public void CreateMissingEdges(List<HydroWireframeVertex> vertices, List<HydroWireframeEdge> edges)
		{
			List<HydroWireframeEdge> additionalEdges = new List<HydroWireframeEdge>();

			List<HydroWireframeEdge> edgesToDelete = new List<HydroWireframeEdge>();
			for (int i = 0; i < edges.Count; i++)
			{
				HydroWireframeEdge edge = edges[i];
				var newVertForEdged = new List<HydroWireframeVertex>();
				for (int j = 0; j < vertices.Count; j++)
				{
					HydroWireframeVertex vertice = vertices[j];
					if (CheckPointOnLine(edge.StartVertex.Coords, edge.EndVertex.Coords, vertice.Coords)
						&& edge.StartVertex != vertice && edge.EndVertex != vertice)
					{
						PutVertToList(newVertForEdged, vertice, edge.StartVertex);
					}
				}
				if (newVertForEdged.Count > 0)
				{
					var newEdge = new HydroWireframeEdge(edge.StartVertex, newVertForEdged[0], this, ViewContext);
					if (edges.Exists(edgeEqualPredicate(newEdge)) == false)
						additionalEdges.Add(newEdge);
					for (int j = 1; j < newVertForEdged.Count; j++)
					{
						var middleEdge = new HydroWireframeEdge(newVertForEdged[j - 1], newVertForEdged[j], this, ViewContext);
						if (edges.Exists(edgeEqualPredicate(middleEdge)) == false)
							additionalEdges.Add(middleEdge);
					}
					var lastEdge = new HydroWireframeEdge(newVertForEdged[newVertForEdged.Count - 1], edge.EndVertex, this, ViewContext);
					if (edges.Exists(edgeEqualPredicate(lastEdge)) == false)
						additionalEdges.Add(lastEdge);

					edgesToDelete.Add(edge);
				}
			}
			foreach (HydroWireframeEdge edge in edgesToDelete)
			{
				edges.Remove(edge);
			}
			foreach (HydroWireframeEdge edge in additionalEdges)
			{
				edges.Add(edge);
			}
		}

		/// <summary>
		/// Splits each pair of edges that share no endpoint and intersect in the XZ plane at their
		/// crossing point. It reuses a vertex within the tolerance argument 1 of that point, or
		/// adds a new one to vertices. If the crossing is an end of edgeL2, only edgeL1 is split;
		/// if it is an end of edgeL1, only edgeL2 is; otherwise both are. With no shared endpoints
		/// it cannot be an end of both. New pieces go to the end of the list and are checked later
		/// in the same loops.
		/// </summary>
		public void MakeIntersectEdges(List<HydroWireframeVertex> vertices, List<HydroWireframeEdge> edges)
		{
			for (int i = 0; i < edges.Count - 1; i++)
			{
				for (int j = i + 1; j < edges.Count; j++)
				{
					HydroWireframeEdge edgeL1 = edges[i];
					HydroWireframeEdge edgeL2 = edges[j];
					if (edgeL1.StartVertex != edgeL2.StartVertex &&
						edgeL1.StartVertex != edgeL2.EndVertex &&
						edgeL1.EndVertex != edgeL2.StartVertex &&
						edgeL1.EndVertex != edgeL2.EndVertex &&
						IntersectCheck(edgeL1.StartVertex.Coords, edgeL1.EndVertex.Coords, edgeL2.StartVertex.Coords, edgeL2.EndVertex.Coords))
					{
						var intersection = new Vect3(0, 0, 0);
						intersection = PointOfLinesIntersection(edgeL1.StartVertex.Coords, edgeL1.EndVertex.Coords, edgeL2.StartVertex.Coords, edgeL2.EndVertex.Coords);
						if (intersection.x != double.MaxValue && intersection.z != double.MaxValue)
						{
							var vertInt = vertices.Find(x => Utility.NearEqual(x.Coords, intersection, 1d));
							bool isOneVertex = (vertInt == edgeL2.StartVertex || vertInt == edgeL2.EndVertex);
							bool isTwoVertex = (vertInt == edgeL1.StartVertex || vertInt == edgeL1.EndVertex);
							bool isNotVertex = (!isOneVertex && !isTwoVertex);
							if (vertInt == null)
							{
								vertInt = new HydroWireframeVertex(intersection, this, ViewContext);
								vertices.Add(vertInt);
							}
							bool edgesModified = false;
							List<HydroWireframeEdge> newEdges = new List<HydroWireframeEdge>();
							if (isNotVertex || isOneVertex)
							{
								// Removing index i shifts edgeL2 down by one, so j is decremented
								// to keep pointing at it. i is decremented too and the inner loop
								// breaks, so the outer loop revisits the edge that moved into slot
								// i.
								edges.RemoveAt(i);
								var aEdge = new HydroWireframeEdge(edgeL1.StartVertex, vertInt, this, ViewContext);
								newEdges.Add(aEdge);
								var bEdge = new HydroWireframeEdge(vertInt, edgeL1.EndVertex, this, ViewContext);
								newEdges.Add(bEdge);
								--i;
								--j;
								edgesModified = true;
							}
							if (isNotVertex || isTwoVertex)
							{
								// Removes edgeL2; j is decremented so the inner loop continues
								// with the edge that moved into its slot.
								edges.RemoveAt(j);
								var aEdge = new HydroWireframeEdge(edgeL2.StartVertex, vertInt, this, ViewContext);
								newEdges.Add(aEdge);
								var bEdge = new HydroWireframeEdge(vertInt, edgeL2.EndVertex, this, ViewContext);
								newEdges.Add(bEdge);
								--j;
							}
							foreach (HydroWireframeEdge newEdge in newEdges)
							{
								if (edges.Exists(edgeEqualPredicate(newEdge)) == false)
									edges.Add(newEdge);
							}
							if (edgesModified)
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns false only for a null list. A new construction group is attached under RootGroup
		/// and made current. Points within 1 of an earlier point share a vertex across all
		/// polylines. Consecutive points become edges, with no closing edge from last to first, and
		/// degenerate or duplicate edges are skipped. Vertices lying on edges and edge crossings
		/// are then split before everything is added in one operation.
		/// </summary>
		public bool FillWith(List<List<vec3>> objectList, int scale, WireframeGroup constructionGroup)
		{
			if (objectList == null)
				return false;
			List<HydroWireframeVertex> newVertices = new List<HydroWireframeVertex>();
			List<HydroWireframeEdge> newEdges = new List<HydroWireframeEdge>();

			List<HydroWireframeFace> newFaces = new List<HydroWireframeFace>();

			var newVerts = new List<Vect3>();
			RootGroup.AddGroup(constructionGroup);
			PushOperationGroup(constructionGroup);
			BeginOperation(OperationGroup);

			// The uniform scale matrix built from scale is applied to each polyline's converted
			// points.
			var transform = Welnevan.Math.LinearAlgebra.Matrix4x4.CreateUniformScale(scale);
			for (int i = 0; i < objectList.Count; i++)
			{
				var curList = objectList[i];
				for (int j = curList.Count - 1; j >= 0; j--)
				{
					// Glm's y becomes the model's z and glm's z becomes the model's y, and
					// iterating backwards reverses the point order.
					newVerts.Add(new Vect3(curList[j].x, curList[j].z, curList[j].y));
				}
				var vertsList = Utility.HomogenTransform3d(newVerts, transform);
				for (int j = 0; j < vertsList.Count; j++)
				{
					HydroWireframeVertex newVert = new HydroWireframeVertex(vertsList[j], this, ViewContext);
					// Position lookup against the vertices kept so far means only the first vertex
					// at a spot, within 1, is kept; later candidates there are discarded.
					HydroWireframeVertex vert = newVertices.Find(x => Utility.NearEqual(x.Coords, newVert.Coords, 1d));
					if (vert == null)
					{
						newVertices.Add(newVert);
					}
				}
				for (int j = 0; j < vertsList.Count; j++)
				{
					if (j + 1 == vertsList.Count)
						break;

					// These temporary vertices only carry positions for the lookup; the edge is
					// built between the deduplicated vertices that the lookup finds.
					HydroWireframeVertex newVertStart = new HydroWireframeVertex(vertsList[j], this, ViewContext);
					HydroWireframeVertex newVertEnd = new HydroWireframeVertex(vertsList[j + 1], this, ViewContext);

					HydroWireframeVertex vertStart = newVertices.Find(x => Utility.NearEqual(x.Coords, newVertStart.Coords, 1d));
					HydroWireframeVertex vertEnd = newVertices.Find(x => Utility.NearEqual(x.Coords, newVertEnd.Coords, 1d));
					if (vertStart != vertEnd)
					{
						HydroWireframeEdge newEdge = new HydroWireframeEdge(vertStart, vertEnd, this, ViewContext);
						if (newEdges.Exists(edgeEqualPredicate(newEdge)) == false)
							newEdges.Add(newEdge);
					}
				}
				newVerts.Clear();
			}
			CreateMissingEdges(newVertices, newEdges);
			MakeIntersectEdges(newVertices, newEdges);

			foreach (HydroWireframeVertex vert in newVertices)
			{
				AddVertex(vert);
			}
			foreach (HydroWireframeEdge edge in newEdges)
			{
				AddEdge(edge);
			}
			// The first operation ends with no tasks. A second operation on the same group then
			// flips mirroring and ends with tasks that remove unnecessary vertices and generate
			// and update covering faces and planes.
			EndOperation(EndOperationTasks.None);
			PopOperationGroup();

			PushOperationGroup(constructionGroup);
			BeginOperation(OperationGroup);
			foreach (HydroWireframeEdge edge in newEdges)
			{
				// && binds tighter than ||, so this flips horizontal edges running toward smaller
				// x and vertical edges running toward smaller z.
				if (edge.IsHorizontal && edge.StartVertex.Coords.x > edge.EndVertex.Coords.x || edge.IsVertical && edge.StartVertex.Coords.z > edge.EndVertex.Coords.z)
				{
					edge.Mirrored = !edge.Mirrored;
				}
			}
			EndOperation(EndOperationTasks.RemoveUnnecessaryVerts | EndOperationTasks.Generate_Covering_West_Faces |
				EndOperationTasks.Regenerate_CoveringPlanes_From_Covering_Faces | EndOperationTasks.Update_CoveringFaces);
			PopOperationGroup();
			return true;
		}

		/// <summary>
		/// Build covring faces of continuous faces with similar normal and lock dims. Erase previous covering faces. Reset covering plane id of faces. 
		/// </summary>
		public void RebuildCoveringFaces()
		{
			// Discards every covering face and detaches all faces in AllFaces. It then seeds a new
			// covering face from each face in Faces that is still unassigned and floods it across
			// neighbours on approximately the same plane. Each new covering face is updated at the
			// end.
			CoveringFaces.Clear();
			foreach (WireframeFace f in AllFaces)
			{
				(f as HydroWireframeFace).CoveringFace = null;
			}
			foreach (WireframeFace face in Faces)
			{
				HydroWireframeFace f = face as HydroWireframeFace;
				if (f.CoveringFace == null)
				{
					HydroWireframeCoveringFace coveringFace = new HydroWireframeCoveringFace();
					CoveringFaces.Add(coveringFace);
					RecursiveSetCoveringFace(f, coveringFace);
				}
			}
			foreach (HydroWireframeCoveringFace coveringFace in CoveringFaces)
			{
				coveringFace.update();
			}
		}
		/// <summary>
		/// Compares each neighbour with the face it was reached from, not with the seed, and stops
		/// at faces already in this covering face. The recursion depth grows with the number of
		/// faces chained together.
		/// </summary>
		private void RecursiveSetCoveringFace(HydroWireframeFace face, HydroWireframeCoveringFace coveringFace)
		{
			face.CoveringFace = coveringFace;
			foreach (var neighbour in face.Neighbours)
			{
				var hydroNeighbour = neighbour as HydroWireframeFace;
				if (hydroNeighbour.CoveringFace != coveringFace && Utility.PlaneApproximateEquals(face.Plane, neighbour.Plane, ref ApproximateComparer.LargeTolerance))
				{
					RecursiveSetCoveringFace(hydroNeighbour, coveringFace);
				}
			}
		}
		/// <summary>
		/// Collects every face connected through neighbours, whatever its plane; processedFaces
		/// prevents revisits.
		/// </summary>
		private void getNeighbourhood(WireframeFace face,ref HashSet<WireframeFace> processedFaces, ref HashSet<WireframeFace> result)
		{
			result.Add(face);
			processedFaces.Add(face);
			foreach (WireframeFace neighbour in face.Neighbours)
			{
				if (!processedFaces.Contains(neighbour))
				{
					getNeighbourhood(neighbour, ref processedFaces, ref result);
				}
			}
		}
		/// <summary>
		/// Floods across neighbours lying on approximately the same plane as the face they were
		/// reached from. A neighbour on another plane is marked processed, so it is not reached
		/// later through a different same-plane path.
		/// </summary>
		private void getSamePlaneNeighbourhood(WireframeFace face, ref HashSet<WireframeFace> processedFaces, ref HashSet<WireframeFace> result)
		{
			result.Add(face);
			processedFaces.Add(face);
			foreach (WireframeFace neighbour in face.Neighbours)
			{
				if (!processedFaces.Contains(neighbour))
				{
					if (Utility.PlaneApproximateEquals(face.Plane, neighbour.Plane, ref ApproximateComparer.LargeTolerance))
					{
						getSamePlaneNeighbourhood(neighbour, ref processedFaces, ref result);
					}
					else
						processedFaces.Add(neighbour);
				}
			}
		}
		/// <summary>
		/// Flags covering faces whose first face belongs to a sash so that the next
		/// UpdateCoveringFaces revisits them; empty covering faces are skipped.
		/// </summary>
		public void InvalidateInfillGridsCoveringFaces()
		{
			foreach(HydroWireframeCoveringFace c in CoveringFaces)
			{
				if(c.Faces.Count > 0 && c.Faces.First().Group is HydroWireframeSash)
					c.NeedsUpdate = true;
			}
		}
		/// <summary>
		/// Flags every covering face so that UpdateCoveringFaces revisits all of them.
		/// </summary>
		public void UpdateAllCoveringFaces()
		{

			foreach (HydroWireframeCoveringFace curCoveringFace in CoveringFaces)
			{
				curCoveringFace.NeedsUpdate = true;
			}
			UpdateCoveringFaces();
		}
		/// <summary>
		/// Adapt covering faces to model changes.
		/// </summary>
		public void UpdateCoveringFaces()
		{
			// Only flagged covering faces are revisited, and their flag is cleared first. An empty
			// one is deleted. One whose faces are not all reached by a same-plane flood from its
			// first face is split into new covering faces. Deletions and additions are applied
			// after the loop because CoveringFaces is being enumerated. Finally, every face still
			// without a covering face is given one through its same-plane neighbourhood.
			var coveringFacesToDelete = new List<HydroWireframeCoveringFace>();
			var coveringFacesToAdd = new List<HydroWireframeCoveringFace>();

			foreach (HydroWireframeCoveringFace curCoveringFace in CoveringFaces)
			{
				if (curCoveringFace.NeedsUpdate)
				{
					curCoveringFace.NeedsUpdate = false;

					if (curCoveringFace.Faces.Count == 0)
					{
						coveringFacesToDelete.Add(curCoveringFace);
					}
					else
					{
						//When face are too small, faces with same normal can become neighbors without being on the same plane.
						//These false neighbors lead to the generation of false covering faces.
						//This section of code removes false covering faces by identifying the faces that are not on the same plane.
						HashSet<WireframeFace> foundFaces = new HashSet<WireframeFace>();
						HashSet<WireframeFace> processedFaceNeighbourhood = new HashSet<WireframeFace>();
						getSamePlaneNeighbourhood(curCoveringFace.Faces.First(), ref processedFaceNeighbourhood, ref foundFaces);
						if (foundFaces.Count != curCoveringFace.Faces.Count)
						{
							coveringFacesToAdd.AddRange(GenerateCoveringFacesFromDividedCoveringFace(curCoveringFace));
							coveringFacesToDelete.Add(curCoveringFace);
						}

						curCoveringFace.update();
					}
				}
			}

			foreach (HydroWireframeCoveringFace coveringFaceToDelete in coveringFacesToDelete)
				CoveringFaces.Remove(coveringFaceToDelete);
			foreach (HydroWireframeCoveringFace coveringFaceToAdd in coveringFacesToAdd)
				CoveringFaces.Add(coveringFaceToAdd);

			//Aims: Restock face with no covering face. For instance, when removing faces or when updating covering faces, faces 
			//with no neighboor have no covering face.
			foreach (HydroWireframeFace face in AllFaces)
			{
				if (face.CoveringFace == null)
				{
					updateFaceNeighbourhoodCoveringFace(face);
				}
			}
		}
		/// <summary>
		/// Iterates a copy of the covering face's faces because reassigning a face can change that
		/// collection. Each face not yet in a result triggers a same-plane flood started from
		/// coveringFace.Faces.First(). The faces found move to a new covering face, which also
		/// takes the old lock dimension trees as contained trees. The results are not added to
		/// CoveringFaces here; UpdateCoveringFaces does that.
		/// </summary>
		private List<HydroWireframeCoveringFace> GenerateCoveringFacesFromDividedCoveringFace(HydroWireframeCoveringFace coveringFace)
		{
			var result = new List<HydroWireframeCoveringFace>();
			var facesToTreat = new List<HydroWireframeFace>(coveringFace.Faces);
			foreach (var face in facesToTreat)
            {
				bool faceAlreadyInACoveringFace = false;
				foreach (var cF in result)
                {
					if (cF.Faces.Contains(face))
                    {
						faceAlreadyInACoveringFace = true;
						break;
                    }
                }
				if (!faceAlreadyInACoveringFace)
                {
					var foundFaces = new HashSet<WireframeFace>();
					var processedFaceNeighbourhood = new HashSet<WireframeFace>();
					getSamePlaneNeighbourhood(coveringFace.Faces.First(), ref processedFaceNeighbourhood, ref foundFaces);
					var createdCoveringFace = new HydroWireframeCoveringFace();
					foreach (HydroWireframeFace faceToReassicociate in foundFaces)
						faceToReassicociate.CoveringFace = createdCoveringFace;
					createdCoveringFace.update();
					createdCoveringFace.VerticalLockDimTree.addContainedTree(coveringFace.VerticalLockDimTree);
					createdCoveringFace.HorizontalLockDimTree.addContainedTree(coveringFace.HorizontalLockDimTree);
					result.Add(createdCoveringFace);
				}
            }
			return result;
		}
		private void UpdateCoveringFacesAfterRotation(WireframeEdge axisEdge, double angle)
		{
			// Builds a transform from a translation by minus the axis start, a rotation by angle
			// about the axis direction, and a translation back. Edges collinear with the axis
			// edge, held in the set named SmallestCoveringFaces, mark the covering faces that
			// touch the axis. Each such covering face is sorted by whether its faces lie in its
			// plane: mixed ones are divided, all-in-plane ones are kept and merged with
			// neighbours, and all-off-plane ones have their lock dimension trees transformed at
			// once.
			Welnevan.Math.LinearAlgebra.Matrix4x4 rotMat = Welnevan.Math.LinearAlgebra.Matrix4x4.CreateRotation(axisEdge.Direction, angle);
			Welnevan.Math.LinearAlgebra.Matrix4x4 translationMatMinus = Welnevan.Math.LinearAlgebra.Matrix4x4.CreateTranslation(-axisEdge.StartVertex.Coords);
            Welnevan.Math.LinearAlgebra.Matrix4x4 translationMat = Welnevan.Math.LinearAlgebra.Matrix4x4.CreateTranslation(axisEdge.StartVertex.Coords);
			Welnevan.Math.LinearAlgebra.Matrix4x4 transformationMat = translationMatMinus * rotMat * translationMat;
			var undividableCoveringFaces = new List<HydroWireframeCoveringFace>();
			var rotatedCoveringFaces = new List<HydroWireframeCoveringFace>();
			var dividedCoveringFaces = new List<HydroWireframeCoveringFace>();
			var SmallestCoveringFaces = new HashSet<WireframeEdge>(Utility.getColinearEdge(axisEdge));
			foreach (HydroWireframeCoveringFace coveringFace in CoveringFaces)
			{
				var coveringFaceEdges = new HashSet<HydroWireframeEdge>(coveringFace.Edges);
				foreach (var smallestCovFace in SmallestCoveringFaces)
                {
					if (coveringFaceEdges.Contains(smallestCovFace))
                    {
						bool coveringFaceHasPlaneOrientedFace = false;
						bool coveringFaceHasPlanePerpendicularOrientedFace = false;
						foreach (var f in coveringFace.Faces)
                        {
							if (Utility.PlaneApproximateEquals(coveringFace.Plane, f.Plane, ref ApproximateComparer.SmallTolerance))
								coveringFaceHasPlaneOrientedFace = true;
							else
								coveringFaceHasPlanePerpendicularOrientedFace = true;
						}
						if (coveringFaceHasPlaneOrientedFace && coveringFaceHasPlanePerpendicularOrientedFace)
                        {
							dividedCoveringFaces.Add(coveringFace);
							break;
						}
						else if (coveringFaceHasPlaneOrientedFace)
                        {
							undividableCoveringFaces.Add(coveringFace);
							break;
						}
						else if (coveringFaceHasPlanePerpendicularOrientedFace)
                        {
							rotatedCoveringFaces.Add(coveringFace);
							coveringFace.VerticalLockDimTree.HomogenTransform(transformationMat);
							coveringFace.HorizontalLockDimTree.HomogenTransform(transformationMat);
							coveringFace.update();
						}

						break;
					}
                }
			}
			// For a mixed covering face, in-plane faces are regrouped by same-plane flooding into
			// new covering faces built with the old lock trees. The do loop runs at least once,
			// which holds because a mixed covering face has at least one in-plane face.
			foreach (HydroWireframeCoveringFace coveringFace in dividedCoveringFaces)
			{
				//retrieve faces with same plane orientation (in plane faces)
				var facesWithPlaneOrientation = new HashSet<HydroWireframeFace>();
				var facesWithOtherOrientation = new HashSet<HydroWireframeFace>();
				foreach (var FaceCov in coveringFace.Faces)
				{
					if (Utility.PlaneApproximateEquals(coveringFace.Plane, FaceCov.Plane, ref ApproximateComparer.SmallTolerance))
						facesWithPlaneOrientation.Add(FaceCov);
					else
						facesWithOtherOrientation.Add(FaceCov);
				}

				//create one covering face for all faces with plane orientation
				do
				{
					var foundFaces = new HashSet<WireframeFace>();
					var processedFaceNeighbourhood = new HashSet<WireframeFace>();
					getSamePlaneNeighbourhood(facesWithPlaneOrientation.First(), ref processedFaceNeighbourhood, ref foundFaces);
					var createdCoveringFace = new HydroWireframeCoveringFace(coveringFace.VerticalLockDimTree, coveringFace.HorizontalLockDimTree);
					CoveringFaces.Add(createdCoveringFace);
					foreach (HydroWireframeFace faceToReassicociate in foundFaces)
					{
						faceToReassicociate.CoveringFace = createdCoveringFace;
						facesWithPlaneOrientation.Remove(faceToReassicociate);
					}
					createdCoveringFace.update();
				} while (facesWithPlaneOrientation.Count > 0);

				//create other covering faces to accomodate all faces with orientation to the plane
				//can be improved, no real need to loop on healthy faces.
				while (facesWithOtherOrientation.Count > 0)
				{
					if (!facesWithOtherOrientation.First().InfillGrid.IsEmpty)
						facesWithOtherOrientation.First().InfillGrid.InvalidateModelObject(false);
					var foundFaces = new HashSet<WireframeFace>();
					var processedFaceNeighbourhood = new HashSet<WireframeFace>();
					getSamePlaneNeighbourhood(facesWithOtherOrientation.First(), ref processedFaceNeighbourhood, ref foundFaces);
					var createdCoveringFace = new HydroWireframeCoveringFace(coveringFace.VerticalLockDimTree, coveringFace.HorizontalLockDimTree);
					CoveringFaces.Add(createdCoveringFace);
					createdCoveringFace.VerticalLockDimTree.HomogenTransform(transformationMat);
					createdCoveringFace.HorizontalLockDimTree.HomogenTransform(transformationMat);
					rotatedCoveringFaces.Add(createdCoveringFace);
					foreach (HydroWireframeFace faceToReassicociate in foundFaces)
					{
						if (facesWithOtherOrientation.Contains(faceToReassicociate))
						{
							faceToReassicociate.CoveringFace = createdCoveringFace;
							facesWithOtherOrientation.Remove(faceToReassicociate);
						}
					}
					createdCoveringFace.update();
				}
				CoveringFaces.Remove(coveringFace);
			}

			// Each kept covering face absorbs the neighbouring covering faces whose first face
			// lies in its same-plane neighbourhood, both other kept ones and rotated ones. Their
			// faces move over, they leave CoveringFaces and the lists, and their lock trees are
			// added as contained trees after covFace is updated. The list is consumed from the
			// front, so absorbed covering faces are not processed again.
			while (undividableCoveringFaces.Count > 0)
			{
				var covFace = undividableCoveringFaces.First();
				undividableCoveringFaces.Remove(covFace);
				var rotatedNeighbourCoveringFaces = new List<HydroWireframeCoveringFace>();
				var otherNeighbourCoveringFaces = new List<HydroWireframeCoveringFace>();
				var faceNeighbourhood = new HashSet<WireframeFace>();
				var processedFaceNeighbourhood = new HashSet<WireframeFace>();
				getSamePlaneNeighbourhood(covFace.Faces.First(), ref processedFaceNeighbourhood, ref faceNeighbourhood);
				if (faceNeighbourhood.Count > covFace.Faces.Count)
				{
					foreach (var otherCovFace in undividableCoveringFaces)
					{
						if (faceNeighbourhood.Contains(otherCovFace.Faces.First()))
							rotatedNeighbourCoveringFaces.Add(otherCovFace);
					}
					foreach (var rotCovFace in rotatedCoveringFaces)
					{
						if (faceNeighbourhood.Contains(rotCovFace.Faces.First()))
							otherNeighbourCoveringFaces.Add(rotCovFace);
					}
				}

				foreach (var neighbourCovFace in rotatedNeighbourCoveringFaces)
				{
					// This loop relies on assigning a face to covFace taking it out of
					// neighbourCovFace.Faces; each pass moves the current first face.
					while (neighbourCovFace.Faces.Count > 0)
					{
						neighbourCovFace.Faces.First().CoveringFace = covFace;
					}
					undividableCoveringFaces.Remove(neighbourCovFace);
					CoveringFaces.Remove(neighbourCovFace);
				}
				foreach (var neighbourCovFace in otherNeighbourCoveringFaces)
				{
					while (neighbourCovFace.Faces.Count > 0)
					{
						neighbourCovFace.Faces.First().CoveringFace = covFace;
					}
					rotatedCoveringFaces.Remove(neighbourCovFace);
					CoveringFaces.Remove(neighbourCovFace);
				}

				covFace.update();

				foreach (var cov in rotatedNeighbourCoveringFaces)
				{
					covFace.VerticalLockDimTree.addContainedTree(cov.VerticalLockDimTree);
					covFace.HorizontalLockDimTree.addContainedTree(cov.HorizontalLockDimTree);
				}
				foreach (var cov in otherNeighbourCoveringFaces)
				{
					covFace.VerticalLockDimTree.addContainedTree(cov.VerticalLockDimTree);
					covFace.HorizontalLockDimTree.addContainedTree(cov.HorizontalLockDimTree);
				}
			}
		}
		/// <summary>
		/// Makes coveringFace hold exactly faceNeighbourhood: faces outside it are detached, and
		/// every face in it is assigned.
		/// </summary>
		private void updateCoveringFaceFaces(HydroWireframeCoveringFace coveringFace, HashSet<WireframeFace> faceNeighbourhood)
		{
			List<HydroWireframeFace> factesToRemove = new List<HydroWireframeFace>();
			foreach (HydroWireframeFace oldFace in coveringFace.Faces)
			{
				if (!faceNeighbourhood.Contains(oldFace))
				{
					factesToRemove.Add(oldFace);
				}
			}
			foreach (HydroWireframeFace oldFace in factesToRemove)
			{
				oldFace.CoveringFace = null;
			}
			foreach (HydroWireframeFace newFace in faceNeighbourhood)
			{
				newFace.CoveringFace = coveringFace;
			}

		}
		/// <summary>
		/// Reuses the first covering face found among the same-plane neighbourhood, in the set's
		/// enumeration order, or creates and registers a new one. It then assigns every face in the
		/// neighbourhood to it and updates it.
		/// </summary>
		private void updateFaceNeighbourhoodCoveringFace(HydroWireframeFace face)
		{
			HashSet<WireframeFace> faceNeighbourhood = new HashSet<WireframeFace>();
			HashSet<WireframeFace> processedFaceNeighbourhood = new HashSet<WireframeFace>();
			getSamePlaneNeighbourhood(face, ref processedFaceNeighbourhood, ref faceNeighbourhood);

			HydroWireframeCoveringFace coveringFace = null;
			foreach (var f in faceNeighbourhood)
			{
				var hydroFace = f as HydroWireframeFace;
				if (hydroFace.CoveringFace != null)
				{
					coveringFace = hydroFace.CoveringFace;
					break;
				}
			}
            if(coveringFace == null)
            {
				coveringFace = new HydroWireframeCoveringFace();
				CoveringFaces.Add(coveringFace);
			}
			foreach (var f in faceNeighbourhood)
			{
				var hydroFace = f as HydroWireframeFace;
				if (hydroFace.CoveringFace != coveringFace)
				{
					hydroFace.CoveringFace = coveringFace;
				}
			}
			coveringFace.update();
		}

		public void GenCovPlanesFromCovFaces(WireframeGroup currentGroup = null)
		{
			// A null group starts the walk at RootGroup. Each group's covering planes are
			// invalidated, then each plane takes as InitialFaceId the stored ID of the covering
			// face of its first face, but only when that ID is non-empty. Subgroups follow
			// recursively. SaveCovPlanesIDsInCovFaces does the reverse copy.
			if (currentGroup == null)
			{
				GenCovPlanesFromCovFaces(RootGroup);
				return;
			}
			
			currentGroup.InvalidateCoveringPlanes();

            List<CoveringPlane> coveringPlanesToUpdate = currentGroup.CoveringPlanes.ToList();

			foreach (CoveringPlane coveringPlane in coveringPlanesToUpdate)
			{
				string coveringPlaneID = (coveringPlane.Faces[0] as HydroWireframeFace).CoveringFace.CoveringPlaneID;
                if (coveringPlaneID != "")
				{
					coveringPlane.InitialFaceId = coveringPlaneID;
				}
			}

			foreach (var subGroup in currentGroup.SubGroups)
			{
				GenCovPlanesFromCovFaces(subGroup);
			}

		}
		public void SaveCovPlanesIDsInCovFaces()
		{
			// Copies each covering plane's InitialFaceId into the covering face of the plane's
			// first face, iterating a copy of AllCoveringPlanes.
			foreach (CoveringPlane coveringPlane in new List<CoveringPlane>(AllCoveringPlanes))
			{
				var f = coveringPlane.Faces.FirstOrDefault() as HydroWireframeFace;
				f.CoveringFace.CoveringPlaneID = coveringPlane.InitialFaceId;
			}
		}

		/// <summary>
		/// Force all the covering plane existing to be destroyed and recreate after.
		/// Needed when covering plane id are not save in data structure but in covering face (which are structure
		/// on the UML but not in the code)
		/// </summary>
		public void ForceDropAllCoveringPlanes() 
		{
			// Drops the covering planes of root construction groups, then of every group on the
			// operation stack and all of their recursive subgroups; null entries are skipped.
			foreach (var constructGroup in RootConstructions)
            {
				constructGroup.ForceDropCoveringPlanes();
            }
			foreach(var group in mOperationGroups)
            {
				if(group != null)
                {
					group.ForceDropCoveringPlanes();
					foreach(var subgroup in group.SubGroupsRecursive)
                    {
						if(subgroup != null)
							subgroup.ForceDropCoveringPlanes();
                    }
                }
            }
		}
	}
}
