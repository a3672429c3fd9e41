namespace VisualDrawing.CADInterop.Export.Dxf2
{
    using WW.Cad.Model;
    using WW.Cad.Model.Entities;
    using VisualDrawing.Elements;
    using VisualDrawing.Graphics;

    /// <summary>
    /// Provides methods to get colours which correspond to the semantics represented by a given DXF elements or DXF
    /// colours which correspond to the semantics represented by a given visual drawing element.
    /// </summary>
    public interface IDxfColorProvider
    {
        /// <summary>
        /// Returns a DXF (non-extruded) colour which corresponds with the semantics represented by its DXF element.
        /// </summary>
        /// <param name="element">The element to get the semantics from.</param>
        /// <returns>A DXF colour which corresponds with the semantics represented by element.</returns>
        Color GetColor(VisualDrawingElement element);

        /// <summary>
        /// Returns a DXF colour description which corresponds with the semantics represented by its visual drawing element.
        /// </summary>
        /// <param name="element">The element to get the semantics from.</param>
        /// <returns>A DXF colour description which corresponds with the semantics represented by element.</returns>
        EntityColor GetEntityColor(VisualDrawingElement element);

        /// <summary>
        /// Returns a DXF colour description which corresponds with the semantics represented by its visual drawing element.
        /// </summary>
        /// <param name="rsc">The resource to get the semantics from.</param>
        /// <returns>A DXF colour description which corresponds with the semantics represented by rsc.</returns>
        EntityColor GetFillColor(VisualGraphicsResource rsc);

        /// <summary>
        /// Returns a DXF transparency which corresponds with the semantics represented by its visual drawing element.
        /// </summary>
        /// <param name="rsc">The resource to get the semantics from.</param>
        /// <returns>A DXF transparency which corresponds with the semantics represented by rsc.</returns>
        byte GetTransparency(VisualGraphicsResource rsc);
    }
}
