/*
 * Base view that keeps one scene object for its project element inside the shared wireframe world.
 * Create asks the subclass for the object through CreateObject, adds it to the world group and
 * maps it to its element in the context lookup. Delete removes both entries, and UpdateImpl
 * rebuilds the object by deleting and then creating it. Selection and visibility changes are
 * copied onto the current object.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.CustomGeometry
{
	public abstract class WireframeModelView : ProjectElementView
	{
		protected VisualObjectX<MatrixTransform3D> mObject;

		protected WireframeModelView( ProjectElement pElement )
			: base( pElement )
		{
		}

		protected abstract VisualObjectX<MatrixTransform3D> CreateObject();

		[Obsolete( "Use ViewType64 instead!" )]
		public override Enum Type
		{
			get
			{
				return WireframeViewType.VisualObject;
			}
		}

		protected override void Create()
		{
			mObject = CreateObject();
			WfViewContext.WireframeWorld.Add( mObject );
			// If the element is not a WireframeElement, the stored value is null. A Dictionary
			// lookup throws on a duplicate key, so Create should run only on a fresh view or after
			// Delete.
			WfViewContext.WireframeElementLookup.Add( mObject, ProjectElement as Wireframe.WireframeElement );
		}

		protected override void UpdateImpl()
		{
			Delete();
			Create();
		}

		protected override void Delete()
		{
			WfViewContext.WireframeWorld.Remove( mObject );
			WfViewContext.WireframeElementLookup.Remove( mObject );
		}

		protected override void OnSelectionChanged()
		{
			base.OnSelectionChanged();
			if( mObject != null )
			{
				mObject.Selected = IsSelected ?
									 VisualObjectSelectionState.Selected :
				                     VisualObjectSelectionState.Deselected;
			}
		}

		protected override void OnVisibilityChanged()
		{
			mObject.IsVisible = IsVisible;
		}

		public IWireframeViewContext WfViewContext
		{
			// The view context must implement IWireframeViewContext, or this cast throws.
			get { return (IWireframeViewContext)ViewContext; }
		}
	}
}
