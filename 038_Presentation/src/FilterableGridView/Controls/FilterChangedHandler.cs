/*
 * Callback signature that passes only the sender object and no event arguments.
 */
namespace FilterableGridView.Controls
{
    internal delegate void FilterChangedHandler(object source);
}
