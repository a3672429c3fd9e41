/*
 * Wraps UpdateScriptTemplateCommand so that covering plane data, grid polygons and resources of
 * the template's wireframe survive the update. Before the update it records a grid polygon group
 * for each existing plane and begins a resource snapshot. After the update, each new plane is
 * paired with the old plane that has the same InitialFaceId. Paired planes get the old data
 * entries added, their inner segments deleted and the old grid polygon copied in, and the grid
 * changes are then applied to the wireframe. Pairing uses the id only, with no normal check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.Math.LinearAlgebra;
using Welnevan.ProductConfigurator.Assembling.Utils.ProductCommandUtils;
using Welnevan.Wireframe;
using RenviRen.Structure.Templates;
using RenviRen.Tools.GridManager;
using RenviRen.Tools.GridManager.ResourcePreservation;

namespace RenviRen.Tools
{
	public class UpdateScriptTemplateWithPreservationCommand : DynamicBatchCommand
	{
		private readonly ScriptTemplateProduct _template;
		private readonly ProductCommand _productCommand;

		public UpdateScriptTemplateWithPreservationCommand(ScriptTemplateProduct template, ProductCommand productCmd)
		{
			_productCommand = productCmd;
			_template = template;
		}

		protected override bool FirstExecuteCore()
		{
			var dicCPsAndOriginalGridPolygons =
				new Dictionary<CoveringPlane, CPEditingGridPolygonGroup>();
			// Keys are the planes present before the update and are the only candidates for
			// pairing.
			foreach (var coveringPlane in _template.WireframeObject.CoveringPlanes)
				dicCPsAndOriginalGridPolygons.Add(
					coveringPlane,
					CPEditingGridPolygonGroup.Create(coveringPlane, true));

			var resourceSnapshot =
				new WireframeGroupResourceSnapshot(_template.WireframeObject, CoveringPlaneIdentificationMode.ByInitialId);
			resourceSnapshot.BeginFirstExecOn(this);

			// The nested command makes the product change and the template update part of this
			// batch.
			ProcessCommand(new UpdateScriptTemplateCommand(_template, _productCommand));

			foreach (CoveringPlane newCP in _template.WireframeObject.CoveringPlanes)
			{
				// Where is lazy, so Any, ContainsAtLeastNElements and First each enumerate the
				// keys again.
				var copyList =
					dicCPsAndOriginalGridPolygons.Keys.Where(cp => cp.InitialFaceId == newCP.InitialFaceId);
				// A plane with no old counterpart keeps its own data and polygon.
				if (!copyList.Any())
				{
					continue;
				}

				// Two old planes sharing one id abort the whole command with an exception.
				if (copyList.ContainsAtLeastNElements(2))
					throw new Exception("Multiple CoveringPlanes have the same InitialFaceId.");
				CoveringPlane origCP = copyList.First();

				foreach (var oldCPData in origCP.Data)
					newCP.Data.Add(oldCPData.Key, oldCPData.Value);
			}

			var newCPWithOldGridManagersList = new List<CPEditingGridPolygonGroup>();
			foreach (CoveringPlane newCP in _template.WireframeObject.CoveringPlanes)
			{
				var copyList =
					dicCPsAndOriginalGridPolygons.Keys.Where(cp => cp.InitialFaceId == newCP.InitialFaceId);
				if (!copyList.Any())
				{
					continue;
				}

				if (copyList.ContainsAtLeastNElements(2))
					throw new Exception("Multiple CoveringPlanes have the same InitialFaceId.");
				CoveringPlane origCP = copyList.First();
				CPEditingGridPolygonGroup origGridManager = dicCPsAndOriginalGridPolygons[origCP];

				var newCPWithOldGridManager = CPEditingGridPolygonGroup.Create(newCP, true, null, false);
				newCPWithOldGridManagersList.Add(newCPWithOldGridManager);

				// The new polygon's inner segments are removed first, so after the copy it holds
				// only the old layout.
				ProcessCommand(
					new DeleteSegmentGroupAction(newCPWithOldGridManager.SingleGridPolygon,
						newCPWithOldGridManager.SingleGridPolygon.InnerSegments));

				ProcessCommand(
					new CopyGridPolygonCommand(
						origGridManager.SingleGridPolygon,
						newCPWithOldGridManager.SingleGridPolygon,
						Vect2.Zero));
			}

			foreach (var newCPWithOldGridManager in newCPWithOldGridManagersList)
			{
				ProcessCommand(new ApplyGridManagerChangesToWireframeCommand(new[] {newCPWithOldGridManager}));
			}

			try
			{
				// Passing null means no explicit pairing dictionary is given; any exception from
				// ending the snapshot is ignored.
				resourceSnapshot.EndFirstExecOn(this, null);
			}
			catch (Exception)
			{
			}

			return true;
		}
	}
}
