/*
 * Walks a scene graph and reports edges, edge parts and fixed glazings to an IExporterBuilder.
 * Each edge and fixed glazing gets a Create call on entry and a Close call on exit, so builder
 * calls nest the same way the graph does. Inside an edge part, each shape pushes a polygon list
 * onto polyStack, polygons visited meanwhile join the top list, and leaving the shape pairs a
 * non-empty list with its material in shapesDefinition. Leaving the edge part hands all collected
 * pairs to the builder in one call, while glazing components send their pairs as each component
 * closes.
 */
using System;
using System.Collections.Generic;
using ConstructionExport.Interfaces;
using Framework3D;
using Framework3D.AfterExecution;
using Welnevan.VisualModeler3.Appearance;
using Kernel.dotnet;

namespace ConstructionExport.IFC
{
    public class ExporterSGVisitor : SG_Visitor
    {
        /// <summary>
        /// Pairs of material and polygons gathered for the current edge part or glazing component;
        /// replaced on entering either.
        /// </summary>
        private List<Tuple<VisualMaterial, List<SG_Polygone>>> shapesDefinition;
        /// <summary>
        /// Nested shapes push their own lists, so a polygon goes only to the innermost open shape
        /// or component.
        /// </summary>
        private Stack<List<SG_Polygone>> polyStack = new Stack<List<SG_Polygone>>();
        private IExporterBuilder builder;

        public ExporterSGVisitor(IExporterBuilder exporter)
        {
            builder = exporter;
        }

        public override void visiting(SG_Edge element)
        {
            builder.CreateEdge();
        }

        public override void visited(SG_Edge element)
        {
            builder.CloseEdge(element.Data.ID, element.Data.Description);
        }

        public override void visiting(SG_EdgePart element)
        {
            // A fresh stack and list for each edge part keep pairs from an earlier part from
            // reaching this one.
            polyStack = new Stack<List<SG_Polygone>>();
            shapesDefinition = new List<Tuple<VisualMaterial, List<SG_Polygone>>>();
        }

        public override void visited(SG_EdgePart element)
        {
            if (shapesDefinition.Count > 0)
            {
                // Without Data, an empty ID and article type and the description "EdgePart" are
                // sent instead.
                if (element.Data != null)
                    builder.AddEdgePartSolidRepresentation(element.Data.ID, element.Data.Description, element.Data.ArticleType, shapesDefinition, element.exData);
                else
                    builder.AddEdgePartSolidRepresentation("", "EdgePart", "", shapesDefinition, element.exData);
                shapesDefinition.Clear();
            }
            polyStack.Clear();
        }

        public override void visiting(SG_Shape element)
        {
            polyStack.Push(new List<SG_Polygone>());
        }

        public override void visited(SG_Shape element)
        {
            List<SG_Polygone> polyList = polyStack.Pop();
            // Shapes that gathered no polygons are skipped, so an edge part whose shapes are all
            // empty makes no builder call.
            if (polyList.Count > 0)
                shapesDefinition.Add(new Tuple<VisualMaterial, List<SG_Polygone>>(element.material, polyList));
        }

        public override void visiting(SG_FixedGlazing element)
        {
            builder.CreateFixedGlazing();
        }

        public override void visited(SG_FixedGlazing element)
        {
            builder.CloseFixedGlazing(element.Data.ID, element.Data.Composition, element.Data.Thickness);
        }

        public override void visiting(SG_FixedGlazingComponent element)
        {
            shapesDefinition = new List<Tuple<VisualMaterial, List<SG_Polygone>>>();
            // Uses polyStack from an earlier edge part, or the initial empty stack before any edge part.
            polyStack.Push(new List<SG_Polygone>());
        }

        public override void visited(SG_FixedGlazingComponent element)
        {
            List<SG_Polygone> polyList = polyStack.Pop();
            if (polyList.Count > 0)
            {
                shapesDefinition.Add(new Tuple<VisualMaterial, List<SG_Polygone>>(element.material, polyList));
                // The component's own pair is added last, after any pairs from shapes closed
                // inside it.
                builder.AddFixedGlassRepresentation(element.Data.ComponentType, element.Data.Thickness, shapesDefinition);
                shapesDefinition.Clear();
            }
        }

        public override void visiting(SG_Polygone element)
        {
            // Polygons visited while no shape or component is open have no list to join and are
            // dropped.
            if (polyStack.Count > 0)
                polyStack.Peek().Add(element);
        }
    }
}
