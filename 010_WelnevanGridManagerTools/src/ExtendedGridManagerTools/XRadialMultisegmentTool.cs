/*
 * Builds a radial group of straight segments in two steps driven by the base class's _state. While
 * in PlaceStart, each recalculation creates a fresh RadialMultisegmentDescriptor for the hovered
 * polygon and places its first point at the snap point. While in PlaceEnd, it places the last
 * point using the segment count from the data provider. ExecuteAddLines adds the descriptor's
 * lines as a single command, and DrawFeedback previews them while the descriptor is valid.
 */
using Welnevan.GridManager.Commands;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.ViewManagement;
using Welnevan.Math.Geometry;

namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{
    public class XRadialMultisegmentTool : XMultiSegmentToolBase
    {
        /// <summary>
        /// Snap mask used in every state.
        /// </summary>
        private const GMEntities RadialSnapEntities = (GMEntities)54;

        private RadialMultisegmentDescriptor _descriptor;

        protected override Descriptors.ICommandDescriptor Descriptor
        {
            get
            {
                return _descriptor;
            }
            set
            {
                // The cast throws if a descriptor of another type is assigned; null passes
                // through.
                _descriptor = (RadialMultisegmentDescriptor)value;
            }
        }

		protected override GMEntities SnapTo { get { return RadialSnapEntities; } }

        public XRadialMultisegmentTool(ViewManager viewManager, IMultisegmentDataProvider dataProvider)
			: base(viewManager, dataProvider)
        {
        }

        protected override void CalculateLines()
        {
            if (_state == State.PlaceStart)
            {
                _descriptor = new RadialMultisegmentDescriptor(_lastHoveredGridPolygon);
                _descriptor.PlaceFirst(_snapPointWorld);
            }
            else if (_state == State.PlaceEnd)
            {
                _descriptor.PlaceLast(_snapPointWorld, _dataProvider.MultisegmentCount);
            }
        }

        /// <summary>
        /// Left empty; the first point is placed by CalculateLines while the state is PlaceStart.
        /// </summary>
        protected override void PlaceStart(bool change = false)
        {
        }

        protected override void ExecuteAddLines()
        {
            var c = new GAddStraightSegmentGroupCommand(GridPolygonGroup, -1, _descriptor.Lines);
            Execute(c);
        }

		public override void DrawFeedback()
		{
			if (MouseLeft) return;
			base.DrawFeedback();
			// Draws nothing when outside a polygon, inactive, or while the descriptor has no valid
			// lines.
			if (!_isInside || _descriptor == null || _state == State.Inactive || !_descriptor.IsValid ) { return; }
			using (var g = GetGraphics()) {
                FeedbackDrawer.DrawSegmentFeedback(GpGroup, _descriptor.Lines, g);
			}
		}
    }
}
