/*
 * Distinct from the Date namespace's identically shaped delegate; the two types are not
 * interchangeable.
 */
namespace FilterableGridView.Controls.Text
{
    internal delegate void SelectionsChangedHandler(object source);
}
