/*
 * Builds a block with a left and a right connection face that meet at a shared corner.
 * RefreshParameters builds the contour from the Depth length as a Depth side, three or four angled
 * sides, and a Width side of that same length. CreateWireframe raises the contour into walls and a
 * roof fanned to a ridge vertex above that corner. The left Face01 drives and reports the Depth
 * side, the right one the Width side, and both share the block's EveHeight and RidgeHeight. The
 * Update*Impl methods pull a changed face's values in, while the checked variant and
 * SetParameterImpl write the calculator's lengths back to both faces, each of which is placed by
 * its own offset delegate.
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
    /// PB018
    /// </summary>
    public class PB018 : AsymmetricParametricBlock {

        /// <summary>
        /// Left face
        /// </summary>
        public Face01 LeftFace {
            // The as cast yields null when face 0 is not a Face01. The constructor adds the left
            // face first and the right face second, and the indexes here rely on that order.
            get { return mConnectionFaces[0] as Face01; }
        }

        /// <summary>
        /// Right face
        /// </summary>
        public Face01 RightFace {
            get { return mConnectionFaces[1] as Face01; }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="pViewContext">view context that this block belongs to</param>
        public PB018(IViewContext pViewContext = null) : base(pViewContext) {
            // One length seeds both the Depth side and the two face widths, so both faces start
            // equally wide.
            double width = 3000;

            // 3 selects the three-angled-side contour in RefreshParameters; any other value
            // selects the four-angled-side contour.
            mNoOfSegments = 3;

            // RefreshParameters reads the Depth length before dropping all sides, so this seed
            // must come before that call.
            calculator.AddSide(ObjectParameter.Depth, width, 0, false);

            // set default parameter values
            RefreshParameters();

            // create connection faces
            Face01 face;

            // The left face points along local -x and the right face along +y; both copy the
            // block's current heights.
            face = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this) { EveHeight = mEveHeight, RidgeHeight = mRidgeHeight, Width = width };
            AddConnectionFace(face, LeftTrapezoidFaceOrigo);

            face = new Face01(0, new Vect2(0, 1), ConnectionSide.Right, this) { EveHeight = mEveHeight, RidgeHeight = mRidgeHeight, Width = width };
            AddConnectionFace(face, RightTrapezoidFaceOrigo);

        }

        /// <summary>
        /// additionally need to handle deserialization of face offset delegates
        /// </summary>
        /// <param name="deserializationContext"></param>
        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext) {
            base.AfterFullDeserializationImpl(deserializationContext);

            // Rebuilt for the deserialized faces in the constructor's order, face 0 left and face
            // 1 right, so each face is again bound to this instance's delegates.
            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], LeftTrapezoidFaceOrigo);
            mOffsetCalculators.Add(mConnectionFaces[1], RightTrapezoidFaceOrigo);
        }

        /// <summary>
        /// Returns a shallow copy of this instance.
        /// </summary>
        /// <returns></returns>
        public override ParametricObject ShallowCopy() {
            // The fresh instance gets a default contour and faces on the same view context before
            // ShallowSet copies this block's state over them.
            PB018 copy = new PB018(ViewContext);

            copy.ShallowSet(this);

            return copy;
        }

        #region handling offsets
        /// <summary>
        /// Calcluates offset of left connection face (Trapeziod01) for a given Trapezoid01
        /// </summary>
        /// <returns></returns>
        private Vect3 LeftTrapezoidFaceOrigo() {
            // Half the Depth length along local -y, mapped to placed coordinates; for example,
            // Depth 3000 gives local (0, -1500, 0).
            return Transform(new Vect3(0, -calculator.GetSideLength(ObjectParameter.Depth) / 2, 0));
        }

        /// <summary>
        /// Calcluates offset of right connection face (Trapeziod01) for a given Trapezoid01
        /// </summary>
        /// <returns></returns>
        private Vect3 RightTrapezoidFaceOrigo() {
            // Half the Width length along local +x; Width 3000 gives local (1500, 0, 0).
            return Transform(new Vect3(calculator.GetSideLength(ObjectParameter.Width) / 2, 0, 0));
        }

        #endregion

        #region Behavioral interface

        /// <summary>
        /// Update parameters after a connection face width has changed
        /// </summary>
        /// <param name="pConnectionFace"></param>
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace) {
            Face01 connectionFace = pConnectionFace as Face01;
            if (connectionFace != null) {
                // The left face drives the Depth side and the right face the Width side; widths
                // are applied here without range checks.
                if (connectionFace.ConnectionSide == ConnectionSide.Left)
                    calculator.RebuildContour(ObjectParameter.Depth, connectionFace.Width, false);
                else
                    calculator.RebuildContour(ObjectParameter.Width, connectionFace.Width, false);

                EveHeight = connectionFace.EveHeight;
                RidgeHeight = connectionFace.RidgeHeight;
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                // Heights are copied to the other face so both faces keep the block's heights; the
                // other face's width is left unchanged.
                Face01 oppositeSide = connectionFace.ConnectionSide == ConnectionSide.Left ? RightFace : LeftFace;
                oppositeSide.EveHeight = connectionFace.EveHeight;
                oppositeSide.RidgeHeight = connectionFace.RidgeHeight;
            }
        }

        /// <summary>
        /// update this object's parameters and check value ranges if a connected face size has changed.
        /// The instance affected by a change of this function can even be a different one than the instance the size has changed.
        /// </summary>
        /// <param name="pConnectionFace">One of this objects connection faces, that has changed its size</param>
        /// <returns>Returns either the instance that has changed or null, if nothing has been changed.</returns>
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace) {
            // Stays null unless a value had to be clamped; in-range values are applied without
            // marking a change.
            BuildingBlock changedInstance = null;

            Face01 connectionFace = pConnectionFace as Face01;
            if (connectionFace != null) {
                // Each face's width is clamped against the range of the parameter it drives: Depth
                // for the left face, Width for the right face.
                if (connectionFace.ConnectionSide == ConnectionSide.Left) {
                    if (connectionFace.Width > (double)GetMaxValue(ObjectParameter.Depth)) {
                        calculator.RebuildContour(ObjectParameter.Depth, (double)GetMaxValue(ObjectParameter.Depth), false);
                        changedInstance = this;
                    }
                    else if (connectionFace.Width < (double)GetMinValue(ObjectParameter.Depth)) {
                        calculator.RebuildContour(ObjectParameter.Depth, (double)GetMinValue(ObjectParameter.Depth), false);
                        changedInstance = this;
                    }
                    else {
                        calculator.RebuildContour(ObjectParameter.Depth, connectionFace.Width, false);
                    }
                } else {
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
                }
                
                // Receives the face's unclamped ridge before the heights below are clamped and
                // set.
                RaiseRidgeTowards(connectionFace.RidgeHeight);
                // Eave and ridge are clamped separately, each to its own parameter range; a value
                // outside either range marks this block as changed.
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

                // Both faces are rewritten, not only the one that changed, so the other face picks
                // up the shared heights and each width reflects its rebuilt side.
                LeftFace.Width = calculator.GetSideLength(ObjectParameter.Depth);
                LeftFace.EveHeight = EveHeight;
                LeftFace.RidgeHeight = RidgeHeight;
                RightFace.Width = calculator.GetSideLength(ObjectParameter.Width);
                RightFace.EveHeight = EveHeight;
                RightFace.RidgeHeight = RidgeHeight;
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

            // Both face widths are resynced from the contour because the base call may have
            // rebuilt it.
            LeftFace.Width = calculator.GetSideLength(ObjectParameter.Depth);
            RightFace.Width = calculator.GetSideLength(ObjectParameter.Width);
        }

        #endregion

        #region Layouting interface

        /// <summary>
        /// Create wireframe representing this instance
        /// </summary>
        /// <param name="wireframe">Target wireframe</param>
        /// <param name="group">Group</param>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group) {
            int i, j;
            double h;

            // vertices holds ground vertices at indices 0..count-1 and raised ones at
            // count..2*count-1. Index k comes from contour vertex k+1, and the last index of each
            // row wraps to contour vertex 0.
            List<WireframeVertex> vertices = new List<WireframeVertex>();
            List<WireframeVertex> eveVertices = new List<WireframeVertex>();
            wireframe.BeginOperation(group);

            EnsureVerticesGenerated();

            for (j = 0; j < 2; j++) {
                for (i = 0; i < mActVertices.Count; i++) {
                    Vect2 v;
                    // The wrapped contour vertex 0 becomes index count-1. Its raised copy at index
                    // 2*count-1 is the only vertex lifted to RidgeHeight and is the apex of every
                    // roof triangle.
                    if (i == mActVertices.Count - 1) {
                        v = mActVertices[0];
                        h = j == 0 ? 0 : RidgeHeight;

                    } else {
                        v = mActVertices[i + 1];
                        h = j == 0 ? 0 : EveHeight;
                    }
                    WireframeVertex p = wireframe.AddVertex(new Vect3(v.x, v.y, h), null);
                    vertices.Add(p);
                    // Every ground vertex, including the corner at index count-1, goes into the
                    // floor polygon.
                    if (j == 0) eveVertices.Add(p);
                }
            }

            Connection leftConnection = GetConnection(mConnectionFaces[0]);
            Connection rightConnection = GetConnection(mConnectionFaces[1]);
            
            // The back edge uses the left connection, or the right one when the left lookup
            // returns null.
            Connection backConnection = leftConnection ?? rightConnection;

            // Ground index count-1 is the corner shared by both connection sides: its edge to
            // index 0 belongs to the left face, and the edge from count-2 belongs to the right
            // face.
            AddEdge(vertices [mActVertices.Count - 1], vertices [0], ConnectionFaceEdgeType.GroundEdge, leftConnection, wireframe);
            AddEdge(vertices [mActVertices.Count - 2], vertices [mActVertices.Count - 1], ConnectionFaceEdgeType.GroundEdge, rightConnection, wireframe);

            // Ground edges along the angled sides, from index 0 up to count-2.
            for (i = 0; i < mActVertices.Count - 2; i++) {
                AddEdge(vertices [i], vertices[i+1], wireframe);
            }

            // Roof edges run from the apex down to the tops of indices 0 and count-2, the outer
            // upper ends of the two connection sides.
            AddEdge(vertices [2*mActVertices.Count - 1], vertices [mActVertices.Count], ConnectionFaceEdgeType.RoofEdge, leftConnection, wireframe);
            AddEdge(vertices [2*mActVertices.Count - 1], vertices [2*mActVertices.Count - 2], ConnectionFaceEdgeType.RoofEdge, rightConnection, wireframe);

            for (i = mActVertices.Count; i < 2 * mActVertices.Count - 2; i++) {
                AddEdge(vertices [i], vertices [i + 1], wireframe);
            }

            // Hip edges run from the apex to the raised interior vertices 1..count-3; the ends at
            // 0 and count-2 were covered by the roof edges above.
            for (i = 1; i < mActVertices.Count - 2; i++) {
                AddEdge(vertices [mActVertices.Count + i], vertices [2*mActVertices.Count - 1], wireframe);
            }

            // The vertical edge below the apex at the shared corner.
            AddEdge(vertices [mActVertices.Count - 1], vertices [2*mActVertices.Count - 1], ConnectionFaceEdgeType.BackEdge, backConnection, wireframe);

            // Wall edges at the outer ends of the left and right sides; the interior verticals for
            // indices 1..count-3 follow.
            AddEdge(vertices[0], vertices[mActVertices.Count], ConnectionFaceEdgeType.WallEdge, leftConnection, wireframe);
            AddEdge(vertices[mActVertices.Count - 2], vertices[2*mActVertices.Count-2], ConnectionFaceEdgeType.WallEdge, rightConnection, wireframe);

            for (i = 1; i < mActVertices.Count - 2; i++) {
                AddEdge(vertices [i], vertices[i + mActVertices.Count], wireframe);
            }

            // One wall quad per angled side; the two connection sides get no wall face.
            for (i = 0; i < mActVertices.Count - 2; i++)
                CreateFace(wireframe, vertices, i, i+1, i + 1 + mActVertices.Count, i + mActVertices.Count);

            // The roof fan has mNoOfSegments triangles while the walls have count-2 quads, so the
            // two cover the same sides only when count equals mNoOfSegments+2.
            for (i = 0; i < mNoOfSegments; i++)
                CreateFace(wireframe, vertices, i + mActVertices.Count, i + mActVertices.Count + 1, 2 * mActVertices.Count - 1);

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

            // The eave dimension stands at the full Width length along local x and runs from the
            // ground to EveHeight, offset one spacing along local y.
            Vect2 p1 = Transform(new Vect2( calculator.GetSideLength(ObjectParameter.Width), 0));
            Vect2 p2 = p1;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(p1, 0), new Vect3(p2, EveHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
                    ObjectParameter.EveHeight, this));

            // The ridge dimension stands at the local origin, at ground level below RidgeHeight.
            p1 = Transform(new Vect2(0, 0));
            p2 = p1;
            mDimensions.Add(new ParametricObjectDimension(new Vect3(p1, 0), new Vect3(p2, RidgeHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)),
                    ObjectParameter.RidgeHeight, this));
        }

        /// <summary>
        /// Return type
        /// </summary>
        /// <returns></returns>
        public override ParametricObjectType GetObjectType() {
            return ParametricObjectType.PB018;
        }

        /// <summary>
        /// Refresh parameters
        /// </summary>
        public override void RefreshParameters() {
            // Depth is read before DropSides discards it, and then sets both the Depth and the
            // Width side. Any different Width length is replaced, so both connection sides end up
            // equally long.
            double width = calculator.GetSideLength(ObjectParameter.Depth);

            calculator.DropSides();

            if (mNoOfSegments == 3) {
                // With 3 segments the angled lengths are a half, a full and a half side of a
                // regular octagon with inradius width. Depth 3000 gives subDepth ≈ 1242.6 and D2 ≈
                // 2485.3.
                double subDepth = width * System.Math.Tan(22.5d / 180.0 * System.Math.PI);
                calculator.AddSide(ObjectParameter.Depth, width, - System.Math.PI / 2, false);
                calculator.AddSide(ObjectParameter.D1, subDepth,   System.Math.PI / 2, false);
                calculator.AddSide(ObjectParameter.D2, subDepth * 2,   System.Math.PI / 4, false);
                calculator.AddSide(ObjectParameter.D3, subDepth,  System.Math.PI / 4, false);
                calculator.AddSide(ObjectParameter.Width, width,  System.Math.PI / 2, false);
            }
            else {
                // Otherwise four angled sides are built in 15° steps, matching a regular dodecagon
                // with inradius width. Depth 3000 gives subDepth ≈ 803.8 and D2, D3 ≈ 1607.7.
                double subDepth = width * System.Math.Tan(15d / 180.0 * System.Math.PI);
                calculator.AddSide(ObjectParameter.Depth, width, -System.Math.PI / 2, false);
                calculator.AddSide(ObjectParameter.D1, subDepth, System.Math.PI / 2, false);
                calculator.AddSide(ObjectParameter.D2, subDepth * 2, System.Math.PI / 6, false);
                calculator.AddSide(ObjectParameter.D3, subDepth * 2, System.Math.PI / 6, false);
                calculator.AddSide(ObjectParameter.D4, subDepth, System.Math.PI / 6, false);
                calculator.AddSide(ObjectParameter.Width, width, System.Math.PI / 2, false);
            }

            calculator.CalculateBeginPoints();
        }

        /// <summary>
        /// Update connection face
        /// </summary>
        /// <param name="pPair">Parameter value</param>
        protected override void UpdateConnectionFacePair(KeyValuePair<ObjectParameter, object> pPair) {
            if (pPair.Key == ObjectParameter.Depth) {
                // Only Depth changes are forwarded, as the Depth length scaled by UnitMultiplier;
                // a Width key is not passed on here.
                UpdateConnectionFaces(new KeyValuePair<ObjectParameter, object>(ObjectParameter.Depth, calculator.GetSideLength(ObjectParameter.Depth) * UnitMultiplier));
            }
        }
        #endregion
    }
}
