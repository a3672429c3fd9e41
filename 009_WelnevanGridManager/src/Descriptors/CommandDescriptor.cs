/*
 * Abstract base for command descriptors. It keeps the grid polygon a command acts on and a
 * validity flag that subclasses set once their data is computed. Each subclass supplies its own
 * drawing elements.
 */
using System.Collections.Generic;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using Welnevan.Math;

namespace Welnevan.GridManager.Descriptors
{
    public abstract class CommandDescriptor : ICommandDescriptor
    {
        protected GridPolygon mGridPolygon;

        protected bool mIsValid;

        public abstract IEnumerable<VisualDrawingElement> GetDrawingElements();

        public CommandDescriptor(GridPolygon pGridPolygon)
        {
            this.mGridPolygon = pGridPolygon;
        }
        
        public GridPolygon GridPolygon
        {
            get { return mGridPolygon; }
        }

        public bool IsValid
        {
            get { return mIsValid; }
        }
    }
}
