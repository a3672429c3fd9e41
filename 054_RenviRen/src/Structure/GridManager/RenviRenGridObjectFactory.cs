/*
 * Configures grid objects from settings taken from a view factory, falling back to default
 * settings when no view factory is given. The constructor fixes the arc subdivision length once,
 * choosing between the sash length and the covering-plane length. The profiled flag both enables
 * fixed net component handles and reports the model as profiled. Net component handles receive the
 * view configurator's graphic parameters, and menus are built and then post-constructed in one
 * call.
 */
using Welnevan.GridManager;
using Welnevan.GridManager.Configuration;
using Welnevan.GridManager.GridObjects;
using Welnevan.Math.Geometry;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager.GridObjects;

namespace RenviRen.Structure.GridManager
{
    public class RenviRenGridObjectFactory : GridObjectConfigurator
    {
        public RenviRenGridManagerSettings Settings { get; }
        private readonly bool _isProfiled;

        public override double MinimalArcSubdivisionSegmentLength { get; }

        public override GMEntities EnabledExtensionEntities => Settings.EnabledExtensionEntities;

        public override double GridTolerance => Settings.GridTolerance;

        public RenviRenViewFactory ViewConfigurator => (RenviRenViewFactory)base.ViewConfigurator; 

        public override bool EnableFixedNetComponentHandles => _isProfiled;

        public override bool IsModelProfiled => _isProfiled;

        public RenviRenGridObjectFactory(RenviRenViewFactory viewFactory, bool sashGp, bool isProfiled = false) : base(viewFactory)
        {
            _isProfiled = isProfiled;
            // A null view factory is accepted: settings then come from DefaultSettings.
            Settings = viewFactory != null ? viewFactory.Settings : RenviRenGridManagerSettings.DefaultSettings;

            // Read once and stored as a double, so later changes to Settings do not affect it; for
            // example, sashGp true takes SashArcSubdivisionLength.
            MinimalArcSubdivisionSegmentLength = sashGp ? Settings.SashArcSubdivisionLength : Settings.CoveringPlaneArcSubdiDivisionLength;
        }

        protected override NetComponentHandle ImpCreateNetComponentHandle(GridPolygonGroup pGpGroup, Orientation pOrientation, double pPosition)
        {
            // The null-conditional passes null graphic parameters when there is no view
            // configurator.
            return new RenviRenNetComponentHandle(pGpGroup, pOrientation, pPosition, ViewConfigurator?.GraphicNCHandleParameters);
        }

        public NCHMenu CreateNCHMenu(RenviRenNetComponentHandle pOwnerHandle)
        {
            // Because PostConstruct's result is cast with as, the method returns null if that
            // result is not an NCHMenu.
            return new NCHMenu(pOwnerHandle).PostConstruct() as NCHMenu;
        }
    }
}
