/*
 * Maps points between world space and canvas pixels through the camera's view and projection
 * matrices, optionally preceded by a world matrix, and maps them back through the inverted chain.
 * Each public projection or unprojection method builds one combined matrix and hands it to a
 * shared private routine, so the batch versions compute the matrix product only once. The rest are
 * small canvas and camera helpers, renderer creation, and near-plane clipping. For clipping, a
 * plane is placed just ahead of the eye and a fresh Polyline3SplitterUtil walks a polyline once,
 * cutting it into the pieces that lie in front.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation
{
  public static class PresentationUtils
  {
    /// <summary>
    /// Depth range that unprojection maps onto NDC depth; with 0 and 1 the input z passes through
    /// unchanged.
    /// </summary>
    private const float MinDepth = 0.0f;
    private const float MaxDepth = 1.0f;
    /// <summary>
    /// Distance of the clipping plane ahead of the eye along the normalized look direction; points
    /// nearer than this count as behind the camera.
    /// </summary>
    internal const float MinOffsetFromNearPlane = 0.1f;


    /// <summary>
    /// Matrices multiply in row-vector order, view then projection. The transformed z is handed
    /// back as NDC depth, and only x and y go to the viewport mapping.
    /// </summary>
    public static Vect2F ProjectToViewport(this ICameraCanvas canvas, Vect3F source, out float z)
    {
      var worldViewProj = canvas.Camera.ViewMatrix * canvas.Camera.ProjectionMatrix;
      var projected = Matrix4F.HomogeneTransform(ref source, ref worldViewProj);
      z = projected.z;
      return FromNDCToViewportCoordinates(projected, canvas);
    }

    public static Vect2F ProjectToViewport(this IPresentationAdapter adapter, Vect3F source)
    {
      return adapter.Canvas.ProjectToViewport(source);
    }

    public static Vect2F ProjectToViewport(this ICameraCanvas canvas, Vect3F source)
    {

      var worldViewProj = canvas.Camera.ViewMatrix * canvas.Camera.ProjectionMatrix;
      return ProjectToViewportImpl(canvas, source, ref worldViewProj);

    }

    /// <summary>
    /// The world matrix comes first, so the point is moved into world space before view and
    /// projection apply; Unproject inverts the same chain in reverse order.
    /// </summary>
    public static Vect2F ProjectToViewport(this ICameraCanvas canvas, Vect3F source, ref Matrix4F worldMatrix)
    {

      var worldViewProj = worldMatrix * canvas.Camera.ViewMatrix * canvas.Camera.ProjectionMatrix;
      return ProjectToViewportImpl(canvas, source, ref worldViewProj);

    }

    private static Vect2F ProjectToViewportImpl(this ICanvasBase canvas, Vect3F source, ref Matrix4F worldViewProj)
    {
      return FromNDCToViewportCoordinates(Matrix4F.HomogeneTransform(ref source, ref worldViewProj), canvas);
    }



    public static Vect2F[] ProjectAllToViewport(this IPresentationAdapter adapter, Vect3F[] source)
    {
      return adapter.Canvas.ProjectAllToViewport(source);
    }

    public static Vect2F[] ProjectAllToViewport(this ICameraCanvas canvas, ICollection<Vect3F> sourceVectors)
    {
      var worldViewProj = canvas.Camera.ViewMatrix * canvas.Camera.ProjectionMatrix;
      return ProjectAllToViewportImpl(canvas, sourceVectors, ref worldViewProj);
    }

    public static Vect2F[] ProjectAllToViewport(this ICameraCanvas canvas, ICollection<Vect3F> sourceVectors, ref Matrix4F worldMatrix)
    {

      var worldViewProj = worldMatrix * canvas.Camera.ViewMatrix * canvas.Camera.ProjectionMatrix;
      return ProjectAllToViewportImpl(canvas, sourceVectors, ref worldViewProj);

    }

    private static Vect2F[] ProjectAllToViewportImpl(this ICanvasBase canvas, ICollection<Vect3F> sourceVectors, ref Matrix4F worldViewProj)
    {
      // The output is sized from Count, so the collection must not change while this runs.
      Vect2F[] points = new Vect2F[sourceVectors.Count];

      // The cast avoids a copy when an array is passed; any other collection is copied once before
      // the batch transform.
      Vect3F[] sourceArray = sourceVectors as Vect3F[] ?? sourceVectors.ToArray();
      Vect3F[] projectedArray = worldViewProj.HomogeneTransformAll(sourceArray);

      for (int i = 0; i < projectedArray.Length; i++)
      {
        points[i] = FromNDCToViewportCoordinates(projectedArray[i], canvas);
      }
      return points;
    }
    /// <summary>
    /// Maps NDC x and y from -1..1 to 0..Width and 0..Height, flipping y so NDC +1 lands on the top
    /// row, and drops z. Example: Width 800, Height 600, NDC (0, 1) gives pixel (400, 0).
    /// </summary>
    public static Vect2F FromNDCToViewportCoordinates(Vect3 inNDC, ICanvasBase viewport)
    {
      double x = (inNDC.x + 1.0) * 0.5 * viewport.Width;
      double y = (-inNDC.y + 1.0) * 0.5 * viewport.Height;
      return new Vect2F(x, y);
    }

    public static Vect3F Unproject(this IPresentationAdapter adapter, Vect3F projected)
    {
      return adapter.Canvas.Unproject(projected);
    }

    public static Vect3F Unproject(this ICameraCanvas canvas, Vect3F projected)
    {
      // The inverse of view times projection is inverse projection times inverse view; the view
      // matrix is inverted on each call, while the camera supplies the projection inverse.
      var worldViewProjI = canvas.Camera.InverseProjectionMatrix * canvas.Camera.ViewMatrix.InvertUnchecked();
      return UnprojectImpl(canvas, projected, ref worldViewProjI);
    }

    public static Vect3F Unproject(this ICameraCanvas canvas, Vect3F projected, ref Matrix4F worldMatrix)
    {
      var worldViewProjI = canvas.Camera.InverseProjectionMatrix * canvas.Camera.ViewMatrix.InvertUnchecked() * worldMatrix.InvertUnchecked();
      return UnprojectImpl(canvas, projected, ref worldViewProjI);
    }

    /// <summary>
    /// Reverses FromNDCToViewportCoordinates to turn a pixel position plus depth into NDC, then
    /// applies the inverted matrix chain. Example: on an 800x600 canvas, (400, 0, 0.5) becomes NDC
    /// (0, 1, 0.5) before the transform.
    /// </summary>
    private static Vect3F UnprojectImpl(this ICanvasBase canvas, Vect3F projected, ref Matrix4F worldViewProjI)
    {
      projected.x = (projected.x - MinDepth) / canvas.Width * 2.0f - 1.0f;
      projected.y = -((projected.y - MinDepth) / canvas.Height * 2.0f - 1.0f);
      projected.z = (projected.z - MinDepth) / (MaxDepth - MinDepth);
      return Matrix4F.HomogeneTransform(ref projected, ref worldViewProjI);
    }



    public static Vect3F[] UnprojectAll(this IPresentationAdapter adapter, Vect3F[] projectedVectors)
    {
      return adapter.Canvas.UnprojectAll(projectedVectors);
    }

    public static Vect3F[] UnprojectAll(this ICameraCanvas canvas, ICollection<Vect3F> projectedVectors)
    {
      var worldViewProjI = canvas.Camera.InverseProjectionMatrix * canvas.Camera.ViewMatrix.InvertUnchecked();
      return UnprojectAllImpl(canvas, projectedVectors, ref worldViewProjI);
    }

    public static Vect3F[] UnprojectAll(this ICameraCanvas canvas, ICollection<Vect3F> projectedVectors, ref Matrix4F worldMatrix)
    {
      var worldViewProjI = canvas.Camera.InverseProjectionMatrix * canvas.Camera.ViewMatrix.InvertUnchecked() * worldMatrix.InvertUnchecked();
      return UnprojectAllImpl(canvas, projectedVectors, ref worldViewProjI);
    }

    /// <summary>
    /// Uses the same viewport-to-NDC mapping as UnprojectImpl, writes the results into a new array
    /// in enumeration order, then transforms them in one batch call.
    /// </summary>
    private static Vect3F[] UnprojectAllImpl(this ICanvasBase canvas, ICollection<Vect3F> projectedVectors, ref Matrix4F worldViewProjI)
    {
      int i = 0;
      Vect3F[] projected = new Vect3F[projectedVectors.Count];
      foreach (Vect3F v3 in projectedVectors)
      {
        projected[i].x = (v3.x - MinDepth) / canvas.Width * 2.0f - 1.0f;
        projected[i].y = -((v3.y - MinDepth) / canvas.Height * 2.0f - 1.0f);
        projected[i].z = (v3.z - MinDepth) / (MaxDepth - MinDepth);
        i++;
      }
      return worldViewProjI.HomogeneTransformAll(projected);
    }




    public static Vect2 Size(this ICanvasBase canvas)
    {
      return new Vect2(canvas.Width, canvas.Height);
    }


    /// <summary>
    /// Decomposes the view matrix and keeps only its rotation; scale and translation are discarded.
    /// </summary>
    public static Quat GetQuaternion(this ICamera camera)
    {
      var viewMatrix = (Matrix4x4)camera.ViewMatrix;
      Quat quaternion;
      viewMatrix.Decompose(out _, out quaternion, out _);
      return quaternion;
    }

    public static float AspectRatio(this ICanvasBase canvas)
    {
      return canvas.Width / (float)canvas.Height;
    }


    /// <summary>
    /// Throws InvalidOperationException when the device reports no offscreen support. Otherwise it
    /// asks the device's render system for a new renderer bound to the same device, exactly as
    /// CreateRenderer below does.
    /// </summary>
    public static IRenderer CreateEmptyOffscreenRendererOnSameDevice(this IRenderer baseRenderer)
    {
      IRendererDevice d = baseRenderer.Device;
      if (!d.OffscreenRenderingEnabled)
      {
        throw new InvalidOperationException("CreateEmptyOffscreenRenderer(): base device is unable to render offscreen!");
      }
      return d.RenderSystem.CreateRenderer(d);
    }





    public static IRenderer CreateRenderer(this IRendererDevice device)
    {
      return device.RenderSystem.CreateRenderer(device);
    }

    /// <summary>
    /// Lazily yields consecutive segments: n points give n-1 segments, plus a closing segment from
    /// last to first when isClosed. Example: three points give two segments open and three closed;
    /// a single closed point gives one zero-length segment.
    /// </summary>
    public static IEnumerable<LineSegment2> ToPolylineSegments(this Vect2[] points, bool isClosed)
    {
      for (int i = 0; i < points.Length - 1; i++)
      {
        yield return new LineSegment2(points[i], points[i + 1]);
      }
      if (!isClosed)
      {
        yield break;
      }
      yield return new LineSegment2(points[points.Length - 1], points[0]);
    }


    public static IEnumerable<Vect3F[]> ClipPolylineWithNearPlane(this Vect3F[] points, bool closed, ICamera camera)
    {
      return points.ClipPolylineWithNearPlane(closed, camera, ref ApproximateComparerF.Default);
    }

    /// <summary>
    /// A new splitter is built per call because it keeps its walk state in fields. The result holds
    /// one array per visible piece, with crossing points inserted where the polyline meets the
    /// plane.
    /// </summary>
    public static IEnumerable<Vect3F[]> ClipPolylineWithNearPlane(this Vect3F[] points, bool closed, ICamera camera, ref ApproximateComparerF apx)
    {
      var nearPlane = GetCameraNearPlane(camera);
      return new Polyline3SplitterUtil(ref nearPlane, ref apx).Split(points, closed);
    }

    /// <summary>
    /// Points within the comparer's tolerance of the near plane are not treated as behind; only
    /// clearly negative signed distances are.
    /// </summary>
    public static bool IsBehindTheCamera(this ICamera camera, Vect3F pos3D, ref ApproximateComparerF apx)
    {
      return apx.IsNegative(GetCameraNearPlane(camera).SignedDistance(ref pos3D));
    }

    /// <summary>
    /// The look direction is the plane's normal, so the visible side is the positive one, matching
    /// how the splitter keeps non-negative points.
    /// </summary>
    private static PlaneF GetCameraNearPlane(ICamera camera)
    {
      var cameraDir = camera.LookDirection.Normalized;
      return new PlaneF(camera.EyeLocation + cameraDir * MinOffsetFromNearPlane, cameraDir);
    }

    /// <summary>
    /// Split and its helpers share walk state in fields (_idx, _prevPoint, _currentPoint,
    /// _currentPolyline). Each helper advances _idx and leaves _prevPoint and _currentPoint
    /// straddling the plane, so GetIncidencePoint can compute the crossing. Split resets this state
    /// on entry, so calls must not overlap on one instance.
    /// </summary>
    private class Polyline3SplitterUtil
    {
      private readonly ApproximateComparerF _apx;
      private readonly PlaneF _nearPlane;

      private List<Vect3F> _currentPolyline = new List<Vect3F>();
      private Vect3F[] _points;
      private Vect3F _prevPoint, _currentPoint;
      private int _idx;

      public Polyline3SplitterUtil(ref PlaneF nearPlane, ref ApproximateComparerF apx)
      {
        _apx = apx;
        // With a normalized plane, SignedDistance scales with true distance, so the comparer's
        // tolerance applies consistently.
        nearPlane.Normalize();
        _nearPlane = nearPlane;
      }

      /// <summary>
      /// Example with signs +, -, +, + for points A, B, C, D, where X marks a plane crossing: open
      /// input gives [A, X_AB] and [X_BC, C, D]. With closeIt the last piece also receives A,
      /// giving [X_BC, C, D, A], because D is not behind and A is in front.
      /// </summary>
      public IEnumerable<Vect3F[]> Split(Vect3F[] points, bool closeIt)
      {
        if (points.Length < 1)
          return Enumerable.Empty<Vect3F[]>();

        List<List<Vect3F>> allPolylines = new List<List<Vect3F>>();

        Vect3F p0 = points[0];
        Vect3F pn = points[points.Length - 1];
        _points = points;
        _currentPolyline = new List<Vect3F>(points.Length);
        _idx = 0;
        _currentPoint = p0;

        // frontFace is true when the first point is clearly in front; endFrontFace is true when
        // the last point is clearly behind.
        var frontFace = _apx.IsPositive(_nearPlane.SignedDistance(ref p0));
        var endFrontFace = _apx.IsNegative(_nearPlane.SignedDistance(ref pn));

        // For a closed polyline whose closing edge runs from a behind last point to a front first
        // point, the first piece starts at that edge's crossing.
        if (closeIt && frontFace && endFrontFace)
          _currentPolyline.Add(GetIncidencePoint(ref p0, ref pn));

        // Consumes the leading run of points on or in front of the plane. Reaching the end means
        // no point was behind, so the whole input is one piece, closed by Close when requested.
        while (IsNotInNegativeHalfspace())
        {
          _idx++;
          _currentPolyline.Add(_currentPoint);
          _prevPoint = _currentPoint;
          if (_idx >= points.Length)
          {
            if (closeIt)
              Close();
            return new[] { _currentPolyline.ToArray() };
          }
          _currentPoint = points[_idx];
        }

        // A behind point cut off the leading run, so the run ends at the crossing between its last
        // point and that point.
        if (_currentPolyline.Count > 0) //only front face but not further steps
        {
          _currentPolyline.Add(GetIncidencePoint());
          allPolylines.Add(_currentPolyline);
        }

        // Each pass skips behind points, starts a piece at the crossing into the front, and
        // extends it until the next crossing back. A piece still open at the end of input is added
        // as is.
        while (_idx < points.Length - 1)
        {
          if (!UntilPositiveHalfspaceIsReached())
            break;
          _currentPolyline = new List<Vect3F>(points.Length) { GetIncidencePoint(), _currentPoint };
          if (UntilNegativeHalfspaceIsReached())
          {
            _currentPolyline.Add(GetIncidencePoint());
            allPolylines.Add(_currentPolyline);
          }
          else
          {
            allPolylines.Add(_currentPolyline);
            break;
          }
        }
        // When closing and the last point is not behind, the final piece continues along the
        // closing edge: to p0 itself if it is in front, otherwise to where edge pn to p0 meets the
        // plane.
        if (closeIt && !endFrontFace && allPolylines.Count > 0)
        {
          var lastPolyline = allPolylines[allPolylines.Count - 1];
          var newEndpoint = frontFace ? p0 : GetIncidencePoint(ref pn, ref p0);
          lastPolyline.Add(newEndpoint);
        }

        return ToArrays(allPolylines);
      }

      /// <summary>
      /// Only pieces with at least three points are closed. The first point is appended only when
      /// the ends differ beyond tolerance, so no duplicate endpoint is added.
      /// </summary>
      private void Close()
      {
        if (_currentPolyline.Count < 3)
          return;
        if (!_apx.Equals(_currentPolyline[0], _currentPolyline[_currentPolyline.Count - 1]))
          _currentPolyline.Add(_currentPolyline[0]);
      }

      private static IEnumerable<Vect3F[]> ToArrays(List<List<Vect3F>> polylineList)
      {
        var result = new Vect3F[polylineList.Count][];
        for (int i = 0; i < polylineList.Count; i++)
        {
          result[i] = polylineList[i].ToArray();
        }
        return result;
      }

      /// <summary>
      /// Points on the plane within tolerance are skipped like behind points. Returns false when
      /// the input runs out, or true with _currentPoint set to the first clearly-front point.
      /// </summary>
      private bool UntilPositiveHalfspaceIsReached()
      {
        do
        {
          _idx++;
          if (_idx >= _points.Length)
            return false;
          _prevPoint = _currentPoint;
          _currentPoint = _points[_idx];
        } while (IsNotInPositiveHalfspace());
        return true;
      }

      /// <summary>
      /// Appends each non-behind point to the current piece. On true, _currentPoint is the first
      /// clearly-behind point and has not been appended.
      /// </summary>
      private bool UntilNegativeHalfspaceIsReached()
      {
        bool notInHalfspace;
        do
        {
          _idx++;
          if (_idx >= _points.Length)
            return false;
          _prevPoint = _currentPoint;
          _currentPoint = _points[_idx];
          notInHalfspace = IsNotInNegativeHalfspace();
          if (notInHalfspace)
            _currentPolyline.Add(_currentPoint);
        } while (notInHalfspace);
        return true;
      }

      private bool IsNotInPositiveHalfspace()
      {
        return _apx.IsNegativeOrZero(_nearPlane.SignedDistance(ref _currentPoint));
      }

      private bool IsNotInNegativeHalfspace()
      {
        return _apx.IsPositiveOrZero(_nearPlane.SignedDistance(ref _currentPoint));
      }

      /// <summary>
      /// Line-plane intersection along prev-&gt;current: t = -n·(prev - P0) / n·(current - prev),
      /// where P0 is the plane point nearest the origin. Example: normal (0,0,1), P0 at z=1, prev
      /// z=3 and current z=-1 give s=-4, t=0.5 and a result at z=1.
      /// </summary>
      private Vect3F GetIncidencePoint()
      {
        Vect3F ve = _currentPoint - _prevPoint;
        Vect3F vx = _prevPoint - _nearPlane.NearestPointToOrigo;
        float s = _nearPlane.Normal * ve;
        float t = -_nearPlane.Normal * vx / s;
        return _prevPoint + t * ve;
      }

      /// <summary>
      /// Same intersection for an explicit segment v1-&gt;v2, used for the closing edge between the
      /// last and first points.
      /// </summary>
      private Vect3F GetIncidencePoint(ref Vect3F v1, ref Vect3F v2)
      {
        Vect3F ve = v2 - v1;
        Vect3F vx = v1 - _nearPlane.NearestPointToOrigo;
        float s = _nearPlane.Normal * ve;
        float t = -_nearPlane.Normal * vx / s;
        return v1 + t * ve;
      }
    }
  }
}
