// MPFit replacement (stubs/MPFitLib): MPFit.Solve, a least-squares fit of the residuals a caller's function
// returns, handed on to MathNet.Numerics' Levenberg-Marquardt minimizer. Limited parameters are fitted through a
// bounded change of variable (sine for two limits, square root for one). The Jacobian is taken by forward
// differences with the relative step sqrt(epsfcn), as the caller's config sets it. Status > 0 is success.
using System;
using System.Collections.Generic;
using System.IO;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.Optimization;

namespace MPFitLib
{
    /// <summary>Fills <paramref name="dy"/> with the residuals at parameters <paramref name="p"/>; 0 on success.</summary>
    public delegate int mp_func(double[] p, double[] dy, IList<double>[] dvec, object prv);

    public static class MPFit
    {
        private const int MaxIterations = 200;
        private const int ErrorNoFit = 0;
        private const int ErrorDegreesOfFreedom = -10;
        private const int ErrorInitialBounds = -11;
        private const int ErrorFunction = -16;

        /// <summary>Fits the <paramref name="npar"/> parameters in <paramref name="xall"/> (updated in place) so that the
        /// <paramref name="m"/> residuals of <paramref name="funct"/> are least in square sum.</summary>
        public static int Solve(mp_func funct, int m, int npar, double[] xall, mp_par[] pars, mp_config config,
            object prv, ref mp_result result, TextWriter logger)
        {
            var lower = new double[npar];
            var upper = new double[npar];
            var start = new double[npar];
            for (int i = 0; i < npar; i++)
            {
                var par = pars?[i];
                // Only limited and limits are read from pars, so a parameter that MPFit would hold
                // fixed is still varied here.
                lower[i] = par != null && par.limited[0] != 0 ? par.limits[0] : double.NegativeInfinity;
                upper[i] = par != null && par.limited[1] != 0 ? par.limits[1] : double.PositiveInfinity;
                if (xall[i] < lower[i] || xall[i] > upper[i]) return ErrorInitialBounds;
                start[i] = ToInternal(xall[i], lower[i], upper[i]);
            }
            if (m < npar) return ErrorDegreesOfFreedom;

            double step = Math.Sqrt(Math.Max(config?.epsfcn ?? 0, 2.2204460492503131e-16));
            Func<double[], Vector<double>> residuals = p =>
            {
                var dy = new double[m];
                if (funct(p, dy, null, prv) != 0) throw new ArgumentException("mp_func failed");
                return Vector<double>.Build.Dense(dy);
            };
            Func<Vector<double>, double[]> external = q =>
            {
                var p = new double[npar];
                for (int i = 0; i < npar; i++) p[i] = ToExternal(q[i], lower[i], upper[i], out _);
                return p;
            };
            Func<Vector<double>, Vector<double>, Matrix<double>> jacobian = (q, x) =>
            {
                var p = external(q);
                var f0 = residuals(p);
                var jac = Matrix<double>.Build.Dense(m, npar);
                for (int j = 0; j < npar; j++)
                {
                    double h = p[j] == 0 ? step : step * Math.Abs(p[j]);
                    if (p[j] + h > upper[j]) h = -h;
                    var shifted = (double[])p.Clone();
                    shifted[j] += h;
                    ToExternal(q[j], lower[j], upper[j], out double dpdq);
                    jac.SetColumn(j, (residuals(shifted) - f0) * (dpdq / h));
                }
                return jac;
            };
            var model = ObjectiveFunction.NonlinearModel((q, x) => residuals(external(q)), jacobian,
                Vector<double>.Build.Dense(m, i => i), Vector<double>.Build.Dense(m));

            NonlinearMinimizationResult fit;
            try
            {
                // Iterations stop at 200 whatever config holds. MPFit takes its iteration limit
                // and tolerances from config, but only epsfcn is read here.
                fit = new LevenbergMarquardtMinimizer(maximumIterations: MaxIterations)
                    .FindMinimum(model, Vector<double>.Build.Dense(start));
            }
            catch (ArgumentException)
            {
                return ErrorFunction;
            }

            // result and logger are never touched here, unlike MPFit, which fills result with the
            // final chi-square, the iteration and evaluation counts and the parameter errors.
            var fitted = external(fit.MinimizingPoint);
            Array.Copy(fitted, xall, npar);
            switch (fit.ReasonForExit)
            {
                case ExitCondition.Converged: return 1;
                case ExitCondition.RelativePoints: return 2;
                case ExitCondition.RelativeGradient: return 4;
                case ExitCondition.ExceedIterations: return 5;
                case ExitCondition.LackOfProgress: return 6;
                default: return ErrorNoFit;
            }
        }

        private static double ToInternal(double p, double lower, double upper)
        {
            bool hasLower = !double.IsInfinity(lower), hasUpper = !double.IsInfinity(upper);
            if (hasLower && hasUpper) return Math.Asin(2 * (p - lower) / (upper - lower) - 1);
            if (hasLower) return Math.Sqrt((p - lower + 1) * (p - lower + 1) - 1);
            if (hasUpper) return Math.Sqrt((upper - p + 1) * (upper - p + 1) - 1);
            return p;
        }

        private static double ToExternal(double q, double lower, double upper, out double dpdq)
        {
            bool hasLower = !double.IsInfinity(lower), hasUpper = !double.IsInfinity(upper);
            if (hasLower && hasUpper)
            {
                dpdq = (upper - lower) * Math.Cos(q) / 2;
                return lower + (upper - lower) * (Math.Sin(q) + 1) / 2;
            }
            double root = Math.Sqrt(q * q + 1);
            if (hasLower) { dpdq = q / root; return lower - 1 + root; }
            if (hasUpper) { dpdq = -q / root; return upper + 1 - root; }
            dpdq = 1;
            return q;
        }
    }
}
