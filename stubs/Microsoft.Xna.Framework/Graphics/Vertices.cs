// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the vertex layouts 033 fills.
namespace Microsoft.Xna.Framework.Graphics
{
    public struct VertexPositionColor
    {
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration();

        public Vector3 Position;
        public Color Color;

        public VertexPositionColor(Vector3 position, Color color) { Position = position; Color = color; }
    }

    public struct VertexPositionTexture
    {
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration();

        public Vector3 Position;
        public Vector2 TextureCoordinate;

        public VertexPositionTexture(Vector3 position, Vector2 textureCoordinate)
        {
            Position = position;
            TextureCoordinate = textureCoordinate;
        }
    }

    /// <summary>
    /// Has no Position, Normal or TextureCoordinate fields and no constructor here, unlike XNA's
    /// struct. Only its VertexDeclaration exists.
    /// </summary>
    public struct VertexPositionNormalTexture
    {
        public static readonly VertexDeclaration VertexDeclaration = new VertexDeclaration();
    }
}
