/*
 * Three verbosity levels valued 0 to 2, so the zero default is Verbose.
 */
namespace Welnevan.ProductModeling.Data.Errors
{
    public enum Verbosity
    {
        Verbose = 0,

        Info,

        OnlyEssentials,
    }
}
