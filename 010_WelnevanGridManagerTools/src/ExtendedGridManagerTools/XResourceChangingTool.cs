/*
 * Changes the wireframe resource of grid polygon objects through a popup. A right click picks an
 * object in the foreground resource views and collects it together with every selected object of
 * the same entity type. A resource chosen from that type's prototypes is cloned, optionally
 * mirrored, and applied to all of them with one command. Shift+R writes the resource collection of
 * the net node near the mouse to the console.
 */
using System;
using System.Windows.Forms;

using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.ViewManagement;
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Tools.Dialogs;
using Welnevan.GridManager.ResourcePreservation;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Wireframe;
using Welnevan.GridManager.CalculatedObjects;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{


    public class XResourceChangingTool : XGridManagerTool
    {
        private ResourcePrototypeCollection _prototypes;

        /// <summary>
        /// False unless set, so vertex picks are ignored by default.
        /// </summary>
        public bool CanChangeContourResources
        {
            get;
            set;
        }

        public GMEntities EntityFilter { get; set; }

        public XResourceChangingTool(ViewManager viewManager, ResourcePrototypeCollection prototypes)
            : base(viewManager)
        {
            // Defaults to all grid polygon resource entities.
            EntityFilter = GridObject.AllGridPolygonResources;
            _prototypes = prototypes;
        }

        public override void OnKeyDown(System.Windows.Forms.KeyEventArgs e)
        {
            base.OnKeyDown(e);

            if (GdiDrawingControl.ShiftKeyPressed && e.KeyCode == Keys.R)
            {
                // Uses command group -1 and the snap range as search distance around the last
                // world mouse position.
                var nn = GpGroup.PickNetNode(GdiDrawingControl.LastMouseposWorld, -1, SnapRangeInWorld);
                if (nn != null && nn.WireframeResourceCollection != null)
                {
                    Console.WriteLine(nn.WireframeResourceCollection);
                }
            }
        }

        public override void OnRightButtonDown(Vect2 pMousepos)
        {
            base.OnRightButtonDown(pMousepos);
            // Only views that are both in the foreground and resource views are searched.
            var pickedObject = ViewManager.PickObject(pMousepos, EntityFilter, ViewManager.ForegroundViews & GMViewTypes.ResourceViews) as GridPolygonObject;

            if (pickedObject != null)
            {

                //edge, vertex, profile?

                if (pickedObject.EntityType == GMEntities.GridPolygonVertex && !CanChangeContourResources)
                {
                    // Returns before any dialog opens.
                    return;
                }

                //create set of the selected objects of the picked object's type
                HashSet<GridPolygonObject> toChange = new HashSet<GridPolygonObject>(GpGroup.GetSelectedObjects(pickedObject.EntityType).Cast<GridPolygonObject>());


                toChange.Add(pickedObject); //when picked obj is not select it need to be in as well, otherwise just double entry (hashset is used for that reason)

                //parametrize the resource tool menu
                var selectedResourceDialog = CreateResourceSelectorDialog(pickedObject, _prototypes.GetPrototypesFor(pickedObject.EntityType));
                // Mirroring is offered only when the picked object is an edge or a profile handle.
                selectedResourceDialog.EnableProfileMirroring = pickedObject.EntityType.HasAny(GMEntities.GridPolygonEdge | GMEntities.GridPolygonProfileHandle);

                //prototypes are immuatable.
                if (selectedResourceDialog.OpenPopup() && selectedResourceDialog.SelectedResource != null)
                {
                    // The change goes to a copy, so setting Mirrored never touches the shared
                    // prototype.
                    WireframeResource wireframeResource = selectedResourceDialog.SelectedResource.Clone();

                    var profileResource = wireframeResource as IProfileResource;
                    if (profileResource != null && selectedResourceDialog.MirrorProfile)
                    {
                        profileResource.Mirrored = true;
                    }

                    // One command covers the whole set, so the change to all objects is executed
                    // together.
                    ChangeResourcesCommand exec = new ChangeResourcesCommand(toChange, wireframeResource);
                    Execute(exec);
                    Update();
                }

            }
        }

        /// <summary>
        /// Virtual so subclasses can supply another dialog; the default opens at the last
        /// control-space mouse position.
        /// </summary>
        protected virtual IResourceSelectorDialog CreateResourceSelectorDialog(GridPolygonObject selectedObject, IEnumerable<WireframeResource> prototypes)
        {
            return new ResourceSelectorDialog(GdiDrawingControl.LastMouseposCtrl, ControlsScreenLocation, ControlsSize, selectedObject, prototypes);
        }
    }
}
