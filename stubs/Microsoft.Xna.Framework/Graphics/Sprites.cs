// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): sprite drawing and sprite fonts. A batch draws nothing; a
// font holds no glyphs here, so text measures empty.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteBatch : GraphicsResource
    {
        public SpriteBatch(GraphicsDevice device) : base(device) { }

        public void Begin() { }
        public void Begin(SpriteSortMode sortMode, BlendState blendState) { }
        public void End() { }
        public void Draw(Texture2D texture, Rectangle destination, Color color) { }

        public void DrawString(SpriteFont font, string text, Vector2 position, Color color, float rotation,
            Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth) { }
    }

    public class SpriteFont
    {
        /// <summary>The glyph texture of the modified build.</summary>
        public Texture2D _texture;

        public Vector2 MeasureString(string text) => Vector2.Zero;
    }
}
