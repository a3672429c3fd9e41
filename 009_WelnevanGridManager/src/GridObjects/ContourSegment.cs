/*
 * A straight segment forming a polygon's contour; it reports itself as a contour entity and
 * mirrors its owning polygon's selection when added persistently.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ProductModeling;

namespace Welnevan.GridManager.GridObjects {
	public class ContourSegment: StraightSegment {
		protected internal ContourSegment(
				GridPolygon pOwnerPolygon,
				NetNode pStartNetNode,
				NetNode pEndNetNode)
				: base(pOwnerPolygon, pStartNetNode, pEndNetNode) {
		}

		public ContourSegment() {
		}

		public override bool IsContourSegment {
			get { return true; }
		}

		public override GMEntities EntityType {
			get { return GMEntities.Contour; }
		}

		public override String ToString() {
			// Reads the position of both net nodes, so both must be set.
			return String.Format("[ContourSegment {0} -> {1}]",
				this.StartNetNode.Position,
				this.EndNetNode.Position);
		}

		protected internal override void OnAddedPersistent() {
			// Set before the base handler runs, so a contour added to a selected polygon is
			// already selected.
			IsSelected = this.mOwnerPolygon.IsSelected;

			base.OnAddedPersistent();
		}

		public override void CopyTo(ProjectElement other, DuplicationContext ctx) {
			base.CopyTo(other, ctx);
			var target = (ContourSegment)other;
		}
	}
}
