/*
 * Handler signature for item-removed events, receiving the sender and ArrayRemovedEventArgs.
 */
namespace Kernel.dotnet
{
    public delegate void ItemRemovedEventHandler(object sender, ArrayRemovedEventArgs e);
}
