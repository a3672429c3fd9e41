using System;

using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Transformations;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Represents a tube.
	/// </summary>
	/// <remarks>
	/// <para>
	/// The sweep plane of a tube is derived from its path.
	/// It is not mentioned, if the sweep plane intersects with the sweeping profile.
	/// If the profile's center of gravity does not lie in the sweep plane, then the
	/// resulting object is less predictable for the user.
	/// </para>
	/// <para>
	/// The user can control the object's material as usual. However, material parameters
	/// are repeated for every tube that is added to the scene, since a tube is a flat polygon.
	/// </para>
	/// </remarks>
	/// <seealso cref="PrimitiveType"/>
	public class Tube : Tube<CompositeTransform3D>
	{
		/// <summary>
		/// Creates a <see cref="Tube"/>.
		/// </summary>
		/// <param name="profileParameters">The profile to be swept.</param>
		/// <param name="pathParameters">The path that defines where the profile is placed.</param>
		/// <param name="materialParameters">The surface material.</param>
		/// <exception cref="ArgumentNullException">At least one argument is <see langword="null"/>.</exception>
		public Tube (IProfileShape profileParameters, IPath pathParameters, params IVisualMaterial[] materialParameters)
			: base(new TubeParameters(profileParameters,pathParameters,0,false,false,false),materialParameters)
		{
		}

		/// <summary>
		/// Creates a <see cref="Tube"/>.
		/// </summary>
		/// <remarks>
		/// This constructor performs a single rotation of the profile around the path.
		/// </remarks>
		/// <param name="profileParameters">The profile to be swept.</param>
		/// <param name="pathParameters">The path that defines where the profile is placed.</param>
		/// <param name="angle">An angle to be applied to the profile before extruding it.</param>
		/// <param name="materialParameters">The surface material.</param>
		/// <exception cref="ArgumentNullException">At least one argument is <see langword="null"/>.</exception>
		public Tube (IProfileShape profileParameters, IPath pathParameters, double angle, params IVisualMaterial[] materialParameters)
			: base(new TubeParameters(profileParameters,pathParameters,angle,false,false,false),materialParameters)
		{
		}

		/// <summary>
		/// Creates a <see cref="Tube"/>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This constructor performs a single rotation of the profile around the path.
		/// </para>
		/// <para>
		/// This constructor can also alter the original profile by two flags.
		/// The first flag <paramref name="complexDef"/> defines whether to use a more complex
		/// definition of the tube which needs 4 data sets.
		/// A simple tube needs only 3 sets.
		/// This complex definition also requires special handling of holes and splines.
		/// The second flag <paramref name="mirrorProfile"/> causes the profile to be mirrored.
		/// This can be helpful when using the function block drawer to freely position contours.
		/// </para>
		/// </remarks>
		/// <param name="profileParameters">The profile to be swept.</param>
		/// <param name="pathParameters">The path that defines where the profile is placed.</param>
		/// <param name="angle">An angle to be applied to the profile before extruding it.</param>
		/// <param name="complexDef">A flag that determines whether the tube is to be defined in a more complex way.</param>
		/// <param name="mirrorProfile">A flag that tells whether the profile is to be mirrored on the X axis.</param>
		/// <param name="materialParameters">The surface material.</param>
		/// <exception cref="ArgumentNullException">At least one argument is <see langword="null"/>.</exception>
		public Tube (IProfileShape profileParameters, IPath pathParameters, double angle, bool complexDef, bool mirrorProfile, params IVisualMaterial[] materialParameters)
			: base(new TubeParameters(profileParameters,pathParameters,angle,complexDef,mirrorProfile,false),materialParameters)
		{
		}

		/// <summary>
		/// Creates a <see cref="Tube"/>.
		/// </summary>
		/// <remarks>
		/// <para>
		/// This constructor gives full control over repeated rotations of the profile.
		/// </para>
		/// <para>
		/// This constructor can also alter the original profile by two flags.
		/// The first flag <paramref name="complexDef"/> defines whether to use a more complex
		/// definition of the tube which needs 4 data sets.
		/// A simple tube needs only 3 sets.
		/// This complex definition also requires special handling of holes and splines.
		/// The second flag <paramref name="mirrorProfile"/> causes the profile to be mirrored.
		/// This can be helpful when using the function block drawer to freely position contours.
		/// </para>
		/// </remarks>
		/// <param name="profileParameters">The profile to be swept.</param>
		/// <param name="pathParameters">The path that defines where the profile is placed.</param>
		/// <param name="angles">An array of angles to be applied to the profile before extruding it.</param>
		/// <param name="complexDef">A flag that determines whether the tube is to be defined in a more complex way.</param>
		/// <param name="mirrorProfile">A flag that tells whether the profile is to be mirrored on the X axis.</param>
		/// <param name="materialParameters">The surface material.</param>
		/// <exception cref="ArgumentNullException">At least one argument is <see langword="null"/>.</exception>
		public Tube (IProfileShape profileParameters, IPath pathParameters, double[] angles, bool complexDef, bool mirrorProfile, params IVisualMaterial[] materialParameters)
			: base(new TubeParameters(profileParameters,pathParameters,angles,complexDef,mirrorProfile,false),materialParameters)
		{
		}

		/// <summary>
		/// Creates a <see cref="Tube"/>.
		/// </summary>
		/// <param name="parameters">A set of tube parameters.</param>
		/// <param name="materialParameters">The surface material.</param>
		/// <exception cref="ArgumentNullException">One of the arguments is <see langword="null"/>.</exception>
		public Tube (TubeParameters parameters, params IVisualMaterial[] materialParameters)
			: base(parameters,materialParameters)
		{
		}

		/// <summary/>
		public override void Accept (SceneVisitor visitor)
		{
			// Dispatches to the tube overload of the visitor; the composite-transform tube is
			// visited as a tube, not as its generic base.
			visitor.VisitTube(this);
		}

		// do not make public, only for internal use when cloning
		/// <internal-comment>
		/// Do not make this constructor accessible from outside.
		/// This constructor is just a support for the functionality of cloning,
		/// it does not create something usable by the clone operation and thus
		/// would be dangerous if called from outside.
		/// </internal-comment>
		protected Tube (bool areYouSureThatYouAreCloning)
			: base(true)
		{
		}

		/// <summary>
		/// Must return the exact subclass, otherwise a clone of a Tube would come back as a plain
		/// Tube&lt;CompositeTransform3D&gt; and lose this override of Accept.
		/// </summary>
		protected override VisualNode CreateClone ()
		{
			// Uses the flag constructor, so parameters and materials are left for the clone
			// machinery to copy.
			return new Tube(true);
		}
	}
}
