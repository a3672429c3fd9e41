/*
 * Mouse tool for picking pages on the print grid. Left clicks on the grid layer select or deselect
 * elements and move the tool from StandBy to SelectedState, and only Reset sets StandBy again.
 * Mouse moves in either state call HoverPage, which draws one enlarged outline on the overlap page
 * layer around a selected page under the cursor. It clears that layer when the cursor is over an
 * unselected element. hoverPageID and overlapPageCenter remember the outline currently drawn, so
 * repeated moves over the same page don't rebuild it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GdiDrawingControl;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using PrintControl.DrawingElements;

namespace PrintControl.DrawingTools
{
    internal class GridSelectionTool : GdiDrawingTool
    {
        #region Members
        /// <summary>
        /// StandBy lasts until the first selecting click; SelectedState also allows deselecting by
        /// clicking a selected element or empty space.
        /// </summary>
        public enum SelectionToolStates
        {
            StandBy,
            SelectedState,
        }
        #endregion

        #region

        protected SelectionToolStates mState;

        #endregion



        #region Members
        private Vect2 mMousePosW;
        /// <summary>
        /// Center of the outline last drawn on the overlap layer; each hover compares against it to
        /// skip redrawing the same page.
        /// </summary>
        private Vect2 overlapPageCenter;
        private Matrix3x3 mToWorld;

        /// <summary>
        /// Letztes Selektionshit.
        /// </summary>
        private Hit mLastSelectionHit;
        /// <summary>
        /// Id of the page the outline was drawn for, or Guid.Empty after the overlap layer is
        /// cleared; Empty forces a rebuild even when the center matches.
        /// </summary>
        private Guid hoverPageID=Guid.Empty;
        #endregion
        public GridSelectionTool(VisualDrawingTool.ApplicationExecute pAppExec)
            : base(pAppExec)
        {

        }

        #region Implementation of GdiDrawingtool
        /// <summary>
        /// Zustand zurücksetzen
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            this.mState = SelectionToolStates.StandBy;
        }
        #region Selection / Deselection of elements

        /// <summary>
        /// Elemente auswählen.
        /// </summary>
        /// <param name="pHits">Selektionshits</param>
        protected virtual void Select(List<Hit> pHits)
        {

        }

        /// <summary>
        /// Elemente deselektieren.
        /// </summary>
        /// <param name="pDeSelectedElementsGuid">Ids der zu deselektierenden Elemente</param>
        protected virtual void Deselect(List<Guid> pDeSelectedElementsGuid)
        {
            // Clears the selection flag of each listed id; Select is an empty hook, so the click
            // handler does the selecting itself through mDrawing.SelectElement.
            mDrawing.SelectElements(pDeSelectedElementsGuid, false); //Selektionsstatus zurücksetzen
        }
        #endregion
        /// <summary>
        /// Mausbewegung verarbeiten, um die Seite unter der Maus hervorzuheben
        /// </summary>
        /// <param name="pMousepos"></param>
        /// <param name="pButton"></param>
        public override void OnMouseMove(Vect2 pMousepos, MouseButtons pButton)
        {
            base.OnMouseMove(pMousepos, pButton);

            // The common pick stack maps the device position to world coordinates for mMousePosW,
            // while HoverPage still picks with the raw position.
            mToWorld = TransformationStack2d.CommonPickStack.Value;

            mMousePosW = mToWorld.HomogeneTransform(pMousepos);

            switch (mState)
            {
                case SelectionToolStates.StandBy:
                    //overlap page hervorheben

                    HoverPage(pMousepos, pButton);
                    break;
                case SelectionToolStates.SelectedState:
                    HoverPage(pMousepos, pButton);
                    break;

            }
        }
        /// <summary>
        /// Hervorhebung der Seite.
        /// </summary>
        /// <param name="pMousepos"></param>
        /// <param name="pButton"></param>
        private void HoverPage(Vect2 pMousepos, MouseButtons pButton)
        {
            this.Hover(pMousepos, pButton);



            //Bounding Box suchen
            Guid[] layers = {MainForm.Framework.Get2DLayer(Layer2D.Grid)};
            // Only the grid layer is searched and the first hit is used; with no hit the method
            // returns and any outline already drawn stays.
            Hit pHit = mDrawing.PickFirst(pMousepos, layers, Device);

            //Seite hervorheben
            if (pHit != null)
            {
                VisualShape visualShape = pHit.Primitive as VisualShape;

                //Seite selektiert?
                if (visualShape == null || !visualShape.IsSelected)
                {
                    // Over an unselected or non-shape element the overlap layer is emptied and
                    // hoverPageID is reset, so coming back to the same page draws the outline
                    // again.
                    mDrawing.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.OverlapPage));
                    hoverPageID = Guid.Empty;

                    return;
                }


                //im OverlappingPage Layer eine helle Seite im Raster markieren
                double overlapPageWidth = visualShape.BoundingBox.Width;
                double overlapPageHeight = visualShape.BoundingBox.Height;

                if (MainForm.mNeedOverlapping)
                {
                    // The page box is divided by the share left after overlap, so with
                    // mOverlapping at 10 a box 180 wide becomes 180 / 0.9 = 200 wide.
                    overlapPageWidth /= (1 - MainForm.mOverlapping / 100.0);
                    overlapPageHeight /= (1 - MainForm.mOverlapping / 100.0);
                }


                // The outline is centered on the page's bounding box, so the enlargement spreads
                // equally to both sides.
                double xCenter = (visualShape.BoundingBox.Max.x + visualShape.BoundingBox.Min.x) / 2;
                double yCenter = (visualShape.BoundingBox.Max.y + visualShape.BoundingBox.Min.y) / 2;

                Vect2 tempOverlapPageCenter = new Vect2(xCenter, yCenter);

                // The same center with an outline still shown means nothing to do; otherwise the
                // old outline is removed before the new one is added, so this method keeps one
                // outline on the layer.
                if (overlapPageCenter.ApproximateEquals(tempOverlapPageCenter) && hoverPageID!=Guid.Empty)
                {
                    //dasselbe OverlapPage wurde noch einmal ausgelesen
                    return;
                }
                else
                {
                    overlapPageCenter = tempOverlapPageCenter;
                    mDrawing.RemoveAllElements(MainForm.Framework.Get2DLayer(Layer2D.OverlapPage));
                }

                hoverPageID = visualShape.Id;

                //erstelle overlap page
                Page overlapPage = new Page(MainForm.Framework.Get2DLayer(Layer2D.OverlapPage),
                                             visualShape.DrawingPriority,
                                             null,
                                            ResourceManager.OverlapLineResource(mDrawing),
                                             MainForm.GDIControl.Device,
                                             mDrawing.Factory,
                                             new Vect2(xCenter, yCenter),
                                             overlapPageWidth,
                                             overlapPageHeight,
                                             " ", 1e-6);



                // Added straight to the 2D database with no parent; its label is blank at size
                // 1e-6, so only the outline is seen.
                MainForm.Framework.Database2D.AddElement(overlapPage);
            }
        }

        /// <summary>
        /// Maustaste links gedrückt.
        /// </summary>
        /// <param name="pMousepos"></param>
        public override void OnLeftButtonDown(Welnevan.Math.LinearAlgebra.Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);

            
            //Bounding Box suchen
            Guid layer = MainForm.Framework.Get2DLayer(Layer2D.Grid);
            Hit pHit = mDrawing.PickFirst(pMousepos, layer, Device);
           

            switch (this.mState)
            {
                case SelectionToolStates.StandBy:
                    // In StandBy, a hit counts only if the drawing holds its top element: that
                    // element's selection is toggled, the tool enters SelectedState, and the
                    // Select hook receives the hit. A miss leaves the state unchanged.
                    if (pHit != null && mDrawing.Contains(pHit.Top.Id))
                    {

                        mState = SelectionToolStates.SelectedState;
                        mDrawing.SelectElement(pHit, !pHit.Top.IsSelected);
                        List<Hit> selectedElementsList = new List<Hit>();
                        selectedElementsList.Add(pHit);
                        mLastSelectionHit = pHit;
                        Select(selectedElementsList);
                        return;
                    }
                    break;
                case SelectionToolStates.SelectedState:
                    // In SelectedState, clicking a selected element deselects it, and clicking an
                    // unselected element in the drawing selects it. Clicking empty space clears
                    // the whole selection unless Shift is held, and every branch stays in
                    // SelectedState.
                    if (pHit != null)
                    {
                        if (pHit.Top.IsSelected)
                        {
                            List<Guid> deSelectedElementsList = new List<Guid>();
                            deSelectedElementsList.Add(pHit.Top.Id);
                            Deselect(deSelectedElementsList);
                        }

                        else if (mDrawing.Contains(pHit.Top.Id))
                        {
                             mState = SelectionToolStates.SelectedState;
                             List<Hit> selectedElementsList = new List<Hit>();
                             selectedElementsList.Add(pHit);
                             mDrawing.SelectElement(pHit, true);
                             mLastSelectionHit = pHit;
                             Select(selectedElementsList);
                        }
                    }

                    else if (!base.GdiDrawingControl.ShiftKeyPressed)
                    {
                        //Alle selektierten Elemente abfragen
                        List<Guid> tempSelectedElementsList = mDrawing.SelectedElementsById;
                        //selektierte Elemente vorhanden
                        if (tempSelectedElementsList.Count != 0)
                        {
                            //aktuelle Selektion aufheben
                            Deselect(tempSelectedElementsList);
                        }
                    }                                   
                    break;
            }
        }

        #endregion
    }
}
