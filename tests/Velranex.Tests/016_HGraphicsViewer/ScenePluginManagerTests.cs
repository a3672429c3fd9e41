/*
 * Checks ScenePluginManager in two ways. Enabled states are saved and restored around
 * DisableAllPluginsExcept. Rules enable one plugin when another is disabled, and they end when a
 * plugin leaves or the manager is cleared.
 */
using HGraphicsViewer;
using ScenePlugins;
using Xunit;

namespace Velranex.Tests.HGraphicsViewerPart
{
    public class ScenePluginManagerTests
    {
        [Fact]
        public void PluginsOfTheViewerAreDisabledAndRestoredToTheirSavedStates()
        {
            using (var viewer = new HGraphicsViewerControl())
            {
                // The constructor argument is the starting state, as the restored values show:
                // sketch and selection on, hatch off.
                var sketch = new ScenePlugin(true);
                var selection = new ScenePlugin(true);
                var hatch = new ScenePlugin(false);
                viewer.PluginManager.Add(sketch);
                viewer.PluginManager.Add(selection);
                viewer.PluginManager.Add(hatch);
                // Each added plugin can reach the manager it was added to.
                Assert.Same(viewer.PluginManager, selection.GetScenePluginManager());

                // States must be saved before the disable so the restore has something to return
                // to.
                viewer.PluginManager.SavePluginsEnabled();
                viewer.PluginManager.DisableAllPluginsExcept(sketch);
                Assert.True(sketch.IsActive());
                Assert.False(selection.IsActive());

                viewer.PluginManager.RestorePluginsEnabled();
                Assert.True(selection.IsActive());
                Assert.False(hatch.IsActive());
            }
        }

        [Fact]
        public void PluginsRegisteredForADisabledPluginAreEnabledWhenItIsDisabledOrLeaves()
        {
            using (var viewer = new HGraphicsViewerControl())
            {
                ScenePluginManager manager = viewer.PluginManager;
                var snap = new ScenePlugin(true);
                var move = new ScenePlugin(false);
                var selection = new ScenePlugin(false);
                manager.Add(snap);
                manager.Add(move);
                manager.Add(selection);
                // Rule: when snap is disabled, move is enabled.
                manager.SetPluginEnabledAfterPluginDisabled(snap, move);

                snap.SetActive(false);
                Assert.True(move.IsActive());

                // A plugin that disables itself leaves the manager, which no longer switches it.
                manager.SetPluginEnabledAfterPluginDisabled(move, selection);
                move.DisableItself();
                Assert.True(selection.IsActive());
                // Move has left the manager, so this call disables only selection and leaves move
                // active.
                manager.DisableAllPlugins();
                Assert.True(move.IsActive());
                Assert.False(selection.IsActive());

                // Clearing drops the rules too: no plugin is enabled on the way or afterwards.
                snap.SetActive(true);
                manager.Add(move);
                move.SetActive(false);
                manager.Clear();
                snap.SetActive(false);
                Assert.False(move.IsActive());
            }
        }
    }
}
