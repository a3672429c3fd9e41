using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Presentation.StaticConstruction.View3d;
using RenviRen.Structure;
using Welnevan.FormulaParser;
using Kernel.Event;
using Welnevan.Wireframe;
using Kernel.ExceptionHandling;


namespace Presentation.StaticConstruction.View3d.Tool
{
    /// <summary>
    /// represents a single edge of a structure in the 3dPanel
    /// </summary>
    public class StaticSelectableEdge
    {
        private StaticMaterialContext _materials = null;
        private bool _selected = false;

        /// <summary>
        /// the edge
        /// </summary>
        public StaticEdge StaticEdge { get; private set; }
        /// <summary>
        /// the corresponding renviren wireframe edge
        /// </summary>
        public RenviRenWireframeEdge RenviRenWireframeEdge { get; private set; }
        /// <summary>
        /// the corresponding framework edge (in the just made model, not the "real" model)
        /// </summary>
        public Edge FrameworkEdge { get; private set; }

        /// <summary>
        /// delegate to notify
        /// </summary>
        /// <param name="edge">the former "selectable" edge that has changed it's state</param>
        public delegate void SelectionChanged(StaticSelectableEdge edge);
        /// <summary>
        /// gets fired when this edge has been CLICKED. 
        /// this only gets fired if it was not selected before.
        /// </summary>
        public event SelectionChanged OnEdgeSelected;
        /// <summary>
        /// gets fired when this edge has been CLICKED. 
        /// this only gets fired if it was selected before.
        /// </summary>
        public event SelectionChanged OnEdgeDeselected;

        /// <summary>
        /// indicates whether the edge is selected or not.
        /// setting this property to true will call
        /// either the OnEdgeSelected- or OnEdgeDeselected-
        /// event.
        /// </summary>
        public virtual bool IsSelected
        {
            // Returns only the flag kept here; it does not read the wireframe edge or the
            // framework edge material back.
            get
            {
                return _selected;
            }
            set
            {
                // Assigning the same value again does nothing: no material change and no event, so
                // repeated selection of one edge fires OnEdgeSelected only once.
                if (_selected != value)
                {
                    _selected = value;
                    // The wireframe selection state is set before the material and before the
                    // events, so handlers already see the wireframe edge marked.
                    RenviRenWireframeEdge.SetSelection(_selected);

                    if (_selected)
                    {
                        // Requires a non-null material context; the constructor stores whatever is
                        // passed without checking it.
                        FrameworkEdge.SetMaterial(_materials.EdgeIsSelectedMaterial);
                        if (OnEdgeSelected != null)
                            OnEdgeSelected(this);
                    }
                    else
                    {
                        FrameworkEdge.SetMaterial(_materials.EdgeNormalMaterial);
                        if (OnEdgeDeselected != null)
                            OnEdgeDeselected(this);
                    }
                }
            }
        }

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="staticEdge">the wrapper "static" edge</param>
        /// <param name="renviRenWireframeEdge">the renviren wireframe edge</param>
        /// <param name="frameworkEdge">the "fake" framework edge</param>
        /// <param name="materials">the source materials</param>
        public StaticSelectableEdge(StaticEdge staticEdge, RenviRenWireframeEdge renviRenWireframeEdge, Edge frameworkEdge, StaticMaterialContext materials)
        {
            // No argument is checked; IsSelected later dereferences the wireframe edge, the
            // framework edge and the materials.
            StaticEdge = staticEdge;
            RenviRenWireframeEdge = renviRenWireframeEdge;
            FrameworkEdge = frameworkEdge;
            _materials = materials;
        }

    }
    /// <summary>
    /// the tool for selecting edges to edit them
    /// </summary>
    public class EdgeSelectTool : MultiToolElement
    {
        /// <summary>
        /// represents whether the user has pressed the ctrl key
        /// </summary>
        private bool _ctrlPressed = false;

        /// <summary>
        /// represents the framework
        /// </summary>
        private Static3DFramework _framework3D;
        /// <summary>
        /// the measurment group of edge measurments
        /// </summary>
        private EdgeMeasurmentGroup _measurmentGroup;
        /// <summary>
        /// material data...
        /// </summary>
        private StaticMaterialContext _materials;
        /// <summary>
        /// a collection containing the currently selected edges
        /// </summary>
        public ConcurrentBag<StaticSelectableEdge> SelectedEdges { get; private set; }
        /// <summary>
        /// gets or sets whether multiselections are allowed
        /// </summary>
        public bool Multiselect { get; set; }

        /// <summary>
        /// delegate to notify
        /// </summary>
        /// <param name="edge">the edge that has been changed it's state</param>
        public delegate void SelectionChanged(StaticSelectableEdge edge);
        /// <summary>
        /// gets fired when an edge has been selected
        /// </summary>
        public event SelectionChanged OnEdgeSelected;
        /// <summary>
        /// gets fired when an edge has been deselected
        /// </summary>
        public event SelectionChanged OnEdgeDeselected;
        /// <summary>
        /// a delegat to notify if the key was pressed
        /// </summary>
        /// <param name="e"></param>
        public delegate void EdgeKeyDown(KeyEventArgs e);
        /// <summary>
        /// notify if the key was pressed
        /// </summary>
        public event EdgeKeyDown OnEdgeKeyUp;

        /// <summary>
        /// ctor
        /// </summary>
        /// <param name="multitool">the multitool that controls all tools</param>
        public EdgeSelectTool(MultiTool multitool)
            : base(MultiToolElementType.EdgeSelect, multitool)
        {
            // A ConcurrentBag has no removal by item, so edges leave it only through TryTake in
            // DeselectAll.
            SelectedEdges = new ConcurrentBag<StaticSelectableEdge>();
            // Multiselect still needs Ctrl held; with it off, every edge click first clears the
            // current selection.
            Multiselect = true;
        }

        /// <summary>
        /// this method is called once at the beginning to
        /// initialize the tool
        /// </summary>
        /// <param name="framework3D">the 3d framework containing the model</param>
        /// <param name="measurmentGroup">the measurment group of edge measurments</param>
        /// <param name="materials">material data</param>
        public void Initialize(Static3DFramework framework3D, EdgeMeasurmentGroup measurmentGroup, StaticMaterialContext materials)
        {
            _framework3D = framework3D;
            _measurmentGroup = measurmentGroup;
            _materials = materials;
        }

        /// <summary>
        /// a tool has the opportunity to react if it gets enabled/disabled
        /// </summary>
        /// <param name="enabled">true if the tool just got enabled, otherwise false</param>
        protected override void OnEnabledChanged(bool enabled)
        {
        }

        /// <summary>
        /// this method gets called if the tool gets initialized
        /// </summary>
        public override void OnToolStart()
        {
        }

        /// <summary>
        /// this method gets called if the tool gets disposed
        /// </summary>
        public override void OnToolStop()
        {
            // Selection is cleared before the commit so the restored normal materials are part of
            // the committed view.
            DeselectAll();
            CommitChanges();
        }

        /// <summary>
        /// this method gets called if a left up click on the screen
        /// has been made (if the mouse wasn't moved since the button
        /// was pressed!)
        /// </summary>
        /// <param name="pMousepos">the position on the screen where the 
        /// mouse was</param>
        public override void OnLeftButtonUp(Welnevan.MathF.LinearAlgebra.Vect2F pMousepos)
        {
            // Clicks before Initialize has been called are ignored.
            if (_framework3D == null)
                return;

            //perform the intersection test
            foreach (Hit r in Hit.FromScreen(Scene, pMousepos))
            {
                // Infill hits are skipped so an edge lying behind an infill surface can still be
                // picked.
                if (r.Element is Infill)
                    continue;
                Edge edge = r.Element as Edge;
                //the edge was hit?
                if (edge != null && edge.WireframeRef != null)
                {
                    // Edge scene elements are expected to carry a RenviRenWireframeEdge; any other
                    // WireframeRef type throws an InvalidCastException here.
                    var wireframeEdge = (RenviRenWireframeEdge)edge.WireframeRef;
                    //check if we should deselect the other edges of
                    //if not multiselect or control key to keep
                    //currently selected edges
                    if (Multiselect == false || _ctrlPressed == false)
                        DeselectAll();
                    //get the id of the edge we have selected
                    int id;
                    // Custom ids have the form "edge" plus the numeric id, e.g. "edge12" gives 12;
                    // the same form is built in SelectEdges and TryGetEdge.
                    if (!int.TryParse(wireframeEdge.CustomId.Id.Replace("edge", ""), out id))
                    {
                        return;
                    }
                    //select the edge with the proper id
                    SelectEdge(id,wireframeEdge);
                    //update the display
                    CommitChanges();
                    // Only the first edge hit is handled; later hits along the ray are ignored.
                    return;
                }
            }

            //if no edge was hit then 
            //deselect all selected elements if the control key is not pressed
            if (_ctrlPressed == false)
                DeselectAll();
            CommitChanges();
        }

        /// <summary>
        /// selects an edge with the specified id
        /// </summary>
        /// <param name="id">the id of the edge to select</param>
        /// <param name="wireframeEdge">the wireframe edge representing the edge in 3d</param>
        public void SelectEdge(int id, RenviRenWireframeEdge wireframeEdge)
        {
            //make sure the user can set edges with pressed edit button and measurement marks enabled
            Control.SetFocus(true);
            
            StaticEdge staticEdge;
            Edge edge;
            // If the id is not found among the beams or in the scene group, nothing is selected
            // and no event fires.
            if (this.TryGetEdge(id, out staticEdge, out edge))
            {
                StaticSelectableEdge selected = new StaticSelectableEdge(staticEdge, wireframeEdge, edge, _materials);
                this.SelectEdge(selected);

                //if the edge is set to NOT dividable (user can NOT change the dimensions of the parent column or brace seperatly) 
                //but there is more than one edge it gets attached to we ALSO select
                //the other (parent-)edges that is attached to it to modify them together with the clicked edge
                if (staticEdge.GetParent().CanBeDivided == false && staticEdge.GetParent().Edges.Count > 1)
                {
                    foreach (StaticEdge e in staticEdge.GetParent().Edges)
                    {
                        // TryGetEdge overwrites staticEdge and edge, so the parent checked on the
                        // following lines is no longer consulted after this point; the loop itself
                        // runs over the collection read before.
                        if (e.ID != id && 
                            this.TryGetEdge(e.ID, out staticEdge, out edge))
                        {
                            RenviRenWireframeEdge renviRenWireframeEdge = edge.WireframeRef as RenviRenWireframeEdge;
                            // Sibling edges whose scene element has no RenviRenWireframeEdge are
                            // skipped instead of cast.
                            if(renviRenWireframeEdge != null)
                            {
                                StaticSelectableEdge selected2 = new StaticSelectableEdge(e, renviRenWireframeEdge, edge, _materials);
                                this.SelectEdge(selected2);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// selects an edge
        /// </summary>
        /// <param name="selected">the edge to select</param>
        public void SelectEdge(StaticSelectableEdge selected)
        {
            // Handlers are attached before IsSelected is set so the new edge's OnEdgeSelected
            // reaches this tool's listeners.
            if (SelectedEdges.Any(s => s.FrameworkEdge == selected.FrameworkEdge))
                return;
            selected.OnEdgeSelected += OnItemSelected;
            selected.OnEdgeDeselected += OnItemDeselected;
            // A wrapper is added only for an edge that is not already in the bag.
            SelectedEdges.Add(selected);
            selected.IsSelected = true;
        }

        /// <summary>
        /// method to be called from other classes to select edges.
        /// </summary>
        /// <param name="edges"></param>
        public void SelectEdges(List<StaticEdge> edges)
        {
            foreach (StaticEdge e in edges)
            {
                // Same id format as parsed in OnLeftButtonUp, e.g. id 7 becomes "edge7".
                string frameworkEdgeId = "edge" + e.ID.ToString();

                RenviRenWireframeEdge wireframeEdge = null;
                Edge K3DWireframeEdge = null;
                foreach (var edge in _framework3D.WireframeModelSceneGroup.Children)
                {
                    K3DWireframeEdge = edge as Edge;
                    if (K3DWireframeEdge != null)
                    {
                        // Resetting to null after a mismatch makes a finished loop with no match
                        // leave wireframeEdge null, so that edge is skipped.
                        wireframeEdge = (RenviRenWireframeEdge)edge.WireframeRef;
                        if (wireframeEdge.CustomId.Id == frameworkEdgeId)
                        {
                            break;
                        }
                        wireframeEdge = null;
                    }
                }
                if (wireframeEdge != null)
                {
                    var renvirenWireframeEdge = wireframeEdge;
                    StaticSelectableEdge selectedEdge = new StaticSelectableEdge(e, renvirenWireframeEdge, K3DWireframeEdge, _materials);
                    SelectEdge(selectedEdge);
                }
            }
            // One commit after the whole list, not per edge.
            CommitChanges();
        }

        /// <summary>
        /// gets called if an item gets (de-)selected
        /// </summary>
        /// <param name="item">the edge that was (de-)selected</param>
        private void OnItemSelected(StaticSelectableEdge item)
        {
            //fire the (un)selected event
            if (OnEdgeSelected != null)
                OnEdgeSelected(item);
        }

        private void OnItemDeselected(StaticSelectableEdge item)
        {
            //fire the (un)selected event
            if (OnEdgeDeselected != null)
                OnEdgeDeselected(item);
        }

        /// <summary>
        /// method to deselect all selected edges
        /// </summary>
        public void DeselectAll()
        {
            // The count is read once so the loop is bounded even if edges are added meanwhile.
            int n = SelectedEdges.Count;
            StaticSelectableEdge selectableEdge;

            for (int i = 0; i < n; i++)
            {
                //get the first item in the collection
                if (!SelectedEdges.TryTake(out selectableEdge))
                    break;//if this operation fails, this means no more entries are left

                //check if the edge still exists
                //Note: after removing a wireframe all wireframe edges will be deleted... they have to be deleted.
                //      so we dont have to deselect them.
                if (_framework3D.WireframeModelSceneGroup.Children.Contains(selectableEdge.FrameworkEdge))
                {
                    selectableEdge.IsSelected = false;
                }
            }
        }

        /// <summary>
        /// searches the static edge with the specified id
        /// </summary>
        /// <param name="id">the id of the edge to search</param>
        /// <returns>the static edge or null if non could be found</returns>
        private bool TryGetEdge(int id, out StaticEdge staticEdge, out Edge frameworkEdge)
        {
            //init out parameters
            staticEdge = null;
            frameworkEdge = null;

            //find the static edge
            foreach (StaticBeam beam in _framework3D.Beams)
            {
                foreach (StaticEdge e in beam.Edges)
                {
                    if (e.ID == id)
                    {
                        staticEdge = e;
                        break;
                    }
                }
                //found it ---break;
                if (staticEdge != null)
                    break;
            }

            // A matching id among the beams alone is not enough; the framework edge must be found
            // too.
            if (staticEdge == null)
                return false;

            string frameworkEdgeId = "edge" + id.ToString();

            //yeah we found it, so search to the framework edge
            foreach (var element in _framework3D.WireframeModelSceneGroup.Children)
            {
                // frameworkEdge keeps the last element examined even when false is returned at the
                // end.
                frameworkEdge = element as Edge;
                if (frameworkEdge != null)
                {
                    if (((WireframeEdge)element.WireframeRef).CustomId.Id == frameworkEdgeId)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.ControlKey)
                _ctrlPressed = true;
        }

        public override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyData == Keys.ControlKey)
                _ctrlPressed = false;
            
            // Only raised when something subscribes to OnEdgeKeyUp.
            if (OnEdgeKeyUp != null)
                OnEdgeKeyUp(e);
        }
    }

}
