// MPFit replacement (stubs/MPFitLib): per-parameter limits. limited[0]/limited[1] != 0 switch on the lower/upper
// bound in limits[0]/limits[1].
namespace MPFitLib
{
    public class mp_par
    {
        public int[] limited = new int[2];
        public double[] limits = new double[2];
    }
}
