/*
 * Collects parameter changes into one product command. Each sash polygon contributes its changes
 * for its own product, and the group's infill level changes are added for the infill product.
 */
using Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils;
using RenviRen.Common;
using RenviRen.Structure;
using DebugHelper = RenviRen.Tools.GridManager.DebugHelper;

namespace RenviRen.Tools.GridManager
{
    public class ApplySashDivisionChangesCommand : ProductCommand
    {
        public ApplySashDivisionChangesCommand(SashDivisionEditingGridPolygonGroup gpGroup)
            : base(WireframeProductAgent.Instance, null, ProductUpdateSettings.None, 0)
        {
            foreach (SashPolygon sp in gpGroup.SashPolygons)
            {

                base.ParameterChanges.AddParameterChanges(sp.Product, sp.ParameterChanges);
            }

            // Added after every sash polygon's changes.
            base.ParameterChanges.AddParameterChanges(gpGroup.InfillProduct, gpGroup.InfillLevelParameterChanges);
        }
    }
}
