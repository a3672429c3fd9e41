using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Appearance
{
    public static class ColorUtil
    {
        /// <summary>
        /// The material's diffuse colour with its alpha.
        /// </summary>
        public static Vect4F GetColor(this IVisualMaterial material)
        {
            var value = material.CalculateAndClone();
            return new Vect4F(value.DiffuseColor, value.Alpha);
        }
    }
}
