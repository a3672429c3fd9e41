/*
 * Separate from Controls.FilterChangedHandler despite the same signature; one delegate type cannot
 * be assigned to the other.
 */
namespace FilterableGridView.Filters
{
    internal delegate void FilterChangedHandler(object source);
}
