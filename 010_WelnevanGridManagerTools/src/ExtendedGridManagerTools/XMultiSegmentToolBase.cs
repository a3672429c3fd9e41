/*
 * Base for tools that place a group of segments with two clicks. The first click in PlaceStart
 * calls the subclass's PlaceStart to build a descriptor and moves to PlaceEnd. The second click
 * runs ExecuteAddLines, but only if the click is inside and the descriptor is valid, and then
 * returns to PlaceStart. A click with _isInside false instead runs ExecClickAway and restarts.
 * Placement settings come from an IMultisegmentDataProvider, whose change event rebuilds the
 * descriptor in place while the end point is still being chosen.
 */
using Welnevan.GridManager.CalculatedObjects.Dimensions;
using Welnevan.GridManager.Descriptors;
using Welnevan.GridManager.ViewManagement;
using System;


namespace Welnevan.GridManager.Tools.ExtendedGridManagerTools
{    
    public abstract class XMultiSegmentToolBase : XSegmentPlacementToolBase
    {
        public enum State
        {
            Inactive,
            PlaceStart,
            PlaceEnd
        }

        /// <summary>
        /// Alias members share the underlying value of the member they name, so KeepLast and Multi
        /// compare equal to Rectangle and cannot be told apart from it.
        /// </summary>
        public enum MultisegmentPlacementType
        {
            Count,
            Distance,
            /// <summary>
            /// The segments outline a rectangle.
            /// </summary>
            Rectangle,

            // The names 039's division panels and managers use.
            MegasegmentCount = Count,
            MegaSegmentsDistance = Distance,
            KeepLast = Rectangle,
            Multi = Rectangle
        }

        public enum SegmentsOrientationType
        {
            Auto,
            Horizontal,
            Vertical,            
        }



        /// <summary>
        /// Supplies placement type, count, distance, clip mode and dimension targets; subclasses
        /// read these each time they build a descriptor.
        /// </summary>
        public interface IMultisegmentDataProvider
        {
            MultisegmentPlacementType MultisegmentPlacementType { get; }

            int MultisegmentCount { get; }

            double MultisegmentDistance { get; }

            event Action MultisegmentDataChanged;

            ClipMode ClipMode { get; }

            XDimensionTargets DimensionTargets { get; }
        }

        /// <summary>
        /// The tool starts waiting for a first click; OnAttached sets this again.
        /// </summary>
        protected State _state = State.PlaceStart;



        protected IMultisegmentDataProvider _dataProvider;



        protected abstract ICommandDescriptor Descriptor { get; set; }

        /// <summary>
        /// change is true when the descriptor must be rebuilt for an existing start point after the
        /// provider's data changed.
        /// </summary>
        protected abstract void PlaceStart(bool change = false);        
        protected abstract void ExecuteAddLines();

        protected override void OnAttached()
        {
            base.OnAttached();
            this._state = State.PlaceStart;
        }

        /// <summary>
        /// Subscribes to the provider's change event, so dataProvider must not be null or the
        /// constructor throws.
        /// </summary>
        protected XMultiSegmentToolBase(ViewManager viewManager, IMultisegmentDataProvider dataProvider)
            : base(viewManager)
        {
            mShowSnapFeedback = false;
            this._dataProvider = dataProvider;


            this._dataProvider.MultisegmentDataChanged += this.HandleMultisegmentDataChanged;
        }


        /// <summary>
        /// Returns true and restarts placement when the click lies outside; the caller then ignores
        /// the click.
        /// </summary>
        protected bool DoClickAway()
        {
            if (!_isInside)
            {
                ExecClickAway();
                _state = State.PlaceStart;
                NotifyStateChanged();
                return true;
            }
            return false;
        }

        protected void NotifyStateChanged()
        {
        }

        public override bool IsStandby
        {
            get { return _state == State.PlaceStart; }
        }

        /// <summary>
        /// A detached tool becomes Inactive. The descriptor is cleared through the subclass's
        /// Descriptor setter, which therefore receives null.
        /// </summary>
        public override void Reset()
        {
            _state = IsAttached ? State.PlaceStart : State.Inactive;
            Descriptor = null;
        }

        public override void OnLeftButtonDown(Welnevan.Math.LinearAlgebra.Vect2 pMousepos)
        {
            base.OnLeftButtonDown(pMousepos);

            if (DoClickAway())
            {
                return;
            }

            // Any state other than PlaceStart, Inactive included, treats the click as the end
            // click.
            switch (_state)
            {
                case State.PlaceStart:
                    PlaceStart();
                    _state = State.PlaceEnd;
                    NotifyStateChanged();
                    break;               

                default:
                    // Lines are added only for a valid descriptor, but the state returns to
                    // PlaceStart either way, so an invalid end click discards the placement.
                    if (_isInside && Descriptor.IsValid)
                    {
                        ExecuteAddLines();
                    }
                    _state = State.PlaceStart;
                    NotifyStateChanged();                    
                    break;
            }
        }


        /// <summary>
        /// Only a placement already in progress is rebuilt; PlaceStart(true) keeps the existing
        /// start point and applies the new settings.
        /// </summary>
        private void HandleMultisegmentDataChanged()
        {
            if (_state == State.PlaceEnd)
            {
                PlaceStart(true);
            }
        }
    }
}
