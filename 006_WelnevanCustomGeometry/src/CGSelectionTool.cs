using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.Commands;

namespace Welnevan.CustomGeometry
{
	/// <summary>
	/// Extends element selection with whole objects: clicking or lassoing an element that belongs
	/// to an object selects or inverts the object instead of the element.
	/// </summary>
	public class CGSelectionTool : CGElementSelectionTool
	{
		public delegate void ObjectDelegate( WireframeObject pObject );
		public delegate void ObjectSelectionDelegate( WireframeObject pObject, bool pRefresh );

		public event ObjectSelectionDelegate ObjectSelected;
		public event ObjectSelectionDelegate ObjectDeselected;
		public event ObjectDelegate ObjectDeleted;

		public CGSelectionTool( bool pUpdateWorld, CGSelection pSelection, WireframeModel pModel, CustomGeometryManager pManager )
			: base( pUpdateWorld, pSelection, pModel, pManager )
		{
			// The handlers that set element highlight flags and refresh the view are attached only
			// when the world is updated, so with false, object selection changes only the
			// selection data.
			if (pUpdateWorld)
			{
				this.ObjectSelected += new ObjectSelectionDelegate( this.OnObjectSelected );
				this.ObjectDeselected += new ObjectSelectionDelegate( this.OnObjectDeselected );
			}
		}

		public CGSelectionTool( WireframeModel pModel, CustomGeometryManager pManager )
			: base( pModel, pManager )
		{
			this.ObjectSelected += new ObjectSelectionDelegate( this.OnObjectSelected );
			this.ObjectDeselected += new ObjectSelectionDelegate( this.OnObjectDeselected );
		}

		public override void Reset( CGSelection pSelection )
		{
			// The base call is expected to handle the elements; the objects are selected again
			// here so their elements are highlighted too.
			base.Reset( pSelection );

			//jetzt noch die Objekte selektieren
			foreach (var obj in pSelection.Objects)
			{ Select( obj, true ); }
		}

		/// <summary>
		/// PROTECTED: Virtual Methode, die die Deletion auslöst. Dieser Event sollte vom Handler des Tool angefeuert werden, wenn der Benutzer die Entsprechende Aktion ausgelöst hat.
		/// </summary>
		protected override void DeleteSelected()
		{
			//zuerst die WireframeElements löschen
			base.DeleteSelected();

			//jetzt die WireframeObjects löschen
			if (mSelection.ObjectCount > 0)
			{
				//Kopie der Selektion anlegen, da Deselektion beim Löschen des Objekts ausgelöst wird
				CGSelection selection = mSelection.Copy();

				//Objekte deselektieren (man weiß ja nie...)
				foreach (var wfObj in selection.Objects)
				{ Deselect( wfObj, false ); }
				
				//Löschen...
				mWireframe.Execute( new RemoveWireframeObjectsCommand( selection.Objects, this.Wireframe ) );

				//und Event feuern
				if (null != ObjectDeleted)
				{
					// Iterates the copy, since the live selection was already emptied of these
					// objects before removal.
					foreach (var wfObj in selection.Objects)
					{ ObjectDeleted( wfObj ); }
				}
			}
		}

		protected override bool IsSelected( WireframeElement pElement )
		{
			// An element counts as selected if it was picked directly or if its containing object
			// is selected.
			return (mSelection.Contains( pElement ) || (IsPartOfObject( pElement ) && mSelection.Contains( GetContainerObject( pElement ) )));
		}

		public void Select( WireframeObject pObject, bool pRefresh )
		{
			// Throws when the object is already selected, so callers toggling state should use
			// InvertSelection.
			mSelection.Add( pObject );
			if ( null != ObjectSelected )
			{ ObjectSelected( pObject, pRefresh ); }
		}

		public void Deselect( WireframeObject pObject, bool pRefresh )
		{
			// Throws when the object is not selected.
			mSelection.Remove( pObject );
			if ( null != ObjectDeselected )
			{ ObjectDeselected( pObject, pRefresh ); }
		}

		private void OnObjectSelected( WireframeObject pObject, bool pRefresh )
		{
			//alle Elemente des Objekts selektieren
			foreach (var elem in pObject.ElementsRecursive)
			{ elem.SetSelection( true, mManager.ViewFilter, true ); }

			//ggf. Control refreshen
			if (pRefresh)
			{
				// Scene changes are committed before Invalidate so the repaint shows the new
				// highlight state.
				this.Scene.CommitChanges(null);
				this.Control.Invalidate();
			}
		}

		private void OnObjectDeselected( WireframeObject pObject, bool pRefresh )
		{
			//alle Elemente des Objekts deselektieren
			foreach (var elem in pObject.ElementsRecursive)
			{ elem.SetSelection( false, mManager.ViewFilter, true ); }

			//ggf. Control refreshen
			if (pRefresh)
			{
				this.Scene.CommitChanges(null);
				this.Control.Invalidate();
			}
		}

		/// <summary>
		/// Wählt das übergebene Objekt an, wenn es nicht bereits angewählt ist.
		/// Ist es bereits angewählt, wird die Anwahl entfernt.
		/// </summary>
		/// <param name="pObject"></param>
		public void InvertSelection( WireframeObject pObject, bool pRefresh )
		{
			if (this.mSelection.Contains( pObject ))
			{
				this.Deselect( pObject, pRefresh );
			}
			else
			{
				this.Select( pObject, pRefresh );
			}
		}

		public override void SelectAll()
		{
			//alle Elemente auswählen, die nicht Bestandteil eines WireframeObjects sind
			mSelection.ClearAll();

			// Elements inside an object are skipped; they are covered by selecting their object,
			// which keeps Elements and Objects disjoint.
			foreach (var vert in this.mWireframe.Verts)
			{
				if (!IsPartOfObject( vert ))
				{ Select( vert, false ); }
			}
			foreach (var edge in this.mWireframe.AllEdges)
			{
				if (!IsPartOfObject( edge ))
				{ Select( edge, false ); }
			}
			foreach (var face in this.mWireframe.AllFaces)
			{
				if (!IsPartOfObject( face ))
				{ Select( face, false ); }
			}

			//Objekte auswählen
			foreach (var obj in mManager.Group.WfObjects)
			{ Select( obj, false ); }

			//und refreshen...
			this.Scene.CommitChanges( null );
			this.Control.Invalidate();
		}

		public override void DeselectAll()
		{
			//Elemente deselektieren
			foreach (var elem in new List<WireframeElement>(mSelection.Elements)) //wegen CollectionModifiedExceptions; das Array ist NUR zu diesem Zweck erzeugt worden!
			{ Deselect( elem, false ); }

			//Objekte deselektieren
			foreach (var obj in new List<WireframeObject>(mSelection.Objects)) //wegen CollectionModifiedExceptions; das Array ist NUR zu diesem Zweck erzeugt worden!
			{ Deselect( obj, false ); }

			//und refreshen...
			this.Scene.CommitChanges( null );
			this.Control.Invalidate();
		}

		#region Deferred Event Handling

		/// <summary>
		/// PROTECTED: Wird angefeuert, sobald auf ein Element einzeln geklickt wird.
		/// </summary>
		/// <param name="pElement"></param>
		protected override void HandleElementClick( WireframeElement pElement )
		{ 
			if (IsPartOfObject( pElement ))
			{
				if ( mSelection.IsEmpty )
				{					
					// With nothing selected, the object is selected whatever modifier is held.
					Select( GetContainerObject( pElement ), true );
				}
				else if (this.MultiSelectionKeyPressed)
				{
					InvertSelection( GetContainerObject( pElement ), true );
				}
				else
				{
					// A plain click replaces the whole selection with the clicked element's
					// object.
					DeselectAll();
					Select( GetContainerObject( pElement ), true );
				}
			}
			else
			{
				base.HandleElementClick( pElement );
			}

			// Commits again after the branch; handlers may already have committed, but the base
			// path may not have.
			this.Scene.CommitChanges( null );
			this.Control.Invalidate();
		}

		/// <summary>
		/// PROTECTED: Wird angefeuert, sobald gaaaanz viele Elemente mit Lasso ausgewählt werden.
		/// </summary>
		/// <param name="pElements"></param>
		protected override void HandleElementLasso( List<WireframeElement> pElements )
		{ 
			// Records objects already toggled in this lasso. Several lassoed elements can belong
			// to one object, and without this each would invert it again, which would cancel out
			// for an even count.
			List<WireframeGroup> foundObjects = new List<WireframeGroup>();

			foreach (var item in pElements)
			{
				if (IsPartOfObject( item ))
				{
					// Objects are toggled only when the object target flag is set; otherwise their
					// elements are ignored, not selected one by one.
					if ((mSelectionTarget & SelectionTargets.Object) != 0 && !foundObjects.Contains(GetContainerObject(item)))
					{
						InvertSelection( GetContainerObject( item ), false );
						foundObjects.Add(GetContainerObject(item));
					}
				}
				else
				{
					// Loose elements go to the per-element lasso handling overload.
					HandleElementLasso( item );
				}
			}

			this.Scene.CommitChanges( null );
			this.Control.Invalidate();
		}

		#endregion

		/// <summary>
		/// Überschridden Methode, die beim Klick auf den Restore-Button ausgelöst wird.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected override void OnRestore( object sender, EventArgs e )
		{
			// Nothing happens when there is no CG workplane.
			if (null != this.mManager.Workplane) //nur für CG-Workplanes gültig.
			{
				if (mSelection.ObjectCount > 0)
				{ this.mManager.Workplane.WorkPlane.Set( Vect3.UnitX, Vect3.UnitY, Vect3.UnitZ, Vect3.Zero ); } //Objekte haben immer ein globales KS!
				else
				{ base.OnRestore( sender, e ); }
			}
		}

	}
}
