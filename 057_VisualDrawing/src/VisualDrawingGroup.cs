/*
 * Keeps drawing elements together under one Guid and passes add, remove, select and hover calls on
 * to the element list it holds. The public constructor builds a new list from the given elements
 * and stamps each with the group id. ShallowCopy makes a group with a fresh id from IdProvider and
 * gives it a shallow copy of this group's list.
 */
namespace VisualDrawing
{
    using Welnevan.AppFwExt;
    using System;
    using System.Collections.Generic;
    using VisualDrawing.Elements;

    public class VisualDrawingGroup
    {
        public Guid Id { get; }
        public bool IsSuspended { get; set; }

        public VisualDrawingElementList Elements { get; private set; }

        /// <summary>
        /// Sets only Id, so Elements stays null until a caller assigns it, as ShallowCopy does
        /// through ShallowSet.
        /// </summary>
        private VisualDrawingGroup(Guid pId)
        {
            this.Id = pId;
        }

        internal VisualDrawingGroup(Guid pId, VisualDrawingElementList pList) : this(pId)
        {
            this.Elements = pList;
        }
        
        public VisualDrawingGroup(Guid pId, List<VisualDrawingElement> pList) : this(pId)
        {
            Validator.Check(pId, "pId");
            Validator.Check(pList, "pList");
            
            // The list gets its own new Guid, separate from the group's id.
            this.Elements = new VisualDrawingElementList(Guid.NewGuid(), false);
            foreach (VisualDrawingElement element in pList)
            {
                this.Elements.AddElement(element);
                element.SetGroupId(pId);
            }
        }

        internal bool RemoveElement(VisualDrawingElement pElement)
        {
            return this.Elements.RemoveElement(pElement);
        }

        internal void AddElement(VisualDrawingElement pElement)
        {
            this.Elements.AddElement(pElement);
        }

        public virtual object ShallowCopy()
        {
            VisualDrawingGroup lNewGroup = new VisualDrawingGroup(IdProvider.Provider.NewGuid());
            lNewGroup.ShallowSet(this);

            return lNewGroup;
        }

        public virtual void ShallowSet(VisualDrawingGroup pGroup)
        {
            // Replaces the current list rather than merging with it; Id and IsSuspended keep this
            // group's values.
            this.Elements = (VisualDrawingElementList)pGroup.Elements.ShallowCopy();
        }

        internal void SelectAll(bool pVal)
        {
            this.Elements.SelectAll(pVal);
        }

        internal void HoverAll(bool pVal)
        {
            this.Elements.HoverAll(pVal);
        }
    }
}
