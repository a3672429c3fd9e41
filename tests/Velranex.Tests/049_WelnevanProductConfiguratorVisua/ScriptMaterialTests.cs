/*
 * Checks that the texture scale a script sets on a ScriptMaterial reaches the VisualMaterial it
 * produces. This holds both when the scale is set directly after a reset and when it is drawn from
 * a random value while materials are converted.
 */
using System.Linq;
using Welnevan.ProductConfigurator.VisualModel.Types;
using Welnevan.ProductModeling.Utils;
using Welnevan.VisualModeler3.Appearance;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorVisualModelTests
{
    /// <summary>The texture settings that a model script makes on a material.</summary>
    public class ScriptMaterialTests
    {
        private static ScriptMaterial TexturedMaterial()
        {
            // The material starts with only a texture URL and no scale.
            return new ScriptMaterial(new VisualMaterial { TextureData = new TextureData { TextureUrl = "wood.jpg" } });
        }

        [Fact]
        public void ATextureScaleSetAfterAResetScalesTheMaterialsTexture()
        {
            var material = TexturedMaterial();
            // The reset comes first, so a scale set after it must not be lost.
            material.reset();
            material.tex_scale_x = 2.0;

            var visual = (VisualMaterial)material.__ExtractFrameworkObject(null);
            Assert.Equal(2f, visual.TextureData.TextureScale.x);
        }

        [Fact]
        public void ARandomTextureScaleIsDrawnWhenTheMaterialIsSet()
        {
            var material = TexturedMaterial();
            // Both arguments are 3, which lets the assertion expect exactly 3 whatever is drawn.
            material.tex_scale_x = new RandomValue(3, 3);

            // Conversion is the step that draws the random value, using the randomizer passed in.
            var visual = (VisualMaterial)MaterialType.ConvertAllToMaterial(new object[] { material }, null, new ValueRandomizer("product")).Single();
            Assert.Equal(3f, visual.TextureData.TextureScale.x);
        }
    }
}
