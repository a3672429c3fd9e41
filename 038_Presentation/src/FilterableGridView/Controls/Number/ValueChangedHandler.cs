/*
 * Callback signature that hands subscribers only the sender object, nothing else.
 */
namespace FilterableGridView.Controls.Number
{
    internal delegate void ValueChangedHandler(object source);
}
