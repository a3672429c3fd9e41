/*
 * Gathers into one product command, run through the wireframe product agent, the parameter changes
 * of each sash polygon's product plus the infill product's level changes.
 */
using Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils;

using RenviRen.Common;

namespace Presentation.Winforms.Framework.Tools.GridManager
{
	public class ApplySashDivisionChangesCommand : ProductCommand
	{
		public ApplySashDivisionChangesCommand( SashDivisionEditingGridPolygonGroup gpGroup )
			: base( WireframeProductAgent.Instance )
		{
			foreach ( var p in gpGroup.SashPolygons )
            {
				ParameterChanges.AddParameterChanges( p.Product, p.ParameterChanges );
			}

			ParameterChanges.AddParameterChanges( gpGroup.InfillProduct, gpGroup.InfillLevelParameterChanges );
		}
	}
}
