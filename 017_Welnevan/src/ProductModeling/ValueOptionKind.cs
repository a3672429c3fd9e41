/*
 * Three kinds of value option; Default is 0 and so is the zero default.
 */
namespace Welnevan.ProductModeling
{
    public enum ValueOptionKind
    {
        Default,
        Reference,
        Static,
    }
}
