using System.Collections.Generic;
using System.Linq;

namespace Velranex
{
    /// <summary>
    /// A part of a construction's parts list: its child parts, the included parts (articles) it is
    /// made of, and whether it is selected for the output.
    /// </summary>
    public class HN_PL_Part
    {
        private readonly List<HN_PL_Part> _childrenParts = new List<HN_PL_Part>();
        private readonly List<HN_PL_IncludedPart> _includedParts = new List<HN_PL_IncludedPart>();
        private HN_PL_Part _parentPart;
        private bool _selected;

        /// <summary>What the parts list tree shows for the part.</summary>
        public string Name { get; set; }

        /// <summary>The article type the article type tree sorts the part under.</summary>
        public string ArticleType { get; set; }

        public void AddChildPart(HN_PL_Part part)
        {
            part._parentPart = this;
            _childrenParts.Add(part);
        }

        public void AddIncludedPart(HN_PL_IncludedPart includedPart)
        {
            includedPart.SetParentPart(this);
            _includedParts.Add(includedPart);
        }

        public HN_PL_Part GetParentPart()
        {
            return _parentPart;
        }

        public List<HN_PL_Part> GetChildrenParts()
        {
            return _childrenParts;
        }

        public List<HN_PL_IncludedPart> GetIncludedPart()
        {
            return _includedParts;
        }

        public bool Selected()
        {
            return _selected;
        }

        public void SelectWithPropagationToIncludedPartsAndGraphicsRepresentations(bool select)
        {
            _selected = select;
            foreach (HN_PL_IncludedPart includedPart in _includedParts)
            {
                includedPart.SelectWithPropagationToGraphicsRepresentations(select);
            }
        }

        /// <summary>A part with included parts is selected while one of them is.</summary>
        public void ValidateSelectionByIncludedPart()
        {
            if (_includedParts.Count != 0)
            {
                _selected = _includedParts.Any(p => p.Selected());
            }
        }

        /// <summary>A parent is selected while all its child parts are; the check goes on up the tree.</summary>
        public void ValidateParentSelection()
        {
            if (_parentPart != null)
            {
                _parentPart._selected = _parentPart._childrenParts.All(p => p._selected);
                _parentPart.ValidateParentSelection();
            }
        }
    }
}
