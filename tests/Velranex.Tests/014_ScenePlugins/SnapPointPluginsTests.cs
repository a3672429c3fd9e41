/*
 * Checks that the custom snap point plugin can run in place of the move tool. Once the move tool
 * is handed to it, disabling every plugin but the custom one keeps the move tool active and
 * switches the selection off.
 */
using HGraphicsViewer;
using ScenePlugins;
using Xunit;

namespace Velranex.Tests.ScenePluginsPart
{
    public class SnapPointPluginsTests
    {
        [Fact]
        public void CustomSnapPointToolStandsInForTheMoveToolAndHandsItBack()
        {
            using (var viewer = new HGraphicsViewerControl())
            {
                // The drawing editor's tools, placed as it places them.
                var selection = new SelectionPlugin(true);
                var move = new MoveWithSnapPointsPlugin(false);
                var custom = new CreateCustomSnapPointPlugin(false);
                viewer.PluginManager.Add(selection);
                viewer.PluginManager.Add(custom);
                viewer.PluginManager.Add(move);
                move.SetActive(true);

                custom.InsertCustomSnapPoint(move);
                custom.SetActive(true);
                viewer.PluginManager.DisableAllPluginsExcept(custom);
                Assert.True(move.IsActive());
                Assert.False(selection.IsActive());

                // Done with the snap point: the move tool is back in the viewer, enabled.
                custom.DisableItself();
                Assert.True(move.IsActive());
                // The move tool is still managed by the viewer, so this call switches it off
                // again.
                viewer.PluginManager.DisableAllPluginsExcept(selection);
                Assert.False(move.IsActive());
            }
        }
    }
}
