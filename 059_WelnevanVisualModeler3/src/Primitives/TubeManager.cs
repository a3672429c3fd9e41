/*
 * Builds a triangle mesh for a tube by sweeping a 2D profile along a 3D path. CreateGeometry pads
 * the path with extra neighbour points, then works one segment at a time. For each segment it
 * places two copies of the profile at the segment's ends, rotated from the segment's direction
 * angles and a per-vertex twist, and projects each copy onto the bisecting plane of its corner.
 * CreateSuperficies then stitches the two copies with side quads, and open paths get start and end
 * caps from CreateMeshFace. The bottomPolygonNormal and topPolygonNormal fields carry each
 * segment's profile normals into CreateSuperficies, so they must be set just before each call.
 */
using System;
using Welnevan.Math;
using Welnevan.MathF;
using Welnevan.MathF.Extrusion;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.MathF.Utils;
using Welnevan.ProductModeling;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.GeometryModeling;
using MathX = Welnevan.MathF.MathX;
using Vect3 = Welnevan.Math.LinearAlgebra.Vect3;


namespace Welnevan.VisualModeler3.Primitives
{
	/// <summary>
	/// Produces only a Mesh; the polyhedron, wireframe and face-definition outputs are left
	/// untouched, and nothing is built unless the context asks for meshes.
	/// </summary>
	internal sealed class TubeManager : PrimitiveManager<TubeParameters>
	{
		/// <summary>
		/// Shared instance; its normal fields are written during every CreateGeometry run, so calls
		/// through it share that state.
		/// </summary>
		public static TubeManager Instance = new TubeManager();

		/// <summary>
		/// Normal of the start-side profile copy of the current segment. It is written in the
		/// segment loop and read by CreateSuperficies to build smooth normals.
		/// </summary>
		private Vect3F bottomPolygonNormal = Vect3F.Zero;
		private Vect3F topPolygonNormal = Vect3F.Zero;
		/// <summary>
		/// Tolerance for deciding whether a side quad's two triangle normals match, which means the
		/// quad is planar.
		/// </summary>
		private ApproximateComparerF apx = new ApproximateComparerF(0.0001f);

		public TubeManager()
		{ }

		/// <summary>
		/// Duplicates the first and last elements at the ends, so [a,b,c] becomes [a,a,b,c,c]. The
		/// input must not be empty, because original[0] is read.
		/// </summary>
		private static T[] InsertFirstAndLast<T>(T[] original)
		{
			T[] n = new T[original.Length + 2];
			Array.Copy(original, 0, n, 1, original.Length);
			n[0] = original[0];
			n[n.Length - 1] = original[original.Length - 1];
			return n;
		}

		protected override void CreateGeometry(
			TubeParameters parameters,
			PrimitiveEvaluationContext context,
			ref Polyhedron polyhedron,
			ref Mesh mesh,
			ref EdgeData wireframe,
			ref IFaceGroupDefinition faceDefinition)
		{
			// Triangulation.Length counts triangle indices, not triangles: the index buffer
			// reserves fTriangCnt slots per cap, and TriangleList counts are that value divided by
			// 3.
			var profile = parameters.BaseShape.EvaluateProfile(context);
			profile.OrientCounterClockwise();
			int fTriangCnt = profile.Triangulation.Length;
			int fVertexCount = profile.TotalVertexCount;

			var path = parameters.Path.EvaluatePath(context);

			// border cases about path creation

			bool complexDefinition = parameters.ComplexDefinition;
			// A closed path always uses the plain layout, whatever the complex-definition setting.
			if (path.Closed && complexDefinition)
			{
				complexDefinition = false;
			}

			Vect3[] pv;

			// Every real vertex pv[i] visited by the loop needs pv[i-1] and pv[i+1] neighbours for
			// its corner plane, and these branches supply them.
			if (!path.Closed)
			{
				if (!complexDefinition)
				{
					pv = new Vect3[path.PathVertices.Length + 2];

					// Extrapolates a virtual point before the start by reflecting the second
					// vertex through the first, so P0=(0,0,0), P1=(1,0,0) gives (-1,0,0). Its
					// corner with the first segment is then straight, and no projection is applied
					// there.
					pv[0] = 2 * path.PathVertices[0] - path.PathVertices[1];

					pv[pv.Length - 1] = 2 * path.PathVertices[path.PathVertices.Length - 1] - path.PathVertices[path.PathVertices.Length - 2];

					Array.Copy(path.PathVertices, 0, pv, 1, path.PathVertices.Length);
				}
				else
				{
					// With complex definition the first and last vertices are copied as they are
					// and act only as neighbours; the loop bound below skips them as segment ends.
					pv = new Vect3[path.PathVertices.Length];
					Array.Copy(path.PathVertices, 0, pv, 0, path.PathVertices.Length);
				}
			}
			else
			{
				// Closed layout is [P(n-1), P0 … P(n-1), P0, P1], with n+3 entries, so the closing
				// segment P(n-1)→P0 and the corners at both ends of it have neighbours.
				pv = new Vect3[path.PathVertices.Length + 3];
				pv[0] = path.PathVertices[path.PathVertices.Length - 1];
				Array.Copy(path.PathVertices, 0, pv, 1, path.PathVertices.Length);
				pv[pv.Length - 2] = path.PathVertices[0];
				pv[pv.Length - 1] = path.PathVertices[1];
			}

			parameters.AngleTechnique.InitAngles(path.PathVertices.Length);

			bool[] sm;
			double[] angles;
			if (path.Closed)
			{
				// A closed loop reads sm[i] and angles[i] up to index n, one past the last vertex,
				// so both arrays get a wrap-around entry.
				sm = path.SmoothMask.AppendFirstElement();
				angles = parameters.AngleTechnique.Angles.AppendFirstElement();
			}
			else if (complexDefinition)
			{
				sm = path.SmoothMask;
				angles = parameters.AngleTechnique.Angles;
			}
			else
			{
				sm = InsertFirstAndLast(path.SmoothMask);
				angles = parameters.AngleTechnique.Angles;
			}

			// The loop runs for i = 1 … cOtherLoop-1, one segment per step. With n path vertices
			// that is n segments closed, n-1 for an open plain path (4 vertices give 3), and n-3
			// for complex definition.
			int cOtherLoop = path.Closed ? path.PathVertices.Length + 1 : (!complexDefinition ? path.PathVertices.Length : path.PathVertices.Length - 2);

			if (context.EvaluateMeshes)
			{
				// Reserves one cap of V profile vertices at each end, plus 4 vertices and 6
				// indices per profile edge per segment. Holes are included in V. Non-planar quads
				// later grow the vertex array.
				VertexPNT[] vertices = new VertexPNT[profile.TotalVertexCount * 2 + (cOtherLoop - 1) * 4 * profile.TotalVertexCount];
				var meshIndices = new int[fVertexCount * 6 * (cOtherLoop - 1) + fTriangCnt * 2];


				var length = 0.0f; // Sum of all lengths of sections...
				// Vertices 0..V-1 and indices 0..fTriangCnt-1 are left for the start cap, so the
				// side data starts after them. The end cap is written after all side data.
				int meshVertIndex = fVertexCount; // jump the vertex set for profile on one of the sides
				int meshIndex = fTriangCnt;
				double diffBetaAngle = 0;
				double previousBeta = 0;

				bool prevFlg = false;
				bool changeMirrorSign;
				Vect3F[] transformedToPositive = Vect3F.ToVect3FArray(pv);
				// Returns true when the float copy of the path was reversed end to end.
				// changeMirrorSign reports whether the first segment's azimuth changed as a
				// result.
				bool arcVectorSign = ReversePathIfNecessaryAndCheckSignChange(parameters, ref transformedToPositive, out changeMirrorSign);
				bool isfirstProfile = true;

				for (int i = 1; i < cOtherLoop; i++)
				{
					// Unit direction of the current segment, from pv[i] to pv[i+1].
					Vect3F currDir = GetVectorDirection(transformedToPositive[i + 1], transformedToPositive[i]);
					Vect3F prevDir = GetVectorDirection(transformedToPositive[i - 1], transformedToPositive[i]);

					// alpha is the angle from +Z and beta the azimuth in the XY plane. For
					// example, (1,0,0) gives alpha=π/2 and beta=0, and (0,0,1) gives alpha=0.
					double alpha = MathF.MathX.Acos(currDir.z);
					double beta = MathF.MathX.Atan2(currDir.y, currDir.x);

					// The value returned may also change beta itself. It adds to a running roll
					// offset that affects every later segment.
					diffBetaAngle += MirrorProfileAndOrientationIfNecessary(parameters,
																	i == 1, changeMirrorSign,
																	ref previousBeta, ref beta);

					// most important decision
					bool evenLength = !ApproximateComparer.Default.IsZero(alpha) && !ApproximateComparer.Default.Equals(alpha, MathX.PI);

					// flag stays true only for segments along ±Z or exactly horizontal. Oblique
					// ones enter the branch, so (0.6,0,0.8) with alpha≈0.6435 usually becomes
					// alpha≈5.640, except on a mirrored first segment of a path that was not
					// reversed.
					bool flag = true;
					if (alpha > 0.0 && alpha < MathX.PI_OVER_2 || alpha > MathX.PI_OVER_2 && alpha < MathX.PI)
					{
						if (i != 1 || !parameters.MirrorProfile || (parameters.MirrorProfile & arcVectorSign))
						{
							alpha = MathX.TWO_PI - alpha;
						}
						evenLength = false;
						flag = false;
					}

					// Recalculate angle with direction to have continuous rotation
					if(i != 1 && !flag && prevFlg != flag)
					{
						alpha += MathX.PI;
						evenLength = true;
						flag = true;
					}

					prevFlg = flag;
					// profiler is the profile at the start of the segment (pv[i]) and profilef the
					// one at its end (pv[i+1]). Both share the segment's alpha and beta but take
					// their own twist from angles[i-1] and angles[i].
					TubeProfile profiler = new TubeProfile(profile);

					var t = GetTransformationMatrix(angles[i - 1] + 0.0, alpha, beta, transformedToPositive[i], flag, diffBetaAngle);
					profiler.Transform(ref t);

					PlaneF projectionPlane = CreatePlaneToProject(transformedToPositive, i);

					// Projects along the segment line onto the corner's bisecting plane so that
					// neighbouring segments meet in a mitre. Collinear corners are left as they
					// were.
					if (CanProjectToPlane(projectionPlane, transformedToPositive, i))
					{
						profiler.ProjectToPlane(projectionPlane, new RayF(transformedToPositive[i], transformedToPositive[i] - transformedToPositive[i + 1]), sm[i - 1]);
					}

					TubeProfile profilef = new TubeProfile(profile);

					var t2 = GetTransformationMatrix(angles[i] + 0.0, alpha, beta, transformedToPositive[i + 1], flag, diffBetaAngle);
					profilef.Transform(ref t2);

					PlaneF projectionPlane2 = CreatePlaneToProject(transformedToPositive, i + 1);

					if (CanProjectToPlane(projectionPlane2, transformedToPositive, i + 1))
					{
						profilef.ProjectToPlane(projectionPlane2, new RayF(transformedToPositive[i + 1], transformedToPositive[i] - transformedToPositive[i + 1]), sm[i]);
					}

					float actLength = (transformedToPositive[i] - transformedToPositive[i + 1]).Length;

					// Must be set before CreateSuperficies, which reads these fields for smooth
					// side normals.
					bottomPolygonNormal = profiler.Normal;
					topPolygonNormal = profilef.Normal;

					// Hole walls get the opposite insideout value to the outer contour, so their
					// faces wind the other way.
					CreateSuperficies(profiler.Contour, profilef.Contour, length, actLength, profiler.ContourSmoothing, new bool[] { sm[i - 1], sm[i] }, evenLength, ref vertices, ref meshIndices, ref meshVertIndex, ref meshIndex);

					for (int j = 0; j < profile.Holes.Length; j++)
					{
						CreateSuperficies(profiler.Holes[j], profilef.Holes[j], length, actLength, profiler.HolesSmoothing[j], new bool[] { sm[i - 1], sm[i] }, !evenLength, ref vertices, ref meshIndices, ref meshVertIndex, ref meshIndex);
					}

					length += actLength;

					if (!path.Closed)
					{
						// Start cap, written into the reserved slots at vertex 0 and index 0. It
						// is reversed when evenLength is set or its normal points along the
						// segment.
						if (i == 1 & isfirstProfile)
						{
							bool normalDir = Vect3F.Dot(ref profiler.Normal, ref currDir) > 0;

							if (evenLength | normalDir)
							{
								profiler.Reverse();
							}
							bool isHorizontal = ReverseProfileVerticesNormalForHorizontalPath(profiler, alpha);
							CreateMeshFace(profiler, profile, vertices, meshIndices, 0, 0, !evenLength, isHorizontal);
						}

						// pv.Length-3 is the last loop index in both open layouts: n-1 for the
						// plain one and n-3 for the complex one. The end cap is written at the
						// running indices, after all side data.
						if ((i == transformedToPositive.Length - 3) & isfirstProfile)
						{
							if (!evenLength || profile.Contour.SignedArea > 0)
							{
								// Reorients the shared profile in place, which changes the winding
								// of the triangulation CreateMeshFace reads.
								profile.OrientClockwise();
							}
							else if (evenLength && profile.Contour.SignedArea < 0)
							{
								profile.OrientCounterClockwise();
							}
							bool isHorizontal = ReverseProfileVerticesNormalForHorizontalPath(profilef, alpha);
							CreateMeshFace(profilef, profile, vertices, meshIndices, meshVertIndex, meshIndex, evenLength, isHorizontal);
						}
					}
				}

				int vertIndex;
				if (path.Closed)
				{
					vertIndex = 0;
					// Closed tubes have no caps, so the first and last fTriangCnt index slots are
					// dropped. The vertex slots reserved for caps stay in the array.
					int[] meshIndices2 = new int[meshIndices.Length - fTriangCnt * 2];
					Array.Copy(meshIndices, fTriangCnt, meshIndices2, 0, meshIndices2.Length);
					meshIndices = meshIndices2;
				}
				else
				{
					vertIndex = fTriangCnt;
				}

				// Three index ranges: start cap, sides and end cap. With fTriangCnt=6 and 30
				// indices this gives (0,2), (6,6) and (24,2). For closed tubes both cap ranges are
				// empty.
				var triangList = new TriangleList[]
				{
					new TriangleList(0, vertIndex / 3),
					new TriangleList(vertIndex, (meshIndices.Length - 2 * vertIndex) / 3),
					new TriangleList(meshIndices.Length - vertIndex, vertIndex / 3)
				};

				mesh = new Mesh(vertices, meshIndices, triangList, new AABB3F(vertices));
			}
		}

		/// <summary>
		/// Horizontal segments have alpha ≈ ±π/2. For these the normal is flipped, and the returned
		/// flag tells CreateMeshFace not to recompute it.
		/// </summary>
		private static bool ReverseProfileVerticesNormalForHorizontalPath(TubeProfile profile, double angle)
		{
			bool isHorizontal = IsPiOver2Angle(angle);

			if (isHorizontal)
			{
				profile.SetNormal(-profile.Normal);
			}
			return isHorizontal;
		}

		/// <summary>
		/// Acts only on mirrored arcs. If the first real segment's azimuth is non-zero and within
		/// ±3π/4 (2.3561945), the whole array is reversed. For example, direction (1,1,0) has
		/// beta=π/4 and is reversed.
		/// </summary>
		private static bool ReversePathIfNecessaryAndCheckSignChange(TubeParameters parameters, ref Vect3F[] path, out bool signChange)
		{
			Vect3F dir = GetVectorDirection(path[2], path[1]);
			float beta = MathF.MathX.Atan2(dir.y, dir.x);
			float oldBeta = beta;
			bool direct = false; // default value
			signChange = false;

			// it check only for profile and third path vectors
			if (ApproximateComparerF.Default.IsZero(beta) || !parameters.IsArc || !parameters.MirrorProfile)
			{
				return false;
			}

			if ((ApproximateComparerF.Default.IsGreaterOrEqual(beta, -2.3561945f) && beta < 0.0) ||
				(beta > 0.0 && ApproximateComparerF.Default.IsLessOrEqual(beta, 2.3561945f)))
			{
				// it is necessary to change direction and
				// to recalculate alpha and beta
				Array.Reverse(path, 0, path.Length);
				direct = true;

				// After reversal, path[1]→path[2] is the first segment from the other end of the
				// path.
				dir = (path[2] - path[1]).Normalized;
				beta = MathF.MathX.Atan2(dir.y, dir.x);

				signChange = !ApproximateComparerF.Default.Equals(beta, oldBeta);
			}
			return direct;
		}

		/// <summary>
		/// The local diffBetaAngle starts at 0 on each call, so the 2π check below sees only this
		/// call's contribution, not the caller's running total.
		/// </summary>
		private static double MirrorProfileAndOrientationIfNecessary(
			TubeParameters parameters,
			bool isfirstPathVertex,
			bool signChange,
			ref double previousBeta,
			ref double beta)
		{
			double diffBetaAngle = 0;

			if (isfirstPathVertex && parameters.MirrorProfile) // mirror only profile and orientation only first vertex
			{
				// Mirroring swaps an azimuth of 0 with π. The caller's beta changes through the
				// ref parameter.
				if (ApproximateComparer.Default.IsZero(beta))
				{
					beta = MathX.PI;
				}
				else if (ApproximateComparer.Default.Equals(beta, MathX.PI))
				{
					beta = 0.0;
				}
				// Here code for arc with orientation by proximity to plains XOY, YOZ, XOZ..
				else if (parameters.IsArc && !signChange)
				{
					if (IsPiOver4Angle(beta) || IsPiOver2Angle(beta))
					{
						diffBetaAngle = MathX.PI;
					}
				}
			}

			// check continuous of magic angle
			if (!isfirstPathVertex && !ApproximateComparer.Default.Equals(previousBeta, beta))
			{
				bool checkPi = CheckPiAngle(previousBeta, beta);
				bool checkPiOver2 = CheckPiOver2Angle(previousBeta, beta);
				bool checkPiOver4 = CheckPiOver4Angle(previousBeta, beta);

				bool processIt = checkPiOver2 || checkPiOver4;
				if (parameters.IsArc & processIt)
				{
					diffBetaAngle += previousBeta - beta;
				}
				else if (checkPi)
				{
					diffBetaAngle += MathX.PI;
				}

				if (ApproximateComparer.Default.Equals(diffBetaAngle, MathX.TWO_PI))
				{
					diffBetaAngle = 0;
				}
			}

			// Stores the possibly mirrored beta, so the next call compares against the value
			// actually used.
			previousBeta = beta;

			return diffBetaAngle;
		}

		private static bool CanProjectToPlane(PlaneF plane, Vect3F[] path, int index)
		{
			Vect3F v = Vect3F.Cross(path[index + 1] - path[index], path[index - 1] - path[index]);
			// Rejects a plane with a NaN offset, and corners whose neighbour directions are nearly
			// collinear (cross product length ≤ 1e-5), where the bisecting plane is undefined.
			return !double.IsNaN(plane.D) && (v.Length > 1e-5f);
		}

		/// <summary>
		/// Index must be not zero and less than path.Length - 2
		/// </summary>
		private static PlaneF CreatePlaneToProject(Vect3F[] pathVertices, int index)
		{
			Vect3F dirNext = (pathVertices[index + 1] - pathVertices[index]).Normalized;
			Vect3F dirPrev = (pathVertices[index - 1] - pathVertices[index]).Normalized;

			return new PlaneF(pathVertices[index], pathVertices[index] + dirNext + dirPrev, pathVertices[index] + Vect3F.Cross(ref dirNext, ref dirPrev));
		}

		private static void CreateMeshFace(TubeProfile face, ProfileShape profileData,
			VertexPNT[] meshVertices, int[] meshIndices, int vertexIndex, int meshIndex, bool reverse, bool isHorizontal)
		{
			// Horizontal faces already had their normal flipped by
			// ReverseProfileVerticesNormalForHorizontalPath.
			if (!isHorizontal) // can't autonormal with perpendicular and almost perpendicular vectors
			{
				face.AutoNormal();
			}

			// The contour vertices come first and then each hole's vertices. Triangulation indices
			// are offset by this start, so they address that contour-then-holes layout.
			int beginVertexIndex = vertexIndex;

			for (int i = 0; i < face.Contour.Length; i++)
			{
				meshVertices[vertexIndex++] = face.Contour[i];
			}

			for (int h = 0; h < face.Holes.Length; h++)
			{
				for (int i = 0; i < face.Holes[h].Length; i++)
				{
					meshVertices[vertexIndex++] = face.Holes[h][i];
				}
			}

			var tri = profileData.Triangulation;

			if (reverse)
			{
				// Walking the index list backwards flips every triangle's winding; for example,
				// [0,1,2] becomes [2,1,0].
				int k = tri.Length - 1;
				for (int j = 0; j < profileData.Triangulation.Length; j++)
				{
					meshIndices[meshIndex++] = beginVertexIndex + tri[k];
					k--;
				}
			}
			else
			{
				for (int j = 0; j < profileData.Triangulation.Length; j++)
				{
					meshIndices[meshIndex++] = beginVertexIndex + tri[j];
				}
			}
		}

		public override IVisualMaterial[] MapMaterials(IVisualMaterial[] givenParameters, int totalMPCount)
		{
			// One material gives all three slots. Two give [second, first, first]. Three or more
			// give [first, third, second], and any beyond the third are ignored.
			return MapMaterialsForTube(givenParameters);
		}

		/// <summary>
		/// One side quad. A and D lie on the top profile and B and C on the bottom; B→C and A→D are
		/// the same profile edge.
		/// </summary>
		struct CoveringSquare
		{
			public CoveringSquare(ref VertexPNT a, ref VertexPNT b, ref VertexPNT c, ref VertexPNT d)
			{
				A = a;
				B = b;
				C = c;
				D = d;
			}

			public VertexPNT A;
			public VertexPNT B;
			public VertexPNT C;
			public VertexPNT D;

			public static void Smooth(ref CoveringSquare f1, ref CoveringSquare f2)
			{
				// Averages the normals along the edge shared by f1's C/D side and f2's B/A side.
				// Writing through ref updates both quads in the array.
				var swapVector = (f1.D.Normal + f2.A.Normal) * 0.5f;
				f1.D.Normal = swapVector;
				f2.A.Normal = swapVector;

				swapVector = (f1.C.Normal + f2.B.Normal) * 0.5f;
				f1.C.Normal = swapVector;
				f2.B.Normal = swapVector;
			}
		}

		/// <summary>
		/// Walks both polygons in step and makes one quad per edge, where the last edge wraps to
		/// vertex 0. transSmooth[i] smooths across the edge between quad i-1 and quad i, and
		/// lateralsmooth holds the segment's start and end flags.
		/// </summary>
		private void CreateSuperficies(
			VertexPNT[] partBottomPolygon,
			VertexPNT[] partTopPolygon,
			float begin,
			float length,
			bool[] transSmooth,
			bool[] lateralsmooth,
			bool insideout,
			ref VertexPNT[] meshVertices,
			ref int[] meshIndices,
			ref int vertexIndex,
			ref int meshIndex)
		{
			var vpolygon_bottomNormal = bottomPolygonNormal;
			var vpolygon_topNormal = topPolygonNormal;

			Vect3F pos2, pos3;
			Vect3F aPos = partTopPolygon[0].Position;
			Vect3F bPos = partBottomPolygon[0].Position;
			// The UVs unroll the side surface. A starts at (0, begin+length) and B at (0, begin),
			// and each quad's D and C become the next quad's A and B.
			Vect2F beginUV = new Vect2F(0, begin + length);
			Vect2F endUV = new Vect2F(0, begin);

			CoveringSquare[] faces = new CoveringSquare[partBottomPolygon.Length];

			// GET TUBE PROFILE VERTICES
			for (int i = 0; i < partBottomPolygon.Length; i++)
			{
				// GET LATERAL FACES POINTS
				if (i == partBottomPolygon.Length - 1)
				{
					pos2 = partBottomPolygon[0].Position;
					pos3 = partTopPolygon[0].Position;
				}
				else
				{
					pos2 = partBottomPolygon[i + 1].Position;
					pos3 = partTopPolygon[i + 1].Position;
				}

				// calc vertices possitions
				#region calc vertices possitions
				float actLength = Vect3F.Distance(ref aPos, ref pos3);
				// Cos and sin of the angle at A between AB and AD, using the segment length for
				// |AB|. The A→B UV vector is scaled to |AD| and rotated by this angle to give D's
				// UV; C is found the same way. sin comes from a cross-product length, so it is
				// never negative.
				float cosATrianl = Vect3F.Dot(bPos - aPos, pos3 - aPos) / (actLength * length);
				var cross = Vect3F.Cross(bPos - aPos, pos3 - aPos);
				float sinATrianl = cross.Length / (actLength * length);

				// end vertex
				Vect2F vector32 = (endUV - beginUV) * (actLength / (endUV - beginUV).Length);
				Vect2F posTree;
				posTree.x = (cosATrianl * vector32.x) - (sinATrianl * vector32.y);
				posTree.y = (sinATrianl * vector32.x) + (cosATrianl * vector32.y);
				posTree += beginUV;

				actLength = Vect3F.Distance(ref aPos, ref pos2);
				float cosBTrianl = Vect3F.Dot((bPos - aPos), (pos2 - aPos)) / (actLength * length);
				cross = Vect3F.Cross(bPos - aPos, pos2 - aPos);
				float sinBTrianl = cross.Length / (actLength * length);

				// begin vertex
				Vect2F vector21 = (endUV - beginUV) * (actLength / (endUV - beginUV).Length);
				Vect2F posTwo;
				posTwo.x = (cosBTrianl * vector21.x) - (sinBTrianl * vector21.y);
				posTwo.y = (sinBTrianl * vector21.x) + (cosBTrianl * vector21.y);
				posTwo += beginUV;
				#endregion

				Vect3F n1;
				Vect3F n2;
				Vect3F n3;
				Vect3F n4;

				// When smoothing at the start joint, B and C get normals perpendicular to the edge
				// within the cap plane, so both segments meeting there compute the same value.
				// Otherwise flat triangle normals are used.
				if (lateralsmooth[0])
				{
					cross = Vect3F.Cross(vpolygon_bottomNormal, pos2 - bPos);
					n1 = -cross.Normalized;
					n3 = -cross.Normalized;
				}
				else
				{
					cross = Vect3F.Cross(aPos - bPos, pos2 - bPos);
					n1 = cross.Normalized; // face
					cross = Vect3F.Cross(bPos - pos2, pos3 - pos2);
					n3 = cross.Normalized; // face
				}

				if (lateralsmooth[1])
				{
					cross = Vect3F.Cross(pos3 - aPos, -vpolygon_topNormal);
					n2 = -cross.Normalized;
					n4 = -cross.Normalized;
				}
				else
				{
					cross = Vect3F.Cross(pos3 - aPos, bPos - aPos);
					n2 = cross.Normalized; // face
					cross = Vect3F.Cross(pos2 - pos3, aPos - pos3);
					n4 = cross.Normalized; // face
				}
				// add vertices
				VertexPNT a = new VertexPNT(aPos, n2, beginUV);
				VertexPNT b = new VertexPNT(bPos, n1, endUV);
				VertexPNT c = new VertexPNT(pos2, n3, posTwo);
				VertexPNT d = new VertexPNT(pos3, n4, posTree);

				faces[i] = new CoveringSquare(ref a, ref b, ref c, ref d);

				if (i > 0)
				{
					if (transSmooth[i])
					{
						CoveringSquare.Smooth(ref faces[i - 1], ref faces[i]);
					}
				}

				//we use beginUV and endUV rotating on each step
				//to calculate new UV for a,b,c,d points in terms of current rotation

				beginUV = posTree;
				endUV = posTwo;
				aPos = pos3;
				bPos = pos2;
			}

			// Closes the ring by smoothing the edge shared by the last quad and the first.
			if (transSmooth[0])
			{
				CoveringSquare.Smooth(ref faces[faces.Length - 1], ref faces[0]);
			}

			for (int i = 0; i < faces.Length; i++)
			{
				CoveringSquare cur = faces[i];

				VertexPNT[] vertices;
				// insideout reverses the corner order to D,C,B,A and negates every normal, so the
				// same index pattern gives the opposite winding.
				if (!insideout)
				{
					vertices = new VertexPNT[] { cur.A, cur.B, cur.C, cur.D };
				}
				else
				{
					vertices = new VertexPNT[] { cur.D, cur.C, cur.B, cur.A };
					vertices[0].Normal = -vertices[0].Normal;
					vertices[1].Normal = -vertices[1].Normal;
					vertices[2].Normal = -vertices[2].Normal;
					vertices[3].Normal = -vertices[3].Normal;
				}

				// Get normal to create it realtime...
				aPos = cur.A.Position;
				bPos = cur.B.Position;
				pos2 = cur.C.Position;
				pos3 = cur.D.Position;
				// Compares the normals of triangles A-D-C and A-C-B. Both splits use the A–C
				// diagonal, so matching normals mean the quad is flat and four shared vertices are
				// enough.
				var cross = Vect3F.Cross(aPos - pos3, aPos - pos2);
				var normalTriang1 = cross.Normalized;
				cross = Vect3F.Cross(aPos - pos2, aPos - bPos);
				var normalTriang2 = cross.Normalized;

				// Check tolerance
				if (Vect3F.EqualNormals(ref normalTriang1, ref normalTriang2, ref apx))
				{
					meshVertices[vertexIndex] = vertices[0];
					meshVertices[vertexIndex + 1] = vertices[1];
					meshVertices[vertexIndex + 2] = vertices[2];
					meshVertices[vertexIndex + 3] = vertices[3];

					// Emits triangles (0,3,2) and (1,0,2) relative to vertexIndex.
					meshIndices[meshIndex] = vertexIndex;
					meshIndices[meshIndex + 1] = vertexIndex + 3;
					meshIndices[meshIndex + 2] = vertexIndex + 2;
					meshIndices[meshIndex + 3] = vertexIndex + 1;
					meshIndices[meshIndex + 4] = vertexIndex;
					meshIndices[meshIndex + 5] = vertexIndex + 2;

					vertexIndex += 4;
					meshIndex += 6;
				}
				else
				{
					// A non-planar quad needs 6 separate vertices, two more than reserved, so the
					// vertex array grows by 6; its 6 indices fit the reserved slots.
					VertexPNT[] normalVertices = new VertexPNT[meshVertices.Length + 6];
					Array.Copy(meshVertices, normalVertices, meshVertices.Length);
					meshVertices = normalVertices;

					int[] normalIndices = new int[meshIndices.Length];
					Array.Copy(meshIndices, normalIndices, meshIndices.Length);
					meshIndices = normalIndices;

					//--Triangle1
					meshVertices[vertexIndex] = vertices[0];
					// A flat-shaded quad needs unshared vertices, so each triangle gets its own
					// three copies, listed in reverse order in the index buffer.
					meshVertices[vertexIndex + 1] = vertices[insideout ? 1 : 2];
					meshVertices[vertexIndex + 2] = vertices[3];

					meshIndices[meshIndex] = vertexIndex + 2;
					meshIndices[meshIndex + 1] = vertexIndex + 1;
					meshIndices[meshIndex + 2] = vertexIndex;

					vertexIndex += 3;
					meshIndex += 3;
					//--Triangle2
					meshVertices[vertexIndex] = vertices[insideout ? 1 : 0];
					meshVertices[vertexIndex + 1] = vertices[insideout ? 2 : 1];
					meshVertices[vertexIndex + 2] = vertices[insideout ? 3 : 2];

					meshIndices[meshIndex] = vertexIndex + 2;
					meshIndices[meshIndex + 1] = vertexIndex + 1;
					meshIndices[meshIndex + 2] = vertexIndex;

					vertexIndex += 3;
					meshIndex += 3;
				}
			}
		}

		/// <summary>
		/// Reverses the vertices and their smoothing flags together, so each flag stays with its
		/// vertex, and negates every normal.
		/// </summary>
		internal static void Reverse(VertexPNT[] array, bool[] smoothing)
		{
			Array.Reverse(array);
			Array.Reverse(smoothing);

			for (int i = 0; i < array.Length; i++)
			{
				array[i].Normal = -array[i].Normal;
			}
		}

		/// <summary>
		/// Always returns Rz(twist) · Ry(alpha) · Rz(beta) · translation(pos).
		/// isHorizontalOrVertical is the loop's flag. Oblique segments get their twist remapped by
		/// azimuth case, and in the last case the roll offset is dropped.
		/// </summary>
		private static Matrix4F GetTransformationMatrix(
			double angle,
			double alpha,
			double beta,
			Vect3F pos,
			bool isHorizontalOrVertical,
			double additionalAngle
			)
		{
			if (!isHorizontalOrVertical)
			{
				// Wraps the twist once. For example, -π/6 becomes 11π/6, and in the cases below
				// that becomes π/6.
				if (angle > MathX.TWO_PI)
				{
					angle -= MathX.TWO_PI;
				}
				else if (angle < 0.0)
				{
					angle += MathX.TWO_PI;
				}

				if (ApproximateComparer.Default.IsZero(beta) || ApproximateComparer.Default.Equals(beta, MathX.PI))
				{
					if (angle > 0.0 && angle < MathX.PI_OVER_2)
					{
						angle = MathX.TWO_PI - angle;
					}
					else if (ApproximateComparer.Default.Equals(angle, MathX.PI_OVER_2))
					{
						// Here the offset is increased by π, while the matching case in the next
						// branch replaces it with π.
						additionalAngle += MathX.PI;
					}
					else if (angle > MathX.PI_OVER_2 && angle < MathX.PI)
					{
						angle = MathX.TWO_PI - angle;
					}
					else if (angle > MathX.PI && angle < MathX.TWO_PI)
					{
						angle = MathX.TWO_PI - angle;
					}

					return Matrix4F.CreateRotationZ((float)(additionalAngle + angle)) *
						Matrix4F.CreateRotationY((float)alpha) *
						Matrix4F.CreateRotationZ((float)beta) *
						Matrix4F.CreateTranslation(pos);
				}
				else if (ApproximateComparer.Default.Equals(System.Math.Abs(beta), MathX.PI_OVER_2) || IsPiOver4Angle(beta))
				{
					if (angle > 0.0 && angle < MathX.PI_OVER_2)
					{
						angle = MathX.TWO_PI - angle;
					}
					else if (ApproximateComparer.Default.Equals(angle, MathX.PI_OVER_2))
					{
						additionalAngle = MathX.PI;
					}
					else if (angle > MathX.PI_OVER_2 && angle < MathX.PI)
					{
						angle = MathX.TWO_PI - angle;
					}
					else if (angle > MathX.PI && angle < MathX.TWO_PI)
					{
						angle = MathX.TWO_PI - angle;
					}

					return Matrix4F.CreateRotationZ((float)(additionalAngle + angle)) *
						Matrix4F.CreateRotationY((float)alpha) *
						Matrix4F.CreateRotationZ((float)beta) *
						Matrix4F.CreateTranslation(pos);
				}
				else
				{
					return Matrix4F.CreateRotationZ((float)angle) *
						Matrix4F.CreateRotationY((float)alpha) *
						Matrix4F.CreateRotationZ((float)beta) *
						Matrix4F.CreateTranslation(pos);
				}
			}
			else
			{
				return Matrix4F.CreateRotationZ((float)(additionalAngle + angle)) *
					Matrix4F.CreateRotationY((float)alpha) *
					Matrix4F.CreateRotationZ((float)beta) *
					Matrix4F.CreateTranslation(pos);
			}

		}

		private static IVisualMaterial[] MapMaterialsForTube(IVisualMaterial[] givenParameters)
		{
			// No materials throws; counts above three are handled as three.
			switch (System.Math.Min(givenParameters.Length, 3))
			{
				case 1:
					return new IVisualMaterial[] { givenParameters[0], givenParameters[0], givenParameters[0] };
				case 2:
					return new IVisualMaterial[] { givenParameters[1], givenParameters[0], givenParameters[0] };
				default:
					return new IVisualMaterial[] { givenParameters[0], givenParameters[2], givenParameters[1] };
				case 0:
					throw new MaterialParameterCountMismatchException("Tube");
			}
		}



		#region CHECK CONTINUOUS ANGLES
		/// <summary>
		/// Check pi angle
		/// </summary>
		private static bool CheckPiAngle(double previousBeta, double beta)
		{
			// True when one azimuth is about 0 and the other about π.
			return (ApproximateComparer.Default.IsZero(beta) && ApproximateComparer.Default.Equals(previousBeta, MathX.PI))
				|| (ApproximateComparer.Default.IsZero(previousBeta) && ApproximateComparer.Default.Equals(beta, MathX.PI));
		}

		/// <summary>
		/// Check pi/2 angle
		/// </summary>
		private static bool CheckPiOver2Angle(double previousBeta, double beta)
		{
			return (ApproximateComparer.Default.IsZero(beta) && IsPiOver2Angle(previousBeta)) ||
				(ApproximateComparer.Default.IsZero(previousBeta) && IsPiOver2Angle(beta)) || (IsPiOver2Angle(previousBeta) && IsPiOver2Angle(beta));
		}

		/// <summary>
		/// Check pi/4 angle
		/// </summary>
		private static bool CheckPiOver4Angle(double previousBeta, double beta)
		{
			return (ApproximateComparer.Default.IsZero(beta) && IsPiOver4Angle(previousBeta)) ||
				(ApproximateComparer.Default.IsZero(previousBeta) && IsPiOver4Angle(beta)) || (IsPiOver4Angle(previousBeta) && IsPiOver4Angle(beta));
		}

		private static bool IsPiOver2Angle(double angle)
		{
			return ApproximateComparer.Default.Equals(MathX.PI_OVER_2, System.Math.Abs(angle));
		}

		/// <summary>
		/// Matches |angle| ≈ π/4 or 3π/4.
		/// </summary>
		private static bool IsPiOver4Angle(double angle)
		{
			return ApproximateComparer.Default.Equals(MathX.PI_OVER_4 + MathX.PI_OVER_2, System.Math.Abs(angle)) || ApproximateComparer.Default.Equals(MathX.PI_OVER_4, System.Math.Abs(angle));
		}
		#endregion

		/// <summary>
		/// Returns the unit vector pointing from the second argument toward the first.
		/// </summary>
		private static Vect3F GetVectorDirection(Vect3F from, Vect3F to)
		{
			return (from - to).Normalized;
		}
	}
}
