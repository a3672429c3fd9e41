/*
 * Keeps a managed structure of wireframe and building-block chains next to the host framework
 * pointer, and moves it both ways. Loaders read a versioned host buffer, where version 0 holds an
 * XML string and later versions binary data, then relink element types and recompute the derived
 * state. SaveWireframeToAmadeus writes the structure back in a sizing pass and then a writing
 * pass. UpdateWireframeModelObject runs edge-alignment propagation, infill-alignment flooding and
 * the model update inside a pushed host variable scope. Grid indexing numbers sash vertices first
 * and classifies edges from those numbers, and wireframe and block events reach the scene updater
 * once SetWireframeDelegates has subscribed them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Serialization;
using Welnevan.Serialization.Attributes;
using Welnevan.Wireframe;
using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.MemoryBuffer;
using RenviRen.Structure;
using static RenviRen.Structure.BuildingBlocks;
using Framework3D.AmadeusInterface;
using Framework3D.Export;
using Framework3D.Geometry;
using Framework3D.Geometry.Blocks;
using Framework3D.Geometry.Numbering;
using Framework3D.VirtualDatabase.Dimensions;
using Framework3D.Tools.Serialization;
using PB009 = Framework3D.Geometry.Blocks.PB009;
using PB011 = Framework3D.Geometry.Blocks.PB011;
using PB015 = Framework3D.Geometry.Blocks.PB015;
using PB016 = Framework3D.Geometry.Blocks.PB016;

namespace Framework3D.VirtualDatabase
{
    [Serializable]
    public partial class Framework : IFramework
    {
        /// <summary>
        /// Edge type list read from the host in the pointer constructor. It stays null in the
        /// parameterless constructor, so loops over it such as UpdateTypeReferenceModelObject need
        /// a bound framework.
        /// </summary>
        [Skip]
        public EdgeTypeReferenceList edgeTypeReferences = null;

        /// <summary>
        /// Node type list, filled the same way as the edge list and null until a host framework is
        /// given.
        /// </summary>
        [Skip]
        public NodeTypeReferenceList nodeTypeReferences = null;
        /// <summary>
        /// Infill type list, filled the same way. Only entries flagged IsUsed are refreshed by
        /// UpdateTypeReferenceModelObject.
        /// </summary>
        [Skip]
        public InfillTypeReferenceList infillTypesReferences = null;
        /// <summary>
        /// Cast from the host's construction type. It drives IsInfillGrid, the null-id branch of
        /// GetGroups, the element analyses at load and the default infill alignment. It is zero
        /// when no host is given.
        /// </summary>
        [Skip]
        private BuildingTypeEnum mBuildingType = 0;

        public int CovringPlanesCount { get; set; } = 1;

        /// <summary>
        /// True only when the user configuration reports a client session and the top of the lock
        /// stack is set. On any other session it reads false whatever was pushed.
        /// </summary>
        public bool FrameLocked
        {
            get => HN_UserConfiguration.GetInstance().IsClient() && mFrameLocked;
        }

        /// <summary>
        /// Owns the wireframe and the block chains. The load methods replace it as a whole, after
        /// which SetWireframeDelegates has to subscribe to the new wireframe's and block
        /// collection's events again.
        /// </summary>
        public RenviRen.Structure.Structure structure;

        #region construtor and getter/setter
        #region constructor
        /// <summary>
        /// Order matters: the type lists must be read before the structure exists, and
        /// SetWireframeDelegates must run last because it subscribes to events of the new wireframe
        /// and block collection.
        /// </summary>
        /// <summary>
        /// A framework not bound to a host framework yet: an empty structure and no types.
        /// </summary>
        public Framework()
        {
            structure = new RenviRen.Structure.Structure(new HydroWireframeModel(null, null));
            // Subscribes to the new wireframe and block events so scene updates are forwarded.
            // Without this call no handler below would run.
            SetWireframeDelegates();
        }

        public Framework(FrameworkPtr acFramework)
        {
            cFramework = acFramework;
            // The host's construction-type integer is cast straight onto BuildingTypeEnum, with no
            // range check.
            mBuildingType = (BuildingTypeEnum)cFramework.ConstructionType;
            edgeTypeReferences = cFramework.EdgeTypes;
            nodeTypeReferences = cFramework.NodeTypes;
            infillTypesReferences = cFramework.InfillTypes;
            structure = new RenviRen.Structure.Structure(new HydroWireframeModel(null, null));
            SetWireframeDelegates();
        }
        #endregion constructor



        /// <summary>
        /// renvoie le pointeur C++ sur le framework
        /// </summary>
        public virtual FrameworkPtr CFramework
        {
            get
            {
                return cFramework;
            }
        }

        /// <summary>
        /// Returns the Wireframe of the current object.
        /// </summary>
        public HydroWireframeModel Wireframe
        {
            get
            {
                // The as cast yields null when the structure's wireframe is not a
                // HydroWireframeModel, and every member that dereferences Wireframe then fails.
                return structure.Wireframe as HydroWireframeModel;
            }
        }

        /// <summary>
        /// Renvoie la liste des typeReferences des types d'élément de menuiserie
        /// </summary>
        public EdgeTypeReferenceList EdgeTypes
        {
            get
            {
                return edgeTypeReferences;
            }
        }
        public NodeTypeReferenceList NodeTypes
        {
            get
            {
                return nodeTypeReferences;
            }
        }

        public InfillTypeReferenceList InfillTypes
        {
            get
            {
                return infillTypesReferences;
            }
        }

        public BuildingTypeEnum BuildingType
        {
            get
            {
                return mBuildingType;
            }
        }


        public RenviRen.Structure.Structure Structure
        {
            get
            {
                return structure;
            }

        }
        #endregion construtor and getter/setter

        #region protected method
        public virtual Matrix4x4 GetLocalCoordinateSystem(ObjectId faceId)
        {
            // Falls back to the identity matrix when no face has this id, so callers get world
            // coordinates rather than null.
            HydroWireframeFace face = GetFace(faceId);
            if (face != null)
            {
                return face.LocalCoordinateSystem;
            }
            return Matrix4x4.Identity;
        }

        private HydroWireframeFace GetFace(ObjectId FaceId)
        {
            // Linear scan over all faces comparing EditId. The first match is returned and null
            // when none matches.
            foreach (HydroWireframeFace face in Wireframe.AllFaces)
            {
                if (face.EditId.CompareTo(FaceId) == 0)
                {
                    return face;
                }
            }
            return null;
        }

        /// <summary>
        /// IsInfillGrid : detemine si le framework contient une grille de remplissage, seule méthode fiable.
        /// </summary>
        /// <returns></returns>
        public virtual bool IsInfillGrid()
        {
            return (BuildingType == BuildingTypeEnum.InfillGrid);
        }


        /// <summary>
        /// Extrait la collection des HydroWireframeSash appartenant à une face de remplissage.
        /// </summary>
        /// <param name="faceId"></param>
        /// <returns></returns>
        public List<WireframeGroup> GetGroups(ObjectId faceId)
        {
            // Null id outside an infill grid gives the root group's subgroups. Null id inside an
            // infill grid goes through the else branch and ends at the same root result. A
            // non-null id gives the infill-grid subgroups of the first matching face, or an empty
            // list.
            if (faceId.CompareTo(ObjectId.Null) == 0 && BuildingType != BuildingTypeEnum.InfillGrid)
            {
                return Wireframe.RootGroup.SubGroups.ToList();
            }
            else
            {
                // cas d'un remplissage spécifique, on recherche la bonne face et on retourne la grille de remplissage associée.
                if (faceId.CompareTo(ObjectId.Null) != 0)
                {
                    foreach (HydroWireframeFace face in Wireframe.AllFaces)
                    {
                        // A matching face whose infill grid is empty is passed over, so an id with
                        // no grid ends with the empty list below.
                        if (face.EditId.CompareTo(faceId) == 0 && !face.InfillGrid.IsEmpty)
                        {
                            return face.InfillGrid.SubGroups.ToList();
                        }
                    }
                }
                else
                {
                    return Wireframe.RootGroup.SubGroups.ToList();
                }
            }
            return new List<WireframeGroup>();
        }


        /// <summary>
        /// Gets the Indexed objects (vertices, edges, variables) of the structure.
        /// </summary>
        /// <param name="Groups"></param> 
        /// <returns></returns>
        void GetGridIndexedVertex(List<WireframeGroup> Groups, IndexedWireframeObjects IndexedWfObjects)
        {
            // Build collection of indexed vertices and indexed edges
            int iX = 1, iY = 1;     // current x and y indices
            // Counts the sashes processed and also serves as the 1-based suffix of the per-sash
            // variables, so the first sash writes NumFH1 and NumFV1.
            int nSashes = 0;        // number of sashes
            // Highest Y index found on any sash's corner 3. It starts at -1, so the first sash
            // always raises it.
            int IniYMax = -1;
            // numFH and numFV keep the largest per-sash counts and are published below as NumFH
            // and NumFV.
            int numFH = 0;
            int numFV = 0;
            // Groups that are not sashes are filtered out. OfType is lazy, so the second loop
            // below enumerates the filtered sequence again.
            IEnumerable<HydroWireframeSash> sashes = Groups.OfType<HydroWireframeSash>(); // liste filtrée des volets
            foreach (HydroWireframeSash sash in sashes)
            {
                nSashes++;
                int numFHloc = 0;
                int numFVloc = 0;
                // iX and iY are passed by ref and carried from one sash to the next, so any
                // advance made while numbering one sash is seen by the following one. numFHloc and
                // numFVloc receive that sash's own counts.
                var ds = sash.GetNumberedVerts(ref iX, ref iY, ref numFHloc, ref numFVloc);
                // Union compares whole key/value pairs, and the int[] values compare by reference.
                // A vertex returned by two sashes with different arrays therefore reaches
                // ToDictionary twice, which throws on the duplicate key.
                IndexedWfObjects.IndexedVertices = IndexedWfObjects.IndexedVertices.Union(ds).ToDictionary(k => k.Key, v => v.Value);
                // Reads the Y index of the sash's corner 3. A KeyNotFoundException results if that
                // corner was not numbered.
                IniYMax = Math.Max(IniYMax, ds[sash.CornerVertices[3]][1]);

                // Each sash adds its own pair of entries before the global maxima are updated.
                IndexedWfObjects.Variables.Add(new Tuple<String, int>("NumFH" + String.Format("{0}", nSashes), numFHloc));
                numFH = Math.Max(numFH, numFHloc);
                IndexedWfObjects.Variables.Add(new Tuple<String, int>("NumFV" + String.Format("{0}", nSashes), numFVloc));
                numFV = Math.Max(numFV, numFVloc);
            }

            // On positionne les vertex sur la ligne haute a la meme echelle que la ligne basse 
            foreach (HydroWireframeSash sash in sashes)
            {
                // Levels the top line: every top vertex and corners 3 and 2 of each sash keep
                // their X index but take the shared IniYMax as Y. For example, sashes whose tops
                // reached Y 3 and Y 5 both end with Y 5.
                foreach (IHydroWireframeVertex v in sash.TopVertices)
                {
                    IndexedWfObjects.IndexedVertices[v] =
                        new int[] { IndexedWfObjects.IndexedVertices[v][0], IniYMax };
                }
                IHydroWireframeVertex v1 = sash.CornerVertices[3];
                IndexedWfObjects.IndexedVertices[v1] = new int[] { IndexedWfObjects.IndexedVertices[v1][0], IniYMax };
                IHydroWireframeVertex v2 = sash.CornerVertices[2];
                IndexedWfObjects.IndexedVertices[v2] = new int[] { IndexedWfObjects.IndexedVertices[v2][0], IniYMax };
            }
            // Global variables: NumHS is the sash count, NumVS is always 1, and NumFH and NumFV
            // are the largest per-sash counts.
            IndexedWfObjects.Variables.Add(new Tuple<String, int>("NumHS", nSashes));
            IndexedWfObjects.Variables.Add(new Tuple<String, int>("NumVS", 1));
            IndexedWfObjects.Variables.Add(new Tuple<String, int>("NumFH", numFH));
            IndexedWfObjects.Variables.Add(new Tuple<String, int>("NumFV", numFV));
        }



        /// <summary>
        /// Builds a collection - of indexed edges - which is populated from the already found indexed vertices.
        /// </summary>
        /// <param name="IndexedWfObjects"></param>
        void GetGridIndexedEdges(IndexedWireframeObjects IndexedWfObjects)
        {
            // Nothing is classified without vertex indices, and GetGridIndexedObjects relies on
            // this early return when no sash was found.
            if (IndexedWfObjects.IndexedVertices.Count() == 0) return;
            // on itere sur toutes les vertices indexees
            foreach (KeyValuePair<IHydroWireframeVertex, int[]> indexedVertex in IndexedWfObjects.IndexedVertices)
            {
                // Holds each edge incident to the vertex with its counter-clockwise angle from the
                // local X axis, measured around the local Z axis.
                List<Tuple<HydroWireframeEdge, double>> allEdges = new List<Tuple<HydroWireframeEdge, double>>();
                // Calcul du repere normal a la vertex.

                HydroWireframeVertex hydroVertex = indexedVertex.Key as HydroWireframeVertex;
                // Builds a local frame from the vertex normal and position. Its inverse maps the
                // far endpoint of each edge into that frame.
                Matrix4x4 mxLocalCoordSystem = Utility.GetMatrixCoordinateSystemFromNormal(hydroVertex.Normal, hydroVertex.Coords);
                Matrix4x4 mxInvertedLocalCoordSystem = mxLocalCoordSystem.Inverse;
                // calcul des angles des edges dans le plan local.
                foreach (HydroWireframeEdge edge in hydroVertex.AllEdges)
                {
                    WireframeVertex v = edge.OppositeVertex(hydroVertex);
                    Vect3 v1 = mxInvertedLocalCoordSystem.HomogeneTransform(v.Coords);
                    // Dropping z projects the neighbour onto the local plane, so only its in-plane
                    // direction affects the angle.
                    v1.z = 0;
                    allEdges.Add(new Tuple<HydroWireframeEdge, double>(edge, Utility.EnclosingAngleCounterClockwise(Vect3.UnitX, v1, Vect3.UnitZ)));
                }

                // calcul edge de gauche et de bas extreme.

                double MaxCos = -1;
                // Both maxima start at -1, so the first edge that passes the 0.4999 threshold
                // always replaces them.
                double MaxSin = -1;
                Tuple<HydroWireframeEdge, double> xEdge = null;
                Tuple<HydroWireframeEdge, double> yEdge = null;
                foreach (Tuple<HydroWireframeEdge, double> it in allEdges)
                {
                    // xEdge is the edge with the largest cosine among those with cosine at least
                    // 0.4999, that is within about 60° of local +X; yEdge is the same test on the
                    // sine, about +Y. For example, an edge at 0 rad is xEdge, one at π/2 is yEdge,
                    // and one at π is neither.
                    if (Math.Cos(it.Item2) > MaxCos && Math.Cos(it.Item2) >= 0.4999)
                    {
                        MaxCos = Math.Cos(it.Item2);
                        xEdge = it;
                    }
                    if (Math.Sin(it.Item2) > MaxSin && Math.Sin(it.Item2) >= 0.4999)
                    {
                        MaxSin = Math.Sin(it.Item2);
                        yEdge = it;
                    }
                }
                // cas de la vertex aux croisements des 4 axes.
                // MaxSin > MaxCos -> on prend la dim vertical(yEdge), sinon horizontal(xEdge)
                if (xEdge == yEdge)
                {
                    // One edge wins both tests when its angle lies roughly between 30° and 60°. It
                    // is kept on the axis where it scores higher: at 40°, cos 0.77 is above sin
                    // 0.64, so it stays xEdge. When both are null, the else branch only clears an
                    // already null xEdge.
                    if (MaxSin < MaxCos)
                    {
                        yEdge = null;
                    }
                    else
                    {
                        xEdge = null;
                    }
                }

                // A classified edge is stored as {code, X index, Y index} of this vertex: 1 for
                // the horizontal edge, 0 for the vertical one, and 2 or 3 for the rest. Codes 0
                // and 1 are written unconditionally, so an edge reached again from its other
                // endpoint takes the later vertex's indices.
                int iIndexNodeX = (indexedVertex.Value)[0];
                int iIndexNodeY = (indexedVertex.Value)[1];
                // rendu horizontal
                if (xEdge != null)
                    IndexedWfObjects.IndexedEdges[xEdge.Item1] = new int[] { 1, iIndexNodeX, iIndexNodeY };
                // rendu vertical
                if (yEdge != null)
                    IndexedWfObjects.IndexedEdges[yEdge.Item1] = new int[] { 0, iIndexNodeX, iIndexNodeY };
                // on retire les deux edges qui ont deja leur "classe".
                allEdges.Remove(xEdge);
                // Removing a null tuple leaves the list unchanged, so these calls are harmless
                // when no edge was chosen for an axis.
                allEdges.Remove(yEdge);


                // Walks backwards so RemoveAt does not shift entries still to be visited. Edges
                // whose sine is below 0.0001 are dropped, which removes those along the local X
                // axis and all pointing into the lower half plane.
                for (int i = allEdges.Count() - 1; i >= 0; i--)
                {
                    if (Math.Sin(allEdges[i].Item2) < 0.0001)
                    {
                        allEdges.RemoveAt(i);
                    }
                }
                // cas des edges à angle nul, on les met en traverse haute, basse, left ou right, dans le cas générale, on s'en servira pas.
                foreach (Tuple<HydroWireframeEdge, double> it in allEdges)
                {
                    // Edges already coded from another vertex keep their code. Otherwise an angle
                    // strictly between 0 and π/2 gives 2 and anything else gives 3: for example
                    // 1.2 rad gives 2 and 2.0 rad gives 3.
                    if (!IndexedWfObjects.IndexedEdges.ContainsKey(it.Item1))
                    {
                        if (it.Item2 > 0 && it.Item2 - (Math.PI / 2) < 0)
                            IndexedWfObjects.IndexedEdges[it.Item1] = new int[] { 2, iIndexNodeX, iIndexNodeY };
                        else
                            IndexedWfObjects.IndexedEdges[it.Item1] = new int[] { 3, iIndexNodeX, iIndexNodeY };
                    }
                }
            }
        }

        #endregion protected method

        #region public method

        /// <summary>
        /// permet d'indiquer dans l'objet Edge si ils sont utilisé ou pas.
        /// </summary>
        public void CheckIsUsed()
        {
            // Delegates to the wireframe with all three current type lists. The single-list
            // overloads below check one kind only.
            Wireframe.CheckIsUsed(EdgeTypes, NodeTypes, InfillTypes);
        }
        public void CheckIsUsed(EdgeTypeReferenceList edgeTypes)
        {
            Wireframe.CheckIsUsed(edgeTypes);
        }
        public void CheckIsUsed(NodeTypeReferenceList nodeTypes)
        {
            Wireframe.CheckIsUsed(nodeTypes);
        }
        public void CheckIsUsed(InfillTypeReferenceList infillTypes)
        {
            Wireframe.CheckIsUsed(infillTypes);
        }

        /// <summary>
        /// permet d'indiquer dans l'objet Edge si ils sont utilisé ou pas.
        /// </summary>
        public void CheckIsInfillUsed()
        {
            // Checks infill usage by name. MakeValuesAll and the full load run it just before
            // UpdateTypeReferenceModelObject, which only refreshes infill types flagged IsUsed.
            Wireframe.CheckIsUsedByName(InfillTypes);
        }
        /// <summary>
        /// Gets the Indexed objects (vertices, edges, variables) of the structure.
        /// </summary>
        /// <returns></returns>
        public virtual IIndexedWireframeObjects GetGridIndexedObjects(ObjectId faceId)
        {
            // Order matters: edges are classified from the vertex indices the first call stores,
            // and an empty vertex map makes the second call return at once with no edges.
            List<WireframeGroup> Groups = GetGroups(faceId);
            IndexedWireframeObjects IndexedWfObjects = new IndexedWireframeObjects();

            GetGridIndexedVertex(Groups, IndexedWfObjects);
            GetGridIndexedEdges(IndexedWfObjects);
            return IndexedWfObjects;           
        }

        /// <summary>
        /// Gets the Indexed objects (vertices, edges, variables) of the structure.
        /// </summary>
        /// <returns></returns>
        public virtual IIndexedWireframeObjects GetIndexedObjects()
        {

            // Vertices get {1, x} and edges {16, 1, y}, with x and y counting from 1 across all
            // root subgroups in enumeration order. Two groups of three vertices give x values 1 to
            // 6, and a vertex shared by groups keeps its later number.
            int x = 1, y = 1; // current x and y indices
            IndexedWireframeObjects IndexedWfObjects = new IndexedWireframeObjects();

            // Build collection of indexed vertices and indexed edges
            foreach (WireframeGroup grp in Wireframe.RootGroup.SubGroups)
            {
                foreach (HydroWireframeVertex v in grp.Verts)
                    IndexedWfObjects.IndexedVertices[v] = new int[] { 1, x++ };

                foreach (HydroWireframeEdge e in grp.Edges)
                    IndexedWfObjects.IndexedEdges[e] = new int[] { 16, 1, y++ };

            }
            return IndexedWfObjects;
        }

        /// <summary>
        /// permet de numeroter les elements.
        /// </summary>
        public virtual IIndexedWireframeObjects NumberWireframeElements()
        {
            IndexedWireframeObjects indexedWfObjects;

            // Numbering runs in three passes over the covering-face grid. Each node numbers its
            // elements, then each grid edge sets its orientation, then MergeNumbering combines the
            // results before the indexed objects are read back for the wireframe.
            HydroWireframeCoveringFaceGrid grid = HydroWireframeCoveringFaceGridNode.GetCoveringFaceGrid(Wireframe);
            foreach (HydroWireframeCoveringFaceGridNode node in grid.Nodes)
            {
                node.NumberElements();
            }
            foreach (HydroWireframeCoveringFaceGridEdge gridEdge in grid.Edges)
            {
                gridEdge.SetOrientation();
            }
            grid.MergeNumbering();
            indexedWfObjects = (IndexedWireframeObjects)grid.GetIndexedObjects(Wireframe);
            // Edges are then coded by the same angle rule used for infill grids. Codes 0 and 1
            // overwrite any entry the grid produced, while codes 2 and 3 are only added for edges
            // the grid left out.
            GetGridIndexedEdges(indexedWfObjects);
            return indexedWfObjects;
        }

        /// <summary>
        /// renvoie la liste des Faces wireframe d'une face donnée.
        /// </summary>
        /// <param name="faceId"></param>
        /// <returns></returns>
        public virtual List<IHydroWireframeFace> GetFaces(ObjectId faceId)
        {
            List<IHydroWireframeFace> list = new List<IHydroWireframeFace>();
            // A null id gives the faces of every root subgroup. Otherwise it gives the faces of
            // every sash in the infill grid of the first matching face with a non-empty grid;
            // break stops at that face, and no match returns an empty list.
            if (faceId.CompareTo(ObjectId.Null) == 0)
            {
                foreach (WireframeGroup group in Wireframe.RootGroup.SubGroups)
                {
                    foreach (HydroWireframeFace face in group.AllFaces)
                    {
                        list.Add(face);
                    }
                }
            }
            else
            {
                // cas d'un remplissage spécifique, on recherche la bonne face et on retourne la grille de remplissage associée.
                foreach (HydroWireframeFace face in Wireframe.AllFaces)
                {
                    if (face.EditId.CompareTo(faceId) == 0 && !face.InfillGrid.IsEmpty)
                    {
                        foreach (HydroWireframeSash sash in face.InfillGrid.SubGroups)
                        {
                            foreach (HydroWireframeFace infFace in sash.AllFaces)
                            {
                                list.Add(infFace);
                            }
                        }
                        break;
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Copie les données du type d'élément stocké dans un buffer typeElementBuffer dans le type de nom sName.
        /// </summary>
        /// <param name="e"></param> Ehint_Edge_Type, Ehint_Node_Type, GEHINT_FF_TYPE
        /// <param name="sName"></param>
        public void CopyElementType(ElementTypeEnum e, String sName)
        {
            // Like the buffer and append methods that follow, this is a direct call to the shared
            // interface object with this instance's host pointer; nothing changes on the managed
            // side.
            InterfClass.amadeusInterface.CopyElementType(cFramework, e, sName);
        }

        /// <summary>
        /// Vérifie si le type spécifié a des input non vides.
        /// </summary>
        /// <param name="e"></param>
        /// <returns></returns>
        public bool IsElementTypeBufferEmpty(ElementTypeEnum e)
        {
            return InterfClass.amadeusInterface.IsElementTypeBufferEmpty(cFramework, e);
        }

        /// <summary>
        /// renvoie la dernière geometrie du pool de menuiserie
        /// </summary>
        /// <param name="e"></param>
        /// <param name="sName"></param>
        /// <param name="index"></param>
        public void AppendBufferElementType(ElementTypeEnum e, String sName, int index)
        {
            InterfClass.amadeusInterface.AppendBufferElementType(cFramework, e, sName, index);
        }

        public void AppendEdgeType(ExportEdgeType exportEdgeType)
        {
            InterfClass.amadeusInterface.AppendEdgeType(cFramework, exportEdgeType);
        }

        public void AppendInfillType(ExportInfillType exportInfillType)
        {
            InterfClass.amadeusInterface.AppendInfillType(cFramework, exportInfillType);
        }

        /// <summary>
        /// Saves the changes (ex: values of variables).
        /// </summary>
        public void SaveChanges()
        {
            // Order: the wireframe is serialized into the host framework buffer first, and only
            // then is the global save requested.
            this.SaveWireframeToAmadeus();
            Kernel.dotnet.Framework.InheritedInterface.SaveFrameworkChanges();
        }





        public virtual void FreeWireframeModelObjects()
        {
            // Releases the end types held by every edge, vertex and face in one sweep. The removal
            // handlers below do the same for a single element.
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                edge.EndEdgeType.Release();
            }
            foreach (HydroWireframeVertex node in Wireframe.Verts)
            {
                node.EndNodeType.Release();
            }
            foreach (HydroWireframeFace face in Wireframe.AllFaces)
            {
                face.EndInfillType.Release();
            }
        }


        public bool UpdateTypeReferenceModelObject(H_ErrorPtr E)
        {
            // Results are combined with &=, so every type is still updated after a failure. Each
            // type's errors are cleared, refreshed against the host and merged into E. Edge and
            // node types are always refreshed, but infill types only when flagged IsUsed.
            bool bResult = true;

            foreach (EdgeTypeReferencePtr edt in edgeTypeReferences)
            {
                edt.Errors.Clear();
                bResult &= edt.UpdateModelObject(cFramework, edt.Errors);
                E.Merge(edt.Errors);                
            }

            foreach (NodeTypeReferencePtr nodt in nodeTypeReferences)
            {
                nodt.Errors.Clear();
                bResult &= nodt.UpdateModelObject(cFramework, nodt.Errors);
                E.Merge(nodt.Errors);
            }

            foreach (InfillTypeReferencePtr infillType in infillTypesReferences)
            {
                if (infillType.IsUsed)
                {
                    infillType.Errors.Clear();
                    bResult &= infillType.UpdateModelObject(cFramework, infillType.Errors);
                    E.Merge(infillType.Errors);
                }

            }

            return bResult;
        }

        public static int FindIndex(HydroWireframeEdge edge, List<NormalizedEdge> normalizedEdges)
        {
            // Compares m_edge by reference and returns the position of the first match, or -1 when
            // the edge is not among the normalized edges.
            int index = 0;
            foreach (NormalizedEdge nEdge in normalizedEdges)
            {
                if (nEdge.m_edge == edge)
                {
                    return index;
                }
                index++;
            }
            return -1;
        }

        /// <summary>
        /// Copies this edge's right alignment to its right-hand neighbour at the end vertex; After
        /// means not set yet. An unset side of the neighbour takes the value, while a different set
        /// value adds an alignment-conflict error to both edges and returns false. A neighbour
        /// leaving this vertex receives it on its right side, any other on its left. When the
        /// neighbour's inner enclosing angle is within 0.01 of π, its other side receives it too.
        /// </summary>
        public bool PropagateRightWireframeEndPosition(HydroWireframeEdge edge, HydroWireframeEdge rightEdge)
        {
            bool res = true;
            bool bMessage = false;
            // Nothing is propagated while this edge's own right side is still unset.
            if (edge.AlignementR != PositionEnum.After)
            {
                if (rightEdge.OrientedStartVertex == edge.OrientedEndVertex)
                {
                    if (rightEdge.AlignementR == PositionEnum.After)
                    {
                        rightEdge.AlignementR = edge.AlignementR;
                        bMessage = true;
                    }
                    else if (rightEdge.AlignementR != edge.AlignementR)
                    {
                        Error error = new Error(Error.Value.eConflitContrainteAlignement);
                        rightEdge.Errors.Add(error);
                        edge.Errors.Add(error);
                        res = false;
                    }
                    // Nearly straight neighbour, with an angle about π: both of its sides follow
                    // this edge.
                    if (Utility.NearEqual(rightEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (rightEdge.AlignementL == PositionEnum.After)
                        {
                            rightEdge.AlignementL = edge.AlignementR;
                            bMessage = true;
                        }
                        else if (rightEdge.AlignementL != edge.AlignementR)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            rightEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
                else
                {
                    if (rightEdge.AlignementL == PositionEnum.After)
                    {
                        rightEdge.AlignementL = edge.AlignementR;
                        bMessage = true;
                    }
                    else
                    {
                        res = res && (rightEdge.AlignementL == edge.AlignementR);
                    }

                    if (Utility.NearEqual(rightEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (rightEdge.AlignementR == PositionEnum.After)
                        {
                            rightEdge.AlignementR = edge.AlignementR;
                            bMessage = true;
                        }
                        else if (rightEdge.AlignementR != edge.AlignementR)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            rightEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
            }
            // Recursion ends because only sides still After are written, and always with a set
            // value, so each side changes at most once. If a conflict has already made res false,
            // && skips the recursive step from the neighbour.
            if (bMessage)
            {
                res = res && PropagateEdgeAlignement(rightEdge);
            }
            return res;
        }

        /// <summary>
        /// Mirror of the right-end case for the edge's left side. A left-hand neighbour leaving
        /// this vertex receives the value on its left side and any other on its right, with the
        /// same near-π rule, conflict errors and recursion.
        /// </summary>
        public bool PropagateLeftWireframeEndPosition(HydroWireframeEdge edge, HydroWireframeEdge leftEdge)
        {
            bool res = true;
            bool bMessage = false;
            if (edge.AlignementL != PositionEnum.After)
            {
                if (leftEdge.OrientedStartVertex == edge.OrientedEndVertex)
                {
                    if (leftEdge.AlignementL == PositionEnum.After)
                    {
                        leftEdge.AlignementL = edge.AlignementL;
                        bMessage = true;
                    }
                    else if (leftEdge.AlignementL != edge.AlignementL)
                    {
                        Error error = new Error(Error.Value.eConflitContrainteAlignement);
                        leftEdge.Errors.Add(error);
                        edge.Errors.Add(error);
                        res = false;
                    }
                    if (Utility.NearEqual(leftEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (leftEdge.AlignementR == PositionEnum.After)
                        {
                            leftEdge.AlignementR = edge.AlignementL;
                            bMessage = true;
                        }
                        else if (leftEdge.AlignementR != edge.AlignementL)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            leftEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
                else
                {
                    if (leftEdge.AlignementR == PositionEnum.After)
                    {
                        leftEdge.AlignementR = edge.AlignementL;
                        bMessage = true;
                    }
                    else if (leftEdge.AlignementR != edge.AlignementL)
                    {
                        Error error = new Error(Error.Value.eConflitContrainteAlignement);
                        leftEdge.Errors.Add(error);
                        edge.Errors.Add(error);
                        res = false;
                    }
                    if (Utility.NearEqual(leftEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (leftEdge.AlignementL == PositionEnum.After)
                        {
                            leftEdge.AlignementL = edge.AlignementL;
                            bMessage = true;
                        }
                        else if (leftEdge.AlignementL != edge.AlignementL)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            leftEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
            }
            if (bMessage)
            {
                res = res && PropagateEdgeAlignement(leftEdge);
            }
            return res;
        }

        /// <summary>
        /// At the start vertex the source is the edge's left side. A right-hand neighbour that also
        /// starts here receives it on its right side and any other on its left; the near-π rule and
        /// recursion are as in the end case.
        /// </summary>
        public bool PropagateRightWireframeStartPosition(HydroWireframeEdge edge, HydroWireframeEdge rightEdge)
        {
            bool res = true;
            bool bMessage = false;
            if (edge.AlignementL != PositionEnum.After)
            {
                if (rightEdge.OrientedStartVertex == edge.OrientedStartVertex)
                {
                    if (rightEdge.AlignementR == PositionEnum.After)
                    {
                        rightEdge.AlignementR = edge.AlignementL;
                        bMessage = true;
                    }
                    else if (rightEdge.AlignementR != edge.AlignementL)
                    {
                        Error error = new Error(Error.Value.eConflitContrainteAlignement);
                        rightEdge.Errors.Add(error);
                        edge.Errors.Add(error);
                        res = false;
                    }
                    if (Utility.NearEqual(rightEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (rightEdge.AlignementL == PositionEnum.After)
                        {
                            rightEdge.AlignementL = edge.AlignementL;
                            bMessage = true;
                        }
                        else if (rightEdge.AlignementL != edge.AlignementL)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            rightEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
                else
                {
                    if (rightEdge.AlignementL == PositionEnum.After)
                    {
                        rightEdge.AlignementL = edge.AlignementL;
                        bMessage = true;
                    }
                    else if (rightEdge.AlignementL != edge.AlignementL)
                    {
                        Error error = new Error(Error.Value.eConflitContrainteAlignement);
                        rightEdge.Errors.Add(error);
                        edge.Errors.Add(error);
                        res = false;
                    }

                    if (Utility.NearEqual(rightEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (rightEdge.AlignementR == PositionEnum.After)
                        {
                            rightEdge.AlignementR = edge.AlignementL;
                            bMessage = true;
                        }
                        else if (rightEdge.AlignementR != edge.AlignementL)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            rightEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
            }
            if (bMessage)
            {
                res = res && PropagateEdgeAlignement(rightEdge);
            }
            return res;
        }

        /// <summary>
        /// Start-vertex case toward the left-hand neighbour, with the edge's right side as the
        /// source. A neighbour that also starts here receives it on its left side, any other on its
        /// right.
        /// </summary>
        public bool PropagateLeftWireframeStartPosition(HydroWireframeEdge edge, HydroWireframeEdge leftEdge)
        {
            bool res = true;
            bool bMessage = false;
            if (edge.AlignementR != PositionEnum.After)
            {
                if (leftEdge.OrientedStartVertex == edge.OrientedStartVertex)
                {
                    if (leftEdge.AlignementL == PositionEnum.After)
                    {
                        leftEdge.AlignementL = edge.AlignementR;
                        bMessage = true;
                    }
                    else if (leftEdge.AlignementL != edge.AlignementR)
                    {
                        Error error = new Error(Error.Value.eConflitContrainteAlignement);
                        leftEdge.Errors.Add(error);
                        edge.Errors.Add(error);
                        res = false;
                    }
                    if (Utility.NearEqual(leftEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (leftEdge.AlignementR == PositionEnum.After)
                        {
                            leftEdge.AlignementR = edge.AlignementR;
                            bMessage = true;
                        }
                        else if (leftEdge.AlignementR != edge.AlignementR)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            leftEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
                else
                {
                    if (leftEdge.AlignementR == PositionEnum.After)
                    {
                        leftEdge.AlignementR = edge.AlignementR;
                        bMessage = true;
                    }
                    else if (leftEdge.AlignementR != edge.AlignementR)
                    {
                        Error error = new Error(Error.Value.eConflitContrainteAlignement);
                        leftEdge.Errors.Add(error);
                        edge.Errors.Add(error);
                        res = false;
                    }
                    if (Utility.NearEqual(leftEdge.Category.InnerEnclosingAngle, Math.PI, 0.01))
                    {
                        if (leftEdge.AlignementL == PositionEnum.After)
                        {
                            leftEdge.AlignementL = edge.AlignementR;
                            bMessage = true;
                        }
                        else if (leftEdge.AlignementL != edge.AlignementR)
                        {
                            Error error = new Error(Error.Value.eConflitContrainteAlignement);
                            leftEdge.Errors.Add(error);
                            edge.Errors.Add(error);
                            res = false;
                        }
                    }
                }
            }
            if (bMessage)
            {
                res = res && PropagateEdgeAlignement(leftEdge);
            }
            return res;
        }

        /// <summary>
        /// Finds the edge's two neighbours in angular order around the vertex. The numberer lists
        /// the incident edges, projects them to 2D and reorders them; the next entry, wrapping to
        /// 0, is the right neighbour and the previous one, wrapping to the last, is the left. For
        /// example, with 4 edges and the edge at index 3, right is index 0 and left is index 2.
        /// </summary>
        public bool PropagateEndEdgeAlignement(HydroWireframeEdge edge, HydroWireframeVertex vertex)
        {
            bool res = true;
            StdNodeNumberer numberer = new StdNodeNumberer(vertex);

            List<NormalizedEdge> normalizedEdges = numberer.NormalizedEdges;
 
            numberer.Compute2DProjection(normalizedEdges);
            numberer.Reorder2DProjection(normalizedEdges);


            int index = FindIndex(edge, normalizedEdges);
            // Returns false with nothing changed when the edge is not among the vertex's
            // normalized edges.
            if (index < 0)
                return false;

            int prevInd = index + 1;
            if (prevInd >= normalizedEdges.Count)
            {
                prevInd = prevInd - normalizedEdges.Count;
            }

            HydroWireframeEdge rightEdge = normalizedEdges[prevInd].m_edge;
            res = PropagateRightWireframeEndPosition(edge, rightEdge);
            prevInd = index - 1;
            if (prevInd < 0)
            {
                prevInd = prevInd + normalizedEdges.Count;
            }
            HydroWireframeEdge leftEdge = normalizedEdges[prevInd].m_edge;
            res = PropagateLeftWireframeEndPosition(edge, leftEdge);
            return res;
        }

        /// <summary>
        /// Same neighbour lookup as the end case, but around the given start vertex and with the
        /// start-position rules.
        /// </summary>
        public bool PropagateStartEdgeAlignement(HydroWireframeEdge edge, HydroWireframeVertex vertex)
        {
            bool res = true;
            StdNodeNumberer numberer = new StdNodeNumberer(vertex);

            List<NormalizedEdge> normalizedEdges = numberer.NormalizedEdges;
 
            numberer.Compute2DProjection(normalizedEdges);
            numberer.Reorder2DProjection(normalizedEdges);

            int index = FindIndex(edge, normalizedEdges);
            if (index < 0)
                return false;

            int prevInd = index + 1;
            if (prevInd >= normalizedEdges.Count)
            {
                prevInd = prevInd - normalizedEdges.Count;
            }

            HydroWireframeEdge rightEdge = normalizedEdges[prevInd].m_edge;
            res = PropagateRightWireframeStartPosition(edge, rightEdge);
            prevInd = index - 1;
            if (prevInd < 0)
            {
                prevInd = prevInd + normalizedEdges.Count;
            }
            HydroWireframeEdge leftEdge = normalizedEdges[prevInd].m_edge;
            res = PropagateLeftWireframeStartPosition(edge, leftEdge);
            return res;
        }

        public bool PropagateEdgeAlignement(HydroWireframeEdge edge)
        {
            // The end vertex is processed first, and the start vertex only when the end pass
            // returned true, because && short-circuits.
            bool res = PropagateEndEdgeAlignement(edge, edge.OrientedEndVertex as HydroWireframeVertex);
            res = res && PropagateStartEdgeAlignement(edge, edge.OrientedStartVertex as HydroWireframeVertex);
            return res;
        }

        /// <summary>
        /// Runs in three passes. Every edge is first seeded from its type, then propagation starts
        /// from each edge with at least one set side, and finally any side still After becomes
        /// Before. Seeding all edges before propagating lets each propagation step see every typed
        /// value.
        /// </summary>
        public bool PropagateEdgeAlignement()
        {
            bool res = true;
            List<HydroWireframeEdge> edges = new List<HydroWireframeEdge>();
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                if (edge.EdgeType == null)
                {
                    // An untyped edge starts unset on both sides and can only receive values from
                    // typed neighbours.
                    edge.AlignementR = PositionEnum.After;
                    edge.AlignementL = PositionEnum.After;
                }
                else
                {
                    edge.AlignementR = edge.EdgeType.AlignementEdgeR;
                    edge.AlignementL = edge.EdgeType.AlignementEdgeL;
                }
                if (edge.AlignementR != PositionEnum.After || edge.AlignementL != PositionEnum.After)
                {
                    edges.Add(edge);
                }
            }

            foreach (HydroWireframeEdge edge in edges)
            {

                // The call is placed before && so every seed edge is propagated even after an
                // earlier one returned false.
                res = PropagateEdgeAlignement(edge) && res;
            }
            // Sides no propagation reached default to Before.
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                if (edge.AlignementR == PositionEnum.After)
                {
                    edge.AlignementR = PositionEnum.Before;
                }
                if (edge.AlignementL == PositionEnum.After)
                {
                    edge.AlignementL = PositionEnum.Before;
                }
            }
            return res;
        }

        /// <summary>
        /// Takes a snapshot of every edge's alignments, recomputes them all, and invalidates the
        /// model object only of edges whose left or right value changed. The SortedList keys rely
        /// on HydroWireframeEdge being comparable.
        /// </summary>
        public void UpdateEdgeAlignement()
        {
            SortedList<HydroWireframeEdge, PositionEnum> alignementR = new SortedList<HydroWireframeEdge, PositionEnum>();
            SortedList<HydroWireframeEdge, PositionEnum> alignementL = new SortedList<HydroWireframeEdge, PositionEnum>();
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                alignementR[edge] = edge.AlignementR;
                alignementL[edge] = edge.AlignementL;
                edge.AlignementR = PositionEnum.After;
                edge.AlignementL = PositionEnum.After;
            }

            PropagateEdgeAlignement();

            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                if (alignementR[edge] != edge.AlignementR || alignementL[edge] != edge.AlignementL)
                {
                    edge.InvalidateModelObject();
                }
            }
        }





        /// <summary>
        /// Clears the cutting-risk flag and every edge and face error list, then refreshes infill
        /// usage, the type model objects and the wireframe model object. All errors go into E.
        /// </summary>
        public void MakeValuesAll(bool bRefreshGeometrie, H_ErrorPtr E)
        {
            Wireframe.CuttingErrorRisk = false;
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                edge.Errors.Clear();
            }
            foreach (HydroWireframeFace face in Wireframe.AllFaces)
            {
                face.Errors.Clear();
            }

            CheckIsInfillUsed();

            UpdateTypeReferenceModelObject(E);
            UpdateWireframeModelObject(E);

        }

        /// <summary>
        /// Flood fill: faces already Center seed a work list. Each face taken from the list turns
        /// neighbours that share an edge to Center when they are still After and almost coplanar,
        /// with a normal dot product above 0.9999 (about 0.8°). Converted faces join the list, and
        /// since only After faces convert, each face is added at most once beyond the seeds.
        /// </summary>
        public void PropagateInfillAlignement()
        {
            List<HydroWireframeFace> faces = new List<HydroWireframeFace>();
            foreach (HydroWireframeFace face in Wireframe.AllFaces)
            {
                if (face.Alignement == PositionEnum.Center)
                {
                    faces.Add(face);
                }
            }
            while (faces.Count > 0)
            {
                HydroWireframeFace face = faces[0];
                faces.Remove(face);
                foreach (HydroWireframeEdge edge in face.AllEdges)
                {
                    foreach (HydroWireframeFace face2 in edge.AllFaces)
                    {
                        // The dot product is signed, so a neighbour whose normal points the
                        // opposite way is never converted.
                        if (face2 != face && face2.Alignement == PositionEnum.After && Vect3.Dot(face.Normal, face2.Normal) > 0.9999)
                        {
                            face2.Alignement = PositionEnum.Center;
                            faces.Add(face2);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each face first takes its alignment from its edges, then Center spreads over coplanar
        /// neighbours. Faces still After default to Center for curtain walls and to Before
        /// otherwise.
        /// </summary>
        public void CalculateInfillAlignement()
        {
            foreach (HydroWireframeFace face in Wireframe.AllFaces)
            {
                face.SetInfillAlignementFromEdges();
            }

            PropagateInfillAlignement();

            foreach (HydroWireframeFace face in Wireframe.AllFaces)
            {
                if (face.Alignement == PositionEnum.After)
                {
                    if (BuildingType == BuildingTypeEnum.CurtainWall)
                    {
                        face.Alignement = PositionEnum.Center;
                    }
                    else
                    {
                        face.Alignement = PositionEnum.Before;
                    }
                }
            }
        }

        /// <summary>
        /// Push and Pop must stay paired around the alignment and model updates. Edge alignment is
        /// computed before infill alignment, and CheckIsUsed runs after the pop.
        /// </summary>
        public bool UpdateWireframeModelObject(H_ErrorPtr E)
        {
            InterfClass.amadeusInterface.PushRootVariables1(CFramework);
            PropagateEdgeAlignement();
            CalculateInfillAlignement();     
            bool ok = Wireframe.UpdateModelObject(this, E);
            InterfClass.amadeusInterface.PopVariables1(CFramework);
            CheckIsUsed();
            return ok;
        }

        /// <summary>
        /// Reads only the first block of the first chain. Both heights stay 0 when there is no
        /// chain or that block is neither a hydro block nor a pergola. For a hydro block,
        /// ComputeShapeFromW is called before the shape reference heights are read.
        /// </summary>
        public virtual void GetFirstBlockEaveAndRidgeHeight(ref double eaveHeight, ref double ridgeHeight)
        {
            eaveHeight = 0;
            ridgeHeight = 0;
            if (structure.Blocks.ChainCount > 0)
            {
                IEnumerator<BuildingBlockChain> it = structure.Blocks.Chains.GetEnumerator();
                it.MoveNext();
                BuildingBlockChain chain = it.Current;
                IEnumerator<BuildingBlock> blockIt = chain.Blocks.GetEnumerator();
                blockIt.MoveNext();
                if (blockIt.Current as IHydroBlock != null)
                {
                    IHydroBlock hydroBlock = blockIt.Current as IHydroBlock;
                    hydroBlock.ComputeShapeFromW();
                    eaveHeight = hydroBlock.ShapeReference.EveHeight.D;
                    ridgeHeight = hydroBlock.ShapeReference.RidgeHeight.D;
                }
                else if (blockIt.Current as PergolaMain != null)
                {
                    PergolaMain pergola = blockIt.Current as PergolaMain;
                    eaveHeight = pergola.EveHeight;
                    ridgeHeight = pergola.RidgeHeight;
                }
            }
        }

        /// <summary>
        /// Matches with PointersAreEquals rather than reference equality and skips untyped
        /// elements. The node and infill overloads below follow the same rule.
        /// </summary>
        public List<HydroWireframeEdge> ListElement(EdgeTypeReferencePtr edgeType)
        {
            return new List<HydroWireframeEdge>(from HydroWireframeEdge edge in Wireframe.AllEdges
                                                where (edge.EdgeType != null && edge.EdgeType.PointersAreEquals(edgeType))
                                                select edge);
        }

        public List<HydroWireframeVertex> ListElement(NodeTypeReferencePtr nodeType)
        {
            return new List<HydroWireframeVertex>(from HydroWireframeVertex vertex in Wireframe.Verts
                                                  where (vertex.NodeType != null && vertex.NodeType.PointersAreEquals(nodeType))
                                                  select vertex);
        }

        public List<HydroWireframeFace> ListElement(InfillTypeReferencePtr infillType)
        {
            return new List<HydroWireframeFace>(from HydroWireframeFace face in Wireframe.AllFaces
                                                where face.InfillType != null && face.InfillType.PointersAreEquals(infillType)
                                                select face);
        }

        public void ReassignEdgeType(EdgeTypeReferencePtr type, List<HydroWireframeEdge> ElementList)
        {
            foreach (HydroWireframeEdge edge in ElementList)
            {
                edge.EdgeType = type;
            }
        }

        public void ReassignNodeType(NodeTypeReferencePtr type, List<HydroWireframeVertex> ElementList)
        {
            foreach (HydroWireframeVertex vertex in ElementList)
            {
                vertex.NodeType = type;
            }
        }

        /// <summary>
        /// Unlike the edge and node versions, each face also rebuilds its infill framework after
        /// its type changes.
        /// </summary>
        public void ReassignInfillType(InfillTypeReferencePtr type, List<HydroWireframeFace> faces)
        {
            foreach (HydroWireframeFace face in faces)
            {
                face.InfillType = type;
                face.UpdateInfillFramework();
            }

        }
        /// <summary>
        /// A type whose name starts with "---" means no type and clears the edge's type.
        /// </summary>
        public void ApplyEdgeType(EdgeTypeReferencePtr edt, List<WireframeEdge> EdgeList)
        {
            foreach (HydroWireframeEdge edge in EdgeList)
            {
                if (edt.Name.StartsWith("---"))
                {
                    edge.EdgeType = null;
                }
                else
                {
                    edge.EdgeType = edt;

                    // For a symmetrical type, left and right structural angles that do not add up
                    // to the total within 0.01 are both reset to half the total. For example, a
                    // total of 1.2 with 0.5 and 0.5 becomes 0.6 and 0.6.
                    if (edt.EdgeAngleType == EdgeAngleTypeEnum.eSymmetrical)
                    {
                        if (Math.Abs(edge.StructAngleL + edge.StructAngleR - edge.StructAngle) > 0.01)
                        {
                            edge.StructAngleR = (edge.StructAngle) / 2;
                            edge.StructAngleL = edge.StructAngleR;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same "---" rule as for edges: such a name clears the node type, and any other name
        /// assigns it.
        /// </summary>
        public void ApplyNodeType(NodeTypeReferencePtr nodeType, List<WireframeVertex> SelectedElementList)
        {

            foreach (HydroWireframeVertex oVertex in SelectedElementList)
            {
                if (nodeType.Name.StartsWith("---"))
                {
                    oVertex.NodeType = null;
                }
                else
                {
                    oVertex.NodeType = nodeType;
                }
            }

        }

        /// <summary>
        /// Same "---" rule. Each face rebuilds its infill framework whether its type was set or
        /// cleared.
        /// </summary>
        public void ApplyInfillType(InfillTypeReferencePtr infillType, List<WireframeFace> SelectedElementList)
        {
            foreach (HydroWireframeFace face in SelectedElementList)
            {
                if (infillType.Name.StartsWith("---"))
                {
                    face.InfillType = null;
                }
                else
                {
                    face.InfillType = infillType;
                }
                face.UpdateInfillFramework();
            }
        }

        /// <summary>
        /// Serializes the whole structure to an XML file. Any exception, including a failure to
        /// write, is caught and ignored.
        /// </summary>
        public void SaveWireframeToFile(String fileName)
        {
            try
            {
                // Create the serialization context
                SerializationContext serializationContext = new SerializationContext(null);

                serializationContext.Serialize(structure);
                serializationContext.Document.Save(fileName);
            }
            catch (System.Exception)
            {
            }
        }

        private bool Write(IHN_MemoryWriter buffer)
        {
            // write file version
            ushort nVersion = 1;
            buffer.writeByte((byte)nVersion, "verson");

            StructureSerializationUtility.Write(structure, buffer);

            return true;
        }

        /// <summary>
        /// Normalizes covering planes before writing. Their ids are saved into the covering faces,
        /// the planes are updated and then all dropped, the data structure is reorganized, and the
        /// planes are regenerated from the faces.
        /// </summary>
        public void SaveWireframeToAmadeus()
        {

            Wireframe.SaveCovPlanesIDsInCovFaces();
            Wireframe.RootGroup.ForceUpdateCoveringPlanes();
            Wireframe.ForceDropAllCoveringPlanes();

            ((Structure.Wireframe) as HydroWireframeModel).OrganizeDataStructure();
            Wireframe.GenCovPlanesFromCovFaces(null);
            // file version
            ushort nVersion = 1;
            // Two passes with the same writes: a sizer measures the byte count, then a buffer of
            // exactly that size is filled and handed to the host. Both passes must write the same
            // sequence.
            IHN_MemoryWriter mw = new HN_MemorySizer();
            mw.writeByte((byte)nVersion, "version");
            StructureSerializationUtility.Write(structure, mw);

            IHN_MemoryWriter buffer = new HN_MemoryBufferWriter(((mw as HN_MemorySizer).getSize()));
            buffer.writeByte((byte)nVersion, "version");
            StructureSerializationUtility.Write(structure, buffer);

            cFramework.SetWriter(buffer);

            double width = 0;
            double height = 0;

            // The rectangle-only data is reset before the rectangle test, so a frame that is no
            // longer a single rectangle does not keep values from an earlier save.
            cFramework.InfillTypeIndex = -1;
            cFramework.EdgeTypeIndexes = null;

            bool b = this.IsOneByOneRectangle();
            cFramework.IsOneByOneRectangle = b;
            if (b)
            {
                // Width and height stay 0 when the wireframe is 3D, since GetGlobalDimensions2D
                // only measures 2D frames.
                GetGlobalDimensions2D(ref width, ref height);
                cFramework.Width = width;
                cFramework.Height = height;
                // on rajoute pour rfa, les informations properitaires comme le type dinfill pour mettre à jour le model en fonction du type.
                cFramework.InfillTypeIndex = GetInfillTypeReferenceIndex();
                cFramework.EdgeTypeIndexes = GetEdgeTypeReferencesArround();
            }
            if (this.IsInfillGrid())
            {
                // The sash count is only written for infill grids.
                cFramework.SashNumber = Wireframe.RootSashes.Count();
            }
        }
        /// <summary>
        /// Reads an XML file, merges CG group elements into the root group and makes the result
        /// this framework's structure; exceptions are swallowed.
        /// </summary>
        public void LoadWireframeFromFile(String fileName)
        {
            try
            {
                // Read the XML data...
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(fileName);

                // Create the deserialization context
                IViewContext viewContext = Wireframe.ViewContext;

                HydroDeserializationContext deserializationContext = new HydroDeserializationContext(xmlDoc);
                deserializationContext.Debugger.TracingEnabled = true;
                Structure deserialisedStructure = deserializationContext.Deserialize<Structure>();
                if (deserialisedStructure != null)
                {
                    if (deserialisedStructure.Wireframe.CGGroup != null && !deserialisedStructure.Wireframe.CGGroup.IsEmpty)
                    {
                        // ToList takes a copy, so the loop does not enumerate the group's element
                        // list while each element's Group is reassigned to the root group.
                        foreach (WireframeElement elem in deserialisedStructure.Wireframe.CGGroup.Elements.ToList())
                        {
                            elem.Group = deserialisedStructure.Wireframe.RootGroup;
                        }
                        deserialisedStructure.Wireframe.RemoveGroup(deserialisedStructure.Wireframe.CGGroup);
                    }
                    structure = deserialisedStructure;
                    // The new structure has its own wireframe and block collection, so it needs a
                    // fresh subscription.
                    SetWireframeDelegates();
                }

            }
            catch (System.Exception)
            {
            }

        }
        /// <summary>
        /// Loads without an infill type, so UpdateSashProfiles reads the sash profiles from the
        /// host framework itself.
        /// </summary>
        public virtual bool LoadWireframeFromAmadeus(H_ErrorPtr E)
        {
            return LoadWireframeFromAmadeus(E, null);
        }

        /// <summary>
        /// Rewrites the host buffer in the binary format. Version 0 data is an XML string: an empty
        /// string returns false, and a failed deserialize falls back to an empty structure. Any
        /// later version is read as binary. After covering faces and planes are rebuilt, the data
        /// is written back as version 1 with the same sizing and writing passes; this instance's
        /// structure is not replaced.
        /// </summary>
        public virtual bool ExpandCompress()
        {
            Structure Sstructure = null;

            IHN_MemoryReader reader = cFramework.GetReader();
            if (reader != null)
            {
                // Rewinds the reader so the version byte is read from the start of the buffer.
                reader.reset();
                byte nVersion = reader.readByte();
                // The version is a byte, so this branch covers version 0 only, the XML form.
                if (nVersion < 1)
                {
                    String sStructXml = reader.readWideString();
                    if (!String.IsNullOrEmpty(sStructXml))
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(sStructXml);

                        // Create the deserialization context
                        HydroDeserializationContext deserializationContext = new HydroDeserializationContext(xmlDoc);
                        deserializationContext.Debugger.TracingEnabled = true;
                        try
                        {
                            Sstructure = deserializationContext.Deserialize<Structure>();
                        }
                        catch (System.Exception)
                        {
                            Sstructure = new Structure(new HydroWireframeModel(null, null));

                        }
                    }
                }
                else
                {
                    Sstructure = new Structure(new HydroWireframeModel(null, null));
                    StructureSerializationUtility.Read(Sstructure, reader);
                }

                if (Sstructure == null)
                {
                    return false;
                }
                ((Sstructure.Wireframe) as HydroWireframeModel).OrganizeDataStructure();
                ((Sstructure.Wireframe) as HydroWireframeModel).UpdateCoveringFaces();

                ((Sstructure.Wireframe) as HydroWireframeModel).GenCovPlanesFromCovFaces(null);
                ((Sstructure.Wireframe) as HydroWireframeModel).SaveCovPlanesIDsInCovFaces();

                //write version
                nVersion = 1;
                IHN_MemoryWriter mw = new HN_MemorySizer();
                mw.writeByte(nVersion, "version");
                StructureSerializationUtility.Write(Sstructure, mw);

                IHN_MemoryWriter buffer = new HN_MemoryBufferWriter(((mw as HN_MemorySizer).getSize()));
                buffer.writeByte(nVersion, "version");
                StructureSerializationUtility.Write(Sstructure, buffer);

                cFramework.SetWriter(buffer);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Replaces the structure with the one stored in the host buffer and rebuilds everything
        /// derived from it. It returns true when there is no reader or the XML string is null, and
        /// false only when a type or model update fails.
        /// </summary>
        public virtual bool LoadWireframeFromAmadeus(H_ErrorPtr E, InfillTypeReferencePtr infillType)
        {
            bool bResult = true;

            IHN_MemoryReader reader = cFramework.GetReader();

            if (reader != null)
            {
                // on vide tout le monde event et composants
                reader.reset();
                // The view context and scene updater are taken from the current wireframe before
                // the structure is replaced and are attached to the new one afterwards.
                IViewContext viewContext = Wireframe.ViewContext;
                Scene_Updater wireframeUpdater = Wireframe.Scene_Updater;
                Structure Sstructure = null;

                byte nVersion = reader.readByte();
                if (nVersion < 1)
                {
                    String sStructXml = reader.readWideString();
                    // There is no try block here, so malformed XML throws out of this method.
                    if (sStructXml != null)
                    {

                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(sStructXml);

                        // Create the deserialization context
                        HydroDeserializationContext deserializationContext = new HydroDeserializationContext(xmlDoc);
                        deserializationContext.Debugger.TracingEnabled = true;

                        Sstructure = deserializationContext.Deserialize<Structure>();
                    }
                }
                else
                {
                    Sstructure = new Structure(new HydroWireframeModel(null, null));
                    StructureSerializationUtility.Read(Sstructure, reader);
                }
                if (Sstructure != null)
                {
                    (Sstructure.Wireframe as HydroWireframeModel).OrganizeDataStructure();


                    structure = Sstructure;

                    (structure.Wireframe as HydroWireframeModel).Scene_Updater = wireframeUpdater;
                    Wireframe.ViewContext = viewContext;
                    structure.ViewContext = viewContext;
                    Wireframe.SceneGraphRoot.ViewContext = viewContext;

                    // The following steps keep this order: element analyses by building type, sash
                    // profiles, size from the host, infill usage, type updates, type linking,
                    // event subscription, block dimensions, reference edges, and finally the full
                    // model update with alignments.
                    Wireframe.PushOperationGroup(Wireframe.DefaultOperationGroup);
                    Wireframe.InitProjectElementData();
                    Framework3D.Geometry.EdgeClass.ModelAnalysis(Wireframe.RootEdges, BuildingType);
                    Framework3D.Geometry.NodeClass.ModelAnalysis(Wireframe.RootVerts, BuildingType);
                    Framework3D.Geometry.InfillClass.ModelAnalysis(Wireframe.RootFaces, BuildingType);

                    UpdateSashProfiles(infillType);
                    AdaptGlobalDimensions();
                    CheckIsInfillUsed();
                    bResult &= UpdateTypeReferenceModelObject(E);
                    Wireframe.LinkElementType(edgeTypeReferences, nodeTypeReferences, infillTypesReferences, true);
                    SetWireframeDelegates();
                    InitBlocksDimensions();
                    UpdateEdgeReference();
                    bResult &= UpdateWireframeModelObject(E);

                    foreach (HydroWireframeVertex vertex in Wireframe.Verts)
                    {
                        vertex.CheckNumbering();
                    }

                    // Covering planes are regenerated only for binary data; XML data skips this
                    // step.
                    if (nVersion >= 1)
                    {
                        Wireframe.GenCovPlanesFromCovFaces(null);
                    }
                }
            }
            return bResult;
        }

        /// <summary>
        /// A lighter load: it replaces the structure without restoring the view context, scene
        /// updater or event subscriptions and without any type or model update. It always returns
        /// true.
        /// </summary>
        public virtual bool LoadWireframeModelFromAmadeus(H_ErrorPtr E)
        {
            bool bResult = true;

            IHN_MemoryReader reader = cFramework.GetReader();

            if (reader != null)
            {
                Structure Sstructure = null;


                byte nVersion = reader.readByte();
                if (nVersion < 1)
                {

                    String sStructXml = reader.readWideString();
                    if (sStructXml != null)
                    {
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.LoadXml(sStructXml);

                        // Create the deserialization context
                        HydroDeserializationContext deserializationContext = new HydroDeserializationContext(xmlDoc);
                        deserializationContext.Debugger.TracingEnabled = true;

                        Sstructure = deserializationContext.Deserialize<Structure>();
                    }
                }
                else
                {
                    Sstructure = new Structure(new HydroWireframeModel(null, null));
                    StructureSerializationUtility.Read(Sstructure, reader);
                }
                if (Sstructure != null)
                {
                    (Sstructure.Wireframe as HydroWireframeModel).OrganizeDataStructure();
                    (Sstructure.Wireframe as HydroWireframeModel).GenCovPlanesFromCovFaces(null);
                    structure = Sstructure;
                }
            }
            return bResult;
        }


        /// <summary>
        /// Reloads the stored wireframe and links the types with false as the last argument, where
        /// the full load passes true. It then rebuilds each root face's infill framework with
        /// ForceEqualSash set and writes the result back to the host.
        /// </summary>
        public bool ActualizeInfillFrameworks(H_ErrorPtr E)
        {

            if (LoadWireframeModelFromAmadeus(E))
            {

                Wireframe.LinkElementType(edgeTypeReferences, nodeTypeReferences, infillTypesReferences, false);
                List<WireframeFace> allFaces = Wireframe.RootFaces.ToList();
                foreach (HydroWireframeFace face in allFaces)
                {
                    face.UpdateInfillFramework();
                    face.ForceEqualSash = true;
                }
                SaveWireframeToAmadeus();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The host's width and height take precedence. Each positive host value that differs
        /// exactly from the measured 2D size resizes the rectangle, and covering faces are
        /// refreshed once at the end. For example, a 1000×800 frame with host 1200×0 gets width
        /// 1200 and keeps height 800.
        /// </summary>
        private void AdaptGlobalDimensions()
        {
            if (IsOneByOneRectangle())
            {
                bool bresize = false;
                double Width = 0;
                double Height = 0;
                GetGlobalDimensions2D(ref Width, ref Height);
                if (cFramework.Width != Width && cFramework.Width > 0)
                {
                    SetGlobalWidth2D(cFramework.Width);
                    bresize = true;
                }

                if (cFramework.Height != Height && cFramework.Height > 0)
                {
                    SetGlobalHeight2D(cFramework.Height);
                    bresize = true;
                }
                if (bresize)
                {
                    Wireframe.UpdateAllCoveringFaces();
                }
            }

        }

        /// <summary>
        /// Sashes are numbered from 1 in RootSashes order and read the keys SASH_n_LEFT, RIGHT, TOP
        /// and BOTTOM, from the infill type's end type when present and otherwise from the host
        /// framework. A profile that stays null leaves the edge type name as it was, and edges of
        /// other classes are untouched. For example, a bottom glazing edge of the second sash takes
        /// SASH_2_BOTTOM.
        /// </summary>
        internal void UpdateSashProfiles(InfillTypeReferencePtr infillType)
        {
            int iSash = 1;
            foreach (HydroWireframeSash sash in Wireframe.RootSashes)
            {
                String leftProfile = null, rightProfile = null, topProfile = null, bottomProfile = null;
                if (infillType != null && infillType.EndType != null)
                {
                    infillType.EndType.Gets("SASH_" + iSash + "_LEFT", ref leftProfile);
                    infillType.EndType.Gets("SASH_" + iSash + "_RIGHT", ref rightProfile);
                    infillType.EndType.Gets("SASH_" + iSash + "_TOP", ref topProfile);
                    infillType.EndType.Gets("SASH_" + iSash + "_BOTTOM", ref bottomProfile);
                }
                else
                {
                    CFramework.Gets("SASH_" + iSash + "_LEFT", ref leftProfile);
                    CFramework.Gets("SASH_" + iSash + "_RIGHT", ref rightProfile);
                    CFramework.Gets("SASH_" + iSash + "_TOP", ref topProfile);
                    CFramework.Gets("SASH_" + iSash + "_BOTTOM", ref bottomProfile);
                }
                foreach (HydroWireframeEdge edge in sash.AllEdges)
                {
                    switch (edge.EdgeClass)
                    {
                        case EdgeClassEnum.eGlazB:
                            if (bottomProfile != null)
                                edge.EdgeTypeName = bottomProfile;
                            break;

                        case EdgeClassEnum.eGlazT:
                            if (topProfile != null)
                                edge.EdgeTypeName = topProfile;
                            break;
                        case EdgeClassEnum.eGlazL:
                            if (leftProfile != null)
                                edge.EdgeTypeName = leftProfile;
                            break;
                        case EdgeClassEnum.eGlazR:
                            if (rightProfile != null)
                                edge.EdgeTypeName = rightProfile;
                            break;
                    }

                }
                iSash++;
            }
        }
        #endregion public method

        #region delegate method
        /// <summary>
        /// Each call adds another subscription. Calling it twice on the same wireframe would run
        /// every handler twice, so it is called once for each new structure.
        /// </summary>
        public void SetWireframeDelegates()
        {
            Wireframe.VertexAdded += new HydroWireframeModel.VertexDelegate(OnVertexAdded);
            Wireframe.VertexChanged += new HydroWireframeModel.VertexDelegate(OnVertexChanged);
            Wireframe.VertexRemoved += new HydroWireframeModel.VertexDelegate(OnVertexRemoved);
            Wireframe.EdgeAdded += new HydroWireframeModel.EdgeDelegate(OnEdgeAdded);
            Wireframe.EdgeChanged += new HydroWireframeModel.EdgeDelegate(OnEdgeChanged);
            Wireframe.EdgeRemoved += new HydroWireframeModel.EdgeDelegate(OnEdgeRemoved);
            Wireframe.FaceAdded += new HydroWireframeModel.FaceDelegate(OnFaceAdded);
            Wireframe.FaceChanged += new HydroWireframeModel.FaceDelegate(OnFaceChanged);
            Wireframe.FaceRemoved += new HydroWireframeModel.FaceDelegate(OnFaceRemoved);
            Wireframe.OperationEnded += new HydroWireframeModel.WireframeDelegate(OnOperationEnded);
            Wireframe.ObjectMoved += new HydroWireframeModel.ObjectMoveDelegate(OnObjectMoved);

            Structure.Blocks.BuildingBlockAdded += new BuildingBlockDelegate(OnBuildingBlockAdded);
            Structure.Blocks.BuildingBlockChainAdded += new BuildingBlockChainDelegate(OnBuildingBlockChainAdded);
            Structure.Blocks.BuildingBlockChainChanged += new BuildingBlockChainDelegate(OnBuildingBlockChainChanged);
            Structure.Blocks.BuildingBlockChainRemoved += new BuildingBlockChainDelegate(OnBuildingBlockChainRemoved);
            Structure.Blocks.BuildingBlockDeselected += new BuildingBlockDelegate(OnBuildingBlockDeselected);
            Structure.Blocks.BuildingBlockRemoved += new BuildingBlockDelegate(OnBuildingBlockRemoved);
            Structure.Blocks.BuildingBlockSelected += new BuildingBlockDelegate(OnBuildingBlockSelected);
        }
        private void OnBuildingBlockChainAdded(BuildingBlockChain chain, BuildingBlockWireframeModel model)
        {
            // Like the other forwarding handlers, it does nothing while the wireframe has no scene
            // updater.
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnBuildingBlockChainAdded(chain, model);
            }
        }
        private void OnBuildingBlockChainChanged(BuildingBlockChain chain, BuildingBlockWireframeModel model)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnBuildingBlockChainChanged(chain, model);
            }
        }
        private void OnBuildingBlockChainRemoved(BuildingBlockChain chain, BuildingBlockWireframeModel model)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnBuildingBlockChainRemoved(chain, model);
            }
        }
        private void OnBuildingBlockAdded(BuildingBlock block)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnBuildingBlockAdded(block);
            }
        }
        private void OnBuildingBlockDeselected(BuildingBlock block)
        {

        }
        private void OnBuildingBlockRemoved(BuildingBlock block)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnBuildingBlockRemoved(block);
            }
        }
        private void OnBuildingBlockSelected(BuildingBlock block)
        {

        }

        private void OnVertexAdded(WireframeVertex vertex)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnVertexAdded(vertex);
            }
        }
        private void OnVertexChanged(WireframeVertex vertex)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnVertexChanged(vertex);
            }
        }
        private void OnVertexRemoved(WireframeVertex pVertex)
        {
            // Non-hydro vertices are ignored entirely. A hydro vertex releases its end node type
            // before the scene is notified, even when there is no scene updater.
            if (pVertex is HydroWireframeVertex)
            {
                HydroWireframeVertex vertex = pVertex as HydroWireframeVertex;
                vertex.EndNodeType.Release();
                if (Wireframe.Scene_Updater != null)
                {
                    Wireframe.Scene_Updater.OnVertexRemoved(vertex);
                }
            }
        }
        private void OnEdgeAdded(WireframeEdge edge)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnEdgeAdded(edge);
            }
        }
        private void OnEdgeChanged(WireframeEdge edge)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnEdgeChanged(edge);
            }
        }

        private void OnEdgeRemoved(WireframeEdge pEdge)
        {
            if (pEdge is HydroWireframeEdge)
            {
                HydroWireframeEdge edge = pEdge as HydroWireframeEdge;
                // Removing an edge also releases its end type and unlinks it from both oriented
                // end vertices before the scene is notified.
                edge.EndEdgeType.Release();
                HydroWireframeVertex vertex = edge.OrientedStartVertex as HydroWireframeVertex;
                vertex.Unlink(edge);
                vertex = edge.OrientedEndVertex as HydroWireframeVertex;
                vertex.Unlink(edge);
                if (Wireframe.Scene_Updater != null)
                {
                    Wireframe.Scene_Updater.OnEdgeRemoved(edge);
                }
            }
        }

        private void OnFaceAdded(WireframeFace face)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnFaceAdded(face);
            }
        }
        private void OnFaceChanged(WireframeFace face)
        {
            if (Wireframe.Scene_Updater != null)
            {
                Wireframe.Scene_Updater.OnFaceChanged(face);
            }
        }
        private void OnFaceRemoved(WireframeFace pFace)
        {
            if (pFace is HydroWireframeFace)
            {
                HydroWireframeFace face = pFace as HydroWireframeFace;
                // The face's infill type is released before the scene is notified.
                face.EndInfillType.Release();
                if (Wireframe.Scene_Updater != null)
                {
                    Wireframe.Scene_Updater.OnFaceRemoved(face);
                }
            }
        }
        private void OnOperationEnded()
        {

        }

        /// <summary>
        /// Invalidates the graph elements of every hydro edge, face and vertex of the moved object;
        /// elements of other kinds are skipped.
        /// </summary>
        private void OnObjectMoved(WireframeObject pObject)
        {
            foreach (WireframeEdge pEdge in pObject.AllEdges)
            {
                if (pEdge is HydroWireframeEdge)
                {
                    HydroWireframeEdge edge = (HydroWireframeEdge)pEdge;
                    edge.InvalidateGraphElement();
                }
            }

            foreach (WireframeFace pFace in pObject.AllFaces)
            {
                if (pFace is HydroWireframeFace)
                {
                    HydroWireframeFace face = (HydroWireframeFace)pFace;
                    face.InvalidateGraphElement();
                }
            }

            foreach (WireframeVertex pVertex in pObject.Verts)
            {
                if (pVertex is HydroWireframeVertex)
                {
                    HydroWireframeVertex vertex = (HydroWireframeVertex)pVertex;
                    vertex.InvalidateGraphElement();
                }
            }
        }


        #endregion delegate method

        #region selection technical element of wireframe
        public void SetEdgeClassEnumList(EdgeTypeReferencePtr edgeType, List<EdgeClassEnum> classes)
        {
            InheritedInterface.SetEdgeClassEnumList(cFramework, edgeType.Name, classes);
        }
        /// <summary>
        /// Looks the classes up by type name in the given list and returns a new list on each call.
        /// </summary>
        public List<EdgeClassEnum> GetEdgeClassEnumList(EdgeTypeReferenceList edgeTypeList, EdgeTypeReferencePtr edgeType)
        {
            List<EdgeClassEnum> classes = new List<EdgeClassEnum>();
            InheritedInterface.GetEdgeClassEnumList(edgeTypeList, edgeType.Name, classes);
            return classes;
        }

        public List<NodeClassEnum> GetNodeClassEnumList(NodeTypeReferenceList nodeTypeList, NodeTypeReferencePtr nodeType)
        {
            List<NodeClassEnum> classes = new List<NodeClassEnum>();
            InheritedInterface.GetNodeClassEnumList(nodeTypeList, nodeType.Name, classes);
            return classes;
        }

        public List<InfillClassEnum> GetInfillClassEnumList(InfillTypeReferenceList infillTypeList,
            InfillTypeReferencePtr InfillType)
        {
            List<InfillClassEnum> classes = new List<InfillClassEnum>();
            InheritedInterface.GetInfillClassEnumList(infillTypeList, InfillType.Name, classes);
            return classes;
        }

        /// <summary>
        /// Builds a map from class to type in which the first type in list order that claims a
        /// class wins. Each edge whose class is in the map then gets that type and is invalidated,
        /// and edges with an unclaimed class keep their type.
        /// </summary>
        public void ApplyEdgeTypeFromEdgeClass(IEnumerable<WireframeEdge> Edges,
                                               EdgeTypeReferenceList edgeTypeList,
                                               bool bOnlyUndefined = false)
        {
            Dictionary<EdgeClassEnum, EdgeTypeReferencePtr> mapEdgeClass =
                new Dictionary<EdgeClassEnum, EdgeTypeReferencePtr>();
            foreach (EdgeTypeReferencePtr edt in edgeTypeList)
            {
                List<EdgeClassEnum> classes = GetEdgeClassEnumList(edgeTypeList, edt);
                foreach (EdgeClassEnum ec in classes)
                {
                    if (!mapEdgeClass.ContainsKey(ec))
                    {
                        mapEdgeClass.Add(ec, edt);
                    }
                }
            }

            foreach (HydroWireframeEdge edge in Edges.ToList())
            {
                // With bOnlyUndefined, only edges whose type name is exactly "---" are touched.
                if (!bOnlyUndefined || edge.EdgeTypeName == "---")
                {
                    if (mapEdgeClass.ContainsKey(edge.EdgeClass))
                    {
                        edge.EdgeType = mapEdgeClass[edge.EdgeClass];
                        edge.InvalidateModelObject();
                    }
                }
            }

        }

        /// <summary>
        /// Searches from the last type backwards, so here the last type claiming the class wins,
        /// unlike the first-wins map in ApplyEdgeTypeFromEdgeClass. It returns "---" when no type
        /// claims the class.
        /// </summary>
        public String GetEdgeTypeFromEdgeClass(EdgeClassEnum EdgeClass)
        {
            for (int i = EdgeTypes.Count - 1; i >= 0; i--)
            {
                EdgeTypeReferencePtr edt = cFramework.EdgeTypes[i];

                List<EdgeClassEnum> classes = GetEdgeClassEnumList(cFramework.EdgeTypes, edt);
                foreach (EdgeClassEnum ec in classes)
                {
                    if (ec == EdgeClass)
                    {
                        return edt.Name;
                    }
                }
            }
            return "---";
        }

        /// <summary>
        /// Same first-wins class map and "---" filter as for edges, but vertices are not
        /// invalidated after their type is set.
        /// </summary>
        public void ApplyNodeTypeFromNodeClass(IEnumerable<WireframeVertex> Nodes,
                                               NodeTypeReferenceList nodeTypeList,
                                               bool bOnlyUndefined = false)
        {
            Dictionary<NodeClassEnum, NodeTypeReferencePtr> mapNodeClass = new Dictionary<NodeClassEnum, NodeTypeReferencePtr>();
            foreach (NodeTypeReferencePtr nodt in nodeTypeList)
            {
                List<NodeClassEnum> classes = GetNodeClassEnumList(nodeTypeList, nodt);
                foreach (NodeClassEnum nc in classes)
                {
                    if (!mapNodeClass.ContainsKey(nc))
                    {
                        mapNodeClass.Add(nc, nodt);
                    }
                }
            }

            foreach (HydroWireframeVertex vertex in Nodes.ToList())
            {
                if (!bOnlyUndefined || vertex.NodeTypeName == "---")
                {
                    if (mapNodeClass.ContainsKey(vertex.NodeClass))
                    {
                        vertex.NodeType = mapNodeClass[vertex.NodeClass];
                    }
                }
            }

        }

        /// <summary>
        /// The map keys come from this framework's InfillTypes, while the classes are looked up in
        /// infillTypeList. A mapped type has its model object refreshed against the host before it
        /// is assigned, and the face then rebuilds its infill framework.
        /// </summary>
        public void ApplyInfillTypeFromInfillClass(IEnumerable<WireframeFace> Faces,
                                                   InfillTypeReferenceList infillTypeList,
                                                   bool bOnlyUndefined = false)
        {
            Dictionary<InfillClassEnum, InfillTypeReferencePtr> mapInfillClass =
                new Dictionary<InfillClassEnum, InfillTypeReferencePtr>();
            foreach (InfillTypeReferencePtr infillType in InfillTypes)
            {
                List<InfillClassEnum> classes = GetInfillClassEnumList(infillTypeList, infillType);
                foreach (InfillClassEnum ic in classes)
                {
                    if (!mapInfillClass.ContainsKey(ic))
                    {
                        mapInfillClass.Add(ic, infillType);
                    }
                }
            }

            foreach (HydroWireframeFace face in Faces.ToList())
            {
                if (!bOnlyUndefined || face.InfillTypeName == "---")
                {
                    if (mapInfillClass.ContainsKey(face.InfillClass))
                    {
                        // Errors from this refresh stay on the type and are not merged anywhere.
                        if (mapInfillClass[face.InfillClass] != null)
                        {
                            mapInfillClass[face.InfillClass].UpdateModelObject(cFramework,
                                mapInfillClass[face.InfillClass].Errors);
                        }
                        face.InfillType = mapInfillClass[face.InfillClass];
                        face.UpdateInfillFramework();


                    }
                }
            }
        }
        #endregion selection technical element of wireframe

        /// <summary>
        /// Recursively removes every child named "_removedGroups" at any depth. Matches are
        /// collected first because ChildNodes is a live list and removing nodes while enumerating
        /// it would disturb the iteration.
        /// </summary>
        public void RemoveTruc(XmlNode root)
        {
            List<XmlNode> childToRemove = new List<XmlNode>();
            foreach (XmlNode child in root.ChildNodes)
            {
                if (child.Name == "_removedGroups")
                {
                    childToRemove.Add(child);
                }
            }
            foreach (XmlNode child in childToRemove)
            {
                root.RemoveChild(child);
            }
            foreach (XmlNode child in root.ChildNodes)
            {
                RemoveTruc(child);

            }
        }

        /// <summary>
        /// Strips the "_removedGroups" nodes from the document in place, then hands the document to
        /// an importer bound to this framework.
        /// </summary>
        public bool ImportFromVeranda2(XmlDocument xmlDoc)
        {
            RemoveTruc(xmlDoc);
            RenviRenImport import = new RenviRenImport();
            import.Framework3D = this;
            return import.import(xmlDoc);
        }

        /// <summary>
        /// First switches every block dimension to the non-floor mode, a change that persists. Then
        /// it reports only the first hydro block that yields values, appending one entry to each
        /// list with StrapN from the wireframe, and returns. The lists stay unchanged when no block
        /// yields values.
        /// </summary>
        public virtual void GetTiranVariables(List<double> strapLength, List<double> strapH1, List<double> strapH2, List<double> strapN)
        {
            UpdateDimensionsMode(false);
            foreach (BuildingBlockChain chain in structure.Blocks.Chains)
            {
                foreach (BuildingBlock block in chain.Blocks)
                {
                    IHydroBlock hydroBlock = block as IHydroBlock;
                    if (hydroBlock != null)
                    {
                        double length = 0;
                        double h1 = 0, h2 = 0;
                        if (hydroBlock.GetTiranVariables(out length, out h1, out h2))
                        {
                            strapLength.Add(length);
                            strapH1.Add(h1);
                            strapH2.Add(h2);
                            strapN.Add(Wireframe.StrapN);
                            return;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Length and width are the larger and smaller extents of the XY bounding box of all
        /// vertices: x from 0 to 12 and y from 0 to 8 give length 12 and width 8. Eave height is
        /// the start z of gutter or plant-bed-G edges and ridge height the start z of ridge-like
        /// edges, with the last edge visited winning.
        /// </summary>
        public virtual void GetWireframeDimensionVariables(ref double length, ref double width,
            ref double eaveHeight, ref double ridgeHeight)
        {
            double x1 = double.MinValue;
            double y1 = double.MinValue;
            double x0 = double.MaxValue;
            double y0 = double.MaxValue;
            eaveHeight = 0;
            ridgeHeight = 0;
            foreach (HydroWireframeVertex vertex in Wireframe.Verts)
            {
                x1 = Math.Max(x1, vertex.Coords.x);
                x0 = Math.Min(x0, vertex.Coords.x);
                y1 = Math.Max(y1, vertex.Coords.y);
                y0 = Math.Min(y0, vertex.Coords.y);
            }
            length = Math.Max(x1 - x0, y1 - y0);
            width = Math.Min(x1 - x0, y1 - y0);
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                if (edge.EdgeClass == EdgeClassEnum.eGutter ||
                    edge.EdgeClass == EdgeClassEnum.ePlantBedG)
                {
                    eaveHeight = edge.StartVertex.Coords.z;
                }
                else if (edge.EdgeClass == EdgeClassEnum.eSymmetricRidge ||
                    edge.EdgeClass == EdgeClassEnum.eRidge ||
                    edge.EdgeClass == EdgeClassEnum.ePlantBedR)
                {
                    ridgeHeight = edge.StartVertex.Coords.z;
                }
            }
            // With no ridge edge, or one whose start z is 0, ridge height falls back to the eave
            // height.
            if (ridgeHeight == 0)
            {
                ridgeHeight = eaveHeight;
            }
        }

        /// <summary>
        /// When floorDimensions is set the Dale pair is used, and the Toiture pair otherwise. Each
        /// value is OR'ed with the block's cotation subtype and written to the left and right of
        /// every dimension of every hydro block.
        /// </summary>
        public void UpdateDimensionsMode(bool floorDimensions)
        {
            foreach (BuildingBlockChain chain in structure.Blocks.Chains)
            {
                foreach (BuildingBlock block in chain.Blocks)
                {
                    IHydroBlock hydroBlock = block as IHydroBlock;
                    if (hydroBlock != null)
                    {
                        Dictionary<ObjectParameter, BlockDimension> blockDimensions = hydroBlock.BlockDimensions;
                        foreach (KeyValuePair<ObjectParameter, BlockDimension> it in blockDimensions)
                        {
                            if (floorDimensions)
                            {
                                it.Value.Left = eBlockDimentionCotationType.LDale | hydroBlock.getCotationSubType();
                                it.Value.Right = eBlockDimentionCotationType.RDale | hydroBlock.getCotationSubType();
                            }
                            else
                            {
                                it.Value.Left = eBlockDimentionCotationType.LToiture | hydroBlock.getCotationSubType();
                                it.Value.Right = eBlockDimentionCotationType.RToiture | hydroBlock.getCotationSubType();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Asks every hydro block in every chain to initialize its dimensions; other blocks are
        /// skipped.
        /// </summary>
        public void InitBlocksDimensions()
        {
            foreach (BuildingBlockChain chain in structure.Blocks.Chains)
            {
                foreach (BuildingBlock block in chain.Blocks)
                {
                    IHydroBlock hydroBlock = block as IHydroBlock;
                    if (hydroBlock != null)
                    {
                        hydroBlock.InitDimensions();
                    }
                }
            }
        }

        /// <summary>
        /// Shape references of all chains are refreshed first. The reference gutter and ridges are
        /// then chosen only among edges not in a block and stored on the wireframe; a class with no
        /// candidate stores null.
        /// </summary>
        public void UpdateEdgeReference()
        {
            foreach (BuildingBlockChain chain in structure.Blocks.Chains)
            {
                BlockUpdater.UpdateShapeReference(chain);
            }
            List<HydroWireframeEdge> hydroEdges = new List<HydroWireframeEdge>();
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                if (!edge.IsInBlock)
                {
                    hydroEdges.Add(edge);
                }
            }

            HydroWireframeEdge gutter = null;
            HydroWireframeEdge ridge = null;
            HydroWireframeEdge symmetricRidge = null;
            GetBestEdgeRidgeReference(ref gutter, ref ridge, ref symmetricRidge, hydroEdges);
            Wireframe.edgeGutterReference = gutter;
            Wireframe.edgeRidgeReference = ridge;
            Wireframe.edgeRidgeSymetricalReference = symmetricRidge;
        }

        /// <summary>
        /// The gutter is the edge with the smallest structural angle, and the ridge and symmetric
        /// ridge are those with the largest. Ties keep the first edge seen: gutters at 0.3 and 0.1
        /// rad pick 0.1. Every element must be a HydroWireframeEdge, because the as cast gives null
        /// otherwise.
        /// </summary>
        public void GetBestEdgeRidgeReference(ref HydroWireframeEdge gutter, ref HydroWireframeEdge ridge,
            ref HydroWireframeEdge symmetricRidge, IEnumerable<WireframeEdge> edges)
        {
            gutter = null;
            ridge = null;
            symmetricRidge = null;
            double minGutterAngle = Math.PI * 2;
            double maxRidgeAngle = 0;
            double maxSymmetricRidgeAngle = 0;
            foreach (WireframeEdge hydroEdge in edges)
            {
                HydroWireframeEdge edge = hydroEdge as HydroWireframeEdge;

                switch (edge.EdgeClass)
                {
                    case EdgeClassEnum.eGutter:
                        if (gutter == null || edge.StructAngle < minGutterAngle)
                        {
                            gutter = edge;
                            minGutterAngle = edge.StructAngle;
                        }
                        break;
                    case EdgeClassEnum.eRidge:
                        if (ridge == null || edge.StructAngle > maxRidgeAngle)
                        {
                            ridge = edge;
                            maxRidgeAngle = edge.StructAngle;
                        }
                        break;
                    case EdgeClassEnum.eSymmetricRidge:
                        if (symmetricRidge == null || edge.StructAngle > maxSymmetricRidgeAngle)
                        {
                            symmetricRidge = edge;
                            maxSymmetricRidgeAngle = edge.StructAngle;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// True as soon as any chain holds a block of one of the four listed types.
        /// </summary>
        public bool HasStrap()
        {
            foreach (BuildingBlockChain chain in structure.Blocks.Chains)
            {
                foreach (BuildingBlock block in chain.Blocks)
                {
                    if (block is PB009 || block is PB011 || block is PB015 || block is PB016)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Recupère les types des objets du framework
        /// </summary>
        /// <returns>Tuple liste de string et ObjecId</returns>
        public List<Tuple<String, ObjectId, int>> GetObjectsIds()
        {
            // Kind code 0 marks edges, 1 vertices and 2 faces, and the type name is "---" when
            // untyped. Edge types are read from the valid resource, vertex and face types from the
            // element itself, and every id comes from the resource.
            List<Tuple<String, ObjectId, int>> listTuple = new List<Tuple<string, ObjectId, int>>();
            foreach (HydroWireframeEdge edge in Wireframe.AllEdges)
            {
                HydroWireframeEdgeResource resource = edge.ValidResource as HydroWireframeEdgeResource;
                String sType = "---";
                if (resource.EdgeType != null)
                    sType = resource.EdgeType.Name;

                   
                listTuple.Add(new Tuple<string, ObjectId, int>(sType, resource.EditId, 0));
            }

            foreach (HydroWireframeVertex vertex in Wireframe.Verts)
            {
                HydroWireframeVertexResource resource = vertex.ValidResource as HydroWireframeVertexResource;
                String sType = "---";
                if (vertex.NodeType != null)
                    sType = vertex.NodeType.Name;

                listTuple.Add(new Tuple<string, ObjectId, int>(sType, resource.EditId, 1));
            }

            foreach (HydroWireframeFace face in Wireframe.AllFaces)
            {
                HydroWireframeFaceResource resource = face.ValidResource as HydroWireframeFaceResource;
                String sType = "---";

                if (face.InfillType != null)
                    sType = face.InfillType.Name;

                listTuple.Add(new Tuple<string, ObjectId, int>(sType, resource.EditId, 2));
            }
            return listTuple;
        }


        /// <summary>
        /// numerotation, sert aussi pour les exports texte.
        /// </summary>
        /// <returns></returns>
        public virtual DimensionInfo GenerateDimensions()
        {
            // Delegates to the dimension generator for the current wireframe.
            return ConstructionDimensionInfoGenerator.generate(Wireframe);
        }

        /// <summary>
        /// mFrameLocked always mirrors the top of the stack, so FrameLocked reports the last pushed
        /// value.
        /// </summary>
        public void FrameLockedPush(bool value)
        {
            mFrameLockedStack.Push(value);
            mFrameLocked = value;
        }

        public void FrameLockedPop()
        {
            // Popping an empty stack is skipped. Afterwards the flag takes the new top, or false
            // when the stack is empty; for example, push true, push false, pop gives true.
            if (mFrameLockedStack.Count() > 0)
                mFrameLockedStack.Pop();
            if (mFrameLockedStack.Count() > 0)
                mFrameLocked = mFrameLockedStack.Peek();
            else
                mFrameLocked = false;
        }
        public void FrameLockedClear()
        {
            // Drops all pushed values at once and unlocks, whatever the nesting depth.
            mFrameLockedStack.Clear();
            mFrameLocked = false;
        }
    }
}
