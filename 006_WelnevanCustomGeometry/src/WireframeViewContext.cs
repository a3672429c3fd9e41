/*
 * Owns the world group and the node-to-element lookup that wireframe views add to and remove from.
 * On construction it registers the view factories for vertices, edges and faces.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Wireframe;
using System.Collections.Generic;

namespace Welnevan.CustomGeometry
{
	public class WireframeViewContext : BasicViewContext, IWireframeViewContext
	{
		protected VisualGroup mWorld;

		/// <summary>
		/// The key is supposed to be of type VisualObjectX&lt;MatrixTransform3D&gt;.
		/// But any VisualNode may serve as key.
		/// </summary>
		protected IDictionary<VisualNode, WireframeElement> mWireframeElementLookup;
		public VisualGroup WireframeWorld
		{
			get { return mWorld; }
			protected set { mWorld = value; }
		}

		public IDictionary<VisualNode, WireframeElement> WireframeElementLookup
		{
			get { return mWireframeElementLookup; }
			protected set { mWireframeElementLookup = value; }
		}

		/// <summary>
		/// Starts with a new, empty world group.
		/// </summary>
		public WireframeViewContext()
			: this( new VisualGroup() )
		{
		}

		public WireframeViewContext( VisualGroup pWorld )
		{
			// Both properties are set before RegisterViews because that method is virtual. An
			// override of it runs inside this constructor.
			WireframeElementLookup = new Dictionary<VisualNode, WireframeElement>();
			WireframeWorld = pWorld;
			RegisterViews();
		}

		protected virtual void RegisterViews()
		{
			ViewRegistry.Register
				( typeof( WireframeVertex ),
				new WireframeVertexView.Factory() );
			ViewRegistry.Register
				( typeof( WireframeEdge ),
				new WireframeEdgeView.Factory() );
			ViewRegistry.Register
				( typeof( WireframeFace ),
				new WireframeFaceView.Factory() );
			ViewRegistry.EndViewRegistration();
		}
	}
}
