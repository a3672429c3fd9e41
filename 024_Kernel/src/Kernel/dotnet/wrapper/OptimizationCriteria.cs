namespace Kernel.dotnet.wrapper
{
    /// <summary>
    /// Criterion of a cutting optimisation.
    /// </summary>
    public enum OptimizationCriteria
    {
        STANDARD,
        MINIMIZATION,
        REST_OPTIMIZATION
    }
}
