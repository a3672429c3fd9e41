/*
 * Implements the selection tool of a 3D wireframe editor, turning mouse and keyboard input on the
 * scene into a list of selected scene elements. A left press first tries to hit a dimension or a
 * dimension lock, and otherwise starts a rubber band; the release then picks either by single ray
 * or by screen rectangle, filters hits by the current phase and the active selection group, and
 * replaces or extends the selection. Every change goes through Select and Deselect, which run the
 * per-element callbacks and raise the list events. A stack of selection groups limits picking to
 * one infill grid after a double-click enters it. Right-click in node phase renumbers end edges,
 * and Delete removes the selected elements for the current phase.
 */
using System;
using System.Windows.Forms;
using Kernel.dotnet;
using Kernel.dotnet.SceneGraph.Picking;
using Kernel.dotnet.SceneGraph;
using Framework3D.VirtualDatabase;
using System.Collections.Generic;
using Presentation.Winforms.Translation;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ParametricBlocks;
using Welnevan.Wireframe;
using System.Linq;

using Framework3D;

using Framework3D.Geometry;
using Framework3D.AmadeusInterface;
using System.Drawing;
namespace FwkEditor3D.Tools
{
    /// <summary>
    /// Signature of the selection events; the list holds the wireframe objects behind the scene
    /// elements that were actually added or removed.
    /// </summary>
    public delegate void ElementSelectionDelegate(List<ProjectElement> elements);
    
    /**
     * /brief selecting objects of the scene
     */
    public class SelectTool: SceneTool
    {
        //types of delegates --> actions
        public Action<Dimension, System.Drawing.Point, System.Drawing.Rectangle> DimensionClicked;
        /// <summary>
        /// Raised with the dimension a clicked lock belongs to.
        /// </summary>
        public Action<Dimension> LockDimensionClicked;
        /// <summary>
        /// Raised when a left double-click hits nothing inside the active selection group.
        /// </summary>
        public Action DoubleclickOnNothing;
        /// <summary>
        /// Raised when a click on an already selected element moves the tool from Edge to
        /// ColinearEdge phase.
        /// </summary>
        public event Action SwitchedToColinear;
        /// <summary>
        /// Run once for every element entering the selection, before the list events are raised.
        /// </summary>
        public Action<WireframeElement> SelectAction;
        /// <summary>
        /// Run once for every element leaving the selection, including those dropped by Highlight.
        /// </summary>
        public Action<WireframeElement> DeselectAction;


        
        /// <summary>
        /// Raised by Select with only the newly added elements.
        /// </summary>
        public event ElementSelectionDelegate ElementsSelected;
        /// <summary>
        /// Raised by Deselect with only the elements actually removed.
        /// </summary>
        public event ElementSelectionDelegate ElementsDeselected;
        /// <summary>
        /// Carries the whole selection after a change; it is suppressed while sendEvent is false,
        /// so a replace on mouse-up raises it only once.
        /// </summary>
        public event ElementSelectionDelegate SelectionChanged;

        /// <summary>
        /// Raised after a confirmed delete with the phase whose element kind was removed.
        /// </summary>
        public event System.Action<Phase> ElementsDeleted;

        /// <summary>
        /// The form must be set before mouse-up in an edge phase, right-click renumbering,
        /// double-click, delete, or any read of SelectionGroup, since all of these read it without
        /// a null check.
        /// </summary>
        private MainForm mainform;
        public MainForm MainForm
        {
            set { mainform = value; }
        }

        /// <summary>
        /// Decides which element kind may stay selected and how picks are filtered.
        /// </summary>
        private Phase phase;
        public Phase Phase {
            set { 
                // Changing the phase drops every selected element of another kind; ColinearEdge
                // keeps edges just like Edge. Setting the same phase does nothing.
                if (phase != value)
                {
                    List<GraphElement> toDeselect = new List<GraphElement>();
                    // The list is walked from the end, so toDeselect lists elements newest first.
                    foreach (GraphElement elem in selected.AsEnumerable().Reverse())
                    {
                        if (value == Phase.Infill &&  elem is Infill)
                            continue;
                        if (value == Phase.Edge && elem is Edge)
                            continue;
                        if (value == Phase.ColinearEdge && elem is Edge)
                            continue;
                        if (value == Phase.Node && elem is Node)
                            continue;
                        toDeselect.Add(elem);
                    }
                    // Deselection happens before the field changes, so SelectionChanged handlers
                    // still see the old phase.
                    this.Deselect(toDeselect);
                    phase = value;
                }
            }
        }

        /// <summary>
        /// Screen corners of the drag in client coordinates of the viewport; mouse-up tests whether
        /// they are equal to tell a click from a drag.
        /// </summary>
        private Point RubberBandStart, RubberBandEnd;
        /// <summary>
        /// Scene node that holds the four rubber band lines; null when no band is shown.
        /// </summary>
        GraphElement rbRoot;
        Line rbLine0, rbLine1, rbLine2, rbLine3;
        
        /// <summary>
        /// True from the press that starts a band until the band is cleared; UpdateRubberband does
        /// nothing while it is false.
        /// </summary>
        private bool LassoInUse;
        
        private Controler.MouserPicker picker = new Controler.MouserPicker();
        
        /// <summary>
        /// Scene elements in the order they were selected; change it only through Select and
        /// Deselect so the callbacks and events stay in step.
        /// </summary>
        private List<GraphElement> selected = new List<GraphElement>();
        public List<GraphElement> Selected { 
            // Returns a copy, so callers may change it without touching the selection.
            get { return selected.ToList(); }
        }

        public List<ProjectElement> SelectedWF
        {
            // Same order as Selected, mapped to the wireframe objects behind the elements.
            get { return selected.ConvertAll(elem => (ProjectElement)(WireframeElement)elem.WireframeRef); }
        }

        /// <summary>
        /// Cleared by OnMouseUp while it does a deselect-then-select, so SelectionChanged is raised
        /// once at the end instead of twice.
        /// </summary>
        bool sendEvent = true;
        /// <summary>
        /// The top entry limits what can be picked; an empty stack means the whole structure is
        /// pickable, as built by SelectionGroup.
        /// </summary>
        public Stack<Controler.SelectionGroup> selectionGroupStack = new Stack<Controler.SelectionGroup>();
        
        public SelectTool(FrameworkScene scene) : base(scene)
        {
        }
        /// <summary>
        /// Replaces the selection outright: DeselectAction runs for the old elements and
        /// SelectAction for the new ones, but no list events are raised. Returns true if at least
        /// one element ended up selected.
        /// </summary>
        public bool Highlight(List<GraphElement> elements)
        {
            foreach (GraphElement elem in selected)
            {
                this.DeselectAction?.Invoke(elem.WireframeRef as WireframeElement);

            }
            selected.Clear();
            List <WireframeElement> hlighterd = new List<WireframeElement>();
            foreach (GraphElement elem in elements)
            {
                // Null elements, native-null elements and duplicates in the input are skipped.
                if (elem != null && !elem.is_nullptr() && !selected.Contains(elem))
                {
                    this.SelectAction?.Invoke(elem.WireframeRef as WireframeElement);

                    selected.Add(elem);
                    hlighterd.Add(elem.WireframeRef as WireframeElement);
                }
            }
            return hlighterd.Count > 0;
        }
        public bool Select(GraphElement element)
        {
            List<GraphElement> elements = new List<GraphElement>();
            elements.Add(element);
            return Select(elements);
        }
        public bool Deselect(GraphElement element)
        {
            List<GraphElement> e = new List<GraphElement>();
            e.Add(element);
            return Deselect(e);
        }
        /// <summary>
        /// Adds the valid elements that are not yet selected and returns true only if at least one
        /// was added; already selected elements are ignored and do not count.
        /// </summary>
        public bool Select(List<GraphElement> elements)
        {
            List<ProjectElement> success = new List<ProjectElement>();
            foreach (GraphElement elem in elements)
            {
                if (elem != null && !elem.is_nullptr() && !selected.Contains(elem))
                {
                    this.SelectAction?.Invoke(elem.WireframeRef as WireframeElement);
                    selected.Add(elem);
                    success.Add(elem.WireframeRef as WireframeElement);
                }
            }
            if (success.Count > 0)
            {
                
                ElementsSelected?.Invoke(success);
                if(sendEvent)
                     SelectionChanged?.Invoke(SelectedWF);
                
                return true;
            }
               
            else
                return false;
        }
        /// <summary>
        /// The input is copied first because DeselectAll passes the selection list itself, which is
        /// changed inside the loop.
        /// </summary>
        public bool Deselect(List<GraphElement> elements)
        {
            elements = elements.ToList();
            List<ProjectElement> success = new List<ProjectElement>();
            foreach (GraphElement elem in elements)
            {
                // Elements that are not selected, null or native-null are skipped, so the return
                // value is true only if something was actually removed.
                if (elem != null && !elem.is_nullptr() && selected.Contains(elem))
                {
                    this.DeselectAction?.Invoke(elem.WireframeRef as WireframeElement);

                    selected.Remove(elem);
                    success.Add(elem.WireframeRef as WireframeElement);
                }
            }
            if (success.Count > 0)
            {
                ElementsDeselected?.Invoke(success);
                if (sendEvent)
                    SelectionChanged?.Invoke(SelectedWF);

                return true;
            }
            else
                return false;
        }

        /// <summary>
        /// Deselects everything and raises the events once for the whole list; it returns false
        /// when nothing was selected.
        /// </summary>
        public bool DeselectAll()
        {
            return Deselect(selected);
        }

        /// <summary>
        /// Starts a band of zero size at the press point. Each corner is cast as a camera ray and
        /// placed at origin plus direction, so the lines lie in front of the camera and cover the
        /// screen rectangle.
        /// </summary>
        void InitRubberband(Point coordinates)
        {
            LassoInUse = true;
            RubberBandStart = RubberBandEnd = coordinates;
            // Corners run start, (end.X, start.Y), end, (start.X, end.Y), so the four lines
            // p0-p1-p2-p3-p0 form a closed rectangle.
            Ray r0 = Scene.Camera.Cast(RubberBandStart);
            Ray r1 = Scene.Camera.Cast(new Point(RubberBandEnd.X, RubberBandStart.Y));
            Ray r2 = Scene.Camera.Cast(RubberBandEnd);
            Ray r3 = Scene.Camera.Cast(new Point(RubberBandStart.X, RubberBandEnd.Y));
            GlmSharp.vec3 p0 = r0.Origin + r0.Direction;
            GlmSharp.vec3 p1 = r1.Origin + r1.Direction;
            GlmSharp.vec3 p2 = r2.Origin + r2.Direction;
            GlmSharp.vec3 p3 = r3.Origin + r3.Direction;
            
            rbLine0 = new Line(p0,p1,new GlmSharp.vec4(1f, 0.5f, 0f, 1f));
            rbLine1 = new Line(p1,p2,new GlmSharp.vec4(1f, 0.5f, 0f, 1f));
            rbLine2 = new Line(p2,p3,new GlmSharp.vec4(1f, 0.5f, 0f, 1f));
            rbLine3 = new Line(p3,p0,new GlmSharp.vec4(1f, 0.5f, 0f, 1f));

            rbRoot = new GraphElement();
            rbRoot.Children.Add(rbLine0);
            rbRoot.Children.Add(rbLine1);
            rbRoot.Children.Add(rbLine2);
            rbRoot.Children.Add(rbLine3);

            // The band is a real child of the scene root, so ClearRubberband must take it out
            // again.
            Scene.Root.Children.Add(rbRoot);
            Scene.Invalidate(rbRoot);
        }
        /// <summary>
        /// Moves the existing lines to the new drag corner instead of rebuilding them; only the
        /// four lines are invalidated.
        /// </summary>
        void UpdateRubberband(Point coordinates)
        {
            if (LassoInUse && rbRoot != null)
            {
                RubberBandEnd = coordinates;
                Ray r0 = Scene.Camera.Cast(RubberBandStart);
                Ray r1 = Scene.Camera.Cast(new Point(RubberBandEnd.X, RubberBandStart.Y));
                Ray r2 = Scene.Camera.Cast(RubberBandEnd);
                Ray r3 = Scene.Camera.Cast(new Point(RubberBandStart.X, RubberBandEnd.Y));
                GlmSharp.vec3 p0 = r0.Origin + r0.Direction;
                GlmSharp.vec3 p1 = r1.Origin + r1.Direction;
                GlmSharp.vec3 p2 = r2.Origin + r2.Direction;
                GlmSharp.vec3 p3 = r3.Origin + r3.Direction;
                
                rbLine0.SetLine(p0,p1);
                rbLine1.SetLine(p1,p2);
                rbLine2.SetLine(p2,p3);
                rbLine3.SetLine(p3,p0);

                Scene.Invalidate(rbLine0);
                Scene.Invalidate(rbLine1);
                Scene.Invalidate(rbLine2);
                Scene.Invalidate(rbLine3);

            }
        }
        /// <summary>
        /// Ends the band and detaches it from the scene; calling it with no band shown does
        /// nothing.
        /// </summary>
        void ClearRubberband()
        {
            if (rbRoot != null)
            {
             
                LassoInUse = false;
                // Postrender is called on the band before its lines are dropped and the node is
                // removed from the scene.
                rbRoot.Postrender();
                rbRoot.Children.Clear();
                Scene.Root.Children.Remove(rbRoot);
                rbRoot = null;
            }
        }
        /// <summary>
        /// Selected edges in selection order, mapped to their wireframe edges.
        /// </summary>
        public List<WireframeEdge> SelectedEdges
        {
            get 
            { 
                return this.selected
                    .FindAll(element => element is Edge)
                    .Select(e => (e.WireframeRef as WireframeEdge))
                    .ToList();
            }
        }
        /// <summary>
        /// Selected infills mapped to their wireframe faces.
        /// </summary>
        public List<WireframeFace> SelectedFaces
        {
            get
            {
                return this.selected
                    .FindAll(element => element is Infill)
                    .Select(e => (e.WireframeRef as WireframeFace))
                    .ToList();
            }
        }
        /// <summary>
        /// Selected nodes mapped to their wireframe vertices.
        /// </summary>
        public List<WireframeVertex> SelectedNodes
        {
            get
            {
                return this.selected
                    .FindAll(element => element is Node)
                    .Select(e => (e.WireframeRef as WireframeVertex))
                    .ToList();
            }
        }
        /// <summary>
        /// Turns the symbol on or off for every Hydro face of every group in the active selection
        /// group; faces with no scene infill are skipped.
        /// </summary>
        public void ShowInfillSymbol(bool visible)
        {
            foreach (WireframeGroup group in SelectionGroup.Groups)
            {
                foreach (WireframeElement element in group.Elements)
                {
                    if (element is HydroWireframeFace && (element as HydroWireframeFace).SceneInfill != null)
                    {
                        (element as HydroWireframeFace).SceneInfill.ShowSymbol = visible;
                    }
                }
            }
        }
        /// <summary>
        /// Collects the chain of nearly parallel edges through start: first walking through start
        /// vertices, then through end vertices beginning again at start. The result begins with
        /// start itself.
        /// </summary>
        private List<Edge> ColinearEdges(Edge start)
        {
            List <Edge> retVal = new List<Edge>();
            retVal.Add(start);
            HydroWireframeEdge current = start.WireframeRef as HydroWireframeEdge;
            HydroWireframeEdge next;

            // Each pass looks only at the start vertex of the edge taken last.
            do
            {
                next = null;
                foreach (HydroWireframeEdge edge in current.StartVertex.AllEdges)
                {
                    if (edge != current)
                    {
                        // Meeting an edge already collected ends the scan at this vertex; this is
                        // what stops the walk on a closed loop.
                        if (retVal.Contains(edge.SceneEdge))
                            break;
                        Vect3 start1 = (edge.StartVertex.Coords - edge.EndVertex.Coords).Normalized, start2 = (current.StartVertex.Coords - current.EndVertex.Coords).Normalized;
                        // The absolute dot product of the unit directions accepts both
                        // orientations; 0.9999 allows about 0.81 degrees between edges, since
                        // arccos(0.9999) is about 0.0141 rad.
                        if (Math.Abs(Vect3.Dot(start1, start2)) >= 0.9999)
                        {
                            next = edge;
                            break;
                        }
                    }
                }
                if (next != null)
                {
                    current = next;
                    retVal.Add(current.SceneEdge);
                }
            }
            while (next != null);

            // Second walk, starting again at start and going through end vertices, so the chain
            // grows on both sides.
            current = start.WireframeRef as HydroWireframeEdge;
            do
            {
                next = null;
                foreach (HydroWireframeEdge edge in current.EndVertex.AllEdges)
                {
                    if (edge != current)
                    {
                        if (retVal.Contains(edge.SceneEdge))
                            break;
                        Vect3 start1 = (edge.StartVertex.Coords - edge.EndVertex.Coords).Normalized, start2 = (current.StartVertex.Coords - current.EndVertex.Coords).Normalized;
                        if (Math.Abs(Vect3.Dot(start1, start2)) >= 0.9999)
                        {
                            next = edge;
                            break;
                        }
                    }
                }
                if (next != null)
                {
                    current = next;
                    retVal.Add(current.SceneEdge);
                }
            }
            while (next != null);
            return retVal;
        }
        
        /// <summary>
        /// True from a press until the first mouse move, so a right release counts as a click only
        /// when the mouse did not move in between.
        /// </summary>
        bool click = false;
        public override bool OnMouseDown(object sender, MouseEventArgs e)
        {
            click = true;
            if (e.Button == MouseButtons.Left)
            {

                // Bounding boxes are refreshed before picking so the hit test sees current
                // geometry.
                Scene.updateBB();
                 this.picker.Pick(e.Location, Scene.Camera, this.Scene);
                 
                 GlmSharp.vec3 pos = default(GlmSharp.vec3);

                 // A dimension hit wins over a dimension lock, and either one wins over starting a
                 // band.
                 Dimension d = this.picker.RetrieveOne<Dimension>(ref pos);
                 if (d != null)
                 {
                     // The handler gets the click point and the control's client area, both in
                     // screen coordinates, for placing an editor over the view.
                     this.DimensionClicked(d,((Control)sender).PointToScreen(new System.Drawing.Point(e.Location.X,e.Location.Y)),((Control)sender).RectangleToScreen(((Control)sender).ClientRectangle));

                 }
                 else
                 {
                     DimensionLock dl = this.picker.RetrieveOne<DimensionLock>(ref pos);
                     if (dl != null)
                     {
                         this.LockDimensionClicked(dl.TargetDim);
                     }
                     else
                     {
                         // Even a plain click starts a band; mouse-up treats it as a click when no
                         // move changed the end corner.
                         InitRubberband(e.Location);
                     }
                 }

            }
            // Returns false in every case.
            return false;
        }

        public override bool OnMouseMove(object sender, MouseEventArgs e)
        {
            click = false;
            // Reports the move as handled only while the left button is held; a move without a
            // band does not change it.
            if (e.Button.HasFlag(MouseButtons.Left))
            {
                UpdateRubberband(e.Location);
                return true;
            }
            return false;
        }

        public override bool OnMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                if (Scene.Camera != null)
                {
                    List<GraphElement> intersected = new List<GraphElement>();
                    // Equal corners mean the mouse did not move after the press, so the release is
                    // a single click.
                    bool isLasso = RubberBandStart != RubberBandEnd;
                    bool boxingMode = false;
                    if (isLasso)
                    {
                        Point rbstore = RubberBandStart;
                        // Dragging to the right sets boxing mode, which is passed to Scene.Pick
                        // and, in ColinearEdge phase, keeps only chains whose edges were all
                        // picked. Example: a drag from (200,50) to (120,90) is not boxing and
                        // becomes start (120,50), end (200,90).
                        boxingMode = RubberBandEnd.X > RubberBandStart.X;
                        RubberBandStart = new Point(Math.Min(rbstore.X, RubberBandEnd.X), Math.Min(rbstore.Y, RubberBandEnd.Y));
                        RubberBandEnd = new Point(Math.Max(rbstore.X, RubberBandEnd.X), Math.Max(rbstore.Y, RubberBandEnd.Y));
                        // A rectangle with zero width or height is widened by one pixel so the
                        // picking pyramid keeps some volume.
                        if (RubberBandStart.X == RubberBandEnd.X)
                            RubberBandEnd = new Point(RubberBandEnd.X + 1, RubberBandEnd.Y);
                        if (RubberBandStart.Y == RubberBandEnd.Y)
                            RubberBandEnd = new Point(RubberBandEnd.X, RubberBandEnd.Y + 1);
                        Kernel.dotnet.SceneGraph.Pyramid cast = Scene.Camera.Cast(RubberBandStart, RubberBandEnd);
                        intersected = Scene.Pick(cast, boxingMode);
                        // Only elements of the active selection group can be picked; the group is
                        // filtered first, then the kind.
                        intersected = intersected.FindAll(element => SelectionGroup.Elements.Contains(element.WireframeRef));
                        // Phases not listed here leave the hits of every kind.
                        switch (phase)
                        {
                            case Phase.Edge:
                            case Phase.ColinearEdge:
                                intersected = intersected.FindAll(element => element is Edge);
                                break;
                            case Phase.Infill:
                                intersected = intersected.FindAll(element => element is Infill);
                                break;
                            case Phase.Node:
                                intersected = intersected.FindAll(element => element is Node);
                                break;


                        }
                        ClearRubberband();
                    }
                    else
                    {
                        LassoInUse = false;
                        ClearRubberband();
                        
                        // A single click casts one ray at the cursor.
                        Ray cast = Scene.Camera.Cast(e.Location);
                        intersected = Scene.Pick(cast);
                        switch (phase)
                        {
                            // In every face or edge phase a click accepts both edges and infills;
                            // only Node phase narrows the hits to nodes.
                            case Phase.Edge:
                            case Phase.ColinearEdge:
                            case Phase.Infill:
                                intersected = intersected.FindAll(element => (element is Edge || element is Infill));
                                break;

                        case Phase.Node:
                                intersected = intersected.FindAll(element => element is Node);
                                break;
                        }
                        intersected = intersected.FindAll(element => SelectionGroup.Elements.Contains(element.WireframeRef));
                        
                        // At most one hit survives a click: the first edge if any, otherwise the
                        // first element hit.
                        if (intersected.Count > 1)
                        {
                            GraphElement i = intersected.Find(element => element is Edge);
                            if (i != null)
                            {
                                intersected.Clear();
                                intersected.Add(i);
                            }
                            else
                                intersected.RemoveRange(1, intersected.Count - 1);
                        }
                        // Clicking an element that is already selected either deselects it (with
                        // Ctrl) or switches between Edge and ColinearEdge.
                        if(intersected.Count > 0 && selected.Contains(intersected[0]))
                        {

                            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                            {
                                // In ColinearEdge phase, a Ctrl-click deselects the whole colinear
                                // chain of the clicked edge.
                                if (phase == Phase.ColinearEdge)
                                    intersected = ColinearEdges(intersected[0] as Edge).Cast<GraphElement>().ToList();
                                Deselect(intersected);
                                return true;
                            }
                            if (phase == Phase.Edge)
                            {
                                SwitchedToColinear();
                                // The field is set directly, so the Phase setter's deselection
                                // pass does not run.
                                phase = Phase.ColinearEdge;
                            }
                            else if(phase == Phase.ColinearEdge)
                            {
                                // Going back to Edge phase is pushed to the main form, which is
                                // set as the main form's phase.
                                mainform.Phase = UIPhase.Edge;
                                phase = Phase.Edge;
                            }
                        }
                    }
                    // In ColinearEdge phase, each picked edge grows into its full colinear chain.
                    if(phase == Phase.ColinearEdge && intersected.Count > 0 && intersected[0] is Edge)
                    {
                        
                        List<Edge> selection = new List<Edge>();
                        if (isLasso && boxingMode)
                        {
                            // Every pass removes the chain of the first edge, and that chain
                            // always contains the edge itself, so the loop ends.
                            while (intersected.Count > 0)
                            {
                                List<Edge> CoEdges = ColinearEdges(intersected[0] as Edge);
                                // In boxing mode a chain is added only if all of its edges were
                                // inside the rectangle; otherwise it is dropped.
                                if (CoEdges.Find(elem => !intersected.Contains(elem)) == null)
                                    selection.AddRange(CoEdges);
                                intersected.RemoveAll(elem => CoEdges.Contains(elem));
                            }
                        }
                        else
                        {
                            while (intersected.Count > 0)
                            {
                                List<Edge> CoEdges = ColinearEdges(intersected[0] as Edge);
                                selection.AddRange(CoEdges);
                                intersected.RemoveAll(elem => CoEdges.Contains(elem));
                            }
                        }
                        intersected = selection.Cast<GraphElement>().ToList();
                    }
                    bool success;
                    // Ctrl adds to the selection; without it the selection is replaced.
                    if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
                    {
                        success = Select(intersected);
                    }
                    else
                    {
                        sendEvent = false;
                        success = Deselect(selected);
                        // Select runs first so the short-circuit cannot skip it; a single
                        // SelectionChanged follows if the deselect or the select changed anything.
                        success = Select(intersected) || success;
                        sendEvent = true;
                        if(success)
                            SelectionChanged?.Invoke(SelectedWF);
                    }
                    // A drag is reported as handled even when the selection did not change.
                    return success || isLasso;
                }
            }
            else if (e.Button == MouseButtons.Right && click && phase == Phase.Node)
            {
                // A right click without a move in Node phase picks an end edge to renumber.
                Ray cast = Scene.Camera.Cast(e.Location);
                EndEdge selectedEdge = Scene.Pick(cast).FirstOrDefault(element => element is EndEdge) as EndEdge;
                if (selectedEdge != null)
                {
                    HydroWireframeEndEdge selectedEE = selectedEdge.WireframeRef as HydroWireframeEndEdge;
                    // End edges of a corner node cannot be renumbered while the current face has a
                    // locked frame.
                    if (mainform.CurrentFace != null && mainform.CurrentFace.InfillType.FrameLocked && selectedEE.VertexParent.NodeTypeName == "Corner")
                        return false;
                    Forms.EdgeNumberForm enf = new Forms.EdgeNumberForm();
                    enf.StartPosition = FormStartPosition.Manual;
                    enf.Location = (sender as Control).PointToScreen(e.Location);
                    int oldNumber = selectedEE.Number;
                    // The dialog shows 1-based numbers while EndEdges is indexed from 0. Example:
                    // stored 0 is shown as 1; entering 3 swaps the entries at 0 and 2.
                    enf.Number = selectedEE.Number + 1;
                    if (enf.ShowDialog() == DialogResult.OK && enf.Number - 1 != oldNumber)
                    {
                        // Manual reordering turns off automatic ordering, so the swap is kept.
                        selectedEE.VertexParent.EndEdges.AutomaticMode = false;
                        HydroWireframeEdge tempEdge = selectedEE.VertexParent.EndEdges[oldNumber];
                        selectedEE.VertexParent.EndEdges[oldNumber] = selectedEE.VertexParent.EndEdges[enf.Number - 1];
                        selectedEE.VertexParent.EndEdges[enf.Number - 1] = tempEdge;
                        // The model object is invalidated and the model updated before the graph
                        // element is invalidated and the scene and panel are redrawn.
                        selectedEE.VertexParent.InvalidateModelObject();
                        mainform.Framework3D.UpdateWireframeModelObject(new M_NoError());
                        selectedEE.VertexParent.InvalidateGraphElement();
                        mainform.Scene.Update();
                        mainform.panel_3D1.Invalidate();
                        return true;
                    }
                }
            }
            return false;
        }
        /// <summary>
        /// With an empty stack a new group is built on every read from each chain's wireframe
        /// object plus the root subgroups that are sashes or construction groups; otherwise it
        /// returns the group on top of the stack.
        /// </summary>
        public Controler.SelectionGroup SelectionGroup
        {
            get
            {
                if (this.selectionGroupStack.Count == 0)
                {
                    Controler.SelectionGroup g = new Controler.SelectionGroup();
                    foreach (BuildingBlockChain chain in this.mainform.Framework3D.Structure.Blocks.Chains)
                    {
                        g.Add(chain.WireframeObject);
                    }
                    foreach (WireframeGroup group in this.mainform.Framework3D.Wireframe.RootGroup.SubGroups)
                    {
                        if (group is HydroWireframeSash)
                        {
                            g.Add(group as HydroWireframeSash);
                        }
                        else if (group is HydroWireframeConstructionGroup)
                        {
                            g.Add(group as HydroWireframeConstructionGroup);
                        }
                    }
                    return g;
                    
                }
                else
                {
                    return this.selectionGroupStack.Peek();
                }
            }
        }

        /// <summary>
        /// Handles left double-clicks only. When the UI is in Infill phase, a double-click on a
        /// face with a non-empty infill grid makes that grid the active selection group and sets up
        /// the grid editing tools for it.
        /// </summary>
        public override bool OnMouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return false;
            Ray cast = Scene.Camera.Cast(e.Location);
            List<GraphElement> intersected = Scene.Pick(cast);

            // Hits outside the active selection group are ignored, as on single clicks.
            intersected = intersected.FindAll(element => SelectionGroup.Elements.Contains(element.WireframeRef));
            if (intersected.Count == 0)
            {
                this.DoubleclickOnNothing?.Invoke();
                return false;
            }
            if (mainform.Phase == UIPhase.Infill)
            {
                // Only the first hit is used; a hit that is not a Hydro face falls through and
                // returns false.
                HydroWireframeFace face = intersected.First().WireframeRef as HydroWireframeFace;


                if (face != null)
                {
                    // A face with no grid yet opens the infill framework editor instead of being
                    // entered.
                    if (face.InfillGrid.IsEmpty)
                    {
                        mainform.EditInfillFramework(face);
                        return false;
                       


                    }
                    mainform.CurrentFace = face;
                    this.DeselectAll();
                    mainform.GridDimensionTool.CoveringFaceDimension.globalDimensionLockable = false;
                    mainform.GridDimensionTool.CoveringFaceDimension.globalDimensionLockedDefaultState = true;
                    mainform.GridDimensionTool.OperationGroup = face.InfillGrid;
                    // With more than two levels on the stack, the top level is popped, together
                    // with the matching entries of the three type forms, before the new level is
                    // pushed, so the stack gets no deeper than three.
                    if (selectionGroupStack.Count > 2)
                    {
                        selectionGroupStack.Pop();
                        mainform.TPFormEdge.Pop();
                        mainform.TPFormNode.Pop();
                        mainform.TPFormInfill.Pop();
                    }
                    // Symbols are hidden in the group being left and shown in the newly entered
                    // group, so hide must come before the push and show after it.
                    ShowInfillSymbol(false);
                    selectionGroupStack.Push(new Controler.SelectionGroup(face.InfillGrid.Children));
                    ShowInfillSymbol(true);
                    mainform.Scene.DisplayNodes = false;
                    mainform.Framework3D.Wireframe.PushOperationGroup(face.InfillGrid);
                    if (mainform.Phase == UIPhase.Node)
                    {
                        mainform.Scene.DisplayNodes = true;
                    }
                    InterfClass.amadeusInterface.PushVariables1(mainform.Framework3D.CFramework, face.InfillType);
                    mainform.UpdateButtonInfillEqualTool();
                    List<ProjectElement> listElements = new List<ProjectElement>();
                    // Every grid child is cast to a sash, and all of their edges go to the grid
                    // dimension tool.
                    face.InfillGrid.Children.ToList().ForEach(sash => listElements.AddRange((sash as HydroWireframeSash).AllEdges));
                    mainform.GridDimensionTool.OnSelectionChanged(listElements);


                    mainform.ShowGroup(face.InfillGrid, false);
                    // These three pushes pair with the pops above; the stack and the forms must
                    // stay the same depth.
                    mainform.TPFormEdge.Push(face.InfillType.EdgeTypes);
                    mainform.TPFormNode.Push(face.InfillType.NodeTypes);
                    mainform.TPFormInfill.Push(face.InfillType.InfillTypes);
                    mainform.Framework3D.FrameLockedPush(face.InfillType.FrameLocked);
                    mainform.GridDimensionTool.SelectedElement.Clear();
                    // The covering face is taken from the first face of the first sash, if the
                    // grid has one.
                    List<WireframeFace> faces = face.InfillGrid.Sash?.FirstOrDefault()?.AllFaces.ToList();
                    if (faces != null && faces.Count > 0)
                    {
                        mainform.GridDimensionTool.SelectedCoveringFace = ((faces.First()) as HydroWireframeFace).CoveringFace;
                    }

                    mainform.GridDimensionTool.InvalidateDimensions();
                    mainform.GridDimensionTool.InvalidateViews();
                    mainform.FocusCameraOnElement(face.SceneInfill);
                    mainform.bt_back.Visible = true;
                    // Grid creation stays disabled while the back button is shown.
                    mainform.bt_CreateGrid.Enabled = !mainform.bt_back.Visible;

                    return true;
                }
            }


            return false;
        }

        /// <summary>
        /// Deletes the selected elements of the current phase after a yes/no prompt. It returns
        /// false when nothing is selected, when the node or edge form does not allow deletion in
        /// its phase, or when the user declines.
        /// </summary>
        public bool DeleteSelected()
        {
            if (selected.Count == 0 ||
                (!mainform.TPFormNode.CanDeleteButton() && phase == Phase.Node) ||
                (!mainform.TPFormEdge.CanDeleteButton() && (phase == Phase.Edge || phase == Phase.ColinearEdge)))
                return false;
            H_Translate translate = new H_Translate("FRMW3D");
            DialogResult result = MessageBox.Show(translate.TranslateMessage("FRMW3D", 307, "__Changes will be permanent. Delete anyway?"), translate.TranslateMessage("FRMW3D", 308, "__Delete element"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
            if (result != DialogResult.Yes)
                return false;

            switch (this.phase)
            {
                case Phase.ColinearEdge:
                case Phase.Edge:
                    List<WireframeEdge> deleted = new List<WireframeEdge>();
                    // SelectedEdges builds a new list, so deselecting inside the loop does not
                    // disturb the iteration.
                    foreach (HydroWireframeEdge edge in this.SelectedEdges)
                    {
                        // Each element is deselected while its scene object still exists, so
                        // DeselectAction and the events see a valid element.
                        this.Deselect(edge.SceneEdge);
                        deleted.Add(edge);
                    }
                    // Edges are removed in one call with the whole list; faces and vertices below
                    // are removed one at a time.
                    mainform.Framework3D.Wireframe.RemoveEdge(deleted, true);
                    break;


                case Phase.Infill:
                    foreach (HydroWireframeFace face in this.SelectedFaces)
                    {
                        this.Deselect(face.SceneInfill);
                        mainform.Framework3D.Wireframe.RemoveFace(face, true);
                    }
                    break;


                case Phase.Node:
                    foreach (HydroWireframeVertex vertex in this.SelectedNodes)
                    {
                        this.Deselect(vertex.SceneNode);
                        mainform.Framework3D.Wireframe.RemoveVertex(vertex);
                    }
                    break;


            }
            // ElementsDeleted is raised after a confirmed delete even if the loop removed nothing.
            this.ElementsDeleted?.Invoke(phase);
            OnApplyed();
            return true;
            
        }
        /// <summary>
        /// Only the Delete key is handled, and the result of DeleteSelected is passed on.
        /// </summary>
        public override bool OnKeyPress(object sender, Keys e)
        {
            if (e == Keys.Delete)
                return DeleteSelected();
            else
                return false;
        }
        /// <summary>
        /// Leaving the tool clears the selection, which runs the deselect callbacks and raises the
        /// events.
        /// </summary>
        public override void Detach()
        {
            DeselectAll();
        }

    }
   
}
