using System.Text;
using Welnevan.GridManager.GridObjects;
using Welnevan.Wireframe;

namespace Welnevan.GridManager.ResourcePreservation {
	internal class ResourceMap {
		public GridPolygonGroupSnapshot Snapshot { get; private set; }
		
		internal NCHMap HorizontalNchMap { get; private set; }
		internal NCHMap VerticalNchMap { get; private set; }

		public NetNodeMap NetNodeMap { get; private set; }

		public SegmentMap SegmentMap { get; private set; }

		public InfillMap InfillMap { get; private set; }

		/// <summary>
		/// Order matters. Node mapping needs the component maps, and segment and infill maps read
		/// the node mapping.
		/// </summary>
		public ResourceMap(GridPolygonGroupSnapshot snapshot, GridPolygonGroup gpg, bool applyRobustContourMapping = false) {
			Snapshot = snapshot;

			HorizontalNchMap = new NCHMap(snapshot.HorizontalGrid, gpg.GetHandleCollectionByOrientation(Math.Geometry.Orientation.Horizontal));
			VerticalNchMap = new NCHMap(snapshot.VerticalGrid, gpg.GetHandleCollectionByOrientation(Math.Geometry.Orientation.Vertical));

			NetNodeMap = new NetNodeMap(this, gpg);

			// The contour pairs are imported into the component maps before those maps are
			// initialised.
			if (applyRobustContourMapping) {
                // MapContour will iterate through the net nodes and maps the we verified that imported from grid or wireframe
                // later it will map the net nodes we are sure that had the counterpart in the snapshot as well.
				NetNodeMap.MapContour();
				
                // wireframe information will retrieve the correct grid component offsets using that we mapped before
				HorizontalNchMap.ImportExistingNodeMappings(NetNodeMap);
				VerticalNchMap.ImportExistingNodeMappings(NetNodeMap);
			}

			HorizontalNchMap.Init(applyRobustContourMapping);
            VerticalNchMap.Init(applyRobustContourMapping);

            /* If not mapped with MapContour we initialize the mapping with less robustness
             * that wont apply grid modification detection and hence cannot deal with modifications
             */
            NetNodeMap.Init();
			
			SegmentMap = new SegmentMap(this, gpg);
			
			InfillMap = new InfillMap(this, gpg);
		}

        public string PrintNCHMappings()
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("Horizontal NCH mappings:\n");
            sb.AppendLine(HorizontalNchMap.ToString());
            sb.Append("Vertical NCH mappings:\n");
            sb.AppendLine(VerticalNchMap.ToString());
            return sb.ToString();
        }

		/// <summary>
		/// Nodes are restored before segments and segments before infills, in that order.
		/// </summary>
		public void RestoreResources() { 
			/* steps:
			 *  1. restore net nodes
			 *  2. restore (composite)segments
			 *  3. restore infills
			 */

			WireframeResourceUtils.RestoreResources(NetNodeMap);
			WireframeResourceUtils.RestoreResources(SegmentMap);
			WireframeResourceUtils.RestoreResources(InfillMap);
		}
	}
}
