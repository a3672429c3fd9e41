/*
 * Builds a page marker as a symbol: a text label at the center point and a rectangular shape of
 * pWidth by pHeight around that same center. Both the label and the outline take their resources
 * from the framework's 2D database through the resource manager, so pRsc is only validated and
 * passed to the base symbol. GridSelectionTool uses this class to draw its enlarged overlap page.
 */
using Welnevan.Math.LinearAlgebra;
using VisualDrawing;
using VisualDrawing.Elements;
using VisualDrawing.Graphics;


namespace PrintControl.DrawingElements
{
    /// <summary>
    /// Gleichnamige Klasse zur Erzeugung einer Seite.
    /// </summary>
    internal class Page : VisualSymbol
    {
        public Page(
            System.Guid pLayerId,
            int pDrawingPriority,
            VisualDrawingElement pParent,
            VisualGraphicsResource pRsc,
            VisualDrawingDevice pDevice,
            VisualDrawingFactory pFactory,
            Vect2 pCenterPoint,
               double pWidth,
               double pHeight,
               string pConsignation,
               double pTextsize)
            : base(System.Guid.NewGuid(), pLayerId, pDrawingPriority, pParent, Matrix3x3.Identity, pRsc)
        {
            Welnevan.AppFwExt.Validator.Check(pDevice, "pDevice");
            Welnevan.AppFwExt.Validator.Check(pFactory, "pFactory");
            VisualDrawing.VisualValidator.CheckPen(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckBrush(pRsc, "pRsc");
            VisualDrawing.VisualValidator.CheckFont(pRsc, "pRsc");



            // pTextsize is used directly as the label height, so a caller can pass a blank string
            // and a tiny size to leave just the outline visible.
            VisualText numerText = pFactory.GetVisualText(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, ResourceManager.GridtextResource(MainForm.Framework.Database2D), pConsignation,
                                                        pCenterPoint, pTextsize, VisualText.Align.middlecenter, pDevice);
            mCollection.AddElement(numerText);
                                                 
            
            VisualShape shape = pFactory.GetVisualShape(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, ResourceManager.GridlineResource(MainForm.Framework.Database2D));

            System.Collections.Generic.List<VisualCurve> curvelist = new System.Collections.Generic.List<VisualCurve>();
            // The four corners lie half the width and half the height from the center and are
            // listed in order around the rectangle, so neighbouring entries share an edge.
            System.Collections.Generic.List<Vect2> pointlist = new System.Collections.Generic.List<Vect2> { 
                new Vect2(pCenterPoint.x-pWidth/2,pCenterPoint.y+pHeight/2),
                new Vect2(pCenterPoint.x+pWidth/2,pCenterPoint.y+pHeight/2),
                new Vect2(pCenterPoint.x+pWidth/2,pCenterPoint.y-pHeight/2),
                new Vect2(pCenterPoint.x-pWidth/2,pCenterPoint.y-pHeight/2),
              
            
            };

            for (int i = 0; i < pointlist.Count;i++ )
            {
                // The index (i + 1) % 4 wraps the last corner back to the first, so i = 3 joins
                // corner 3 to corner 0 and the contour closes without a repeated point.
                VisualLine line = pFactory.GetVisualLine(pLayerId, pDrawingPriority, this, Matrix3x3.Identity, ResourceManager.GridlineResource(MainForm.Framework.Database2D), pointlist[i], pointlist[(i + 1) % pointlist.Count]);
                curvelist.Add(line);
            }

            // The four lines become the shape's main contour, and only the shape, not the separate
            // lines, is added to the collection.
            shape.SetMainContour(curvelist);

            mCollection.AddElement(shape);
        }
    }

}
