// XNA Framework stand-in (stubs/Microsoft.Xna.Framework): the fixed-function effect; it keeps its transforms,
// material, lights and switches, and draws nothing.
namespace Microsoft.Xna.Framework.Graphics
{
    public class BasicEffect : Effect
    {
        /// <summary>
        /// Passes null bytecode to Effect, where XNA's BasicEffect carries its own compiled shader.
        /// </summary>
        public BasicEffect(GraphicsDevice device) : base(device, null) { }

        public Matrix World { get; set; } = Matrix.Identity;
        public Matrix View { get; set; } = Matrix.Identity;
        public Matrix Projection { get; set; } = Matrix.Identity;
        public float Alpha { get; set; } = 1f;
        public Vector3 DiffuseColor { get; set; } = new Vector3(1, 1, 1);
        public Vector3 EmissiveColor { get; set; }
        public Vector3 SpecularColor { get; set; } = new Vector3(1, 1, 1);
        public float SpecularPower { get; set; } = 16f;
        public Vector3 AmbientLightColor { get; set; }
        public bool LightingEnabled { get; set; }
        public bool TextureEnabled { get; set; }
        public Texture2D Texture { get; set; }
        public bool VertexColorEnabled { get; set; }
        public DirectionalLight DirectionalLight0 { get; } = new DirectionalLight();
        public DirectionalLight DirectionalLight1 { get; } = new DirectionalLight();
        public DirectionalLight DirectionalLight2 { get; } = new DirectionalLight();
    }

    public class DirectionalLight
    {
        public bool Enabled { get; set; }
        public Vector3 DiffuseColor { get; set; }
        public Vector3 SpecularColor { get; set; }
        public Vector3 Direction { get; set; }
    }
}
