using System.Linq;

namespace Velranex
{
    /// <summary>A graphic object of the construction view that shows an included part.</summary>
    public unsafe class HN_PL_GraphicRepresentation
    {
        private readonly void* _nativeGraphObject;
        private HN_PL_IncludedPart _owner;
        private bool _selected;

        public HN_PL_GraphicRepresentation(void* nativeGraphObject)
        {
            _nativeGraphObject = nativeGraphObject;
        }

        internal void SetOwner(HN_PL_IncludedPart owner)
        {
            _owner = owner;
        }

        public void* GetNativeGraphObject()
        {
            return _nativeGraphObject;
        }

        public bool Selected()
        {
            return _selected;
        }

        public void Select(bool select = true)
        {
            _selected = select;
        }

        /// <summary>
        /// The included part that owns the representation is selected while one of its
        /// representations is; its part follows, then the part's parents.
        /// </summary>
        public void SelectWithPropagationToParents(bool select)
        {
            _selected = select;
            if (_owner != null)
            {
                _owner.Select(_owner.GetGraphicsRepresentations().Any(g => g.Selected()));
                HN_PL_Part part = _owner.GetParentPart();
                if (part != null)
                {
                    part.ValidateSelectionByIncludedPart();
                    part.ValidateParentSelection();
                }
            }
        }
    }
}
