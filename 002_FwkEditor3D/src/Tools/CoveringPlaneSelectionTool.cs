/*
 * Turns left-button clicks in the 3D scene into a selection of covering planes. A click picks
 * graph elements along a camera ray and narrows them to a single infill of a block chain or
 * construction group when one is hit. It then clears the previous selection and selects the new
 * pick. The selection is kept as picked face graph elements, but events report the distinct
 * covering planes of those faces. Highlighting is switched on or off for every face and edge of
 * each plane. Deselect runs before Select, so a plane in both the old and new pick ends up
 * highlighted again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Wireframe;
using Kernel.dotnet.SceneGraph;
using FwkEditor3D.Controler;
using Welnevan.AppFwExt.ProjectFramework;
using Framework3D.Geometry;

namespace FwkEditor3D.Tools
{
    public class CoveringPlaneSelectionTool : SceneTool
    {
        /// <summary>
        /// Raised by Select with the distinct covering planes newly selected in that call.
        /// </summary>
        public event ElementSelectionDelegate ElementsSelected;

        /// <summary>
        /// Raised by Deselect with the distinct covering planes of faces removed in that call.
        /// </summary>
        public event ElementSelectionDelegate ElementsDeselected;

        /// <summary>
        /// Raised inside Select and Deselect with only that call's planes while sendEvent is true,
        /// and by OnMouseUp with the whole current selection.
        /// </summary>
        public event ElementSelectionDelegate SelectionChanged;

        private Framework3D.VirtualDatabase.Framework Framework { get; set; }

        /// <summary>
        /// Maps each selected face element to its covering plane, one entry per element, so a plane
        /// with two selected faces appears twice; the list is rebuilt on each read.
        /// </summary>
        public List<ProjectElement> SelectedCoveringPlane
        {
            get
            {
                return selected.ConvertAll<ProjectElement>(delegate(GraphElement elem) { return ((WireframeElement)elem.WireframeRef).CoveringPlane; });
            }
        }

        private List<GraphElement> selected = new List<GraphElement>();
        /// <summary>
        /// Gates the SelectionChanged raised inside Select and Deselect; OnMouseUp sets it back to
        /// true after each click.
        /// </summary>
        private bool sendEvent = true;

        public CoveringPlaneSelectionTool(Framework3D.VirtualDatabase.Framework framework, Framework3D.VirtualDatabase.FrameworkScene scene) : base(scene)
        {
            Framework = framework;
        }

        /// <summary>
        /// Built anew on every read from the wireframe objects of all block chains plus each
        /// construction subgroup directly under the root wireframe group; sash subgroups are
        /// skipped before the construction test.
        /// </summary>
        public SelectionGroup SelectionGroup
        {
            get
            {
                SelectionGroup sel = new SelectionGroup();
                foreach (Welnevan.ParametricBlocks.BuildingBlockChain chain in Framework.Structure.Blocks.Chains)
                {
                    sel.Add(chain.WireframeObject);
                }
                foreach (WireframeGroup grp in Framework.Wireframe.RootGroup.SubGroups)
                {
                    if (grp is HydroWireframeSash)
                    {
                        continue;
                    }

                    HydroWireframeConstructionGroup constGrp = grp as HydroWireframeConstructionGroup;
                    if (constGrp != null)
                    {
                        sel.Add(constGrp);
                        continue;
                    }
                }

                return sel;
            }
        }

        public override bool OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return false;
            }

            if (Scene.Camera != null)
            {
                List<GraphElement> selectedTmp = new List<GraphElement>();
                Kernel.dotnet.SceneGraph.Picking.Ray ray = Scene.Camera.Cast(e.Location);
                selectedTmp = Scene.Pick(ray);

                // Because of the && operator, SelectionGroup is only built for candidates that are
                // Infill, but it is rebuilt for each of them. A matching infill replaces the whole
                // pick list, so the other hits along the ray are dropped.
                GraphElement tmp = selectedTmp.Find((element)=>(element as Infill != null) && SelectionGroup.Elements.Contains(element.WireframeRef) );
                if(tmp != null)
                {
                    selectedTmp.Clear();
                    selectedTmp.Add(tmp);
                }

                bool deselect = Deselect(selected);
                // Select is written first so it still runs when deselect is already true; with the
                // operands swapped, || would skip it.
                deselect = Select(selectedTmp) || deselect;
                sendEvent = true;
                if (deselect)
                {
                    SelectionChanged?.Invoke(SelectedCoveringPlane);
                }
                return true;
            }
            return false;
        }

        public bool Select(List<GraphElement> elements)
        {
            // Collects only faces newly added in this call; elements already selected, not faces,
            // or faces without a covering plane are skipped.
            List<WireframeFace> selTmpFace = new List<WireframeFace>();

            foreach (GraphElement graphElement in elements)
            {
                if (graphElement == null || graphElement.is_nullptr())
                {
                    continue;
                }
                if (selected.Contains(graphElement))
                {
                    continue;
                }
                if (!(graphElement.WireframeRef is WireframeFace face))
                {
                    // the current selected element is not an instance 
                    // of WireframeFace: skip it
                    continue;
                }
                if(face.CoveringPlane == null)
                {
                    continue;
                }

                // add this face
                selected.Add(graphElement);
                selTmpFace.Add(face);

            }//foreach graphElement
            
            // Get all the CoveringPlanes covering
            HashSet<ProjectElement> coveringPlanes = new HashSet<ProjectElement>();
            foreach (WireframeFace face in selTmpFace)
            {
                coveringPlanes.Add(face.CoveringPlane);
            }
            // The HashSet removes duplicates: picking two faces of the same covering plane yields
            // a list with one plane.
            List<ProjectElement> list = coveringPlanes.ToList();

            // When nothing new with a covering plane was added, for example on an empty pick, no
            // event is raised and false is returned.
            if (list.Count > 0)
            {
                // Notify the changes
                if (ElementsSelected != null)
                {
                    ElementsSelected(list);
                }
                if (sendEvent && SelectionChanged != null)
                {
                    SelectionChanged(list);
                }
                foreach(Welnevan.Wireframe.CoveringPlane coveringPlane in list)
                {
                    // Highlights every face of the plane, not only the picked one; edges go into a
                    // set so an edge shared by two faces is updated once.
                    HashSet<WireframeEdge> edges = new HashSet<WireframeEdge>();
                    foreach (WireframeFace face in coveringPlane.Faces)
                    {
                        Scene.UpdateMaterial(face, true);
                        edges.UnionWith(face.AllEdges);
                    }
                    foreach (WireframeEdge edge in edges)
                    {
                        Scene.UpdateMaterial(edge, true);
                    }
                }
                return true;
            }
            return false;
        }

        public bool Deselect(List<GraphElement> elements)
        {
            // The copy is required because DeselectAll and OnMouseUp pass the selected list
            // itself, and removing from it while iterating it would throw
            // InvalidOperationException.
            elements = elements.ToList();

            List<ProjectElement> selTmpFace = new List<ProjectElement>();

            foreach (GraphElement graphElement in elements)
            {
                if (graphElement == null || graphElement.is_nullptr())
                {
                    continue;
                }
                if (!selected.Contains(graphElement))
                {
                    // if this element i not in the selected list
                    // we don't want to deslect it
                    continue;
                }
                // remove the element from the selected list
                selected.Remove(graphElement);

                // check the item was in the right model 
                WireframeElement temp = graphElement.WireframeRef as WireframeElement;
                // Only elements whose wireframe reference is among the framework wireframe's faces
                // contribute a covering plane; the others have still been removed from the
                // selection above.
                if (Framework.Wireframe.AllFaces.Contains(graphElement.WireframeRef as WireframeFace))
                {
                    selTmpFace.Add(temp);
                }
            }

            // Get all the CoveringPlanes covering
            HashSet<ProjectElement> coveringPlanes = new HashSet<ProjectElement>();
            foreach (WireframeFace face in selTmpFace)
            {
                coveringPlanes.Add(face.CoveringPlane);
            }
            List<ProjectElement> list = coveringPlanes.ToList();

            if (list.Count > 0)
            {
                // Notify the changes
                if (ElementsDeselected != null)
                {
                    ElementsDeselected(list);
                }
                if (sendEvent && SelectionChanged != null)
                {
                    SelectionChanged(list);
                }
                foreach(Welnevan.Wireframe.CoveringPlane coveringPlane in list)
                {
                    // Update the material
                    HashSet<WireframeEdge> edges = new HashSet<WireframeEdge>();
                    foreach (WireframeFace face in coveringPlane.Faces)
                    {
                        Scene.UpdateMaterial(face, false);
                        edges.UnionWith(face.AllEdges);
                    }
                    foreach (WireframeEdge edge in edges)
                    {
                        Scene.UpdateMaterial(edge, false);
                    }
                }
                return true;
            }
            return false;
        }

        public bool DeselectAll()
        {
            // Passes the live list; Deselect iterates a copy, so every selected element is
            // removed.
            return Deselect(selected);
        }
    }
}
