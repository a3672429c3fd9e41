/*
 * Vertex type holding a 3D position and a 2D texture coordinate.
 */
using Vect3F=Welnevan.MathF.LinearAlgebra.Vect3F;
using Vect2F=Welnevan.MathF.LinearAlgebra.Vect2F;

namespace Welnevan.VisualModeler3.Presentation
{
	/// <summary>
	/// Texture & Position Vertex
	/// </summary>
	[System.Serializable]
	public struct VertexPT
	{
		public Vect3F Position;
		public Vect2F Texture;

		public VertexPT(Vect3F position, Vect2F texture)
		{
			this.Position = position;
			this.Texture = texture;
		}

		/// <summary>
		/// Lifts a 2D position into 3D using zPosition, which defaults to 0.
		/// </summary>
		public VertexPT(Vect2F position, Vect2F texture, float zPosition = 0f)
		{
			this.Position = new Vect3F(position, zPosition);
			this.Texture = texture;
		}

		public override string ToString()
		{
			return string.Format("P: {0}; T: {1}}}", this.Position, this.Texture);
		}
	}
}
