/*
 * Draws each extern connection as one circle centred on its position, with the radius and style
 * taken from the view manager's configuration.
 */
using System;
using VisualDrawing.Elements;
using VisualDrawing;
using VisualDrawing.Graphics;
using Welnevan.Math.LinearAlgebra;
using Welnevan.GridManager.GridObjects;

namespace Welnevan.GridManager.ViewManagement.Views
{
    public class ExternConnectionView : GridObjectView<ExternConnection>
    {
        [Obsolete("Use ViewType64 instead!")]
        public override Enum Type => GMViewTypes.ExternConnections;

        protected override ViewSettings Settings => ViewManager.Configuration.ExternConnectionSettings;

        public override VisualDrawingElement?[] CreateDrawingElements()
        {
            // The returned array holds only this circle.
            var circle = CreateCircleShape(GridObject.Position, ViewManager.Configuration.ExternConnectionRadius, true);
            return new[] { circle };
        }
    }
}
