using System;

using System.Linq;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Transformations;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Utils.PhotoMatching.P3P
{
    // Beschreibt eine Platzierung eines Visualization Nodes (eines Polygons) anhand von 3 Punkten im 3D-Raum und ermöglicht
    // die Kalibrierung des "virtuellen" RenderData anhand von 3 Punkt-Paaren im Bildschirmbereich.
    [Obsolete("Replaced by PhotoPlacement17", true)]
    public class PhotoPlacement3D : VisualNodePlacement
    {
        private readonly AABB3? _customBounds;

        // jedes PointPair enthält einen Punkt dessen korrespondierende Position und Farbe im Bild bekannt ist
        //(siehe Button im Farbe-Kontextmenü im Scene-Graph-Tree um diese PointPairs zu definieren)
        // es müssen immer exakt 3 PointPairs vorhanden sein!
        public PointPair[] ControlPoints { get; private set; }

        // beim letzten Kalibrieren gab es n mögliche Ergebnisse, von dem eines "active" ist
        public CameraMatchingData[] AllValidCameraMatchings { get; private set; }
        /// <summary>
        /// Set only by ApplyCameraMatching, so it stays null until a matching has been applied.
        /// </summary>
        public CameraMatchingData ActiveCameraMatching { get; private set; }

        /// <summary>
        /// Fourth bounding-box corner, used only to pick the best of several candidate matchings.
        /// </summary>
        public PointPair VerificationPoint { get; private set; }

   

        // die RenderData "Dimensionen", die gerade im Bild verwendet werden
        public IRenderData RealRenderData { get; }

        // die RenderData die nur zum Kalibrieren existieren und nie gerendert werden
        public RenderData VirtualRenderData { get; }


        // gibt den ControlPoint Index der gerade im PropertyGrid verwendet wird!
        public int SelectedControlPointIndex { get; private set; }


        //wird vom PropertyEditor verwendet um die Eigenschaften wie z.B Position, Rotation und Skalierung zu verändern
        public TransformNode3D TransformingParent { get; protected set; }


        /// <summary>
        /// The host node is the transforming parent, so anything attached here moves with
        /// Transform.
        /// </summary>
        protected internal override VisualNode VisualizationHostNode
        {
            get
            {
                return TransformingParent;
            }
        }

        

        public CompositeTransform3D Transform
        {
            get { return TransformingParent.Transform; }
            // Setting the transform always rebuilds the control points, so any screen positions
            // the user dragged are replaced by fresh projections.
            set
            {
                var old = TransformingParent.Transform;
                TransformingParent.Transform = value;

                TransformChanged?.Invoke();

                // If projecting the new transform fails, the previous transform is restored and
                // the points are rebuilt from it, so ControlPoints stays consistent with
                // Transform.
                try
                {
                    RecalculateControlPoints();
                }
                catch (HomogeneousPoint4DIsIdeal) //verhindert crash wenn gerade camera auf objekt "einreitet" was zu einer 0 division führt
                {
                    TransformingParent.Transform = old;
                    RecalculateControlPoints();
                }
            }
        }


        // avoid using:
        public event System.Action TransformChanged;


        /// <summary>
        /// Replaces the parent node, which drops any transform the old node held.
        /// </summary>
        protected void RecreateTransformNode()
        {
            TransformingParent = new TransformNode3D(Visualization);
        }


        // hier die indices eintragen die aus dem VisualNode.BoundingBox genommen werden sollen.
        public int[] _bbIndices = new[] { 0, 1, 4, 5 };

        /// <summary>
        /// The virtual render data is a separate copy, so calibration can change its camera without
        /// affecting what is rendered.
        /// </summary>
        protected PhotoPlacement3D(IRenderData renderData)
        {
            RealRenderData = renderData;
            VirtualRenderData = new RenderData(renderData); // wird verwendet für die Kalibrierung die steuert nur "Virtual", also in unsichtbaren Dimensionen
        }

        public PhotoPlacement3D(VisualNode visualization, IRenderData renderData, AABB3? customBounds = null)
            : this(renderData)
        {
            _customBounds = customBounds;
            Visualization = visualization;
            RecreateTransformNode();
        }

        /// <summary>
        /// idx runs from 0 to 3 and is mapped through _bbIndices, which must hold at least four
        /// valid corner indices. Custom bounds, when given, take precedence over the node's
        /// bounding box.
        /// </summary>
        Vect3 GetTransformedCorner(int idx)
        {
            var bb = _customBounds ?? (AABB3) Visualization.BoundingBox;

            var mat = Transform.GetValue();
            var corner = bb.Corners[_bbIndices[idx]];
            var worldCorner = mat.HomogeneTransform(corner);

            return worldCorner;
        }


        /// <summary>
        /// Guards methods that index into ControlPoints before RecalculateControlPoints has run.
        /// </summary>
        void CheckControlPointsCalculated(string caller)
        {
            if (ControlPoints == null)
                throw new InvalidOperationException("PhotoMatching3DTool." + caller + "() ControlPoints are not calculated");
        }

        // berechnet den 3D wert der BoundingBox-Ecken mit der aktuellen Transformation der Bounding Box
        public void RecalculateControlPoints()
        {
            ControlPoints = new PointPair[3];
            ControlPoints[0] = PointPair.CreateProjected(GetTransformedCorner(0), RealRenderData);
            ControlPoints[1] = PointPair.CreateProjected(GetTransformedCorner(1), RealRenderData);
            ControlPoints[2] = PointPair.CreateProjected(GetTransformedCorner(2), RealRenderData);

            VerificationPoint = PointPair.CreateProjected(GetTransformedCorner(3), RealRenderData); // wird als verification point benutzt, zum matchen
        }


        // übernimmt die FovY der realen Kamera in die virtuelle Kamera, falls beide perspektivisch sind.
        public void UpdateFOV()
        {
            //muss unbedingt passieren bevor die view matrix neu ausgerechnet wird!
            var fd = VirtualRenderData.Camera as PerspectiveCamera;
            var ld = RealRenderData.Camera as PerspectiveCamera;

            // FovY is copied only when both cameras are perspective; otherwise nothing changes.
            if (fd != null && ld != null)
            {
                fd.FovY = ld.FovY;
            }
        }

        /// <summary>
        /// Requires AllValidCameraMatchings and VerificationPoint to be set. Returns null if no
        /// matching holds the chosen camera, for example when the list is empty.
        /// </summary>
        public CameraMatchingData TryGetBestMatching()
        {
            // calculate distances from crossing lines to point 4
            var bestCam = P3PUtils.GetBestSolution(AllValidCameraMatchings.Select(m => m.CalculatedCamera), VerificationPoint.ScreenPosition, VerificationPoint.WorldPosition, VirtualRenderData);

            // set active camera to the best one:
            return AllValidCameraMatchings.FirstOrDefault(match => match.CalculatedCamera == bestCam);
        }

        // überschreibt das Transform der parent TransformNode3D sodass der Node übereinstimmt
        public void ApplyCameraMatching(CameraMatchingData matching)
        {
            // Fails early, before ActiveCameraMatching is changed.
            if (matching.CalibratedWorldTransform == null)
                throw new ArgumentException("matching.CalibratedWorldTransform == null");

            ActiveCameraMatching = matching;
            // The transform is duplicated so later edits to Transform do not alter the stored
            // matching. This goes through the Transform setter, which recalculates the control
            // points.
            Transform = matching.CalibratedWorldTransform.DuplicateMe();
        }



        /// <summary>
        /// Keeps the world position and replaces only the screen position of the selected point.
        /// Throws if ControlPoints has not been calculated.
        /// </summary>
        public void UpdateControlPoint(Vect2 newPos)
        {
            ControlPoints[SelectedControlPointIndex] = new PointPair(ControlPoints[SelectedControlPointIndex].WorldPosition, newPos);
        }

        // aktualisiert den ControlPoint und berechnet alle möglichen Kamera-Matchings
        public void UpdateControlPointAndMatchCamera(Vect2 newPos, Transform3D currentWorldTransform, ApproximateComparer apx)
        {
            // ControlPoint ändern:
            UpdateControlPoint(newPos);

            // Validierbare Matchings berechnen:
            AllValidCameraMatchings = P3PCalibrator.GetAllSolutions(VirtualRenderData,
                            (Vect3F)ControlPoints[0].WorldPosition, (Vect3F)ControlPoints[1].WorldPosition, (Vect3F)ControlPoints[2].WorldPosition,
                            (Vect2F)ControlPoints[0].ScreenPosition, (Vect2F)ControlPoints[1].ScreenPosition, (Vect2F)ControlPoints[2].ScreenPosition)
                .Select(cam => CameraMatchingData.Create_AssumingOnlyViewMatrixHasChanged(cam, RealRenderData, currentWorldTransform, apx))
                .ToArray();
        }

        // versucht, den am nähesten an der Mausposition gelegenen ControlPoint selektiert zu machen
        public bool TrySelectControlPoint(Vect2F mousepos, ref ApproximateComparerF apx)
        {
            CheckControlPointsCalculated("TrySelectControlPoint");

            // The first point within tolerance wins, so when points overlap the lowest index is
            // selected.
            for (int i = 0; i < ControlPoints.Length; i++)
            {
                var cp = ControlPoints[i];
                if (apx.Equals(mousepos, (Vect2F)cp.ScreenPosition))
                {
                    SelectedControlPointIndex = i;
                    return true;
                }
            }
            // When nothing matches, SelectedControlPointIndex keeps its previous value.
            return false;
        }

        public override string ToString()
        {
            return string.Format("3D   {0}  {1}", base.ToString(), Transform);
        }
    }
}
