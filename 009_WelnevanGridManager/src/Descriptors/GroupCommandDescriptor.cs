/*
 * Base for commands on a grid polygon group limited to one numbered command group; subclasses set
 * IsValid and supply drawing elements, and GpGroup is fixed at construction.
 */
using System.Collections.Generic;
using VisualDrawing.Elements;

namespace Welnevan.GridManager.Descriptors
{
    public abstract class GroupCommandDescriptor : ICommandDescriptor
    {
        public GridPolygonGroup GpGroup { get; private set; }
        public bool IsValid { get; protected set; }
        public int CommandGroup { get; protected set; }

        public GroupCommandDescriptor(GridPolygonGroup pGridPolygonGroup, int pCmdGroup)
        {
            this.GpGroup = pGridPolygonGroup;
            this.CommandGroup = pCmdGroup;
        }

        public abstract IEnumerable<VisualDrawingElement> GetDrawingElements();
    }
}
