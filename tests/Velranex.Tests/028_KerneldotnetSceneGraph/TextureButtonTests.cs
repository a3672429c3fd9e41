/*
 * Checks that a TextureButton hands its callback the on-state from before each click and then
 * toggles it: starting off, two clicks report false then true and leave it off.
 */
using System.Collections.Generic;
using Kernel.dotnet.SceneGraph;
using Xunit;

namespace Velranex.Tests.SceneGraph
{
    public class TextureButtonTests
    {
        [Fact]
        public void AClickReportsTheStateBeforeItAndToggles()
        {
            byte[] pixel = { 255, 255, 255, 255 };
            List<bool> clicks = new List<bool>();
            TextureButton button = new TextureButton(new Texture(pixel, 4, 1, 1), new Texture(pixel, 4, 1, 1), clicks.Add, false);
            button.doClick();
            button.doClick();
            Assert.Equal(new[] { false, true }, clicks);
            Assert.False(button.IsOn);
        }
    }
}
