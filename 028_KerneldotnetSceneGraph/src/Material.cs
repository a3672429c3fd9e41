/*
 * Holds plain material values with no native link; the shorter constructors fill in the rest with
 * defaults.
 */
using GlmSharp;

namespace Kernel.dotnet.SceneGraph
{
    /// <summary>
    /// A surface material of the scene: opacity, diffuse and specular colour and shininess.
    /// </summary>
    public class Material
    {
        /// <summary>
        /// Defaults: alpha 1, white diffuse (1, 1, 1), black specular (0, 0, 0) and shininess 0.
        /// </summary>
        public Material()
            : this(1f, new vec3(1f), new vec3(0f), 0f)
        {
        }

        /// <summary>
        /// The arguments are reordered so alpha comes first; specular stays black and shininess
        /// stays 0.
        /// </summary>
        public Material(vec3 diffuseColor, float alpha)
            : this(alpha, diffuseColor, new vec3(0f), 0f)
        {
        }

        public Material(float alpha, vec3 diffuseColor, vec3 specularColor, float shininess)
        {
            Alpha = alpha;
            DiffuseColor = diffuseColor;
            SpecularColor = specularColor;
            Shininess = shininess;
        }

        public float Alpha { get; set; }

        public vec3 DiffuseColor { get; set; }

        public vec3 SpecularColor { get; set; }

        public float Shininess { get; set; }
    }
}
