/*
 * Builds a block from a calculator contour and one connection face. RefreshParameters rebuilds the
 * contour from the current Width length: a half-width run, five or six angled sides, and the full
 * Width side. CreateWireframe raises that contour into walls and a roof whose triangles all meet
 * at one ridge vertex. A single Face02 carries Width, EveHeight and RidgeHeight to and from
 * neighbours: the Update*Impl methods read them from the face, and UpdateCheckedParametersImpl and
 * SetParameterImpl write the calculator's Width length back to it. The face is placed by
 * Shape02FaceOrigo, which is registered in the constructor and again after deserialization.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Serialization;

namespace Welnevan.ParametricBlocks {
    /// <summary>
    /// PB017
    /// </summary>
    public class PB017 : AsymmetricParametricBlock {
        /// <summary>
        /// Connection face
        /// </summary>
        public Face02 ConnectionFace {
            // The as cast yields null when face 0 is not a Face02; the constructor adds a Face02
            // as the first and only face.
            get { return mConnectionFaces [0] as Face02; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pViewContext">view context that this block belongs to</param>
        public PB017(IViewContext pViewContext = null) : base(pViewContext) {
            // set segment limitations and default
            segmentsMinVal = 5;
            // Segment counts are limited to 5 or 6; RefreshParameters builds the 5-segment contour
            // for 5 and the 6-segment contour for any other value.
            segmentsMaxVal = 6;
            mNoOfSegments = 5;

            // set parameter to link with connection faces
            mConnectionFaceWidthParameter = ObjectParameter.Width;

            // Seeds a Width side of 3000 because RefreshParameters reads the Width length before
            // dropping all sides; without this seed the default contour would have no length to
            // start from, so RefreshParameters must come after it.
            calculator.AddSide(ObjectParameter.Width, 3000, 0,false);

            // set default parameter values
            RefreshParameters();

            // create connection faces
            Face02 face;

            // The face points along local +y and starts with the block's current heights and the
            // same 3000 width as the seeded side, so face and contour agree before any update.
            face = new Face02(0, new Vect2(0, 1), ConnectionSide.Neutral, this) { RidgeHeight = RidgeHeight, EveHeight = EveHeight, Width = 3000 };
            // Registers Shape02FaceOrigo as the delegate that places this face;
            // AfterFullDeserializationImpl repeats the registration for loaded blocks.
            AddConnectionFace(face, Shape02FaceOrigo);

        }

        /// <summary>
        /// additionally need to handle deserialization of face offset delegates
        /// </summary>
        /// <param name="deserializationContext"></param>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext) {
            base.AfterFullDeserializationImpl(deserializationContext);

            // The face-to-delegate map is emptied and rebuilt for the deserialized first face, so
            // after loading it holds exactly one entry bound to this instance's method.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], Shape02FaceOrigo);
        }

        /// <summary>
        /// Returns a shallow copy of this instance.
        /// </summary>
        /// <returns></returns>
        public override ParametricObject ShallowCopy() {
            // The constructor builds a default contour and face for the same view context, and
            // ShallowSet then copies this block's state over them.
            PB017 copy = new PB017(ViewContext);

            copy.ShallowSet(this);

            return copy;
        }

        #region handling offsets
        /// <summary>
        /// Calcluates offset of connection Face02 for a given Shape02
        /// </summary>
        /// <returns></returns>
        public Vect3 Shape02FaceOrigo() {
            // The face is anchored at the local origin, the same point CreateDimensions uses for
            // the ridge dimension; Transform maps it into the block's placed position.
            return Transform(Vect3.Zero);
        }
        #endregion

        #region Behavioral interface

        /// <summary>
        /// Update parameters after a connection face width has changed
        /// </summary>
        /// <param name="pConnectionFace"></param>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace) {
            Face02 connectionFace = pConnectionFace as Face02;
            // Input that is not a Face02 is ignored, and the face width is applied without the
            // range checks done in UpdateCheckedParametersImpl.
            if (connectionFace != null) {
                calculator.RebuildContour(ObjectParameter.Width, connectionFace.Width, false);

                EveHeight = connectionFace.EveHeight;
                RidgeHeight = connectionFace.RidgeHeight;
                // TotalHeight is derived from the new ridge, so it must follow the RidgeHeight
                // assignment.
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;
            }
        }

        /// <summary>
        /// update this object's parameters and check value ranges if a connected face size has changed.
        /// The instance affected by a change of this function can even be a different one than the instance the size has changed.
        /// </summary>
        /// <param name="pConnectionFace">One of this objects connection faces, that has changed its size</param>
        /// <returns>Returns either the instance that has changed or null, if nothing has been changed.</returns>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace) {
            // Stays null unless some value had to be clamped; in-range values are still applied
            // but do not mark the block as changed.
            BuildingBlock changedInstance = null;

            Face02 connectionFace = pConnectionFace as Face02;
            if (connectionFace != null) {
                // Width is clamped to the Width parameter's range; for example, with a maximum of
                // 6000 a face width of 7000 rebuilds the contour at 6000 and returns this block.
                if (connectionFace.Width > (double)GetMaxValue(ObjectParameter.Width)) {
                    calculator.RebuildContour(ObjectParameter.Width, (double)GetMaxValue(ObjectParameter.Width), false);
                    changedInstance = this;
                }
                else if (connectionFace.Width < (double)GetMinValue(ObjectParameter.Width)) {
                    calculator.RebuildContour(ObjectParameter.Width, (double)GetMinValue(ObjectParameter.Width), false);
                    changedInstance = this;
                }
                else {
                    calculator.RebuildContour(ObjectParameter.Width, connectionFace.Width, false);
                }

                // RaiseRidgeTowards receives the face's unclamped ridge before EveHeight and
                // RidgeHeight are clamped and set below.
                RaiseRidgeTowards(connectionFace.RidgeHeight);
                if (connectionFace.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight)) {
                    EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                    changedInstance = this;
                }
                else if (connectionFace.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight)) {
                    EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                    changedInstance = this;
                }
                else
                    EveHeight = connectionFace.EveHeight;

                if (connectionFace.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight)) {
                    RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                    changedInstance = this;
                }
                else if (connectionFace.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight)) {
                    RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                    changedInstance = this;
                }
                else
                    RidgeHeight = connectionFace.RidgeHeight;

                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                // Writes the clamped results back so the face matches the block; the width is read
                // from the rebuilt Width side, not from the clamped value itself.
                connectionFace.Width = calculator.GetSideLength(ObjectParameter.Width);
                connectionFace.EveHeight = EveHeight;
                connectionFace.RidgeHeight = RidgeHeight;
            }

            return changedInstance;
        }

        /// <summary>
        /// Set a block parameter, that is not a size link. Do not call directly, use UpdateAndCheckSize instead.
        /// </summary>
        /// <param name="param">Parameter</param>
        /// <param name="value">Parameter value</param>
        protected override void SetParameterImpl(ObjectParameter param, object value) {
            base.SetParameterImpl(param, value);

            // The face width is resynced from the contour's Width side because the base call may
            // have rebuilt the contour.
            ConnectionFace.Width = calculator.GetSideLength(ObjectParameter.Width);
        }

        #endregion

        #region Layouting interface

        /// <summary>
        /// Create wireframe representing this instance
        /// </summary>
        /// <param name="wireframe">Target wireframe</param>
        /// <param name="group">Group</param>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group) {

            // vertices holds ground vertices at indices 0..count-1 and raised vertices at
            // count..2*count-1, so index i+count is the vertex above ground index i.
            List<WireframeVertex> vertices = new List<WireframeVertex>();
            List<WireframeVertex> eveVertices = new List<WireframeVertex>();
            wireframe.BeginOperation(group);

            // Fills mActVertices from the current contour; every loop below indexes into it, so
            // this must run first.
            EnsureVerticesGenerated();

            WireframeVertex p;
            int count = mActVertices.Count;

            foreach (Vect2 v in mActVertices) {
                p = wireframe.AddVertex(new Vect3(v.x, v.y, 0), null);
                vertices.Add(p);
            }

            for (int i = 0; i < mActVertices.Count; i++) {
                // Only contour vertex 0 is raised to RidgeHeight, which makes vertices[count] the
                // apex shared by every roof triangle below; all other vertices sit at EveHeight.
                if (i == 0)
                    p = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
                else
                    p = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
                vertices.Add(p);
                // vertices[i] here is ground vertex i, not the raised vertex just added, so
                // eveVertices collects ground vertices 1..count-1 for the floor face.
                if (i > 0) eveVertices.Add(vertices[i]);
            }

            Connection connection = GetConnection(mConnectionFaces[0]);

            // The connection side consists of a ground edge between ground vertices 1 and count-1,
            // wall edges rising from both, and roof edges from their tops to the apex, all tagged
            // with the same connection.
            AddEdge(vertices[1], vertices[count-1], ConnectionFaceEdgeType.GroundEdge, connection, wireframe);
            AddEdge(vertices[1], vertices[count+1], ConnectionFaceEdgeType.WallEdge, connection, wireframe);
            AddEdge(vertices[count-1], vertices[2*count-1], ConnectionFaceEdgeType.WallEdge, connection, wireframe);
            AddEdge(vertices[count+1], vertices[count], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);
            AddEdge(vertices[2*count-1], vertices[count], ConnectionFaceEdgeType.RoofEdge, connection, wireframe);

            // Ground and eave edges run along the angled sides from vertex 1 to count-1. Verticals
            // and hips start at i = 2 because those at vertices 1 and count-1 were already added
            // above as wall and roof edges.
            for (int i = 1; i < count-1; i++) {
                AddEdge(vertices[i], vertices[i+1], wireframe);
                AddEdge(vertices[i+count], vertices[i+count+1], wireframe);

                if (i > 1) {
                    AddEdge(vertices[i], vertices[i+count], wireframe);
                    AddEdge(vertices[count], vertices[i+count], wireframe);
                }

            }

            // Each angled side gets one wall quad and one roof triangle to the apex; the
            // connection side between vertices count-1 and 1 gets no wall face.
            for (int i = 1; i < count-1; i++) {
                CreateFace(wireframe, vertices, i, i + 1, i + count + 1, i + count);
                CreateFace(wireframe, vertices, i + count, i + count + 1, count);
            }

            // Reversed so the floor polygon's winding runs opposite to the contour order.
            eveVertices.Reverse();
            wireframe.AddFace(eveVertices, null);

            wireframe.EndOperation(EndOperationTasks.VertexFuzz | EndOperationTasks.AdjacencyGraph);
        }

        /// <summary>
        /// Create Dimensions
        /// </summary>
        public override void CreateDimensions() {
            base.CreateDimensions();

            // The eave dimension stands half the Width length along local x from the origin and
            // runs from the ground to EveHeight, offset 1.5 spacings along local y.
            Vect2 p1 = Transform(new Vect2( calculator.GetSideLength(ObjectParameter.Width) / 2, 0));
            Vect2 p2 = p1;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(p1, 0), new Vect3(p2, EveHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing * 1.5, 0)),
                    ObjectParameter.EveHeight, this));

            // The ridge dimension stands at the local origin, where the connection face is
            // anchored.
            p1 = Transform(new Vect2(0, 0));
            p2 = p1;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(p1, 0), new Vect3(p2, RidgeHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing * 1.5, 0)),
                    ObjectParameter.RidgeHeight, this));
        }

        /// <summary>
        /// Return type
        /// </summary>
        /// <returns></returns>
        public override ParametricObjectType GetObjectType() {
            return ParametricObjectType.PB017;
        }

        /// <summary>
        /// Refresh parameters
        /// </summary>
        public override void RefreshParameters() {
            // Width must be read before DropSides removes every side; reversing the two calls
            // would lose the length.
            double width = calculator.GetSideLength(ObjectParameter.Width);

            calculator.DropSides();

            if (mNoOfSegments == 5) {
                // The lengths match the sides of a regular octagon with inradius width/2: D1 and
                // D5 are half sides and D2–D4 are full sides. A width of 3000 gives subDepth ≈
                // 621.3 and full sides ≈ 1242.6.
                double subDepth = width / 2 * System.Math.Tan(22.5d / 180.0 * System.Math.PI);
                calculator.AddSide(ObjectParameter.None, width / 2, System.Math.PI, false);
                calculator.AddSide(ObjectParameter.D1, subDepth, System.Math.PI / 2, false);
                calculator.AddSide(ObjectParameter.D2, subDepth * 2, System.Math.PI / 4, false);
                calculator.AddSide(ObjectParameter.D3, subDepth * 2, System.Math.PI / 4, false);
                calculator.AddSide(ObjectParameter.D4, subDepth * 2, System.Math.PI / 4, false);
                calculator.AddSide(ObjectParameter.D5, subDepth, System.Math.PI / 4, false);
                calculator.AddSide(ObjectParameter.Width, width, System.Math.PI / 2, false);
            }
            else  {
                // Any count other than 5 builds six angled sides in 18° steps, matching a regular
                // decagon with inradius width/2. A width of 3000 gives subDepth ≈ 487.4 and D2–D5
                // ≈ 974.8.
                double subDepth = width / 2 * System.Math.Tan(18d / 180.0 * System.Math.PI);
                calculator.AddSide(ObjectParameter.None, width / 2, System.Math.PI, false);
                calculator.AddSide(ObjectParameter.D1, subDepth, System.Math.PI / 2, false);
                calculator.AddSide(ObjectParameter.D2, subDepth * 2, System.Math.PI / 5, false);
                calculator.AddSide(ObjectParameter.D3, subDepth * 2, System.Math.PI / 5, false);
                calculator.AddSide(ObjectParameter.D4, subDepth * 2, System.Math.PI / 5, false);
                calculator.AddSide(ObjectParameter.D5, subDepth * 2, System.Math.PI / 5, false);
                calculator.AddSide(ObjectParameter.D6, subDepth, System.Math.PI / 5, false);
                calculator.AddSide(ObjectParameter.Width, width, System.Math.PI / 2, false);
            }

            calculator.CalculateBeginPoints();
        }

        /// <summary>
        /// Update connection face
        /// </summary>
        /// <param name="pPair">Parameter value</param>
        protected override void UpdateConnectionFacePair(KeyValuePair<ObjectParameter, object> pPair) {
            if (pPair.Key == ObjectParameter.Width) {
                // A Width change is passed on under the Depth key, carrying the current Width side
                // length; other keys are not forwarded.
                UpdateConnectionFaces(new KeyValuePair<ObjectParameter, object>(ObjectParameter.Depth, calculator.GetSideLength(ObjectParameter.Width)));
            }
        }

        #endregion
    }
}
