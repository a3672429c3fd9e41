/*
 * Size limits, side ratios and deflection values for a glass table entry, with each change
 * announced through the notify base. MaxLateralRatio is derived from HeightRatio and WidthRatio
 * rather than stored, so both ratio setters raise its change too.
 */
namespace HDialogsDataModels
{
    public class HN_GlassTableModel_GeneralPart : HN_NotifyModel, IHN_GlassTableModel_GeneralPart
    {
        /// <summary>
        /// Nullable, so an unset surface stays distinct from 0.
        /// </summary>
        private double? _maximumSurface;
        private double? _minimumSurface;
        private double _maxHeight;
        private double _maxWidth;
        private double _heightRatio;
        /// <summary>
        /// Width starts at 1, so the derived ratio starts at 0 / 1 = 0.
        /// </summary>
        private double _widthRatio = 1;
        /// <summary>
        /// Both deflections are nullable, like the surfaces.
        /// </summary>
        private double? _deflectionAbsolute;
        private double? _deflectionRelative;
        private bool _sawpingDimention;

        public double? MaximumSurface
        {
            get { return _maximumSurface; }
            set { Set(ref _maximumSurface, value, nameof(MaximumSurface)); }
        }

        public double? MinimumSurface
        {
            get { return _minimumSurface; }
            set { Set(ref _minimumSurface, value, nameof(MinimumSurface)); }
        }

        public double MaxHeight
        {
            get { return _maxHeight; }
            set { Set(ref _maxHeight, value, nameof(MaxHeight)); }
        }

        public double MaxWidth
        {
            get { return _maxWidth; }
            set { Set(ref _maxWidth, value, nameof(MaxWidth)); }
        }

        public double HeightRatio
        {
            get { return _heightRatio; }
            set
            {
                // MaxLateralRatio is raised only when Set returns true, so setting the same ratio
                // again fires nothing more.
                if (Set(ref _heightRatio, value, nameof(HeightRatio)))
                    OnPropertyChanged(nameof(MaxLateralRatio));
            }
        }

        public double WidthRatio
        {
            get { return _widthRatio; }
            set
            {
                if (Set(ref _widthRatio, value, nameof(WidthRatio)))
                    OnPropertyChanged(nameof(MaxLateralRatio));
            }
        }

        /// <summary>
        /// Height over width, for example 3 : 2 gives 1.5; no width gives 0.
        /// </summary>
        public double MaxLateralRatio
        {
            // For example, height 5 and width 4 give 1.25.
            get { return _widthRatio == 0 ? 0 : _heightRatio / _widthRatio; }
        }

        public double? DeflectionAbsolute
        {
            get { return _deflectionAbsolute; }
            set { Set(ref _deflectionAbsolute, value, nameof(DeflectionAbsolute)); }
        }

        public double? DeflectionRelative
        {
            get { return _deflectionRelative; }
            set { Set(ref _deflectionRelative, value, nameof(DeflectionRelative)); }
        }

        public bool SawpingDimention
        {
            get { return _sawpingDimention; }
            set { Set(ref _sawpingDimention, value, nameof(SawpingDimention)); }
        }
    }
}
