/*
 * Translates between a sash product's division parameters and a grid polygon in a shared editing
 * group. InitGridPolygon creates the polygon from the profile contour and must run before the
 * other methods, which all use _gridPolygon. CollectLinesAndArcs reads the sash_division
 * parameters and emits lines and arcs in group coordinates. CalculateDivisionParameterValues does
 * the reverse: it reads the polygon's net, arcs and infills and builds ParameterChanges in product
 * coordinates. Group coordinates equal product coordinates plus Offset minus the group's
 * GlobalOffset.
 */
using System.Collections.Generic;
using System.Linq;

using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Topology;
using Welnevan.MathF.Extrusion;
using Welnevan.GridManager;
using Welnevan.GridManager.GridObjects;
using Welnevan.ProductModeling;
using Welnevan.ProductConfigurator;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
   public class SashPolygon
   {
      #region Constructors

      public SashPolygon(ProductInstance product, ProfileShape profile, SashDivisionEditingGridPolygonGroup group, Vect2 offset)
      {
         this.Product = product;
         _group = group;
         _profile = profile;
         this.Offset = offset;
      }

      #endregion

      #region Public interface

      /// <summary>
      /// CollectLinesAndArcs treats any value other than "none" as "division arrays present".
      /// </summary>
      public static string GetSashDivisionModeParameterValue(bool customSashDivisionMode)
      {
         return customSashDivisionMode ? "custom" : "none";
      }

      public void InitGridPolygon()
      {
         // Example: with Offset (100,0) and GlobalOffset (40,0), the contour vertex (10,5) becomes
         // (70,5) in the group.
         var points = _profile.Contour.Vertices.Select(Offseted).ToArray();
         _gridPolygon = _group.AddGridPolygon(points);
      }

      internal void CollectLinesAndArcs(List<LineBase2> lines, Dictionary<GridPolygon, List<Arc>> arcs)
      {
         if (GetParameter<string>("sash_division") != "none")
         {
            var divisionDefs = GetParameter<object[]>("sash_division_defs");
            var divisionData = GetParameter<object[]>("sash_division_data");
            // The arrays are parallel: entry i of the data belongs to entry i of the defs.
            if (divisionDefs.Length != divisionData.Length)
            {
               throw new System.Exception("Error in product renviRen_sash: sash_division_defs and sash_division_data must have the same size!");
            }

            List<Arc> arcList = null;
            for (int i = 0; i < divisionDefs.Length; i++)
            {
               // Non-empty data means an arc stored as center x, center y, radius, start angle and
               // sweep angle. Empty data means a straight line taken from the def path.
               var curData = (object[])divisionData[i];
               if (curData.Length != 0)
               {
                  // The arc list is looked up or created once per call, and only when an arc
                  // exists, so sashes without arcs add no empty dictionary entry.
                  if (arcList == null)
                  {
                     if (!arcs.TryGetValue(_gridPolygon, out arcList))
                     {
                        arcList = new List<Arc>();
                        arcs[_gridPolygon] = arcList;
                     }
                  }

                  // The unboxing casts require every stored number to be a double.
                  var arcCenter = new Vect2((double)curData[0], (double)curData[1]);
                  arcCenter = Offseted(arcCenter);
                  var arcRadius = (double)curData[2];
                  var arcStart = (double)curData[3];
                  var arcSweep = (double)curData[4];

                  var arc = new Arc(arcCenter, arcRadius, arcStart, arcSweep);
                  arcList.Add(arc);
               }
               else
               {
                  // Only the first two path vertices are used, so a straight division becomes a
                  // single segment.
                  var curve = ((IPath)divisionDefs[i]).EvaluatePath(Product.Library);

                  var v1 = Offseted(curve.PathVertices[0].XY);
                  var v2 = Offseted(curve.PathVertices[1].XY);
                  var line = new LineSegment2(v1, v2);
                  lines.Add(line);
               }
            }
         }
      }

      public IDictionary<string, object> ParameterChanges { get; private set; }

      internal void CalculateDivisionParameterValues()
      {
         // Infills are recomputed first because the glass profiles below are read from them.
         _gridPolygon.CalculateInfills();

         var divisionDefs = new List<Path>();
         var divisionData = new List<object[]>();

         // Each collector adds exactly one def and one data entry per division, which keeps the
         // two lists index-aligned. Their call order fixes the array order: vertical runs, then
         // other straight segments, then arcs.
         CollectVerticalEdges(divisionDefs, divisionData);
         CollectNonverticalEdges(divisionDefs, divisionData);
         CollectArcData(divisionDefs, divisionData);

         var glassProfiles = new List<object>();
         foreach (var curInfill in _gridPolygon.Infills)
         {
            // Infill vertices are mapped back to product coordinates before becoming glass
            // profiles.
            var points = curInfill.Vertices.Select(v => RevOffseted(v.Position)).ToArray();
            var curProfile = new ProfileShape(points);
            glassProfiles.Add(curProfile);
         }

         // Custom mode is set whenever at least one line or arc was collected.
         CustomSashDivisionMode = divisionDefs.Count > 0;
         var sashDivisionMode = GetSashDivisionModeParameterValue(CustomSashDivisionMode);

         // These keys match the ones CollectLinesAndArcs reads, so the values round-trip through
         // the product.
         ParameterChanges = new Dictionary<string, object>
         {
            {"sash_division", sashDivisionMode},
            {"sash_division_defs", divisionDefs.ToArray()},
            {"glass_profiles", glassProfiles.ToArray()},
            {"sash_division_data", divisionData.ToArray()}
         };
      }

      #endregion

      #region Private / Internal stuff

      /// <summary>
      /// A single shared empty array marks a straight division in the data list.
      /// </summary>
      private static readonly object[] EmptyArray = new object[0];
      private readonly SashDivisionEditingGridPolygonGroup _group;
      private GridPolygon _gridPolygon;
      private readonly ProfileShape _profile;

      /// <summary>
      /// Merges each run of consecutive inner straight segments along a vertical net component into
      /// one division. Segments on the contour break a run. Example: nodes A, B, C, D with A–B on
      /// the contour and B–C and C–D inner give one path from B to D.
      /// </summary>
      private void CollectVerticalEdges(List<Path> divisionDefs, List<object[]> divisionData)
      {
         foreach (var curNetComponent in _gridPolygon.VerticalNetComponents)
         {
            var netNodeEnumerator = curNetComponent.NetNodes.GetEnumerator();
            // This first MoveNext positions the enumerator on the first node, which is the run's
            // initial predecessor.
            netNodeEnumerator.MoveNext();
            var curNetNode = netNodeEnumerator.Current;
            var endNode = curNetComponent.NetNodes.Last();
            NetNode divisionStart = null;
            while (netNodeEnumerator.MoveNext())
            {
               if (netNodeEnumerator.Current.FindCommonStraightSegment(curNetNode) != null && !(netNodeEnumerator.Current.FindCommonStraightSegment(curNetNode) is ContourSegment))
               {
                  if (divisionStart == null)
                  {
                     divisionStart = curNetNode;
                  }
               }
               else
               {
                  if (divisionStart != null)
                  {
                     var curve = GetPath(divisionStart.Position, curNetNode.Position);
                     divisionDefs.Add(curve);
                     divisionData.Add(EmptyArray);
                     divisionStart = null;
                  }
               }

               curNetNode = netNodeEnumerator.Current;
               // Walking stops at the component's last node.
               if (netNodeEnumerator.Current == endNode)
               {
                  break;
               }
            }

            // A run that reaches the end node is flushed here, because the loop emits a run only
            // when a non-inner segment follows it.
            if (divisionStart != null)
            {
               var curve = GetPath(divisionStart.Position, curNetNode.Position);
               divisionDefs.Add(curve);
               divisionData.Add(EmptyArray);
            }
         }
      }

      private void CollectNonverticalEdges(List<Path> divisionDefs, List<object[]> divisionData)
      {
         // Vertical segments are skipped here because CollectVerticalEdges has already emitted
         // them as merged runs.
         foreach (var curSegment in _gridPolygon.InnerStraightSegments.Where(s => !s.HasOrientation(Orientation.Vertical)))
         {
            var curve = GetPath(curSegment.Start, curSegment.End);
            divisionDefs.Add(curve);
            divisionData.Add(EmptyArray);
         }
      }

      /// <summary>
      /// Builds a two-point path at z = 0 in product coordinates.
      /// </summary>
      private Path GetPath(Vect2 start, Vect2 end)
      {
         start = RevOffseted(start);
         end = RevOffseted(end);
         var start3 = new Vect3(start.x, start.y, 0);
         var end3 = new Vect3(end.x, end.y, 0);

         var curve = new Path(new[] { start3, end3 }, SmoothingTechniques.Rude);
         return curve;
      }

      private void CollectArcData(List<Path> divisionDefs, List<object[]> divisionData)
      {
         foreach (var curSegment in _gridPolygon.ArcSegments)
         {

            // The path runs through the start node, the subdivision nodes and the end node, and is
            // smoothed everywhere. The data row carries the exact arc: the center is mapped back
            // to product coordinates, while radius and angles are unchanged.
            var vertices = new List<Vect3>();
            AddPathPoint(vertices, curSegment.StartNetNode);
            foreach (var v in curSegment.SubdivisionNodes)
            {
               AddPathPoint(vertices, v);
            }
            AddPathPoint(vertices, curSegment.EndNetNode);
            var curve = new Path(vertices, SmoothingTechniques.Everywhere);
            divisionDefs.Add(curve);

            var curArc = curSegment.Arc;
            var arcCenter = RevOffseted(curArc.Center);
            var curData = new object[] { arcCenter.x, arcCenter.y, curArc.Radius, curArc.StartAngle, curArc.SweepAngle };
            divisionData.Add(curData);
         }
      }

      private void AddPathPoint(List<Vect3> points, IVertex2 vertex)
      {
         var vAbs = RevOffseted(vertex.Position);
         var v = new Vect3(vAbs.x, vAbs.y, 0);
         points.Add(v);
      }

      /// <summary>
      /// Inverse of Offseted, so RevOffseted(Offseted(p)) gives p again.
      /// </summary>
      private Vect2 RevOffseted(Vect2 pos)
      {
         return pos - Offset + GlobalOffset;
      }

      private Vect2 Offseted(Vect2 pos)
      {
         return pos + Offset - GlobalOffset;
      }

      #endregion

      public ProductInstance Product{ get; }
      public Vect2 Offset{ get; }
      /// <summary>
      /// Read through the group, so every sash in the same group shares one global offset.
      /// </summary>
      private Vect2 GlobalOffset => _group.GlobalOffset;

      public bool CustomSashDivisionMode
      {
         get;
         private set;
      }

      public AABB2 BoundingBox { get; internal set; }

      /// <summary>
      /// The value is cast directly, so a parameter of another type throws an InvalidCastException.
      /// </summary>
      private T GetParameter<T>(string name)
      {
         return (T)Product.Parameters[name].Value;
      }
   }
}
