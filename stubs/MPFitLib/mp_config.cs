// MPFit replacement (stubs/MPFitLib): fit settings; epsfcn is the relative step of the finite-difference Jacobian.
namespace MPFitLib
{
    public class mp_config
    {
        public double epsfcn;
    }
}
