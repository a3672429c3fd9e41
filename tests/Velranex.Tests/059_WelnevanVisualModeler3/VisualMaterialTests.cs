/*
 * Checks that Brighten multiplies each diffuse component by the factor and clamps the result at 1.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Xunit;

namespace Velranex.Tests.WelnevanVisualModeler3
{
    public class VisualMaterialTests
    {
        [Fact]
        public void BrightenScalesTheDiffuseColourAndClampsItAtOne()
        {
            var material = new VisualMaterial { DiffuseColor = new Vect3F(0.2f, 0.4f, 0.8f) };

            material.Brighten(1.5f);

            Assert.Equal(0.3f, material.DiffuseColor.x, 5);
            Assert.Equal(0.6f, material.DiffuseColor.y, 5);
            // 0.8 × 1.5 = 1.2 is clamped to 1, while 0.2 and 0.4 become 0.3 and 0.6.
            Assert.Equal(1f, material.DiffuseColor.z, 5);
        }
    }
}
