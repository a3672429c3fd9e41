/*
 * An exception that carries the solver's status code and the parameter and error histories
 * recorded during a failed calibration. The nested type marks the run that hit the call limit, and
 * it reports Int32.MaxValue as its status.
 */
using System;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17
{
    public class Calibrator17FailedException : Exception
    {
        /// <summary>
        /// When no message is given, the text names the status code.
        /// </summary>
        public Calibrator17FailedException(int lmFitStatusCode, string paramVectorHistory, string errorVectorHistory, string message = null) :
            base(message ?? "Calibrator17 failed with status: " + lmFitStatusCode)
        {
            LmFitStatusCode = lmFitStatusCode;
            ParamVectorHistory = paramVectorHistory;
            ErrorVectorHistory = errorVectorHistory;
        }

        public int LmFitStatusCode { get; }
        public string ParamVectorHistory { get; }
        public string ErrorVectorHistory { get; }

        public class MaximumFitFuncCallNumberExceeded : Calibrator17FailedException
        {
            public MaximumFitFuncCallNumberExceeded(string paramVectorHistory, string errorVectorHistory)
                : base(Int32.MaxValue, paramVectorHistory, errorVectorHistory, "Calibrator17 failed: MaximumFitFuncCallNumberExceeded!")
            {
            }
        }

    }
}
