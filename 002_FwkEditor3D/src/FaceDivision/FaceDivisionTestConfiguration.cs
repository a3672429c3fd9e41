/*
 * Builds a grid manager configuration for face division from a framework object. It makes one edge
 * prototype per framework edge type, with six widths read from the type's numeric values, one
 * infill prototype per infill type, and a single vertex prototype named "---". It then picks four
 * default edge type names from the framework's edge classes according to its building type. These
 * names go with the prototypes to the resource watcher, whose constructor resolves them by name.
 * The view configuration fixes the colors and display parameters used for drawing.
 */
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ResourcePreservation;
using Welnevan.GridManager.ViewManagement;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Framework3D.VirtualDatabase;
using Kernel.dotnet.Framework;
using System.Collections.Generic;
using RenviRen.Structure.GridManager;
using System;

namespace FwkEditor3D.FaceDivision
{
    class FaceDivisionTestConfiguration
    {
        /// <summary>
        /// Colors are given as red, green and blue from 0 to 255 through Vect4.Color;
        /// TransparentBlack instead uses the four-value constructor with 0.1 as its last component.
        /// </summary>
        public static class Colors
        {
            public static readonly Vect4 Black = Vect4.Color(0, 0, 0);
            public static readonly Vect4 White = Vect4.Color(255, 255, 255);
            public static readonly Vect4 Red = Vect4.Color(255, 0, 0);
            public static readonly Vect4 Green = Vect4.Color(0, 255, 0);
            public static readonly Vect4 Blue = Vect4.Color(0, 0, 255);
            public static readonly Vect4 LightBlue = Vect4.Color(120, 120, 255);
            public static readonly Vect4 LightRed = Vect4.Color(255, 120, 120);
            public static readonly Vect4 DarkGray = Vect4.Color(100, 100, 100);
            public static readonly Vect4 LightGray = Vect4.Color(230, 230, 230);
            public static readonly Vect4 DarkGreen = Vect4.Color(0, 150, 0);
            public static readonly Vect4 DarkKhaki = Vect4.Color(240, 230, 140);
            public static readonly Vect4 LightKhaki = Vect4.Color(250, 245, 190);
            public static readonly Vect4 TransparentBlack = new Vect4(0, 0, 0, 0.1);
            public static readonly Vect4 DarkCyan = Vect4.Color(0, 100, 100);
            public static readonly Vect4 DarkGreen2 = Vect4.Color(0, 100, 50);
            public static readonly Vect4 OrangeRed = Vect4.Color(255, 69, 0);
            public static readonly Vect4 Brown = Vect4.Color(165, 42, 42);
            public static readonly Vect4 DarkSalmon = Vect4.Color(233, 150, 122);
        }
        private static ViewConfiguration CreateViewConfiguration()
        {
            // Built with an object initializer and then chained, so SetSelection and SetHover act
            // on a configuration whose initializer settings already exist.
            var result = new ViewConfiguration
            {
                BackgroundColor = Colors.White,

                PolygonShapeSettings = new ViewSettings(Colors.Black, Colors.LightGray),
                CenterLineSettings = new SegmentViewSettings(Colors.Black, null, 2000).SetContour(null, null, null, null, 2).SetBackground(Colors.Blue, null, null, true),
                ProfileSettings = new SegmentViewSettings(Colors.Black, Colors.LightKhaki, 1000)
                    .SetContour(null, Colors.DarkKhaki, null, null, null, null)
                    .SetBackground(null, null, null, null, null, 0.1),
                InfillSettings = new ViewSettings(Colors.Blue, Colors.LightBlue, 3000).SetBackground(null, null, null, null, null, 0.25),

                NetComponentSettings = (new NetComponentViewSettings(Colors.Black, Colors.LightGray, 4000))
                                        .SetFixed(null, Colors.DarkGray),

                NetComponentHanldleParameters = new GraphicNCHandleParameters(180, 300, 70, BoxPlacementType.Above, BoxPlacementType.Below, false),

                XDimensionViewParameters = new XDimensionViewParameters(0, 7, 55, 20, 320),

                World2MeasurementUnitScale = 1,
                MesurementUnitPrecision = 1,

                ExternConnectionSettings = new ViewSettings(Colors.Red, Colors.Red, 4000),
                ExternConnectionRadius = 30d,

                InactiveGridPolygonSettings = new ViewSubsettings(Colors.DarkGray, Colors.LightGray).Modify(null, null, null, null, null, 0.3),

                Dim2CornerTargets = XDimensionTargets.FIXED,
            }
            .SetSelection(Colors.Red, Colors.Red, null, null, 2)
            .SetHover(Colors.Brown, Colors.Brown, null, null, 2, null, null, null, null, true);

            // Runs after the configuration-wide hover call and gives net components their own
            // hover pair, black and dark salmon, with 1 in the place where the configuration-wide
            // call passes 2.
            result.NetComponentSettings.SetHover(Colors.Black, Colors.DarkSalmon, null, null, 1, null, null, null, null, null);

            return result;
        }

        public static ResourcePrototypeCollection<FaceDivisionVertexResource, FaceDivisionEdgeResource, FaceDivisionFaceResource> GetExampleResourcePrototypes(Framework fw)
        {

            // Profiles
            var defaultwidth = 0.0;

            // Exactly one vertex prototype, named "---", which is the name the watcher looks up
            // for default vertex resources.
            var vertexresources = new[]
            {
                new FaceDivisionVertexResource
                {
                    Name = "---"
                }
            };

            var edgeresources = new List<FaceDivisionEdgeResource>();

            foreach (EdgeTypeReferencePtr item in fw.EdgeTypes)
            {
                var edgetype = item.EndType;

                var edgeresource = new FaceDivisionEdgeResource
                {
                    Name = item.Name,
                };

                {
                    // Parsed as null || (!ABREITE && !WIDTH). A null type gives 0 without any
                    // read, a found ABREITE_R value is used without trying WIDTH_R, and WIDTH_R is
                    // the fallback. Example: a type with only WIDTH_R = 50 ends with VarWidthR =
                    // 50, and one with neither key gets 0.
                    if (edgetype.is_nullptr() || (!edgetype.Getd("ABREITE_R", out defaultwidth)) && (!edgetype.Getd("WIDTH_R", out defaultwidth)))
                    {
                        edgeresource.VarWidthR = 0;
                    }
                    else
                    {
                        edgeresource.VarWidthR = defaultwidth;
                    }
                };


                {
                    // Same rule as the right width, with ABREITE_L tried first and WIDTH_L as the
                    // fallback.
                    if (edgetype.is_nullptr() || (!edgetype.Getd("ABREITE_L", out defaultwidth)) && (!edgetype.Getd("WIDTH_L", out defaultwidth)))
                    {
                        edgeresource.VarWidthL = 0;
                    }
                    else
                    {
                        edgeresource.VarWidthL = defaultwidth;
                    }
                };

                {
                    // The ML and MR widths read here make up the edge resource's
                    // DefaultProfileThickness.
                    if (edgetype.is_nullptr() || (!edgetype.Getd("ABREITE_ML", out defaultwidth)) && (!edgetype.Getd("WIDTH_ML", out defaultwidth)))
                    {
                        edgeresource.VarWidthML = 0;
                    }
                    else
                    {
                        edgeresource.VarWidthML = defaultwidth;
                    }
                };

                {
                    if (edgetype.is_nullptr() || (!edgetype.Getd("ABREITE_MR", out defaultwidth)) && (!edgetype.Getd("WIDTH_MR", out defaultwidth)))
                    {
                        edgeresource.VarWidthMR = 0;
                    }
                    else
                    {
                        edgeresource.VarWidthMR = defaultwidth;
                    }
                };

                {
                    // The glass widths have no fallback key: if the type is null, VarWidthGL takes
                    // whatever defaultwidth last held, such as the MR width just read.
                    if (!edgetype.is_nullptr())
                    {
                        // The success flag of Getd is ignored, so VarWidthGL takes whatever Getd
                        // wrote to defaultwidth.
                        edgetype.Getd("ABREITE_GL", out defaultwidth);
                    }
                    edgeresource.VarWidthGL = defaultwidth;
                };

                {
                    if (!edgetype.is_nullptr())
                    {
                        // With a null type this block reads nothing, so VarWidthGR equals
                        // VarWidthGL; together they form DefaultGlassThickness.
                        edgetype.Getd("ABREITE_GR", out defaultwidth);
                    }
                    edgeresource.VarWidthGR = defaultwidth;
                };

                edgeresources.Add(edgeresource);
            }

            // infill resources
            var infillresources = new List<FaceDivisionFaceResource>();

            // One infill prototype per framework infill type, carrying only the name; alignment
            // and element id stay at their defaults. The watcher's default infill lookup needs one
            // of these names to be "---".
            foreach (InfillTypeReferencePtr item in fw.InfillTypes)
            {
                var infillresource = new FaceDivisionFaceResource
                {
                    Name = item.Name,
                };
                infillresources.Add(infillresource);
            }
            return new ResourcePrototypeCollection<FaceDivisionVertexResource, FaceDivisionEdgeResource, FaceDivisionFaceResource>(vertexresources, edgeresources, infillresources);
        }

        public static ExtendedGridManagerConfiguration Create(Framework fw)
        {
            var resourcepats = GetExampleResourcePrototypes(fw);

            var aDefaultEdgeNames = new List<String>();
           
            // The four names are added in the order the watcher's constructor reads them: roof
            // horizontal, roof vertical, wall horizontal, wall vertical. Roof buildings get four
            // different edge classes.
            if (fw.BuildingType == BuildingTypeEnum.BUILDING_TYPE_ROOF)
            {
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.REDGE_DELIVERY_TOP));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.REDGE_DELIVERY_RAINSIDE));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.REDGE_DELIVERY_WARM));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.REDGE_DELIVERY_INOUTW));
            }
            else if (fw.BuildingType == BuildingTypeEnum.BUILDING_TYPE_CURTAINWALL)
            {
                // For curtain walls the first three slots share one edge class, and only the wall
                // vertical slot uses the curved class.
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.WEDGE_CPROFIL_CURVED));
            }
            else if (fw.BuildingType == BuildingTypeEnum.BUILDING_TYPE_FASSADE_UND_PFOSTEN)
            {
                // Both facade building types fill the slots the same way: fixed-open for both roof
                // slots, then the two niche classes for the wall slots.
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_GENERAL_DELIVERY_NICHE));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_GENERAL_DELIVERY_NICHE_LINE));
            }
            else if (fw.BuildingType == BuildingTypeEnum.BUILDING_TYPE_FASSADE_UND_PFOSTEN_2)
            {
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_GENERAL_DELIVERY_NICHE));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_GENERAL_DELIVERY_NICHE_LINE));
            }
            else
            {
                // Any other building type uses the same edge class in all four slots, so every
                // default edge resolves to one prototype.
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
                aDefaultEdgeNames.Add(fw.GetEdgeTypeFromEdgeClass(EdgeClassEnum.FADED_DELIVERY_FIXED_OPEN));
            }

            // Every name must match the Name of an edge prototype built above from fw.EdgeTypes,
            // or the watcher's constructor throws.
            var resourcewatch = new FaceDivisionResourceWatcher(resourcepats, aDefaultEdgeNames);

            return new ExtendedGridManagerConfiguration(CreateViewConfiguration(), resourcewatch, 300, false);
        }
    }
}
