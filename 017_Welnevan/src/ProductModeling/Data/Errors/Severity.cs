/*
 * Three severity levels valued 0 to 2, so the zero default is Warning.
 */
namespace Welnevan.ProductModeling.Data.Errors
{
    public enum Severity
    {
        Warning = 0,

        StillCanBuildARG,

        CannotBuildARG,
    }
}
