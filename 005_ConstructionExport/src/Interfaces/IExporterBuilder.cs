/*
 * Builder contract with create and close calls for edges and fixed glazing, plus methods that add
 * geometry given as material-to-polygon groups.
 */
using ConstructionExport.IFC;
using Framework3D.AfterExecution;
using Welnevan.VisualModeler3.Appearance;
using System;
using System.Collections.Generic;

namespace ConstructionExport.Interfaces
{
    public interface IExporterBuilder
    {
        void CreateEdge();
        void CloseEdge(string id, string Desc);
        /// <summary>
        /// Each tuple pairs one VisualMaterial with the polygons drawn in it.
        /// </summary>
        void AddEdgePartRepresentation(string id, string Desc, string ArticleType, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition);
        /// <summary>
        /// Same inputs as the plain edge-part call, plus extrusion data for a solid.
        /// </summary>
        void AddEdgePartSolidRepresentation(string id, string Desc, string ArticleType, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition, SG_ExtrusionData exData);
        void CreateFixedGlazing();
        void CloseFixedGlazing(string id, string composition, string thickness);
        void AddFixedGlassRepresentation(int ComponentType, string Thickness, List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition);
    }
}
