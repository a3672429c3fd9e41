/*
 * Callback signature that carries only the sender object, with no event arguments.
 */
namespace FilterableGridView.Controls.Date
{
    internal delegate void SelectionsChangedHandler(object source);
}
