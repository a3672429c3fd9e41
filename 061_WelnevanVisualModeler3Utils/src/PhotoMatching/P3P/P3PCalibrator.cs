using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Presentation;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.P3P
{
    /// <summary>
    /// Finds the camera poses from which three world points appear at three screen positions, the
    /// lens (field of view, aspect) being that of the canvas' camera: Grunert's perspective-three-point
    /// solution (the distances along the three view rays from a quartic), then the rotation and
    /// translation that carry the world triangle onto the triangle in front of the camera.
    /// </summary>
    public static class P3PCalibrator
    {
        /// <summary>
        /// Every pose (up to four) that shows w1, w2, w3 at s1, s2, s3, as a copy of the canvas'
        /// perspective camera.
        /// </summary>
        public static IEnumerable<PerspectiveCamera> GetAllSolutions(ICameraCanvas canvas, Vect3F w1, Vect3F w2, Vect3F w3, Vect2F s1, Vect2F s2, Vect2F s3)
        {
            var camera = (PerspectiveCamera) canvas.Camera;
            Matrix4F view = camera.ViewMatrix;
            // Unit view rays in the camera's own frame, where the eye is at the origin.
            Vect3 j1 = ViewRay(canvas, ref view, s1), j2 = ViewRay(canvas, ref view, s2), j3 = ViewRay(canvas, ref view, s3);
            Vect3 p1 = w1, p2 = w2, p3 = w3;
            double a = Vect3.Distance(p2, p3), b = Vect3.Distance(p1, p3), c = Vect3.Distance(p1, p2);
            double cosAlpha = j2 * j3, cosBeta = j1 * j3, cosGamma = j1 * j2;
            Vect3 forward = TransformDirection(ref view, camera.LookDirection), up = TransformDirection(ref view, camera.UpDir);

            var solutions = new List<PerspectiveCamera>();
            foreach (var d in Distances(a, b, c, cosAlpha, cosBeta, cosGamma))
            {
                Vect3 q1 = d.Item1 * j1, q2 = d.Item2 * j2, q3 = d.Item3 * j3;
                // Orthonormal frames of the triangle in the world and in front of the camera; the
                // rotation takes the one onto the other.
                var e = Frame(p1, p2, p3);
                var f = Frame(q1, q2, q3);
                Vect3 t = q1 - ToView(e, f, p1);
                var eye = ToWorld(e, f, -t);
                var solution = camera.DuplicateMe();
                solution.RenderData = null;
                solution.UpDir = (Vect3F) ToWorld(e, f, up);
                solution.LookAtPoint = (Vect3F) (eye + ToWorld(e, f, forward) * camera.Distance);
                solution.EyeLocation = (Vect3F) eye;
                solutions.Add(solution);
            }
            return solutions;
        }

        /// <summary>
        /// Gives the renderer's camera the pose that shows w0, w1, w2 at s0, s1, s2 and the
        /// verification point wv nearest to sv. Nothing changes when there is no pose.
        /// </summary>
        public static void MatchCamera(IRenderer renderer, Vect3F w0, Vect3F w1, Vect3F w2, Vect3F wv, Vect2F s0, Vect2F s1, Vect2F s2, Vect2F sv)
        {
            var best = P3PUtils.GetBestSolution(GetAllSolutions(renderer, w0, w1, w2, s0, s1, s2), sv, wv, renderer);
            if (best == null)
                return;
            var camera = (PerspectiveCamera) renderer.Camera;
            camera.UpDir = best.UpDir;
            camera.LookAtPoint = best.LookAtPoint;
            camera.EyeLocation = best.EyeLocation;
        }

        private static Vect3 ViewRay(ICameraCanvas canvas, ref Matrix4F view, Vect2F screen)
        {
            Vect3 onRay = view.HomogeneTransform(canvas.Unproject(new Vect3F(screen, 0.5f)));
            return onRay.Normalized;
        }

        private static Vect3 TransformDirection(ref Matrix4F view, Vect3F direction)
        {
            return ((Vect3) (view.HomogeneTransform(direction) - view.HomogeneTransform(Vect3F.Zero))).Normalized;
        }

        private static Vect3[] Frame(Vect3 p1, Vect3 p2, Vect3 p3)
        {
            var e1 = (p2 - p1).Normalized;
            var e3 = Vect3.Cross(e1, p3 - p1).Normalized;
            return new[] { e1, Vect3.Cross(e3, e1), e3 };
        }

        private static Vect3 ToView(Vect3[] e, Vect3[] f, Vect3 v)
        {
            return (v * e[0]) * f[0] + (v * e[1]) * f[1] + (v * e[2]) * f[2];
        }

        private static Vect3 ToWorld(Vect3[] e, Vect3[] f, Vect3 v)
        {
            return (v * f[0]) * e[0] + (v * f[1]) * e[1] + (v * f[2]) * e[2];
        }

        /// <summary>
        /// Grunert's quartic in v = s3 / s1 (with u = s2 / s1); a, b, c are the sides opposite the
        /// three points, the cosines those of the angles between the rays to the other two points.
        /// </summary>
        private static IEnumerable<System.Tuple<double, double, double>> Distances(double a, double b, double c,
            double cosAlpha, double cosBeta, double cosGamma)
        {
            double b2 = b * b, ac = (a * a - c * c) / b2, apc = (a * a + c * c) / b2;
            double ca2 = cosAlpha * cosAlpha, cb2 = cosBeta * cosBeta, cg2 = cosGamma * cosGamma;
            double a4 = (ac - 1) * (ac - 1) - 4 * c * c / b2 * ca2;
            double a3 = 4 * (ac * (1 - ac) * cosBeta - (1 - apc) * cosAlpha * cosGamma + 2 * c * c / b2 * ca2 * cosBeta);
            double a2 = 2 * (ac * ac - 1 + 2 * ac * ac * cb2 + 2 * (b2 - c * c) / b2 * ca2
                             - 4 * apc * cosAlpha * cosBeta * cosGamma + 2 * (b2 - a * a) / b2 * cg2);
            double a1 = 4 * (-ac * (1 + ac) * cosBeta + 2 * a * a / b2 * cg2 * cosBeta - (1 - apc) * cosAlpha * cosGamma);
            double a0 = (1 + ac) * (1 + ac) - 4 * a * a / b2 * cg2;

            foreach (var root in MathNet.Numerics.FindRoots.Polynomial(new[] { a0, a1, a2, a3, a4 }))
            {
                if (System.Math.Abs(root.Imaginary) > 1e-8 * System.Math.Max(1, System.Math.Abs(root.Real)) || root.Real <= 0)
                    continue;
                double v = root.Real;
                double denominator = 2 * (cosGamma - v * cosAlpha);
                if (System.Math.Abs(denominator) < 1e-12)
                    continue;
                double u = ((ac - 1) * v * v - 2 * ac * cosBeta * v + 1 + ac) / denominator;
                double s1Squared = c * c / (1 + u * u - 2 * u * cosGamma);
                if (u <= 0 || s1Squared <= 0)
                    continue;
                double s1 = System.Math.Sqrt(s1Squared);
                yield return System.Tuple.Create(s1, u * s1, v * s1);
            }
        }
    }
}
