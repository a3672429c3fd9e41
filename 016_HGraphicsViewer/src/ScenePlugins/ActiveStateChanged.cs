/*
 * A callback type that reports a plugin's new active flag together with that plugin.
 */
namespace ScenePlugins
{
    public delegate void ActiveStateChanged(bool active, ScenePlugin plugin);
}
