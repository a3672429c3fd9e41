using System;

using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.MathF.Transformations;

namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Represents a block.
	/// </summary>
	/// <seealso cref="IVisualMaterial"/>
	public class Block : Block<CompositeTransform3D>
	{
		/// <summary>
		/// Creates a <see cref="Block"/>.
		/// </summary>
		/// <param name="a">The x extent.</param>
		/// <param name="b">The y extent.</param>
		/// <param name="c">The z extent.</param>
		/// <param name="materialParameters">The surface material.</param>
		/// <exception cref="ArgumentNullException">First argument is <see langword="null"/>.</exception>
		public Block (double a, double b, double c, params IVisualMaterial[] materialParameters)
			: base(new BlockParameters(a,b,c),materialParameters)
		{
		}

		/// <summary>
		/// Creates a <see cref="Block"/>.
		/// </summary>
		/// <param name="parameters">A set of block parameters.</param>
		/// <param name="materialParameters">The surface material.</param>
		/// <exception cref="ArgumentNullException">First argument is <see langword="null"/>.</exception>
		public Block (BlockParameters parameters, params IVisualMaterial[] materialParameters)
			: base(parameters,materialParameters)
		{
		}

		/// <summary/>
		public override void Accept (SceneVisitor visitor)
		{
			visitor.VisitBlock(this);
		}

		// do not make public, only for internal use when cloning
		/// <internal-comment>
		/// Do not make this constructor accessible from outside.
		/// This constructor is just a support for the functionality of cloning,
		/// it does not create something usable by the clone operation and thus
		/// would be dangerous if called from outside.
		/// </internal-comment>
		private Block (bool areYouSureThatYouAreCloning)
			: base(areYouSureThatYouAreCloning)
		{
		}

		/// <internal-comment>
		/// Do not make this method accessible from outside. This method must not be
		/// made public, instead a different method than base.Clone() must be added for that.
		/// This method is just a support for the functionality of cloning, it does not
		/// create the cloned object completely.
		/// </internal-comment>
		protected override VisualNode CreateClone ()
		{
			return new Block(true);
		}
	}
}
