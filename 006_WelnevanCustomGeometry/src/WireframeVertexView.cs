/*
 * Draws a wireframe vertex as a sphere of size Radius and detail Resultion, moved to the vertex's
 * Coords. The nested Factory casts each element it gets to WireframeVertex, so it must be
 * registered only for that type. A vertex whose Group is a WireframeObject is drawn blue and any
 * other vertex gray. Both kinds get the same reddish colour when selected.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Primitives;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.CustomGeometry
{
	public class WireframeVertexView : WireframeModelView
	{
		private const int _magicConstant = 5;

		public class Factory : IViewFactory
		{
			public ProjectElementView CreateView( ProjectElement element )
			{
				return new WireframeVertexView( (Wireframe.WireframeVertex)element );
			}
		}

		public WireframeVertexView( Wireframe.WireframeVertex pVertex ) : base( pVertex ) { }

		/// <summary>
		/// These settings are static, so a change applies to the spheres that every vertex view
		/// builds afterwards. Spheres that already exist keep their size until they are rebuilt.
		/// </summary>
		public static double Radius = 40;
		public static int Resultion = 12;
		private Wireframe.WireframeVertex _vertex
		{
			get
			{
				return (Wireframe.WireframeVertex)ProjectElement;
			}
		}

		protected override VisualObjectX<MatrixTransform3D> CreateObject()
		{

			VisualMaterial Normal = Materials.Default;
			VisualMaterial Selected = Materials.Default;
			if( _vertex.Group != null && _vertex.Group is Wireframe.WireframeObject )
			{
				// With the constant at 5, the blue channel goes from 140/255 ≈ 0.55 to about 2.75,
				// which is above 1.
				Normal.DiffuseColor = new Vect3F( 0, 0, 140 / 255.0 ) * _magicConstant;
				Selected.DiffuseColor = (Vect3F)( new Vect3( 140 / 255.0, 0, 1 / 255.0 ) * _magicConstant );
			}
			else
			{
				Normal.DiffuseColor = new Vect3F( 0.3f );
				Selected.DiffuseColor = new Vect3F( 140 / 255.0, 0, 1 / 255.0 ) * _magicConstant;
			}

			var mObject = new VisualObjectX<MatrixTransform3D>( false );

			mObject.Add( new Sphere( Radius, Resultion, Normal ) );
			mObject.Transform.Value = Matrix4x4.CreateTranslation( _vertex.Coords );
			mObject.SelectedMaterial = Selected;

			mObject.ParticipatesInEdgeDetection = false;
			return mObject;
		}
    }
}
