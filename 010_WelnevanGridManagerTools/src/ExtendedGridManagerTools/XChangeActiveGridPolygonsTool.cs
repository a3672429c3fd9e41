/*
 * Gives a right click on the drawing control a context menu that changes which grid polygons of
 * the group are active. OnRightButtonUp looks for a polygon contour under the last mouse position.
 * On a hit it stores the owning polygon in _clickedPolygon and shows the full menu. On a miss it
 * shows a menu with only the "all" entry, and only if no other object besides rulers, hint texts
 * and text fields lies under the cursor. Each menu item carries its MenuOperation in its Tag, and
 * HandleMenuItem reads that back later to build the new active list.
 */
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.LinearAlgebra;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using S = System.Windows.Forms;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XChangeActiveGridPolygonsTool : XGridManagerTool
    {
        /// <summary>
        /// Values travel through MenuItem.Tag from MI to HandleMenuItem, so each menu entry maps to
        /// exactly one of these operations.
        /// </summary>
        private enum MenuOperation
        {
            SelectExclusively,
            Add, 
            Remove,
            SelectAll
        }

        /// <summary>
        /// Polygon whose contour was hit by the last right click, or null after a miss;
        /// HandleMenuItem reads it when a menu entry is chosen later.
        /// </summary>
        private GridPolygon _clickedPolygon;
        
        /// <summary>
        /// Menu from the most recent right click, cleared again once one of its items has been
        /// handled.
        /// </summary>
        private S.ContextMenu _currentMenu;


        public XChangeActiveGridPolygonsTool(ViewManager viewManager)
            : base(viewManager)
        {
        
        }

        /// <summary>
        /// Casting truncates toward zero, so (12.7, -3.2) becomes (12, -3).
        /// </summary>
        static Point P(Vect2 v)
        {
            return new Point((int)v.x, (int)v.y);
        }

        public override void OnRightButtonUp(Vect2 pMousepos)
        {
            base.OnRightButtonUp(pMousepos);


            // Picks at the control-space LastMouseposCtrl of the drawing control, not at
            // pMousepos, so the menu appears where the control last saw the cursor.
            PolygonShape sh = ViewManager.PickObject(GdiDrawingControl.LastMouseposCtrl, GMEntities.GpContour, GMViewTypes.Editing, true) as PolygonShape;


            if (sh != null)
            {
                this._clickedPolygon = sh.OwnerPolygon;

                this._currentMenu = this.ShowMenu(true);

                return;
            }


            // A click that misses every contour forgets the previous polygon, so a later menu
            // choice cannot act on a stale one.
            this._clickedPolygon = null;

            // The reduced menu appears only over empty space; if any object other than the
            // excluded kinds is picked, no menu is shown.
            GridObject pickedGO = ViewManager.PickObject(GdiDrawingControl.LastMouseposCtrl, ~(GMEntities.Ruler | GMEntities.HintText | GMEntities.TextField), GMViewTypes.Editing, false);

            if (pickedGO == null)
            {
                this._currentMenu = this.ShowMenu(false);
            }
        }

        /// <summary>
        /// With allMenuPoints false the menu holds only SelectAll. Add is offered only for an
        /// inactive polygon. Remove is offered only when the clicked polygon is active and at least
        /// one other is too, so the active set can never become empty this way. Example: two
        /// polygons active, one of them clicked: Select this, Remove, All.
        /// </summary>
        private S.ContextMenu ShowMenu(bool allMenuPoints)
        {
            GridPolygon[] currentActivePolys = this.GpGroup.ActiveGridPolygons.ToArray();

            var im = new List<S.MenuItem>();

            if (allMenuPoints)
            {
                im.Add(MI(GridManagerLocalization.CA_SelectThisPolygon, MenuOperation.SelectExclusively));

                if (!currentActivePolys.Contains(this._clickedPolygon))
                {
                    im.Add(MI(GridManagerLocalization.CA_Add, MenuOperation.Add));
                }
                else
                {
                    if (currentActivePolys.Length > 1)
                    {
                        im.Add(MI(GridManagerLocalization.CA_Remove, MenuOperation.Remove));
                    }
                }
            }


            im.Add(MI(GridManagerLocalization.CA_All, MenuOperation.SelectAll));

            var m = new S.ContextMenu(im.ToArray());

            

            // The menu is shown at the truncated control position and returned so the caller can
            // keep it in _currentMenu.
            m.Show(this.GdiDrawingControl, P(GdiDrawingControl.LastMouseposCtrl));

            return m;            
        }

        private S.MenuItem MI(string text, MenuOperation op)
        {
            return new S.MenuItem(text, HandleMenuItem) { Tag = op } ;
        }



        /// <summary>
        /// Builds a fresh list from a snapshot of the active polygons. Remove deletes only the
        /// first matching entry, and SelectAll enumerates every polygon of the group, active or
        /// not.
        /// </summary>
        private void HandleMenuItem(object sender, EventArgs e)
        {
            MenuOperation op = (MenuOperation)((S.MenuItem)sender).Tag;
        

            GridPolygon[] currentActivePolys = this.GpGroup.ActiveGridPolygons.ToArray();

            List<GridPolygon> nl = new List<GridPolygon>();

            switch (op)
            {
                case MenuOperation.SelectExclusively:
                    nl.Add(this._clickedPolygon);
                    break;

                case MenuOperation.Add:
                    nl.AddRange(currentActivePolys);
                    nl.Add(this._clickedPolygon);
                    break;

                case MenuOperation.Remove:
                    nl.AddRange(currentActivePolys);
                    nl.Remove(this._clickedPolygon);
                    break;
                case MenuOperation.SelectAll:
                    nl.AddRange(this.GpGroup);
                    break;

                default:
                    break;
            }

            // The stored polygon and menu are cleared before the new active list is assigned, so
            // each menu can act only once.
            this._clickedPolygon = null;
            this._currentMenu = null;

            this.GpGroup.ActiveGridPolygons = nl;

            // After the active set changes, all editing-view objects except rulers, hint texts and
            // text fields are selected, and then the views are refreshed.
            this.ViewManager.SelectAll(~(GMEntities.Ruler | GMEntities.HintText | GMEntities.TextField), false, GMViewTypes.Editing, true);
            ViewManager.UpdateViews(true);
        
        }

    }
}
