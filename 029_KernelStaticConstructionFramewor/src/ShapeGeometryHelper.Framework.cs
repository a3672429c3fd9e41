/*
 * Loads the construction's native statics into its 3-D framework and writes the framework back.
 * Loading reads the nodes first, then the beams, panels and supports that refer to them. It then
 * replaces the framework's lists and commits, and only after that attaches the loads to the
 * committed beams. Writing walks the same order into newly allocated native records and hands the
 * new statics object to the construction.
 */
using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    /// <summary>
    /// Moves the statics model between the construction's native statics object and its 3-D
    /// framework. The support rows of the shape model are not stored: the framework makes them
    /// again on each commit.
    /// </summary>
    public partial class ShapeGeometryHelper
    {
        /// <summary>
        /// Loads the construction's native statics into its framework, commits it (edges, merges,
        /// support rows) and puts the loads back on the beams they lie on.
        /// </summary>
        public static unsafe void NativeToInternal3DFramework(ModelWrapper.StaticConstruction staticConstruction)
        {
            Static3DFramework framework = staticConstruction.Framework;
            H_StaticsObject* statics = staticConstruction.Statics;
            // nodes maps native node pointers to managed nodes, and beams resolve their ends
            // through it; nodeList keeps native order for the ID lookups of panels and supports.
            Dictionary<IntPtr, StaticNode> nodes = new Dictionary<IntPtr, StaticNode>();
            List<StaticNode> nodeList = new List<StaticNode>();
            List<StaticBeam> beams = new List<StaticBeam>();
            List<StaticPanel> panels = new List<StaticPanel>();
            List<StaticSupport> supports = new List<StaticSupport>();
            // With no native statics the lists stay empty, so the framework is reset to an empty
            // model before the commit.
            if (statics != null)
            {
                // Nodes must come first: beams look up their ends by pointer, panels and supports
                // by node ID.
                foreach (IntPtr item in H_StaticsObject.Nodes(statics))
                {
                    H_StaticNode* native = (H_StaticNode*)item;
                    StaticNode node = new StaticNode(native->ID);
                    node.SetPosition(new Vect3(native->X, native->Y, native->Z));
                    nodes.Add(item, node);
                    nodeList.Add(node);
                }
                foreach (IntPtr item in H_StaticsObject.Beams(statics))
                {
                    beams.Add(StaticBeam.FromNative((H_StaticBeam*)item, nodes));
                }
                foreach (IntPtr item in H_StaticsObject.Panels(statics))
                {
                    H_StaticPanel* native = (H_StaticPanel*)item;
                    StaticPanel panel = new StaticPanel(native->ID);
                    for (int i = 0; i < native->CornerCount; i++)
                    {
                        // Corners are matched by node ID, in native corner order, up to
                        // CornerCount.
                        panel.Corners.Add(nodeList.Find(n => n.ID == native->CornerIds[i]));
                    }
                    panels.Add(panel);
                }
                foreach (IntPtr item in H_StaticsObject.Supports(statics))
                {
                    H_StaticSupport* native = (H_StaticSupport*)item;
                    StaticSupport support = new StaticSupport(native->ID);
                    support.Node = nodeList.Find(n => n.ID == native->NodeId);
                    // A support whose node ID matches no node is left out entirely.
                    if (support.Node == null)
                    {
                        continue;
                    }
                    // The beam is optional: with no match, ConnectedToBeam stays null and the
                    // support hangs on its node only.
                    support.ConnectedToBeam = beams.Find(b => b.ID == native->BeamId);
                    support.Type = native->DisplayType;
                    support.Rotation = new Vect3(native->RotationX, native->RotationY, native->RotationZ);
                    support._nativeType = native->Type;
                    // Native flag bytes become booleans, and any non-zero value counts as fixed.
                    support._fixedUX = native->FixedUX != 0;
                    support._fixedUY = native->FixedUY != 0;
                    support._fixedUZ = native->FixedUZ != 0;
                    support._fixedRX = native->FixedRX != 0;
                    support._fixedRY = native->FixedRY != 0;
                    support._fixedRZ = native->FixedRZ != 0;
                    // Links go both ways: the node and, when there is one, the beam list the
                    // support.
                    support.Node.ConnectedSupports.Add(support);
                    if (support.ConnectedToBeam != null)
                    {
                        support.ConnectedToBeam.Supports.Add(support);
                    }
                    supports.Add(support);
                }
            }
            framework.Nodes = nodeList;
            framework.Beams = beams;
            framework.Panels = panels;
            framework.Supports = supports;
            // The fixation and load lists start empty; the loads are added only after the commit.
            framework.SupportFixations = new List<StaticViewSupportFixation>();
            framework.LineLoads = new List<StaticLineLoad>();
            framework.PointLoads = new List<StaticPointLoad>();
            ShapeModel shapeModel = staticConstruction.ShapeModel;
            // Only a veranda has its fixed beam's deflection disabled, and this happens before the
            // commit.
            if (shapeModel.ShapeType == ShapeType.Veranda)
            {
                DisableDeflectionOnFixedVerandaBeam(framework.Beams);
            }
            // IDs are assigned before the fixation definition is read and the changes committed,
            // and again at the end once the loads are in.
            framework.CalculateIDs();
            framework.GetFixationDef(shapeModel);
            framework.CommitChanges();
            if (statics != null)
            {
                foreach (IntPtr item in H_StaticsObject.PointLoads(statics))
                {
                    H_StaticPointLoad* native = (H_StaticPointLoad*)item;
                    // Point loads are matched by beam ID among the beams as they stand after the
                    // commit; a load whose beam is not found is skipped.
                    StaticBeam beam = framework.Beams.Find(b => b.ID == native->BeamId);
                    if (beam == null)
                    {
                        continue;
                    }
                    StaticPointLoad load = new StaticPointLoad(native->ID);
                    load.FX = native->FX;
                    load.FY = native->FY;
                    load.FZ = native->FZ;
                    load.MX = native->MX;
                    load.MY = native->MY;
                    load.MZ = native->MZ;
                    load.SetParent(beam);
                    // The native position is saved on the load before Update, which is called only
                    // once the load is in PointLoads.
                    load._savedPosition = new Vect3(native->X, native->Y, native->Z);
                    framework.PointLoads.Add(load);
                    load.Update(framework);
                }
                List<StaticLineLoad> lineLoads = new List<StaticLineLoad>();
                foreach (IntPtr item in H_StaticsObject.LineLoads(statics))
                {
                    H_StaticLineLoad* native = (H_StaticLineLoad*)item;
                    // Unlike point loads, a line load is kept even when no beam matches, with a
                    // null parent.
                    StaticLineLoad load = new StaticLineLoad(native->ID, framework.Beams.Find(b => b.ID == native->BeamId));
                    load.StartX = native->StartX;
                    load.EndX = native->EndX;
                    load.StartLoad = native->StartLoad;
                    load.EndLoad = native->EndLoad;
                    load.IsVertical = native->IsVertical != 0;
                    load.IsPlain = native->IsPlain != 0;
                    lineLoads.Add(load);
                }
                // The collected line loads replace the list as a whole.
                framework.LineLoads = lineLoads;
            }
            framework.CalculateIDs();
        }

        /// <summary>
        /// Writes the framework into a new native statics object of the construction.
        /// </summary>
        public static unsafe void Internal3DFrameworkToNative(ModelWrapper.StaticConstruction staticConstruction)
        {
            Static3DFramework framework = staticConstruction.Framework;
            // A new statics object is built on every call; the construction's current one is
            // replaced only at the end.
            H_StaticsObject* statics = H_StaticsObject.New();
            Dictionary<StaticNode, IntPtr> nodes = new Dictionary<StaticNode, IntPtr>();
            foreach (StaticNode node in framework.Nodes)
            {
                H_StaticNode* native = NativeHeap.New<H_StaticNode>();
                native->ID = node.ID;
                native->X = node.x;
                native->Y = node.y;
                native->Z = node.z;
                // The map from each managed node to its native record lets beams write their end
                // pointers.
                nodes.Add(node, (IntPtr)native);
                // Node records join the statics in framework order, which is the order loading
                // reads back.
                H_StaticsObject.Nodes(statics).Add((IntPtr)native);
            }
            foreach (StaticBeam beam in framework.Beams)
            {
                H_StaticBeam* native = NativeHeap.New<H_StaticBeam>();
                beam.ToNative(native, nodes);
                H_StaticsObject.Beams(statics).Add((IntPtr)native);
            }
            foreach (StaticPanel panel in framework.Panels)
            {
                H_StaticPanel* native = NativeHeap.New<H_StaticPanel>();
                native->ID = panel.ID;
                // At most eight corners are stored: a panel with 10 corners keeps its first 8.
                native->CornerCount = Math.Min(panel.Corners.Count, 8);
                for (int i = 0; i < native->CornerCount; i++)
                {
                    native->CornerIds[i] = panel.Corners[i].ID;
                }
                H_StaticsObject.Panels(statics).Add((IntPtr)native);
            }
            foreach (StaticSupport support in framework.Supports)
            {
                // Skipping StaticViewSupportFixation entries keeps the generated support rows out
                // of the native object.
                if (support is StaticViewSupportFixation)
                {
                    continue;
                }
                H_StaticSupport* native = NativeHeap.New<H_StaticSupport>();
                native->ID = support.ID;
                native->NodeId = support.Node.ID;
                // ID 0 stands for no beam; point and line loads below follow the same rule.
                native->BeamId = support.ConnectedToBeam == null ? 0 : support.ConnectedToBeam.ID;
                native->Type = support._nativeType;
                native->DisplayType = support.Type;
                native->RotationX = support.Rotation.x;
                native->RotationY = support.Rotation.y;
                native->RotationZ = support.Rotation.z;
                // Flags are written as bytes 1 or 0, and loading reads any non-zero byte back as
                // true.
                native->FixedUX = (byte)(support._fixedUX ? 1 : 0);
                native->FixedUY = (byte)(support._fixedUY ? 1 : 0);
                native->FixedUZ = (byte)(support._fixedUZ ? 1 : 0);
                native->FixedRX = (byte)(support._fixedRX ? 1 : 0);
                native->FixedRY = (byte)(support._fixedRY ? 1 : 0);
                native->FixedRZ = (byte)(support._fixedRZ ? 1 : 0);
                H_StaticsObject.Supports(statics).Add((IntPtr)native);
            }
            foreach (StaticPointLoad load in framework.PointLoads)
            {
                H_StaticPointLoad* native = NativeHeap.New<H_StaticPointLoad>();
                // The load's current position is stored, and loading keeps it as _savedPosition.
                Vect3 position = load.GetPosition();
                native->ID = load.ID;
                native->BeamId = load._parent == null ? 0 : load._parent.ID;
                native->EdgeId = load.EdgeId;
                native->Distance = load.Distance;
                native->X = position.x;
                native->Y = position.y;
                native->Z = position.z;
                native->FX = load.FX;
                native->FY = load.FY;
                native->FZ = load.FZ;
                native->MX = load.MX;
                native->MY = load.MY;
                native->MZ = load.MZ;
                H_StaticsObject.PointLoads(statics).Add((IntPtr)native);
            }
            foreach (StaticLineLoad load in framework.LineLoads)
            {
                H_StaticLineLoad* native = NativeHeap.New<H_StaticLineLoad>();
                native->ID = load.ID;
                native->BeamId = load.Parent == null ? 0 : load.Parent.ID;
                native->StartX = load.StartX;
                native->EndX = load.EndX;
                native->StartLoad = load.StartLoad;
                native->EndLoad = load.EndLoad;
                native->IsVertical = (byte)(load.IsVertical ? 1 : 0);
                native->IsPlain = (byte)(load.IsPlain ? 1 : 0);
                H_StaticsObject.LineLoads(statics).Add((IntPtr)native);
            }
            // The new object is handed to the construction only after all of its records have been
            // added.
            staticConstruction.Statics = statics;
        }
    }
}
