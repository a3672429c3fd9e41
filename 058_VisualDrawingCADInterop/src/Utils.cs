using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.CADInterop.Export.Dxf2;
using WW.Cad.Base;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using WW.Drawing;
using WW.Math;
using WW.Math.Geometry;

namespace VisualDrawing.CADInterop
{
    public static class Utils
    {
        /// <summary>
        /// Characters that GetValidNameForBlock replaces with '-' in block names.
        /// </summary>
        public static readonly char[] ForbiddenCharactersInBlockName = new char[] { '\\', '<', '>', '/', '?', '"',
            ':', ';', '*', '|', ',', '=', '`' };

        public static readonly EntityColor UnassignedHatchColor = EntityColors.LightGray;

        public const int MaxLengthOfDXFBlockName = 255;

        public const DxfVersion OldestSupportedDWGVersion = DxfVersion.Dxf12;
        public const DxfVersion OldestSupportedDXFVersion = DxfVersion.Dxf9;
        public const DxfVersion NewestSupportedACADVersion = DxfVersion.Dxf27;

        #region Block / Layer-Definitions for different Usages of Points (Composition Points, Connection Points)

        /// <summary>The name of the <seealso cref="DxfLayer"/> where <seealso cref="DxfBlockReference"/>s for displaying Composition-Points are expected to be contained in.</summary>
        public const string CompositionPointLayerName = "CompositionPoints";

        /// <summary>The name of the <seealso cref="DxfBlock"/> that is referenced by <seealso cref="DxfBlockReference"/>s for displaying Composition-Points.</summary>
        public const string CompositionPointBlockName = "CompositionPoint";

        /// <summary>The name of the <seealso cref="DxfLayer"/> where <seealso cref="DxfBlockReference"/>s for displaying Connection-Points are expected to be contained in.</summary>
        public const string ConnectionPointLayerName = "ConnectionPoints";

        /// <summary>The name of the <seealso cref="DxfBlock"/> that is referenced by <seealso cref="DxfBlockReference"/>s for displaying Connection-Points.</summary>
        public const string ConnectionPointBlockName = "ConnectionPoint";

        /// <summary>The name of the <seealso cref="DxfLayer"/> where <seealso cref="DxfBlockReference"/>s for displaying Bending-Points are expected to be contained in.</summary>
        public const string BendingPointLayerName = "BendingPoints";

        /// <summary>The name of the <seealso cref="DxfBlock"/> that is referenced by <seealso cref="DxfBlockReference"/>s for displaying Bending-Points.</summary>
        public const string BendingPointBlockName = "BendingPoint";

        #endregion

        #region Custom Attribute-tags (Custom Data)

        public const string AttrTag_Name = "Name";              // for Name
        public const string AttrTag_CompositionMode = "CompositionMode";    // for Combination-Mode in CompositionPoints


        #endregion

        #region Utility Functions to convert DXF-Objects

        /// <summary>Creates a new <typeparamref name="TResult"/> from the given <paramref name="source"/>.</summary>
        public static TResult ConvertVertex<TResult>(this IVertex2D source) where TResult : IVertex2D, new()
        {
            var vertex = new TResult();
            vertex.Position = source.Position;
            vertex.Bulge = source.Bulge;
            vertex.EndWidth = source.EndWidth;
            vertex.StartWidth = source.StartWidth;

            return vertex;
        }

        /// <summary>
        /// A hatch boundary vertex carries only position and bulge, so the start and end widths of
        /// the source are dropped.
        /// </summary>
        public static DxfHatch.BoundaryPath.Polyline.Vertex ConvertVertex(this IVertex2D source)
        {
            return new DxfHatch.BoundaryPath.Polyline.Vertex
            {
                Position = source.Position,
                Bulge = source.Bulge
            };
        }

        #endregion

        #region Utility Static Functions to explicitly Close a Polyline

        /// <summary>If the 2D-Polyline is closed, this function removes the duplicate Vertex
        /// at the end and marks the polyline as being closed.</summary>
        /// <param name="polyline">The Polyline to potentially be closed.</param>
        /// <returns>Whether the polyline is closed afterwards.</returns>
        public static bool TryClose(this DxfLwPolyline polyline, double eps)
        {
            var vertices = polyline.Vertices;
            // Only the last vertex is dropped, and only when it lies within eps of the first one.
            // The closing segment is then implied by Closed instead of being stored twice.
            if (Point2D.AreApproxEqual(vertices[0].Position, vertices[vertices.Count - 1].Position, eps))
            {
                vertices.RemoveAt(vertices.Count - 1);
                polyline.Closed = true;
            }

            return polyline.Closed;
        }

        /// <summary>If the 2D-Polyline is closed, this function removes the duplicate Vertex
        /// at the end and marks the polyline as being closed.</summary>
        /// <param name="polyline">The Polyline to potentially be closed.</param>
        public static bool TryClose(this DxfPolyline2D polyline, double eps)
        {
            var vertices = polyline.Vertices;
            if (Point2D.AreApproxEqual(vertices[0].Position, vertices[vertices.Count - 1].Position, eps))
            {
                vertices.RemoveAt(vertices.Count - 1);
                polyline.Closed = true;
            }

            return polyline.Closed;
        }

        /// <summary>If the 2D-Polyline is closed, this function removes the duplicate Vertex
        /// at the end and marks the polyline as being closed.</summary>
        /// <param name="polyline">The Polyline to potentially be closed.</param>
        public static bool TryClose(this DxfHatch.BoundaryPath.Polyline polyline, double eps)
        {
            if (Point2D.AreApproxEqual(polyline.Vertices[0].Position, polyline.Vertices[polyline.Vertices.Count - 1].Position, eps))
            {
                polyline.Vertices.RemoveAt(polyline.Vertices.Count - 1);
                polyline.Closed = true;
            }

            return polyline.Closed;
        }

        #endregion

        /// <summary>
        /// Each layer and block is created only when no layer or block of that name exists yet, so
        /// calling this again on the same model adds nothing. Layers are looked up or created first
        /// because the block entities below are assigned to them.
        /// </summary>
        public static void CreateBlocksAndLayersForConnectionPoints(
            this DxfModel model)
        {
            var lyrCompositionPoints = model.GetLayerWithName(CompositionPointLayerName);
            if (lyrCompositionPoints == null)
            {
                lyrCompositionPoints = new DxfLayer(CompositionPointLayerName)
                {
                    Color = Colors.Indigo,
                    LineType = model.ContinuousLineType,
                    LineWeight = 1
                };
                model.Layers.Add(lyrCompositionPoints);
            }
            var lyrConnectionPoints = model.GetLayerWithName(ConnectionPointLayerName);
            if (lyrConnectionPoints == null)
            {
                lyrConnectionPoints = new DxfLayer(ConnectionPointLayerName)
                {
                    Color = Colors.DarkOrange,
                    LineType = model.ContinuousLineType,
                    LineWeight = 1
                };
                model.Layers.Add(lyrConnectionPoints);
            }

            var blkCompositionPoint = model.GetBlockWithName(CompositionPointBlockName);
            if (blkCompositionPoint == null)
            {
                blkCompositionPoint = new DxfBlock(CompositionPointBlockName)
                {
                    Description = "A Block for visualizing composition points inside an Alu3D profile drawing",
                    BlockUnits = DrawingUnits.Millimeters
                };
                blkCompositionPoint.Entities.AddRange(
                    new DxfEntity[]
                    {
                        new DxfCircle(Point3D.Zero, 1.5)
                        {
                            // Block entities use the point layer with a ByLayer line type, so the
                            // layer defines the continuous line and its colour.
                            Layer = lyrCompositionPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfPoint(Point3D.Zero)
                        {
                            Layer = lyrCompositionPoints,
                            LineType = model.ByLayerLineType
                        }
                    }
                    );
                model.Blocks.Add(blkCompositionPoint);
            }

            var blkConnectionPoint = model.GetBlockWithName(ConnectionPointBlockName);
            if (blkConnectionPoint == null)
            {
                blkConnectionPoint = new DxfBlock(ConnectionPointBlockName)
                {
                    Description = "A Block for visualizing connection points inside an Alu3D profile drawing",
                    BlockUnits = DrawingUnits.Millimeters
                };
                blkConnectionPoint.Entities.AddRange(
                    new DxfEntity[]
                    {
                        new DxfLine(EntityColors.Green, Point3D.Zero, new Point3D(0, 3, 0))
                        {
                            Layer = lyrConnectionPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfLine(EntityColors.Green, new Point3D(0, 3, 0), new Point3D(-0.437006960477447, 1.8881474350319, 0))
                        {
                            Layer = lyrConnectionPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfLine(EntityColors.Green, new Point3D(0, 3, 0), new Point3D(0.437006960477447, 1.8881474350319, 0))
                        {
                            Layer = lyrConnectionPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfLine(EntityColors.Red, Point3D.Zero, new Point3D(3, 0, 0))
                        {
                            Layer = lyrConnectionPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfLine(EntityColors.Red, new Point3D(3, 0, 0), new Point3D(1.8881474350319, 0.437006960477447, 0))
                        {
                            Layer = lyrConnectionPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfLine(EntityColors.Red, new Point3D(3, 0, 0), new Point3D(1.8881474350319, -0.437006960477447, 0))
                        {
                            Layer = lyrConnectionPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfPoint(Point3D.Zero)
                        {
                            Layer = lyrConnectionPoints,
                            LineType = model.ByLayerLineType
                        }
                    }
                    );
                model.Blocks.Add(blkConnectionPoint);
            }
        }

        /// <summary>
        /// This follows the same create-if-missing pattern as the composition and connection
        /// points, with one cyan layer and one block made of a circle and a point.
        /// </summary>
        public static void CreateBlocksAndLayersForBendingoints(
            this DxfModel model)
        {
            var lyrBendingPoints = model.GetLayerWithName(BendingPointLayerName);
            if (lyrBendingPoints == null)
            {
                lyrBendingPoints = new DxfLayer(BendingPointLayerName)
                {
                    Color = Colors.Cyan,
                    LineType = model.ContinuousLineType,
                    LineWeight = 1
                };
                model.Layers.Add(lyrBendingPoints);
            }

            var blkBendingPoint = model.GetBlockWithName(BendingPointBlockName);
            if (blkBendingPoint == null)
            {
                blkBendingPoint = new DxfBlock(BendingPointBlockName)
                {
                    Description = "A Block for visualizing bending points inside an Alu3D profile drawing",
                    BlockUnits = DrawingUnits.Millimeters
                };
                blkBendingPoint.Entities.AddRange(
                    new DxfEntity[]
                    {
                        new DxfCircle(Point3D.Zero, 1.5)
                        {
                            Layer = lyrBendingPoints,
                            LineType = model.ByLayerLineType
                        },
                        new DxfPoint(Point3D.Zero)
                        {
                            Layer = lyrBendingPoints,
                            LineType = model.ByLayerLineType
                        }
                    }
                    );
                model.Blocks.Add(blkBendingPoint);
            }
        }

        /// <summary>
        /// Clamps the header version into the supported range for the target format. A version
        /// above NewestSupportedACADVersion is lowered and the method returns at once, because the
        /// lower limits cannot apply to it. The lower limit differs between DWG (Dxf12) and DXF
        /// (Dxf9) output.
        /// </summary>
        public static void EnsureACADVersionIsSupported(this DxfModel model, bool asDWG = true)
        {
            if (model.Header.AcadVersion > NewestSupportedACADVersion)
            {
                model.Header.AcadVersion = NewestSupportedACADVersion;
                return;
            }
            // asDWG defaults to true, so callers that write DXF must pass false to keep versions
            // between Dxf9 and Dxf12.
            if (asDWG)
            {
                if (model.Header.AcadVersion < OldestSupportedDWGVersion)
                {
                    model.Header.AcadVersion = OldestSupportedDWGVersion;
                }
            }
            else
            {
                if (model.Header.AcadVersion < OldestSupportedDXFVersion)
                {
                    model.Header.AcadVersion = OldestSupportedDXFVersion;
                }
            }
        }

        /// <summary>
        /// The initial capacity is only a sizing hint; the list grows to hold every path vertex of
        /// the loop.
        /// </summary>
        public static Polygon2D ToSingleLoop(Welnevan.MathF.Extrusion.Loop profileShape)
        {
            List<Point2D> points = new List<Point2D>(13);
            points.AddRange(profileShape.PathVertices.Select(Math2DxfConverter.Convert2D));
            return new Polygon2D(points);
        }

        /// <summary>
        /// Merges all loops into one outline. The first loop is kept at its own size and every
        /// later loop is outset by outset before it is united with the result so far. An empty
        /// collection returns null.
        /// </summary>
        public static Polygon2D ToSingleLoop(
            ICollection<Welnevan.MathF.Extrusion.Loop> loops, double outset, ref ApproximateComparer apx)
        {
            if (loops.Count < 1) return null;

            List<Polygon2D> retVal = new List<Polygon2D> { ToSingleLoop(loops.First()) };

            // Each union replaces the running result, so the loops are merged in the order the
            // collection yields them.
            foreach (var loop in loops.Skip(1))
            {
                var convLoop = ToSingleLoop(loop);
                convLoop.Outset(outset);
                retVal = Polygon2D.GetUnion(retVal, new[] { convLoop }, apx.Eps);
            }

            // Single() throws when the union leaves no polygon or several separate ones, so the
            // later loops must overlap the outline built so far once they are outset.
            return retVal.Single();
        }

        /// <summary>
        /// Same cleaning as the overload below, for callers that do not care whether the name was
        /// shortened.
        /// </summary>
        public static string GetValidNameForBlock(string candidateName)
        {
            bool dummy;
            return GetValidNameForBlock(candidateName, out dummy);
        }

        /// <summary>
        /// Replaces each forbidden character with '-' one for one, so the length is unchanged until
        /// the truncation below. trimmedEnd reports whether characters past MaxLengthOfDXFBlockName
        /// were cut. For example, a 300-character name returns its first 255 characters with
        /// trimmedEnd set to true. Two different candidates can map to the same name, such as "a/b"
        /// and "a:b", which both become "a-b".
        /// </summary>
        public static string GetValidNameForBlock(string candidateName, out bool trimmedEnd)
        {
            StringBuilder sb = new StringBuilder(candidateName.Length);
            foreach (char c in candidateName)
            {
                sb.Append(ForbiddenCharactersInBlockName.Contains(c) ? '-' : c);
            }
            string retval = sb.ToString();

            trimmedEnd = retval.Length > MaxLengthOfDXFBlockName;
            return !trimmedEnd ? retval : retval.Substring(0, MaxLengthOfDXFBlockName);
        }

        #region CalculateBounds

        /// <summary>Calculates bounds of all entities of the model through transforming them into screen space.</summary>
        /// <param name="model">The model to be analyzed.</param>
        /// <param name="onlyVisibleLayers">Whether the calculated bounds shall be calculated including invisible
        /// layers or only based on visible ones.</param>
        /// <returns>Ths bounds of the model.</returns>
        public static Bounds3D CalculateBounds(this DxfModel model, bool onlyVisibleLayers = false)
        {
            // Uses the identity transform, so the bounds are taken in model coordinates.
            return CalculateBounds(model, ref Matrix3x3.Identity, onlyVisibleLayers);
        }

        /// <summary>Calculates bounds of all entities of the model through transforming them into screen space.</summary>
        /// <remarks>This function uses the default GraphicsConfig 'AcadLikeWithBlackBackground'. If you need multiple
        /// runs on the same model with the same GraphConfig, please export the Bounds property of the new
        /// BoundsCalculator.</remarks>
        /// <param name="model">The model to be analyzed.</param>
        /// <param name="transform">A transform-matrix to be applied to all primitives of the model prior to
        /// calculating bounds.</param>
        /// <param name="onlyVisibleLayers">Whether the calculated bounds shall be calculated including invisible
        /// layers or only based on visible ones.</param>
        /// <returns>Ths bounds of the model.</returns>
        public static Bounds3D CalculateBounds(this DxfModel model, ref Matrix3x3 transform, bool onlyVisibleLayers = false)
        {
            GraphicsConfig graphConfig = (GraphicsConfig)GraphicsConfig.AcadLikeWithBlackBackground.Clone();
            Matrix4D transform4D = Math2DxfConverter.Convert(ref transform);
            // Disabled layers are included unless onlyVisibleLayers is true.
            graphConfig.ShowDisabledLayers = !onlyVisibleLayers;

            var boundCalc = new BoundsCalculator(graphConfig);
            boundCalc.GetBounds(model, transform4D);
            
            return boundCalc.Bounds;
        }

        /// <summary>Calculates bounds of all entities of the entity transforming it into screen space.</summary>
        /// <param name="entity">The entity to be analyzed.</param>
        /// <param name="onlyVisibleLayers">Whether the calculated bounds shall be calculated including invisible
        /// layers or only based on visible ones.</param>
        /// <returns>Ths bounds of the entity.</returns>
        public static Bounds3D CalculateBounds(this DxfEntity entity, bool onlyVisibleLayers = false)
        {
            return CalculateBounds(entity, ref Matrix3x3.Identity, onlyVisibleLayers);
        }

        /// <summary>Calculates bounds of the given entity through transforming it into screen space.</summary>
        /// <param name="entity">The entity to be analyzed.</param>
        /// <param name="transform">A transform-matrix to be applied to the primitive prior to calculating bounds.</param>
        /// <param name="onlyVisibleLayers">Whether the calculated bounds shall be calculated including invisible
        /// layers or only based on visible ones.</param>
        /// <returns>Ths bounds of the entity.</returns>
        public static Bounds3D CalculateBounds(this DxfEntity entity, ref Matrix3x3 transform, bool onlyVisibleLayers = false)
        {
            GraphicsConfig graphConfig = (GraphicsConfig)GraphicsConfig.AcadLikeWithBlackBackground.Clone();
            Matrix4D transform4D = Math2DxfConverter.Convert(ref transform);
            graphConfig.ShowDisabledLayers = !onlyVisibleLayers;

            var boundCalc = new BoundsCalculator(graphConfig);
            // The entity's own model is passed, so the entity must belong to a model for layers
            // and blocks to resolve.
            boundCalc.GetBounds(entity.Model, entity, transform4D);
            
            return boundCalc.Bounds;
        }

        /// <summary>Calculates bounds of all entities transforming them into screen space.</summary>
        /// <param name="model">The model to be analyzed.</param>
        /// <param name="entities">To be analyzed entities.</param>
        /// <param name="onlyVisibleLayers">Whether the calculated bounds shall be calculated including invisible
        /// layers or only based on visible ones.</param>
        /// <returns>Ths bounds of the entities.</returns>
        public static Bounds3D CalculateBounds(
            this DxfModel model, IEnumerable<DxfEntity> entities, bool onlyVisibleLayers = false)
        {
            return CalculateBounds(model, entities, ref Matrix3x3.Identity, onlyVisibleLayers);
        }

        /// <summary>Calculates bounds of all entities transforming them into screen space.</summary>
        /// <param name="model">The model to be analyzed.</param>
        /// <param name="entities">To be analyzed entities.</param>
        /// <param name="transform">A transform-matrix to be applied to all entities prior to calculating bounds.</param>
        /// <param name="onlyVisibleLayers">Whether the calculated bounds shall be calculated including invisible
        /// layers or only based on visible ones.</param>
        /// <returns>Ths bounds of the entities.</returns>
        public static Bounds3D CalculateBounds(
            this DxfModel model, IEnumerable<DxfEntity> entities, ref Matrix3x3 transform, bool onlyVisibleLayers = false)
        {
            GraphicsConfig graphConfig = (GraphicsConfig)GraphicsConfig.AcadLikeWithBlackBackground.Clone();
            Matrix4D transform4D = Math2DxfConverter.Convert(ref transform);
            graphConfig.ShowDisabledLayers = !onlyVisibleLayers;

            var boundCalc = new BoundsCalculator(graphConfig);
            boundCalc.GetBounds(model, entities, transform4D);
            
            return boundCalc.Bounds;
        }

        #endregion



        /// <summary>
        /// Builds a transform that maps the model bounds onto a resolutionX by resolutionY raster
        /// with Y flipped. Corner1 goes to (0, resolutionY), Corner2 goes to (resolutionX, 0), and
        /// (Corner1.X, Corner2.Y) goes to the origin. For example, bounds from (0,0) to (100,50) at
        /// 800x800 send (0,50) to (0,0) and (100,0) to (800,800). X and Y are scaled independently,
        /// so the aspect ratio is not preserved.
        /// </summary>
        public static Matrix4D GetTransformForExport(
            this DxfModel model, int resolutionX = 800, int resolutionY = 800)
        {
            Bounds3D bounds = CalculateBounds(model);
            Point3D corner2XCorner1Y = new Point3D(bounds.Corner1.X, bounds.Corner2.Y, 0);

            return DxfUtil.GetScaleTransform(
                bounds.Corner1, bounds.Corner2, corner2XCorner1Y,
                new Point3D(0, resolutionY, 0), new Point3D(resolutionX, 0, 0), new Point3D(0, 0, 0)
                );
        }

        public static bool Dump(IEnumerable<Point2D> loop)
        {
            string path;
            // The seed comes from the clock, so names differ between calls. Only the numbers 0 to
            // 999 are tried, and the loop repeats until it finds a file name on the desktop that
            // is not taken yet.
            var rand = new Random((int)DateTime.Now.Ticks);
            do
            {
                path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
                    "dump" + rand.Next(1000) + ".dwg");
            } while (File.Exists(path));

            return Dump(loop, path);
        }
        public static bool Dump(IEnumerable<Vect2> loop)
        {
            return Dump(loop.Select(Math2DxfConverter.Convert2D));
        }
        /// <summary>
        /// Writes the points as one closed external hatch boundary to a DWG file. Any exception,
        /// whether from the path, the writer or the points, is turned into false.
        /// </summary>
        public static bool Dump(IEnumerable<Point2D> loop, string path)
        {
            try
            {
                var loopDefinition = new DxfHatch.BoundaryPath(BoundaryPathType.External | BoundaryPathType.Polyline)
                {
                    PolylineData = new DxfHatch.BoundaryPath.Polyline { Closed = true }
                };

                foreach (var pt in loop)
                {
                    loopDefinition.PolylineData.Vertices.Add(new DxfHatch.BoundaryPath.Polyline.Vertex(pt));
                }

                // The model is disposed after writing, while the hatch boundary built above
                // becomes part of it.
                using (var model = new DxfModel())
                {
                    // A ByLayer hatch on layer 0 takes its colour, line type and transparency from
                    // that layer.
                    var fill = new DxfHatch()
                    {
                        Layer = model.ZeroLayer,
                        LineType = model.ByLayerLineType,
                        Color = EntityColor.ByLayer,
                        Transparency = Transparency.ByLayer
                    };
                    fill.BoundaryPaths.Add(loopDefinition);
                    model.Entities.Add(fill);

                    DwgWriter.Write(path, model);
                }

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// The attribute definition only supplies the tag and text style for this insert and is not
        /// added to the model's blocks.
        /// </summary>
        public static void AddAttribute(this DxfInsert insert, string tag, string text, DxfModel model)
        {
            var attDef = new DxfAttributeDefinition
            {
                Style = model.DefaultTextStyle,
                Constant = false,
                TagString = tag         // construct only needed temporarily
            };
            insert.AddAttribute(attDef, text);
        }
    }
}
