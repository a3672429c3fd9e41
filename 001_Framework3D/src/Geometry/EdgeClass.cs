/*
 * Assigns a structural class to wireframe edges of a building model from their geometry: whether
 * each edge is vertical, horizontal or sloped, how many faces touch it, and the angles and normals
 * of those faces. ModelAnalysis picks one classification routine by building type, and that
 * routine writes EdgeClass on the edges it recognises; every element must be a HydroWireframeEdge
 * for the foreach casts to succeed. The conservatory and pergola routines then run a second pass
 * that revises some first-pass results using neighbouring edges. GetVEdge supplies in-face
 * direction vectors for the corner tests, and the Names and Colors tables map a class's integer
 * value to a display label and colour.
 */
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Kernel.dotnet.Framework;
using System;
using Framework3D.VirtualDatabase;

namespace Framework3D.Geometry
{
	public static class EdgeClass
	{
		/// <summary>
		/// Display labels indexed by the integer value of EdgeClassEnum and exposed through
		/// TableNames; the trailing numbers mark indexes, and some labels repeat at different
		/// indexes, so a label alone does not identify a class.
		/// </summary>
		private static string[] Names ={"Inconnu",
		                                "Sablière",//Gutter
		                                "Faitière",//Ridge
		                                "Accroche Murale",
		                                "Chevron intermédiaire",
		                                "Chevron de rive",
		                                "Chevron de rive contre mur",//6
		                                "Noues",//Valley
		                                "Arêtier",//Hip
		                                "Poteau d'angle",
		                                "Poteau d'angle de noue",
		                                "Poteau intermédiaire",
		                                "Poteau d'angle (variable)",
		                                "Poteau d'angle de noue (variable)",
		                                "Poteau d'angle contre mur",//14
		                                "Traverse horizontale générique",//15
		                                "Traverse horizontale inférieure",//16
		                                "Traverse de toiture",
		                                "Poteau extrémité",
		                                "Poteau interm. 180",
		                                "Poteau interm. d'angle",
		                                "Poteau interm. d'angle de noue",//21
		                                "Poteau interm. d'angle variable",
		                                "Poteau interm. d'angle de noue variable",
		                                "Traverse haute",//24
		                                "Traverse intermédiaire",//25
		                                "Traverse intermédiaire entrante",//26
		                                "Traverse intermédiaire sortante",//27
		                                "Traverse basse",
		                                "Traverse inclinée",//29
		                                "Poteau intermédiaire",//30
		                                "Poteau d'angle",//31
		                                "Poteau d'angle de noue",//32
		                                "Traverse horizontale inférieure",//33
		                                "Traverse de toiture",
		                                "Sabliere",//35
		                                "Sabliére coté",//36
		                                "Faitiere",//37
		                                "Poteau central",//38
		                                "Dormant haut",//39
		                                "Dormant gauche",//40
		                                "Dormant droit",//41
		                                "Dormant bas",//42
		                                "Traverse",
		                                "Montant"
	                                };
		/// <summary>
		/// Display colours indexed the same way as Names, read by GetColor and TableColors; colours
		/// repeat across indexes, so a colour alone does not identify a class either.
		/// </summary>
		private static Color[] Colors ={Color.DarkSlateGray,
		                                Color.Aqua,
		                                Color.Red,
		                                Color.Blue,
		                                Color.PaleVioletRed,
		                                Color.Magenta,
		                                Color.Lime,
		                                Color.DarkOrchid,
		                                Color.SkyBlue,
		                                Color.Gold,
		                                Color.Firebrick,
		                                Color.SlateBlue,
		                                Color.Sienna,
		                                Color.White,
		                                Color.Coral,
		                                Color.Khaki,
		                                Color.Green,
		                                Color.OrangeRed,
		                                Color.Coral,
		                                Color.SlateBlue,
		                                Color.Gold,
		                                Color.Firebrick,
		                                Color.Sienna,
		                                Color.White,
		                                Color.Aqua,
		                                Color.Blue,
		                                Color.Khaki,
		                                Color.Lime,
		                                Color.PaleVioletRed,
		                                Color.Magenta,
		                                Color.SlateBlue,
		                                Color.Gold,
		                                Color.Firebrick,
		                                Color.PaleVioletRed,
		                                Color.OrangeRed,
		                                Color.Aqua,
		                                Color.Magenta,
		                                Color.Lime,
		                                Color.Khaki
	                                };

		/// <summary>
		/// Building types without a case here leave every edge's EdgeClass unchanged.
		/// </summary>
		public static void ModelAnalysis(IEnumerable<WireframeEdge> IEnu, BuildingTypeEnum bte)
		{
			switch (bte)
			{
				case BuildingTypeEnum.Conservatory:
					ConservatoryModelAnalysis(IEnu);
					break;
				case BuildingTypeEnum.CurtainWall:
					CurtainWallModelAnalysis(IEnu);
					break;
				case BuildingTypeEnum.Pergola:
					PergolaModelAnalysis(IEnu);
					break;
				case BuildingTypeEnum.InfillGrid:
					InfillGridModelAnalysis(IEnu);
					break;
			}
		}

		/// <summary>
		/// Two passes: the first classifies every edge independently, and the second must run after
		/// it because it inspects the classes of edges sharing a face.
		/// </summary>
		public static void ConservatoryModelAnalysis(IEnumerable<WireframeEdge> IEnu)
		{
			foreach (HydroWireframeEdge iter in IEnu)
			{
				// An edge with no first face, or whose every face is hidden, becomes Unknown; this
				// also guarantees that FirstFace is non-null in every later branch.
				if ((iter.FirstFace == null)
					||
					((iter.FirstFace != null)
						&& (iter.FirstFace.IsHidden)
						&& ((iter.SecondFace == null)
							|| ((iter.SecondFace != null) && iter.SecondFace.IsHidden)
						)
					)
				)
					iter.EdgeClass = EdgeClassEnum.Unknown;
				else if (iter.IsVertical)
				{
					// A vertical edge with exactly two faces is a straight or corner post; any
					// other face count falls through to WallCornerPost.
					if (iter.AllFacesCount == 2)
					{
						WireframeFace fac1 = iter.FirstFace;
						WireframeFace fac2 = iter.SecondFace;
						// v1 and v2 are unit vectors along the neighbouring edge of each face
						// leaving this edge's start vertex, so their sum vAdd points along the
						// bisector between the two faces.
						Vect3 v1 = GetVEdge(fac1, iter);
						Vect3 v2 = GetVEdge(fac2, iter);
						Vect3 vAdd = v1;
						vAdd.Add(ref v2);
						vAdd.Normalize();
						// Angle is measured counterclockwise about the edge direction; a value
						// within 0.0001 of pi means the two faces continue flat, so the edge is an
						// intermediate post.
						double angle = Utility.EnclosingAngleCounterClockwise(v1, v2, iter.OrientedDirection);
                        if (Utility.NearEqual(angle, Math.PI, 0.0001))
							iter.EdgeClass = EdgeClassEnum.IntermediatePost;
						else
						{
							Vect3 n1 = fac1.Normal;
							Vect3 n2 = fac2.Normal;
							Vect3 vsumn = n1;
							vsumn.Add(ref n2);
							vsumn.Normalize();

                            // The sign of the dot product between the in-face bisector and the
                            // summed normals separates the two corner orientations; in each, an
                            // exact quarter or three-quarter turn gives the first class (gable or
                            // hip) and any other angle the second.
                            if (Vect3.Dot(vAdd, vsumn) < 0f)
							{
                                if (Utility.NearEqual(angle, 0.5 * Math.PI, 0.0001) || Utility.NearEqual(angle, 1.5 * Math.PI, 0.0001))
									iter.EdgeClass = EdgeClassEnum.GableCornerPost;
								else
									iter.EdgeClass = EdgeClassEnum.ValleyCornerPost;
							}
							else
							{
                                if (Utility.NearEqual(angle, 0.5 * Math.PI, 0.0001) || Utility.NearEqual(angle, 1.5 * Math.PI, 0.0001))
									iter.EdgeClass = EdgeClassEnum.HipCornerPost;
								else
									iter.EdgeClass = EdgeClassEnum.VariableValleyCornerPost;
							}
						}
					}
					else
						iter.EdgeClass = EdgeClassEnum.WallCornerPost;
				}
				else if (iter.IsHorizontal)
				{
					WireframeFace fac1 = iter.FirstFace;
					WireframeFace fac2 = iter.SecondFace;
					// RidgePost when a vertical face lies above the edge, meaning its centre is
					// higher than the edge's start, unless both faces are vertical.
					if (((fac2 == null) && fac1.IsVertical && (fac1.Center.z > iter.OrientedStartVertex.HCoords.z))
						||
						((fac2 != null)
							&& ((!fac1.IsVertical || !fac2.IsVertical) &&
							(fac1.IsVertical && (fac1.Center.z > iter.OrientedStartVertex.HCoords.z)
								|| fac2.IsVertical
								&& (fac2.Center.z > iter.OrientedStartVertex.HCoords.z)))
						)
					)
						iter.EdgeClass = EdgeClassEnum.RidgePost;
					else if (iter.AllFacesCount == 2)
					{
						if (fac1.IsVertical || fac2.IsVertical)
						{
							if (fac1.IsVertical && fac2.IsVertical)
								iter.EdgeClass = EdgeClassEnum.MidpointRidgePost;
							else
							{
								// Cosine at or below about zero means an inner angle of roughly 90
								// degrees or more, which gives GableCrossRafter; for example 100
								// degrees gives cosine about -0.17 and a cross rafter, while 60
								// degrees gives 0.5 and a standard rafter.
								double at = Math.Abs(iter.Category.InnerEnclosingAngle);
								if (Utility.NearEqual(Math.Cos(at), 0.0, 0.01) || Math.Cos(at) < 0.0)
									iter.EdgeClass = EdgeClassEnum.GableCrossRafter;
								else
									iter.EdgeClass = EdgeClassEnum.GableStandardRafter;
							}
						}
						else
						{
							// For unit normals the cross product length is the sine of the angle
							// between them, so below 0.05 means the faces are within about 3
							// degrees of parallel and the edge is treated as a phantom valley; a
							// single-face horizontal edge falls through to GableStandardRafter.
							if (Vect3.Cross(fac1.Normal, fac2.Normal).Length < 0.05)
								iter.EdgeClass = EdgeClassEnum.PhantomValleyGableRafter;
							else
								iter.EdgeClass = EdgeClassEnum.RidgeRafter;
						}
					}
					else
						iter.EdgeClass = EdgeClassEnum.GableStandardRafter;
				}
				else
				{
					// Sloped edges: two non-vertical faces are split into cross, valley or hip
					// rafters; if either face is vertical the edge is a MipWallStandardRafter, and
					// with one face it is a GableWallRafter.
					if (iter.AllFacesCount == 2)
					{
						WireframeFace fac1 = iter.FirstFace;
						WireframeFace fac2 = iter.SecondFace;
						if (!fac1.IsVertical && !fac2.IsVertical)
						{
							Vect3 v1 = GetVEdge(fac1, iter);
							Vect3 v2 = GetVEdge(fac2, iter);
							Vect3 vAdd = v1;
							vAdd.Add(ref v2);
							// The in-face directions or the normals can cancel to zero, so
							// normalising is skipped in that case and the zero vector makes the
							// dot product below zero.
							if (vAdd != Vect3.Zero)
								vAdd.Normalize();
							Vect3 n1 = fac1.Normal;
							Vect3 n2 = fac2.Normal;
							Vect3 vsumn = n1;
							vsumn.Add(ref n2);
							if (vsumn != Vect3.Zero)
								vsumn.Normalize();
							// A dot product near zero gives a cross rafter; otherwise its sign
							// chooses valley (negative) or hip (positive).
							if (Utility.NearEqual(Vect3.Dot(vAdd, vsumn), 0.0, 0.0001))
								iter.EdgeClass = EdgeClassEnum.MipWallCrossRafter;
							else if (Vect3.Dot(vAdd, vsumn) < 0f)
								iter.EdgeClass = EdgeClassEnum.ValleyStandardRafter;
							else
								iter.EdgeClass = EdgeClassEnum.HipStandardRafter;
						}
						else
							iter.EdgeClass = EdgeClassEnum.MipWallStandardRafter;
					}
					else
						iter.EdgeClass = EdgeClassEnum.GableWallRafter;
				}
			}
			// Second pass: a RidgePost that shares any face with a GableStandardRafter reverts to
			// Unknown; break leaves only the inner edge loop, so later faces may set Unknown again
			// with the same result.
			foreach (HydroWireframeEdge iter in IEnu)
			{
				if (iter.EdgeClass == EdgeClassEnum.RidgePost)
				{
					foreach (HydroWireframeFace fa in iter.AllFaces)
						foreach (HydroWireframeEdge e in fa.AllEdges)
						{
							if (e.EdgeClass == EdgeClassEnum.GableStandardRafter)
							{
								iter.EdgeClass = EdgeClassEnum.Unknown;
								break;
							}
						}
				}
			}
		}

		/// <summary>
		/// Vertical-ish edges become posts and the rest lintels, transoms or outriggers; a
		/// non-vertical edge with no faces or more than two keeps whatever class it already had.
		/// </summary>
		public static void CurtainWallModelAnalysis(IEnumerable<WireframeEdge> IEnu)
		{
			foreach (HydroWireframeEdge item in IEnu)
			{
				if (item.IsMostlyVertical)
				{
					if (item.AllFacesCount == 2)
					{
						WireframeFace fac1 = item.FirstFace;
						WireframeFace fac2 = item.SecondFace;
						// A normal dot product within 1e-5 of 1 means the faces are coplanar with
						// matching orientation, so the edge is a plain wall post; a post with
						// other than two faces is an ExtremityPost.
						double d = Vect3.Dot(fac1.Normal, fac2.Normal);
                        if (Math.Abs(d - 1.0) < 1e-5)
							item.EdgeClass = EdgeClassEnum.MipWallPost;
						else
						{
							double angle;
							// An exact quarter turn gives MipWallCornerPost and three quarters
							// MipWallCornerPost2; other angles in (0, pi) give Post3 and all
							// remaining angles give Post4.
							item.EnclosingAngleCounterClockWise(out angle);
                            if (Math.Abs(angle - (Math.PI/2)) < 1e-5)
								item.EdgeClass = EdgeClassEnum.MipWallCornerPost;
                            else if (Math.Abs(angle - (3 * Math.PI/2)) < 1e-5)
								item.EdgeClass = EdgeClassEnum.MipWallCornerPost2;
							else if (angle > 0 && angle < Math.PI)
								item.EdgeClass = EdgeClassEnum.MipWallCornerPost3;
							else
								item.EdgeClass = EdgeClassEnum.MipWallCornerPost4;
						}
					}
					else
						item.EdgeClass = EdgeClassEnum.ExtremityPost;
				}
				else
				{
					if (item.AllFacesCount == 2)
					{
						WireframeFace fac1 = item.FirstFace;
						WireframeFace fac2 = item.SecondFace;
						Vect3 v1 = fac1.Normal;
						Vect3 v2 = fac2.Normal;
						// The angle between the two face normals, measured about the edge
						// direction, chooses the class: about zero gives a flush lintel, above pi
						// a transom, and anything else Transom2.
						double angle = Utility.EnclosingAngleCounterClockwise(v1, v2, item.OrientedDirection);
                        if (Math.Abs(angle) < 1e-5)
							item.EdgeClass = EdgeClassEnum.MipWallFlushLintel;
                        else if (angle > Math.PI)
							item.EdgeClass = EdgeClassEnum.MipWallTransom;
						else
							item.EdgeClass = EdgeClassEnum.MipWallTransom2;
					}
					else if (item.AllFacesCount == 1)
					{
						WireframeFace fac1 = item.FirstFace;
						// A single face whose centre is above the edge's start means the edge is
						// the bottom of that face, giving an outrigger; otherwise the edge is a
						// lintel.
						if (fac1.Center.z > item.OrientedStartVertex.HCoords.z)
							item.EdgeClass = EdgeClassEnum.MipWallOutrigger;
						else
							item.EdgeClass = EdgeClassEnum.MipWallLintel;
					}
				}
			}
		}

		/// <summary>
		/// Only vertical and horizontal edges are classified; sloped edges keep their previous
		/// class, and edges with no face become Unknown.
		/// </summary>
		public static void InfillGridModelAnalysis(IEnumerable<WireframeEdge> IEnu)
		{
			foreach (HydroWireframeEdge item in IEnu)
			{
				if (item.IsVertical)
				{
					if (item.AllFacesCount == 1)
					{
						WireframeFace fac = item.FirstFace;
						Vect3 normal = fac.Normal;
						// Vertices are mapped into a frame built from the face normal and centre,
						// so that x and y compare positions within the face plane.
						Matrix4x4 m = Utility.GetMatrixCoordinateSystemFromNormal(normal, fac.Center);
						Matrix4x4 minv = m.Inverse;
						List<Vect3> lv = Utility.HomogenTransform3d(fac.VertexCoordinates, minv);
						Vect3 center = new AABB3(lv).Center;
						int index = 0;
						// Among vertices strictly below and left of the bounding-box centre, the
						// one with the smallest x wins, with ties going to the later vertex; index
						// starts at 0, so vertex 0 is used when none qualify. For example, the
						// square (-1,-1),(1,-1),(1,1),(-1,1) selects index 0.
						for (int i = 0; i < lv.Count; i++)
						{
							if (lv[i].x < center.x && lv[i].y < center.y)
							{
								if (lv[i].x <= lv[index].x)
								{
									index = i;
								}
							}
						}
						Vect3 selected = fac.VertexCoordinates[index];
						Vect3 s = item.StartVertex.Coords;
						Vect3 e = item.EndVertex.Coords;
						// If the selected lower-left corner is an endpoint of this edge, the edge
						// is the face's left stile; otherwise it is the right stile.
						if (selected.ApproximateEquals(ref s) || selected.ApproximateEquals(ref e))
							item.EdgeClass = EdgeClassEnum.InfillGridLeftStile;
						else
							item.EdgeClass = EdgeClassEnum.InfillGridRightStile;
					}
					else if (item.AllFacesCount >= 2)
						item.EdgeClass = EdgeClassEnum.InfillGridPost;
					else
						item.EdgeClass = EdgeClassEnum.Unknown;
				}
				else if (item.IsHorizontal)
				{
					// A single face above the edge makes it a cross rail and one below a plain
					// rail, while a shared horizontal edge is a stile.
					if (item.AllFacesCount == 1)
					{
						WireframeFace fac1 = item.FirstFace;
						if (fac1.Center.z > item.OrientedStartVertex.HCoords.z)
							item.EdgeClass = EdgeClassEnum.InfillGridCrossRail;
						else
							item.EdgeClass = EdgeClassEnum.InfillGridRail;
					}
					else if (item.AllFacesCount >= 2)
					{
						item.EdgeClass = EdgeClassEnum.InfillGridStile;
					}
					else
						item.EdgeClass = EdgeClassEnum.Unknown;
				}
			}
		}

		public static void PergolaModelAnalysis(IEnumerable<WireframeEdge> IEnu)
		{
			// Sleepers are collected here for the second pass, which regrades them into grey
			// sleepers and long edges.
			List<HydroWireframeEdge> lhwe = new List<HydroWireframeEdge>();
			foreach (HydroWireframeEdge e in IEnu)
			{
				if (e.IsVertical)
				{
					WireframeFace fac1 = e.FirstFace;
					WireframeFace fac2 = e.SecondFace;
					// A vertical edge with no faces is a LongWhitePost, and one with no second
					// face is a corner post.
					if (e.FaceCount == 0)
						e.EdgeClass = EdgeClassEnum.LongWhitePost;
					else if (fac2 == null)
						e.EdgeClass = EdgeClassEnum.PergolaCornerPost;
					else
					{
						Vect3 v1 = GetVEdge(fac1, e);
						Vect3 v2 = GetVEdge(fac2, e);
						Vect3 vAdd = v1;
						vAdd.Add(ref v2);
						vAdd.Normalize();
						// This is the same bisector and normal test as for conservatory posts:
						// faces continuing flat still give a corner post, and the sign picks the
						// inward or outward variant.
						double angle = Utility.EnclosingAngleCounterClockwise(v1, v2, e.OrientedDirection);
						if (Utility.NearEqual(angle, Math.PI, 0.0001))
							e.EdgeClass = EdgeClassEnum.PergolaCornerPost;
						else
						{
							Vect3 n1 = fac1.Normal;
							Vect3 n2 = fac2.Normal;
							Vect3 vsumn = n1;
							vsumn.Add(ref n2);
							vsumn.Normalize();

							if (Vect3.Dot(vAdd, vsumn) < 0f)
								e.EdgeClass = EdgeClassEnum.PergolaCornerPostIn;
							else
								e.EdgeClass = EdgeClassEnum.PergolaCornerPostOut;
						}
					}
				}
				else if (e.IsHorizontal)
				{
					WireframeFace fac1 = e.FirstFace;
					WireframeFace fac2 = e.SecondFace;
					// This uses the same ridge test as the conservatory analysis; otherwise, when
					// neither face is vertical the edge is a standard rafter, and when one face is
					// vertical it is a sleeper queued in lhwe.
					if (((fac2 == null) && fac1.IsVertical && (fac1.Center.z > e.OrientedStartVertex.HCoords.z))
						||
						((fac2 != null)
							&& ((!fac1.IsVertical || !fac2.IsVertical) &&
							(fac1.IsVertical && (fac1.Center.z > e.OrientedStartVertex.HCoords.z)
								|| fac2.IsVertical
								&& (fac2.Center.z > e.OrientedStartVertex.HCoords.z)))
						)
					)
						e.EdgeClass = EdgeClassEnum.PergolaRidge;
					else if (!fac1.IsVertical && ((fac2 == null) || !fac2.IsVertical))
						e.EdgeClass = EdgeClassEnum.PergolaStandardRafter;
					else
					{
						e.EdgeClass = EdgeClassEnum.PergolaSleeper;
						lhwe.Add(e);
					}
				}
				else
					e.EdgeClass = EdgeClassEnum.Unknown;
			}
			// Regrading runs only with more than four sleepers; for example, five sleepers qualify
			// while four keep their PergolaSleeper class.
			if (lhwe.Count > 4)
			{
				foreach (HydroWireframeEdge e in lhwe)
				{
					// A sleeper whose two end vertices each touch exactly two horizontal edges
					// becomes a grey sleeper.
					if (e.OrientedStartVertex.AllEdges.Where(e1 => e1.IsHorizontal).Count() == 2)
						if (e.OrientedEndVertex.AllEdges.Where(e1 => e1.IsHorizontal).Count() == 2)
							e.EdgeClass = EdgeClassEnum.PergolaGreySleeper;
				}
				// The first non-grey sleeper in enumeration order becomes the seed of the long
				// edge.
				var longueEdge = lhwe.FirstOrDefault(e => e.EdgeClass != EdgeClassEnum.PergolaGreySleeper);
				if (longueEdge != null)
					longueEdge.EdgeClass = EdgeClassEnum.PergolaLongueEdge;
				// The seed and the grey sleepers leave the list, so the walks below only consider
				// sleepers that are not yet classified and cannot revisit the seed.
				lhwe.RemoveAll(e => e.EdgeClass == EdgeClassEnum.PergolaLongueEdge || e.EdgeClass == EdgeClassEnum.PergolaGreySleeper);
				// This walks from the seed's start vertex, marking each sleeper found there as a
				// long edge and removing it; Find evaluates its lambda before the assignment, so
				// each step searches from the previous edge's start vertex.
				HydroWireframeEdge leftEdge = lhwe.Find(e => longueEdge.OrientedStartVertex.AllEdges.Contains(e));
				while ((leftEdge != null) && (leftEdge.EdgeClass != EdgeClassEnum.PergolaGreySleeper))
				{
					leftEdge.EdgeClass = EdgeClassEnum.PergolaLongueEdge;
					lhwe.Remove(leftEdge);
					leftEdge = lhwe.Find(e => leftEdge.OrientedStartVertex.AllEdges.Contains(e));
				}
				// This walks the other way from the seed's end vertex, then from each newly marked
				// edge's end vertex.
				HydroWireframeEdge rightEdge = lhwe.Find(e => longueEdge.OrientedEndVertex.AllEdges.Contains(e) && (e != longueEdge));
				while ((rightEdge != null) && (rightEdge.EdgeClass != EdgeClassEnum.PergolaGreySleeper))
				{
					rightEdge.EdgeClass = EdgeClassEnum.PergolaLongueEdge;
					lhwe.Remove(rightEdge);
					rightEdge = lhwe.Find(e => rightEdge.OrientedEndVertex.AllEdges.Contains(e));
				}
			}
		}

		public static Color GetColor(EdgeClassEnum enu)
		{
			// The cast integer value is the array index; a value past the end of Colors throws
			// IndexOutOfRangeException.
			return Colors[(int)enu];
		}

		public static string[] TableNames
		{
			get
			{
				// This returns the array itself rather than a copy, so writes by a caller change
				// the labels seen by all users.
				return Names;
			}
		}

		public static Color[] TableColors
		{
			get
			{
				return Colors;
			}
		}

		/// <summary>
		/// This returns a unit vector pointing away from the edge's oriented start vertex along the
		/// first other edge there that bounds the given face, or the zero vector if none does. For
		/// example, a neighbour running from (0,0,0) to (2,0,0) gives (1,0,0).
		/// </summary>
		private static Vect3 GetVEdge(WireframeFace fac, WireframeEdge ed)
		{
			HydroWireframeVertex myStartVertex = (ed as HydroWireframeEdge).OrientedStartVertex as HydroWireframeVertex;
			IEnumerator<WireframeEdge> iter = myStartVertex.AllEdges.GetEnumerator();
			iter.Reset();
			while (iter.MoveNext())
			{
				HydroWireframeEdge foundEdge = (HydroWireframeEdge)iter.Current;
				if ((foundEdge != ed) && foundEdge.HasFace(fac))
				{
					Vect3 vEdge;
					// The subtraction is flipped when the found edge is oriented towards the
					// shared vertex, so the result always points away from it.
					if (foundEdge.OrientedStartVertex == myStartVertex)
						vEdge = foundEdge.OrientedEndVertex.HCoords - foundEdge.OrientedStartVertex.HCoords;
					else
						vEdge = foundEdge.OrientedStartVertex.HCoords - foundEdge.OrientedEndVertex.HCoords;
					vEdge.Normalize();
					return vEdge;
				}
			}
			return new Vect3();
		}
	}
}
