// MPFit replacement (stubs/MPFitLib): the result record the caller hands in for a fit of npar parameters.
namespace MPFitLib
{
    public class mp_result
    {
        public mp_result(int npar) { }
    }
}
