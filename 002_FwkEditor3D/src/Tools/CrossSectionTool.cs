/*
 * Lets the user draw a straight section line on screen and hands it to a native cross-section
 * interface. A first left click starts a preview line at the cursor and opens a native selection
 * handle. Mouse moves snap the line to horizontal (X) or vertical (Z) by the larger screen offset
 * and redraw it. A second left click removes the line, casts the screen segment into a world
 * section and cutting plane, works out a view direction, and asks the native side to select edges,
 * add the cutting plane and display the result. A right button press cancels the line.
 */
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.dotnet.SceneGraph.Picking;
using Framework3D.AmadeusInterface;
using Presentation.Winforms.Translation;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;

namespace FwkEditor3D.Tools
{
    public class CrossSectionTool : SceneTool
    {
        /// <summary>
        /// Screen endpoints in pixels; during a drag SectionStart is adjusted on one axis so the
        /// segment stays horizontal or vertical.
        /// </summary>
        private Point SectionStart;
        private Point SectionEnd;
        /// <summary>
        /// X for a horizontal drag and Z for a vertical one; it decides which screen axis orders
        /// the endpoints and which coordinate the view-direction reference pixel takes from the
        /// line.
        /// </summary>
        private CrossSectionDirectionEnum Direction;
        /// <summary>
        /// True between the first and second left click; it gates mouse-move updates and decides
        /// whether a click starts or finishes a section.
        /// </summary>
        private bool xsection;
        private Line sectionLine;
        /// <summary>
        /// Native handle from initCrossSection, consumed by the second click and reset to
        /// IntPtr.Zero after it on both the success and failure paths.
        /// </summary>
        private IntPtr _crossSectionSelectionPtr = IntPtr.Zero;

        public CrossSectionTool(FrameworkScene s) : base(s)
        {
        }

        public Framework Framework { private get; set; }

        public delegate bool CrossSectionClickDelegate();
        public event CrossSectionClickDelegate CrossSectionEnd;

        /// <summary>
        /// False selects edges with the whole cutting plane; true selects only along the drawn
        /// segment.
        /// </summary>
        public bool Partial { private get; set; }
        public GraphElement Root { get; set; }

        private void InitSectionLine()
        {
            // get the two selection points on the view plane
            Kernel.dotnet.SceneGraph.Picking.Ray SectionStartLine = Scene.Camera.Cast(SectionStart);
            Kernel.dotnet.SceneGraph.Picking.Ray SectionEndLine = Scene.Camera.Cast(SectionEnd);

            // create and initialize the section line along the view plane
            vec3 start = SectionStartLine.Origin + SectionStartLine.Direction;
            vec3 end = SectionEndLine.Origin + SectionEndLine.Direction;

            sectionLine = new Line(start, end, new vec4(1, 0.5f, 0, 1));

            // add to the 3D scene
            Scene.Root.Children.Add(sectionLine);
            Scene.Invalidate(sectionLine);
        }

        private void UpdateSectionLine()
        {
            if (sectionLine != null)
            {
                // get the two selection points on the view plane
                Kernel.dotnet.SceneGraph.Picking.Ray SectionStartLine = Scene.Camera.Cast(SectionStart);
                Kernel.dotnet.SceneGraph.Picking.Ray SectionEndLine = Scene.Camera.Cast(SectionEnd);

                // update the geometry of the line along the view plane
                vec3 start = SectionStartLine.Origin + SectionStartLine.Direction;
                vec3 end = SectionEndLine.Origin + SectionEndLine.Direction;

                sectionLine.SetLine(start, end);

                Scene.Invalidate(sectionLine);
            }
        }

        public void EndCrossSection()
        {
            xsection = false;
            ClearSectionLine();
        }

        private void ClearSectionLine() // make sure the section line does not remain in the scene after deletion
        {
            if (sectionLine != null)
            {
                // Postrender runs before the line is detached; nulling the field makes later
                // UpdateSectionLine and ClearSectionLine calls do nothing.
                sectionLine.Postrender();
                Scene.Root.Children.Remove(sectionLine);
                sectionLine = null;
            }
        }

        public override bool OnMouseDown(object sender, MouseEventArgs e)
        {
            // A right press cancels a line in progress, or just clears when none is active.
            if (e.Button == MouseButtons.Right)
            {
                EndCrossSection();
                return true;
            }

            return false;
        }

        public override bool OnMouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
            {
                return false;
            }

            if (!xsection)
            {
                // A new section defaults to X until the first mouse move decides; start and end
                // coincide, so the preview begins with zero length.
                Direction = CrossSectionDirectionEnum.X;
                SectionStart = SectionEnd = e.Location;

                // start the definition of the 3D section line
                InitSectionLine();

                xsection = true;
                _crossSectionSelectionPtr = InterfClass.amadeusInterface.initCrossSection(Framework); 
            }
            else
            {
                // finish the definition of the 3D section line
                EndCrossSection();

                if (Root == null)
                {
                    // should never be called but better safe than sorry ...
                    return true;
                }

                List<GraphElement> selection = new List<GraphElement>();

                // critical to be set before trying to select elements! Otherwise undesired picks will occur
                bool elementsWereVisible = Scene.RootModel.Visible;
                Scene.RootModel.Visible = true;

                // get the 2D start and end of the section line expressed in world coordinates
                //NB the z-coordinates implicitly defines the view plane
                Kernel.dotnet.SceneGraph.Picking.Section SectionPickingLine = Scene.Camera.CastSection(SectionStart, SectionEnd);
                Kernel.dotnet.SceneGraph.Picking.Plane3D CuttingPlane = Scene.Camera.CastPlane3D(SectionStart, SectionEnd);

                // adjust both the elements' property and the actual visibility
                Scene.RootModel.Visible = elementsWereVisible;

                vec3 start = SectionPickingLine.Start;
                vec3 end = SectionPickingLine.End;

                // Orders the endpoints by screen position: for X the end with the smaller screen X
                // becomes start, for Z the one with the smaller screen Y. For example, an X drag
                // from (400,200) to (100,200) swaps them. Afterwards end is moved to 100 world
                // units from start along that direction.
                if ((Direction == CrossSectionDirectionEnum.Z && SectionStart.Y > SectionEnd.Y) ||
                    (Direction == CrossSectionDirectionEnum.X && SectionStart.X > SectionEnd.X))
                {
                    start = SectionPickingLine.End;
                    end = SectionPickingLine.Start;
                }

                // extend the direction beyond the picking line
                end = start + (end - start).Normalized * 100;

                //if cutting plane is parallel to the view direction then "slightly" tilt the plane
                //NB we must include the case where the cutting plane touches the model at only one edge (curved walls!)
                Point viewDirRef = new Point((Direction == CrossSectionDirectionEnum.Z) ? SectionStart.X : (sender as Control).Width / 2, (Direction == CrossSectionDirectionEnum.X) ? SectionStart.Y : (sender as Control).Height / 2);

                // The reference pixel lies on the drawn line: for X it is the horizontal centre of
                // the control at the line's Y, and for Z it is the line's X at the vertical
                // centre.
                vec3 viewDir = Scene.Camera.Cast(viewDirRef).Direction; //Cast() => direction from eye position to point viewDirRef
                // asin(|z|) < π/4 means |z| is below about 0.707, and then the direction is
                // flattened onto the horizontal and renormalised. For example, z = 0.5 gives 0.52
                // rad (30°), so z becomes 0; z = 0.8 gives 0.93 rad and is kept.
                if (Math.Asin(Math.Abs(viewDir.z)) < Math.PI / 4) // 45 degrees
                {
                    viewDir.z = 0.0f;
                    viewDir = viewDir.Normalized;
                }

                if (!Partial)
                {
                    InterfClass.amadeusInterface.selectEdgesForCrossSection(_crossSectionSelectionPtr, CuttingPlane, Direction);
                }
                else
                {
                    InterfClass.amadeusInterface.selectEdgesForCrossSection(_crossSectionSelectionPtr, SectionPickingLine, Direction);
                }

                bool success = InterfClass.amadeusInterface.addCuttingPlaneToSelectedEdges(_crossSectionSelectionPtr, new Vect3(start.x, start.y, start.z), new Vect3(end.x, end.y, end.z), new Vect3(viewDir.x, viewDir.y, viewDir.z));
                if (success)
                {
                    InterfClass.amadeusInterface.displayCrossSection(_crossSectionSelectionPtr);
                }
                else
                {
                    InterfClass.amadeusInterface.deleteCrossSectionPtr(_crossSectionSelectionPtr);
                    MessageBox.Show("__Error while adding cutting plane to Edges ");
                }
                // Cleared on both paths so the next first click opens a new handle.
                _crossSectionSelectionPtr = IntPtr.Zero;

                // Raised after the native calls, whatever their outcome.
                CrossSectionEnd();

                return true;
            }

            return false;
        }

        public override bool OnMouseMove(object sender, MouseEventArgs e)
        {
            if (xsection)
            {
                // update the section line 
                if (Math.Abs(e.Location.X - SectionStart.X) >= Math.Abs(e.Location.Y - SectionStart.Y))
                {
                    Direction = CrossSectionDirectionEnum.X;
                }
                else
                {
                    Direction = CrossSectionDirectionEnum.Z;
                }

                if (Direction == CrossSectionDirectionEnum.X)
                {
                    SectionStart.Y = e.Location.Y;
                }
                else
                {
                    SectionStart.X = e.Location.X;
                }

                SectionEnd = e.Location;

                UpdateSectionLine();

                return true;
            }

            return false;
        }

        /// <summary>
        /// Removes, in place, edges whose direction is nearly perpendicular to the plane normal,
        /// that is, edges lying almost in the plane. The normal is an unnormalised cross product,
        /// so the 0.1 threshold scales with its length. Iterating backwards keeps RemoveAt from
        /// shifting items not yet visited. For example, plane vectors (1,0,0) and (0,1,0) give the
        /// normal (0,0,1): an edge along (1,1,0) has a dot product of 0 and is removed, while an
        /// edge along (0,0,1) stays. Edges not backed by HydroWireframeEdge are kept.
        /// </summary>
        private void removeEdgesParallelToPlane(vec3 planeVec1, vec3 planeVec2, ref List<Edge> edges)
        {
            vec3 normVec = vec3.Cross(planeVec1, planeVec2);

            for (int i = edges.Count() - 1; i >= 0; i--)
            {
                if (edges.ElementAt(i).WireframeRef is HydroWireframeEdge edge)
                {
                    vec3 edgeVec = new vec3((float)edge.Direction.x, (float)edge.Direction.y, (float)edge.Direction.z);
                    edgeVec = edgeVec.Normalized;
                    float dotProd = Math.Abs(vec3.Dot(normVec, edgeVec));
                    if (dotProd < 0.1)
                    {
                        edges.RemoveAt(i);
                    }
                }
            }
        }

        /// <summary>
        /// Compares every pair of normalised hydro edge directions. Pairs that are equal or
        /// opposite within 0.001 count as parallel, so an edge never flags against itself. Any
        /// other pair sets the non-parallel flag, and |dot| &lt; 0.1 marks it orthogonal and ends
        /// both loops. For example, (1,0,0) against (0,1,0) gives dot 0 and is orthogonal, while
        /// against (1,1,0)/√2 the dot is 0.707, which is only non-parallel.
        /// </summary>
        private void checkEdgesAlignment(IEnumerable<Edge> edges)
        {
            bool atLeastOneNonParallel = false;
            bool atLeastOneOrthogonal = false;
            foreach (Edge edge1 in edges)
            {
                if (edge1.WireframeRef is HydroWireframeEdge edge1HydroEdge)
                {
                    GlmSharp.dvec3 edge1Dir = new dvec3(edge1HydroEdge.Direction.x, edge1HydroEdge.Direction.y, edge1HydroEdge.Direction.z);
                    edge1Dir = edge1Dir.Normalized;
                    foreach (Edge edge2 in edges)
                    {
                        if (edge2.WireframeRef is HydroWireframeEdge edge2HydroEdge)
                        {
                            GlmSharp.dvec3 edge2Dir = new dvec3(edge2HydroEdge.Direction.x, edge2HydroEdge.Direction.y, edge2HydroEdge.Direction.z);
                            edge2Dir = edge2Dir.Normalized;
                            if (!(dvec3.ApproxEqual(edge1Dir, edge2Dir, 0.001) || dvec3.ApproxEqual(edge1Dir, -edge2Dir, 0.001)))
                            {
                                atLeastOneNonParallel = true;
                                if (Math.Abs(dvec3.Dot(edge1Dir, edge2Dir)) < 0.1)
                                {
                                    double dotProd = dvec3.Dot(edge1Dir, edge2Dir);
                                    atLeastOneOrthogonal = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (atLeastOneOrthogonal)
                    {
                        break;
                    }
                }
            }

            // Orthogonal pairs take precedence and show a stop message; otherwise any non-parallel
            // pair shows a warning, and all-parallel edges show nothing.
            if (atLeastOneOrthogonal)
            {
                H_Translate _tr = new H_Translate("FRMW3D");
                MessageBox.Show(_tr.TranslateMessage("FRMW3D", 312, "__This cross section contains perpendicular edges, the results will most likely be wrong"), _tr.TranslateMessage("FRMW3D", 311, "__Perpendicular edges in cross section"), MessageBoxButtons.OK, MessageBoxIcon.Stop);
            }
            else if (atLeastOneNonParallel)
            {
                H_Translate _tr = new H_Translate("FRMW3D");
                MessageBox.Show(_tr.TranslateMessage("FRMW3D", 310, "__This cross section contains nonparallel edges, the results might be inaccurate"), _tr.TranslateMessage("FRMW3D", 309, "__Nonparallel edges in cross section"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }
    }
}
