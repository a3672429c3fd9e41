/*
 * Handler signature for item-added events, receiving the sender and ArrayAddedEventArgs.
 */
namespace Kernel.dotnet
{
    public delegate void ItemAddedEventHandler(object sender, ArrayAddedEventArgs e);
}
