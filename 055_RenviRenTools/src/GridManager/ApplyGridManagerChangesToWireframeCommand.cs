/*
 * Applies edited grid polygon groups to their shared wireframe group as one batch command. On
 * first execution each group's hidden transform is undone, and a resource snapshot may be taken if
 * preservation is enabled. The command then pushes itself as the wireframe model's command
 * processor and brackets the edits in an operation. Inside it, segments from every group are
 * added, edges are intersected and merged, and regions are added. The processor is then popped and
 * the snapshot finished.
 */
using System.Collections.Generic;
using System.Linq;
using Welnevan.Commands;
using Welnevan.GridManager.Commands;
using Welnevan.Wireframe;
using RenviRen.Structure.GridManager;
using RenviRen.Tools.GridManager.ResourcePreservation;
using DebugHelper = RenviRen.Tools.GridManager.DebugHelper;

namespace RenviRen.Tools.GridManager
{
    public class ApplyGridManagerChangesToWireframeCommand : DynamicBatchCommand
    {
        private readonly CPEditingGridPolygonGroup[] _gridPolygonGroups;
        private readonly WireframeModel _wireframeModel;
        private readonly WireframeGroup _wireframeGroup;

        /// <summary>
        /// Created only when ResourcePreservationMode is not Disabled, and read again by the same
        /// condition after the wireframe edits.
        /// </summary>
        private WireframeGroupResourceSnapshot _snapshot;

        public ResourcePreservationMode ResourcePreservationMode { get; set; }

        public ApplyGridManagerChangesToWireframeCommand(params CPEditingGridPolygonGroup[] gridPolygonGroups)
            : this(gridPolygonGroups.AsEnumerable())
        {
        }

        /// <summary>
        /// Throws on an empty sequence. The model and group are taken from the first element only,
        /// so every group passed in is treated as belonging to that same wireframe group.
        /// </summary>
        public ApplyGridManagerChangesToWireframeCommand(IEnumerable<CPEditingGridPolygonGroup> gridPolygonGroups)
        {
            if (!gridPolygonGroups.Any()) throw new System.Exception("ApplyGridManagerChangesToWireframeCommand: Empty GridPolygonGroup enumeration!");
            _gridPolygonGroups = gridPolygonGroups.ToArray();
            _wireframeModel = gridPolygonGroups.First().WireframeModel;
            _wireframeGroup = gridPolygonGroups.First().WireframeGroup;
        }

        protected override bool FirstExecuteCore()
        {
            foreach (CPEditingGridPolygonGroup gpg in _gridPolygonGroups)
            {
                // Temporarily undo hidden transform.
                TransformGridPolygonGroupCommand cmd = new TransformGridPolygonGroupCommand(gpg, gpg.HiddenTransform.Inverse);
                // Runs before this command is pushed as the wireframe command processor.
                cmd.Execute();
            }

            if (ResourcePreservationMode != ResourcePreservationMode.Disabled)
            {
                // Resource Preservatin Enabled.

                CPEditingGridPolygonGroup gpgForRefimpl = null;
                // Only ByBBoxMatching hands the snapshot a reference group, the first one. Every
                // other enabled mode passes null.
                if (ResourcePreservationMode == ResourcePreservationMode.ByBBoxMatching)
                {
                    gpgForRefimpl = _gridPolygonGroups.First();
                }

                _snapshot = new WireframeGroupResourceSnapshot(_wireframeGroup, CoveringPlaneIdentificationMode.ByReference, gpgForRefimpl);
                _snapshot.BeginFirstExecOn(this);
            }

            // Push and pop bracket the whole wireframe edit, so changes made between them are
            // processed by this command.
            _wireframeModel.PushCommandProcessor(this);

            _wireframeModel.BeginOperation(_wireframeGroup);

            foreach (var gpg in _gridPolygonGroups)
            {
                // Segments from all groups are added before intersection detection, so edges from
                // different groups are also intersected and merged in common lines.
                gpg.AddSegmentsToWireframeAndRemoveExistingFaces();
            }

            _wireframeModel.DetectEdgeIntersections();
            _wireframeModel.MergeEdgesInCommonLine();

            foreach (var gpg in _gridPolygonGroups)
            {
                gpg.AddRegionsToWireframe();
            }

            // XOR with All clears the Occlusion flag, so every end-operation task except occlusion
            // runs.
            _wireframeModel.EndOperation(EndOperationTasks.All ^ Welnevan.Wireframe.EndOperationTasks.Occlusion);

            _wireframeModel.PopCommandProcessor();

            // Resource Preservatin Post-Fix
            if (ResourcePreservationMode != ResourcePreservationMode.Disabled)
            {
                // Safe to call here because _snapshot was created under the same condition above.
                _snapshot.EndFirstExecOn(this, null);
            }

            return true;
        }
    }
}
