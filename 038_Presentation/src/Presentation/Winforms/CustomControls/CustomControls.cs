/*
 * Delegate type for any parameterless method that returns a string.
 */
namespace Presentation.Winforms.CustomControls
{
    public delegate string functionGetStringPtr();
}
