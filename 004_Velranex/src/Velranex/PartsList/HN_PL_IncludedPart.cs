/*
 * Holds one included article of a parts list part: a back link to its parent part, a selected flag
 * and the graphic representations that draw it.
 */
using System.Collections.Generic;

namespace Velranex
{
    /// <summary>An article included in a part of the parts list, with the graphic representations that show it.</summary>
    public class HN_PL_IncludedPart
    {
        private readonly List<HN_PL_GraphicRepresentation> _graphicRepresentations = new List<HN_PL_GraphicRepresentation>();
        private HN_PL_Part _parentPart;
        private bool _selected;

        internal void SetParentPart(HN_PL_Part part)
        {
            _parentPart = part;
        }

        public HN_PL_Part GetParentPart()
        {
            return _parentPart;
        }

        public void AddGraphicRepresentation(HN_PL_GraphicRepresentation representation)
        {
            // Each representation is given this object as its owner before it is stored.
            representation.SetOwner(this);
            _graphicRepresentations.Add(representation);
        }

        public List<HN_PL_GraphicRepresentation> GetGraphicsRepresentations()
        {
            // The list itself is returned, so changes the caller makes to it change this object.
            return _graphicRepresentations;
        }

        public bool Selected()
        {
            return _selected;
        }

        /// <summary>
        /// Sets only this flag; SelectWithPropagationToGraphicsRepresentations also selects or
        /// deselects every representation.
        /// </summary>
        public void Select(bool select)
        {
            _selected = select;
        }

        public void SelectWithPropagationToGraphicsRepresentations(bool select)
        {
            _selected = select;
            foreach (HN_PL_GraphicRepresentation representation in _graphicRepresentations)
            {
                representation.Select(select);
            }
        }
    }
}
