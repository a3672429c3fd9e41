using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Utils;
using Welnevan.VisualModeler3.Presentation;
using MPFitLib;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.Calibrator17
{
    public class Calibrator17
    {
        /// <summary>
        /// keeps track of the size of the Camera canvas in regards to both Image and Viewport dimensions
        /// </summary>
        public ICameraCanvas CanvasData { get; }



        /// <summary>
        /// Step-size epsilon for the algorithm.
        /// 
        /// Independent of this value, the Calibrator would be able to find solutions to most camera setups,
        /// However, especially with a occuring FOVy smaller than 90° the result starts to get quite invalid with smaller steps.
        /// This constant might be made configurable in UI
        /// </summary>
        public double StepEpsilon { get; set; } = 0.01;

        /// <summary>
        /// the parameters for the camera: the start values before and the fitted values after Calibrate.
        /// 
        /// FovY and AspectDistortion are fitted into FovYInterval and AspectDistortionInterval before solving
        /// and are limited to these intervals during the fit.
        /// </summary>
        public CameraParameters17 CameraParameters { get; private set; }

        /// <summary>
        /// Built fresh from CameraParameters on each access, so changes made to the returned camera
        /// are not kept.
        /// </summary>
        public PerspectiveCamera Camera => CameraParameters.ToPerspectiveCamera(_lookAtDistance, _nearPlane, _farPlane, _upDir);

        readonly double _nearPlane = 0.1;
        readonly double _farPlane = 1000;
        readonly Vect3 _upDir = Vect3.UnitZ;
        readonly double _lookAtDistance;

        public Interval FovYInterval = new Interval(BaseMath.Deg2Rad(20), BaseMath.Deg2Rad(100));
        /// <summary>
        /// Allows the aspect distortion to range from 2/3 to 3/2, which is symmetric around 1 as a
        /// ratio.
        /// </summary>
        public Interval AspectDistortionInterval = new Interval(0.6666666666666666, 1.5);

        public Calibrator17(ICameraCanvas canvasData, CameraParameters17 cameraParameters, double lookAtDistance)
        {
            CameraParameters = cameraParameters;
            CanvasData = canvasData;
            _lookAtDistance = lookAtDistance;
        }

        /// <summary>
        /// Clip planes and up direction are taken from the initial camera, so the cameras it
        /// produces keep them.
        /// </summary>
        public Calibrator17(ICameraCanvas canvasData, PerspectiveCamera initialCamera)
            : this(canvasData, CameraParameters17.FromPerspectiveCamera(initialCamera), initialCamera.GetLookAtDistance())
        {
            _nearPlane = initialCamera.NearPlane;
            _farPlane = initialCamera.FarPlane;
            _upDir = initialCamera.UpDir;
        }

        /// <summary>
        /// Throws InvalidCastException if the canvas camera is not perspective.
        /// </summary>
        public Calibrator17(ICameraCanvas canvasData)
            : this(canvasData, (PerspectiveCamera)canvasData.Camera)
        {
        }

 
       private readonly StringBuilder _parsHistory = new StringBuilder();
        private readonly StringBuilder _errHistory = new StringBuilder();

        /// <summary>
        /// Projects a correspondence between a point p in 3D space spans by RenderData.Dimensions and a projection point x in 2D viewport space spanned by RenderData.Dimensions
        /// </summary>
        /// <param name="p">The 3D point in world space</param>
        /// <returns>The 2D projection into the viewport.</returns>
        public Vect2 Project(Vect3 p)
        {
            var viewport = CameraParameters.ToPerspectiveCamera(_lookAtDistance, _nearPlane, _farPlane, _upDir);
            return
                (Vect2)
                    PresentationUtils.ProjectToViewport(
                        new RenderData(CanvasData) {Camera = viewport},
                        (Vect3F) p
                        );
        }

        public int MaximumFitFuncCallNum = 50000;
        int _fitFuncCounter = 0;

        /// <summary>
        /// the Fit-Function returns 0 on success.
        /// </summary>
        /// <param name="p">a double array with the parameters: FovY and AspectDistortion, followed by rotation and translation (in that order)</param>
        /// <param name="dy">a double array with two values per point pair, containing the x and y difference of control point pos - projected pos</param>
        /// <param name="dvec">not used</param>
        /// <param name="vars">the point pairs</param>
        /// <returns></returns>
        int FitFunc(double[] p, double[] dy, IList<double>[] dvec, object vars)
        {
            // vars is always the PointPair array passed to MPFit.Solve in Calibrate.
            var pairs = (PointPair[]) vars;
            var curCamera = CameraParameters17.FromArray(p).ToPerspectiveCamera(_lookAtDistance , _nearPlane, _farPlane, _upDir);
            var virtualRenderData = new RenderData(CanvasData){Camera = curCamera };

            // MPFit was given m = pairs*2 residuals. A mismatch would mean writing outside the
            // residual buffer or leaving part of it unfilled.
            if (dy.Length != pairs.Length * 2)
            {
                throw new Exception("dy.Length != pairs.Length*2");
            }

            for (int i = 0; i < pairs.Length; i++)
            {
                // The residual is the target screen position minus the projection. For example, a
                // target of (100,50) projected to (98,53) gives residuals 2 and -3.
                Vect2 v = (Vect2) PresentationUtils.ProjectToViewport(virtualRenderData, (Vect3F) pairs[i].WorldPosition);
                Vect2 dif = pairs[i].ScreenPosition - v;
                dy[i*2] = dif.x;
                dy[i*2 + 1] = dif.y;
            }

            _parsHistory.AppendLine(p.ToCsv("; "));
            _errHistory.AppendLine(dy.ToCsv("; "));
            ++_fitFuncCounter;
            // Stops MPFit from iterating forever. Both histories are reset in Calibrate, so each
            // run starts from an empty log.
            if (_fitFuncCounter > MaximumFitFuncCallNum)
            {
                throw new Calibrator17FailedException.MaximumFitFuncCallNumberExceeded(_parsHistory.ToString(), _errHistory.ToString());
            }

            return 0;
        }



        public int Status { get; private set; }

     

        /// <summary>
        /// MPFit reads limited and limits as two-element arrays. Leaving them at zero means the
        /// parameter has no bounds.
        /// </summary>
        static mp_par Create_mp_par()
        {
            return new mp_par
            {
                limited = new int[2],
                limits = new double[2],
            };
        }

        static mp_par[] Create_mp_par_Array(int size)
        {
            var arr = new mp_par[size];
            for (int i = 0; i < arr.Length; i++)
                arr[i] = Create_mp_par();
            return arr;
        }
        static void SetParameterLimits(mp_par parameter, Interval interval)
        {
            parameter.limited = new[] { 1, 1 };
            parameter.limits = new[] { interval.Min, interval.Max };
        }


        /// <summary>
        /// 
        /// Calculates the CameraParameters wih its featured Camera so that the CameraCanvas and any additional
        /// RenderData with matching Dimensions will match the given point pairs.
        /// 
        /// using helpers functions is recommended: 
        /// PointPair[] pointPairs = cic.CanvasData.ProjectAllToPointPairs(v1,v2,v3);  // such helper functions are provided by VModeler
        /// or
        /// PointPair[] pointPairs = cic.CanvasData.ProjectAllToPointPairs( v1,v2,v3,v4,v5,v6);
        /// </summary>
        public void Calibrate(ICollection<PointPair> pointPairs,
            IDiagnosticOutputWriter diagnosticOutput = null
            )
        {
            // Clamps FovY and aspect distortion into their intervals first, because MPFit requires
            // the start values to lie inside the parameter limits.
            CameraParameters = CameraParameters.Fit(FovYInterval, AspectDistortionInterval);

            // Two residuals are produced per pair, for x and y. With three pairs m = 6 against 8
            // parameters, so the fit is underdetermined.
            int m = pointPairs.Count * 2;
            double[] p = CameraParameters.ToArray();
            mp_result result = new mp_result(p.Length);
            PointPair[] pairsArray = pointPairs as PointPair[] ?? pointPairs.ToArray();


            _parsHistory.Clear();
            _errHistory.Clear();

            mp_config config = new mp_config()
            {
                epsfcn = StepEpsilon,
            };

            var parameters = Create_mp_par_Array(p.Length);
            // Only indices 0 and 1, FovY and aspect distortion, are limited. Rotation and
            // translation are left free.
            SetParameterLimits(parameters[0], FovYInterval);
            SetParameterLimits(parameters[1], AspectDistortionInterval);

            _fitFuncCounter = 0;

            Status = MPFit.Solve(FitFunc, m, p.Length, p, parameters, config, pairsArray, ref result, null);



            // writing Diagnostic output:
            if (diagnosticOutput != null)
            {
                diagnosticOutput.WriteLine("PARS HISTORY:");
                diagnosticOutput.WriteLine(_parsHistory.ToString());

                diagnosticOutput.WriteLine("ERR HISTORY:");
                diagnosticOutput.WriteLine(_errHistory.ToString());
            }



            // Fail only if Status <= 0 !
            if (Status <= 0)
            {
                throw new Calibrator17FailedException(Status, _parsHistory.ToString(), _errHistory.ToString());
            }


            // p has been updated in place by MPFit, so it now holds the fitted values. It is only
            // applied on success.
            CameraParameters = CameraParameters17.FromArray(p);
        }
    }
}
