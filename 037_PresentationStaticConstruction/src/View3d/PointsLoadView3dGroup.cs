/*
 * Keeps a set of point-load views in step with the scene: a list, an optional size manager,
 * force-edit subscriptions and add/remove events. FromList builds views from model loads by
 * matching each load's edge number to a wireframe edge. ToStaticList turns views back into model
 * loads. When a size manager is set, adds and removes go through it, and any force edit resizes
 * all loads before the edited one is redrawn. Cleanup tears everything down without resizing.
 */
using Welnevan.Wireframe;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using System.Collections.Generic;
using System.Linq;
using RenviRen.Structure;



namespace Presentation.StaticConstruction.View3d
{
    public class PointsLoadView3dGroup : StaticGraphElement
    {
        private List<PointsLoadView3d> _pointLoads;
        private StaticLoadToSizeManager _manager;

        public event GroupModified AddingElement;
        public event GroupModified RemovingElement;
        public delegate void GroupModified(PointsLoadView3d element);

        public PointsLoadView3dGroup()
        {
            _pointLoads = new List<PointsLoadView3d>();
            _manager = null;
        }

        public void SetSizeManager(StaticLoadToSizeManager manager)
        {
            _manager = manager;
        }
        
        public void FromList(List<StaticPointLoad> pointLoadsList, RenviRenWireframeModel wireFrame, Static3DFramework framework, StaticMaterialContext material)
        {
            foreach (StaticPointLoad load in pointLoadsList)
            {
                var pointLoad = new PointsLoadView3d(material, load);

                pointLoad.SetFrameworkEdgeGroup(framework.WireframeModelSceneGroup);

                // Edge ids are read by removing "edge" and parsing the rest as an integer, so
                // "edge12" matches EdgeId 12. int.Parse throws if the remainder is not a number,
                // and loads with no matching edge are skipped.
                WireframeEdge edge = wireFrame.AllEdges.FirstOrDefault(x => int.Parse(x.CustomId.Id.Replace("edge", "")) == load.EdgeId);
                if (edge == null)
                    continue;


                pointLoad.UpdateEdge(edge, load.Distance);

                // False stops the size manager from resizing once per loaded item.
                AddNewLoad(pointLoad, false);
            }
        }

        public List<StaticPointLoad> ToStaticList()
        {
            List<StaticPointLoad> loads = new List<StaticPointLoad>();
            foreach (PointsLoadView3d load in _pointLoads)
            {
                // Loads whose ID is zero or below are left out of the returned list.
                if (load.ID <= 0)
                {
                    continue;
                }
                loads.Add(load.StaticPointLoad);
            }
            return loads;
        }
    
        /// <summary>
        /// Registers the load with the manager, list and scene, then subscribes to force edits and
        /// raises AddingElement last, so handlers see a fully added load.
        /// </summary>
        internal void AddNewLoad(PointsLoadView3d pointLoad, bool updateSize = true)
        {
            if (_manager != null)
            {
                _manager.AddLoad(pointLoad, updateSize);
            }
            _pointLoads.Add(pointLoad);
            Add(pointLoad);
            pointLoad.ForceEdited += PointLoad_ForceEdited;
            AddingElement?.Invoke(pointLoad);
        }

        /// <summary>
        /// Remove point load with given ID.
        /// </summary>
        internal bool RemoveLoad(int pointLoadId, bool updateSize = true)
        {
            // Only the first load with this ID is removed if several share it.
            PointsLoadView3d pointLoad = _pointLoads.FirstOrDefault(x => x.ID == pointLoadId);
            if (pointLoad == null)
            {
                return false;
            }

            if (_manager != null)
            {
                _manager.RemoveLoad(pointLoad, updateSize);
            }
            _pointLoads.Remove(pointLoad);
            // Geometry is cleared and the handler detached before RemovingElement is raised and
            // the element leaves the scene.
            pointLoad.Clear();
            pointLoad.ForceEdited -= PointLoad_ForceEdited;
            RemovingElement?.Invoke(pointLoad);
            Remove(pointLoad);

            return true;
        }

        /// <summary>
        /// Event raised on point load's force value is changed.
        /// </summary>
        private void PointLoad_ForceEdited(PointsLoadView3d p)
        {
            if (_manager != null)
            {
                // All loads are resized first, so the edited load redraws against the updated
                // scale.
                _manager.UpdateSize(true);
            }
            p.Refresh();
        }

        /// <summary>
        /// Get instance of point load with given ID.
        /// </summary>
        internal bool TryGetPointLoad(int pointLoadId, out PointsLoadView3d pointLoad)
        {
            pointLoad = _pointLoads.FirstOrDefault(x => x.ID == pointLoadId);
            return pointLoad != null;
        }

        internal void Cleanup()
        {
            // Always removes index 0, since each successful RemoveLoad shortens the list. Without
            // the false branch, a failed removal would retry the same item forever.
            Clear();
            while (_pointLoads.Count > 0)
            {
                if (!RemoveLoad(_pointLoads[0].ID, false))
                {
                    _pointLoads.Clear(); // just in case
                    return;
                }
            }
        }
    }
}
