/*
 * Defines the snap kinds and the interface a drawing view exposes to tools and commands. The view
 * exposes its device, its database, and the last mouse position in both control and world
 * coordinates. It also provides UI blocking, a tool setter, grid snapping and picking. Picking
 * takes a point, a rectangle or a polygon, can be limited to one layer id or a set of them, and
 * returns either a single hit or a list.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Graphics;

namespace VisualDrawing
{
    public enum SnapType
    {
        None,
        Vertex,
        Edge,
        HotSpot,
        Grid,
        Line,
        PerpendicularFoot,
        PointWorld,
        FromElements,
        /// <summary>
        /// Null and NullType are aliases with the same value as None, so all three compare equal.
        /// </summary>
        Null = None,
        NullType = None
    };

    public interface IDrawingControl
    {
        Guid Id { get; }
        #region Properties
        VisualDrawingDevice Device { get; }
        VisualDrawingDatabase Drawing { get; set; }
        Vect2 LastMouseposCtrl { get; }
        Vect2 LastMouseposWorld { get; }
        void FitInWindow();
        #endregion Properties
        #region Methods
        void BlockUI();
        void UnblockUI();
        void AddControl(object pControl);
        void RemoveControl(object pControl);
        void Refresh();
        // get the closest grid point for provided point
        Vect2 GetClosestGridPoint(Vect2 pPoint);
        void SetOneTool(VisualDrawingTool tool);
        /// <summary>
        /// The First variants return a single hit, while the others return every hit found as a
        /// list.
        /// </summary>
        Hit PickVisibleFirst(Vect2 pP);
        Hit PickFirst(Vect2 pP);
        Hit PickFirst(Vect2 pP, Guid pLayerId);
        Hit PickFirst(Vect2 pP, IEnumerable<Guid> pLayerIds);
        List<Hit> PickVisible(Vect2 pP);
        List<Hit> Pick(Vect2 pP);
        List<Hit> Pick(Vect2 pP, Guid pLayerId);
        List<Hit> Pick(Vect2 pP, IEnumerable<Guid> pLayerIds);
        List<Hit> PickVisible(Rectangle pRect, bool pStrict);
        List<Hit> Pick(Rectangle pRect, bool pStrict);
        List<Hit> Pick(Rectangle pRect, bool pStrict, Guid pLayerId);
        List<Hit> Pick(Rectangle pRect, bool pStrict, IEnumerable<Guid> pLayerIds);
        List<Hit> Pick(List<Vect2> pPolyVertices);
        List<Hit> Pick(List<Vect2> pPolyVertices, IEnumerable<Guid> pLayerIds);
        #endregion Methods

    }
}
