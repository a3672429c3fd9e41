using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;

namespace Welnevan.CustomGeometry
{
	/// <summary>
	/// Eine Auswahl von verschiedenen geometrischen Elementen eines Modells.
	/// </summary>
	public class CGSelection
	{
		/// <summary>
		/// Alle ausgewählten WireframeElements, unabhängig ob sie zu einem WireframeObject gehören oder nicht.
		/// </summary>
		public IEnumerable<WireframeElement> Elements
		{ get { return mElements; } }

		/// <summary>
		/// Holds loose elements only; elements belonging to a selected object are not duplicated
		/// here. Add rejects duplicates by throwing, so each element appears at most once.
		/// </summary>
		protected List<WireframeElement> mElements = new List<WireframeElement>();

		/// <summary>
		/// Alle ausgewählten WireframeObjects. ACHTUNG: die in ihnen enthaltenen Elemente sind in Elements nicht enthalten!
		/// </summary>
		public IEnumerable<WireframeObject> Objects
		{ get { return mObjects; } }

		/// <summary>
		/// Each object counts as one entry regardless of its size; Add throws on duplicates, so an
		/// object appears at most once.
		/// </summary>
		protected List<WireframeObject> mObjects = new List<WireframeObject>();

		/// <summary>
		/// Alle ausgewählten defomierbaren WireframeObjects. ACHTUNG: die in ihnen enthaltenen Elemente sind in Elements nicht enthalten!
		/// </summary>
		public IEnumerable<WireframeObject> ExplodableObjects
		{ get { return mObjects.Where<WireframeObject>( (WireframeObject wfo) => { return wfo.IsExplodable; } ); } }

		/// <summary>
		/// Liefert true zurück, wenn diese Auswahl leer ist.
		/// </summary>
		public bool IsEmpty
		{ get { return (mElements.Count == 0 && mObjects.Count == 0); } }

		/// <summary>
		/// Liefert alle ausgewählten Punkte.
		/// </summary>
		public List<WireframeVertex> Vertices
		{ get { return mElements.OfType<WireframeVertex>().ToList(); } }

		/// <summary>
		/// Liefert alle ausgewählten Kanten.
		/// </summary>
		public List<WireframeEdge> Edges
		{ get { return mElements.OfType<WireframeEdge>().ToList(); } }

		/// <summary>
		/// Liefert alle ausgewählten Flächen.
		/// </summary>
		public List<WireframeFace> Faces
		{ get { return mElements.OfType<WireframeFace>().ToList(); } }

		/// <summary>
		/// Liefert die Anzahl der ausgewählten Objekte. Sie zählen als 1 - egal wie viele Elemente das Objekt enthält!
		/// </summary>
		public int ObjectCount
		{ get { return mObjects.Count; } }

		/// <summary>
		/// Liefert die Anzahl der ausgewählten Elemente - unabhängig ob aus einem Objekt oder nicht.
		/// </summary>
		public int ElementCount
		{ get { return mElements.Count; } }

		/// <summary>
		/// Liefert die aktuelle Bounding Box dieser Auswahl.
		/// </summary>
		public AABB3 BoundingBox
		{
			get
			{
				// Element boxes and object local boxes are merged into one sequence, so an element
				// inside a selected object is covered only through its object's box.
				return AABB3.Union(

				mElements.Select<WireframeElement, AABB3>((WireframeElement element) => { return element.BoundingBox; }).
					Concat<AABB3>((mObjects.Select<WireframeObject, AABB3>((WireframeObject wfObject) => { return wfObject.LocalBoundingBox; })))
				);
			}
		}

		/// <summary>
		/// Liefert die lokale Bounding Box dieser Auswahl auf der Basis der Vertices. Edges/Faces werden ignoriert.
		/// </summary>
		public AABB3 VertexBoundingBox
		{
			// Unlike BoundingBox, this uses only vertex coordinates, so loose edges and faces add
			// nothing unless their vertices are selected too.
			get
			{
				var vertices = Vertices;

				List<AABB3> aabbsToUnion = new List<AABB3>();

				// A box is built from vertices only when at least one exists; with no vertices and
				// no objects, the list handed to Union is empty.
				if (vertices.Count>0)
				{ aabbsToUnion.Add(new AABB3(vertices.Select<WireframeVertex, Vect3>((WireframeVertex vx)=>{return vx.Coords;}))); }

				aabbsToUnion.AddRange(mObjects.Select<WireframeObject, AABB3>((WireframeObject wfObject) => { return wfObject.LocalVertexBoundingBox; }));

				return AABB3.Union(aabbsToUnion);
			}
		}

		/// <summary>
		/// Liefert den nächstgelegenen Knoten aus dieser Auswahl bezogen auf pPoint.
		/// </summary>
		/// <param name="pPoint">Der Referenzpunkt</param>
		/// <returns></returns>
		public WireframeVertex GetNearestVertex( Vect3 pPoint )
		{
			// Collects candidates from loose vertices, the ends of loose edges, and every vertex
			// and edge end of selected objects. A shared vertex can be added several times; that
			// only repeats a distance check.
			List<WireframeVertex> allVertices = new List<WireframeVertex>();
			allVertices.AddRange(Vertices);

			foreach (WireframeEdge edge in Edges)
			{
				allVertices.Add( edge.StartVertex );
				allVertices.Add( edge.EndVertex );
			}

			foreach (WireframeObject wfo in mObjects)
			{
				allVertices.AddRange( wfo.Verts );

				foreach (WireframeEdge edge in wfo.AllEdges)
				{
					allVertices.Add( edge.StartVertex );
					allVertices.Add( edge.EndVertex );
				}
			}

			// Stays null when nothing yields a vertex, such as an empty selection or one holding
			// only faces.
			WireframeVertex nearest = null;
			double minDistance = double.MaxValue;
			foreach( WireframeVertex vertex in allVertices )
			{
				double distance = Vect3.Distance( vertex.Coords, pPoint );
				// The strict comparison keeps the first vertex found at the minimum distance; a
				// later vertex at the same distance does not replace it.
				if ( distance < minDistance )
				{
					nearest = vertex;
					minDistance = distance;
				}
			}

			return nearest;
		}

		/// <summary>
		/// Liefert true, wenn diese Auswahl nur WireframeFaces enthält, die sämtlich HideModel == true sind. ACHTUNG: es werden die in Objects enthaltenen Elemente NICHT berücksichtigt!
		/// </summary>
		public bool ContainsOnlyHiddenFaces
		{
			get
			{
				//es dürfen keine Objekte vorhanden sein und es muss mindestens ein Element da sein
				if (this.mObjects.Count > 0 || this.mElements.Count == 0)
				{ return false; }

				//alle Elemente müssen Faces mit HideModel == true sein
				return this.mElements.All<WireframeElement>( (WireframeElement element) => { return (element is WireframeFace && (element as WireframeFace).IsHidden); } );
			}
		}

		/// <summary>
		/// Liefert true, wenn der einzige Inhalt der Auswahl das als Argument übergebene Element ist.
		/// </summary>
		/// <param name="pElement"></param>
		/// <returns></returns>
		public bool ContainsOnly( WireframeElement pElement )
		{
			// Element is compared by reference; any selected object makes this false even when the
			// element is the only loose one.
			return ( 1 == mElements.Count && 0 == mObjects.Count && mElements[0]==pElement );
		}

		/// <summary>
		/// Liefert true, wenn der einzige Inhalt der Auswahl das als Argument übergebene Objekt ist.
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		public bool ContainsOnly( WireframeObject pObject )
		{
			return ( 0 == mElements.Count && 1 == mObjects.Count && mObjects[0]==pObject);
		}

		/// <summary>
		/// Liefert true, wenn die Auswahl aus ausgewählten Kanten ein geschlossene Loop bildet. Die Methode bricht ab, sowie mindestens EIN Element (pro Iteration) nicht geschlossen ist. Die gesammelten geschlossenen Elemente werden in pResult zurückgeliefert.
		/// </summary>
		/// <param name="pResult"></param>
		/// <returns></returns>
		public bool ContainsAClosedChain( out List<WireframeEdge> pResult )
		{
			// Always assigned, even on the early false return, so callers can read it without a
			// null check.
			pResult = new List<WireframeEdge>();

			List<WireframeEdge> edges = mElements.OfType<WireframeEdge>().ToList();
			// A closed loop needs at least three edges, so fewer edges return false with pResult
			// empty.
			if (edges.Count < 3)
			{ return false; }

			// The walk starts from the first selected edge in selection order. Edges not reachable
			// from it keep the result from closing.
			pResult.Add( edges[0] ); //das erste Element
			edges.RemoveAt( 0 );

			while (true)
			{
				bool elemCont = false; //signalisiert, dass das Element erhalten bleiben soll

				// Takes the first remaining edge touching the chain's last edge, which could be
				// either end. At a branch only one path is followed, with no backtracking, so a
				// loop can be missed.
				foreach (var edge in edges)
				{
					if (edge.HasCommonVertex(pResult[pResult.Count - 1]))
					{
						elemCont = true;
						pResult.Add( edge );
						break;
					} //end if
				} //end foreach

				//prüfen, ob das letzte handled wurde (weil aus der scan-Liste entfernt)
				if (!elemCont)
				{ break; }

				//letztes entfernen
				edges.Remove( pResult[pResult.Count - 1] );
			}

			//jetzt prüfen, ob wir geschlossen haben:
			return (pResult.Count >= 3 && pResult[0].HasCommonVertex(pResult[pResult.Count - 1]));
		}

		/// <summary>
		/// Liefert true, wenn mindestens eine Fläche in Elements enthalten ist. Im zweiten Argument wird die erste Fläche zurückgeliefert.
		/// </summary>
		/// <param name="pFace"></param>
		/// <returns></returns>
		public bool ContainsASingleFace( out WireframeFace pFace )
		{
			pFace = null;

			foreach (var elem in mElements)
			{
				// Reassigned on every pass, so after a false return pFace is null because the last
				// cast failed.
				pFace = elem as WireframeFace;
				if (null != pFace)
				{ return true; }
			}
			return false;
		}

		/// <summary>
		/// Liefert true, wenn mindestens eines der WireframeObjects ein Polygon ist.
		/// </summary>
		/// <param name="pPoly"></param>
		/// <returns></returns>
		public bool ContainsAGroupedFace( out WireframePolygon pPoly )
		{
			pPoly = null;

			foreach (var obj in mObjects)
			{
				// Only top-level selected objects are checked; an object that is a
				// WireframePolygon counts as a grouped face.
				pPoly = obj as WireframePolygon;
				if (null != pPoly)
				{ return true; }
			}
			return false;
		}

		public CGSelection()
		{ }

		/// <summary>
		/// Entfernt alle Selektionen.
		/// </summary>
		public void ClearAll()
		{
			ClearElements();
			ClearObjects();
		}

		public void ClearElements()
		{
			this.mElements.Clear();
		}

		public void ClearObjects()
		{
			this.mObjects.Clear();
		}

		/// <summary>
		/// Liefert true, wenn das übergebene Element Teil dieser Auswahl ist. ACHTUNG: die in Objects enthaltenen Elemente werden NICHT berücksichtigt!
		/// </summary>
		/// <param name="pElement"></param>
		/// <returns></returns>
		public bool Contains( WireframeElement pElement )
		{
			return ( mElements.Contains( pElement ) );
		}

		/// <summary>
		/// Fügt das übergebene Element in diese Auswahl ein. ACHTUNG: die in Objects enthaltenen Elemente werden NICHT berücksichtigt!
		/// </summary>
		/// <param name="pElement"></param>
		public void Add( WireframeElement pElement )
		{
			if (this.mElements.Contains( pElement ))
			{ throw new CustomGeometryException( "Element is already selected." ); }

			mElements.Add( pElement );
		}

		/// <summary>
		/// Entfern das übergebene Element aus dieser Auswahl. ACHTUNG: die in Objects enthaltenen Elemente werden NICHT berücksichtigt!
		/// </summary>
		/// <param name="pElement"></param>
		public void Remove( WireframeElement pElement )
		{
			if (!this.mElements.Contains( pElement ))
			{ throw new CustomGeometryException( "Element is not selected." ); }

			mElements.Remove( pElement );
		}

		/// <summary>
		/// Liefert true, wenn das übergebene Objekt Teil dieser Auswahl ist.
		/// </summary>
		/// <param name="pObject"></param>
		/// <returns></returns>
		public bool Contains( WireframeObject pObject )
		{
			return ( mObjects.Contains( pObject ) );
		}

		/// <summary>
		/// Fügt das übergebene Objekt in diese Auswahl ein.
		/// </summary>
		/// <param name="pObject"></param>
		public void Add( WireframeObject pObject )
		{
			if (this.mObjects.Contains( pObject ))
			{ throw new CustomGeometryException( "Group is already selected." ); }

			mObjects.Add( pObject );
		}

		/// <summary>
		/// Entfern das übergebene Objekt aus dieser Auswahl.
		/// </summary>
		/// <param name="pObject"></param>
		public void Remove( WireframeObject pObject )
		{
			if (!this.mObjects.Contains( pObject ))
			{ throw new CustomGeometryException( "Object is not selected." ); }

			mObjects.Remove( pObject );
		}

		/// <summary>
		/// Liefert eine Kopie dieser Auswahl.
		/// </summary>
		/// <returns></returns>
		public CGSelection Copy()
		{
			// Shallow copy: the lists are new, but they hold the same element and object
			// instances, so later Add and Remove calls on either selection do not affect the
			// other.
			return new CGSelection
			{
				mElements = new List<WireframeElement>( mElements ),
				mObjects = new List<WireframeObject>( mObjects )
			};
		}
	}
}
