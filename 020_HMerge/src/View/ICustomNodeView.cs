/*
 * Lets a custom node view be told to refresh itself.
 */
namespace HMerge.View
{
    public interface ICustomNodeView
    {
        void Update();
    }
}
