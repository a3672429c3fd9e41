/*
 * Wraps a native part list. Three weight totals are read from native code once and kept in
 * nullable fields. Release first passes release on to each cached Part and then to the base
 * handle. getPartByHPart picks the Part subclass that matches a native part's type tag.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 173, DefaultLabel = "Part List")]
    public unsafe partial class PartList : Kernel.dotnet.PartListHandle
    {
        public unsafe PartList(H_PartList* t) : base(t)
        {
        }

        #region Private fields
        /// <summary>
        /// Null means not read yet. The first getter call fills the field, later calls return the
        /// stored value, and nothing here resets it.
        /// </summary>
        private double? _totalWeightGlass = null;
        private double? _totalWeightArticle = null;
        private double? _totalWeight = null;
        private List<Part> _items = null;
        #endregion

        #region Public properties

        [Kernel.dotnet.ContextProperty(TranslateID = 561, DefaultLabel = "Total Weight Glass (kg)")]
        public double TotalWeightGlass
        {
            get
            {
                // Only the first read reaches native code, so later changes on the native side are
                // not seen through this property.
                if (!_totalWeightGlass.HasValue) 
                    _totalWeightGlass = Module1.tqn(pointer);
                return _totalWeightGlass.Value;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 562, DefaultLabel = "Total Weight Article (kg)")]
        public double TotalWeightArticle
        {
            get
            {
                if (!_totalWeightArticle.HasValue)
                    _totalWeightArticle = Module1.tqm(pointer);
                return _totalWeightArticle.Value;
            }
        }

        [Kernel.dotnet.ContextProperty(TranslateID = 563, DefaultLabel = "Total Weight (kg)")]
        public double TotalWeight
        {
            get
            {
                if (!_totalWeight.HasValue)
                    _totalWeight = Module1.tql(pointer);
                return _totalWeight.Value;
            }
        }

        #endregion

        public override void Release()
        {
            // Child parts get ReleaseComponents before base.Release runs on the list itself.
            ReleaseComponents();
            base.Release();
        }

        public void ReleaseComponents()
        {

            // Does nothing when _items is null. Otherwise each part is visited in list order.
            if (this._items != null) this._items.ForEach(_i => _i.ReleaseComponents());
        }

        #region Static methods

        /// <summary>
        /// Reads the native type tag and wraps the same pointer in the matching subclass, cast to
        /// that subclass's handle type. For example, PART_FRAME yields a FramePart around the
        /// pointer cast to H_FramePart*.
        /// </summary>
        private static unsafe Part getPartByHPart(H_Part* part)
        {
            switch (Module1.tqa(part))
            {
                case piece_type.PART_LENGTH:
                    return new LengthPart((H_LengthPart*)part);

                case piece_type.PART_PIECE:
                    return new PiecePart((H_PiecePart*)part);

                case piece_type.PART_FRAME:
                    return new FramePart((H_FramePart*)part);

                case piece_type.PART_PANELAPPLI:
                    return new PanePart((H_PanePart*)part);

                case piece_type.PART_ESSENCE:
                    return new InfillPart((H_InfillPart*)part);

                // Article and variable parts, like any tag not listed, end in a plain Part.
                case piece_type.PART_ARTICLE:
                case piece_type.PART_VARIABLE:
                    break;

                case piece_type.PART_CONSTRUCTION_ARTICLE:
                    return new ConstructionArticlePart((H_ConstructionArticlePart*)part);
            }

            return new Part(part);
        }

        #endregion
    }
}
