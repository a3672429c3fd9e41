using System;
using System.Collections.Generic;
using System.Linq;
using GlmSharp;
using Kernel.dotnet.SceneGraph;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;
using Welnevan.Math.LinearAlgebra;

namespace Presentation.StaticConstruction.View3d
{
    public static class GraphElementChildren
    {
        /// <summary>Takes the child out of the list without releasing it (it may be added again).</summary>
        public static void Extract(this List<GraphElement> children, GraphElement child)
        {
            children.Remove(child);
        }
    }

    /// <summary>
    /// A load drawn to a size that follows the strongest load of the view (StaticLoadToSizeManager).
    /// </summary>
    public interface IStaticLoadSynchronizableSize
    {
        int GetID();

        /// <summary>The strongest force of the load.</summary>
        double GetGreatestForce();

        /// <summary>The factor forces are drawn to (mm per unit of force); taken on the next Refresh.</summary>
        void SetSizeFactor(double factor);

        /// <summary>Draws the load again.</summary>
        void Refresh();
    }

    /// <summary>
    /// The line loads of the framework, drawn on their beams, scaled with the other loads.
    /// </summary>
    public class LineLoadView3dGroup : StaticGraphElement
    {
        private readonly List<LineLoadView3d> _loads = new List<LineLoadView3d>();
        private StaticLoadToSizeManager _manager;
        private StaticMaterialContext _materials;

        /// <summary>The strongest force of the group's loads.</summary>
        public double StrongestForce { get; private set; }

        public void Initialize(StaticLoadToSizeManager manager, StaticMaterialContext materials)
        {
            _manager = manager;
            _materials = materials;
        }

        /// <summary>
        /// A view per load: plain when both ends carry the same force, trapezoidal otherwise;
        /// vertical loads point down, the others across the beam.
        /// </summary>
        public void FromList(List<StaticLineLoad> loads)
        {
            foreach (StaticLineLoad load in loads)
            {
                if (load.Parent == null)
                    continue;
                Vect3 dir = load.IsVertical ? new Vect3(0, -1, 0) : new Vect3(0, 0, -1);
                LineLoadView3d view = load.IsPlain || Math.Abs(load.StartLoad - load.EndLoad) < 1e-9
                    ? new LineLoadView3dPlain(load.ID, this, load.Parent, dir, load.StartX, load.EndX, load.StartLoad, _materials)
                    : new LineLoadView3dTrapezoidal(load.ID, this, load.Parent, dir, load.StartX, load.EndX, load.StartLoad, load.EndLoad, _materials);
                StrongestForce = Math.Max(StrongestForce, Math.Max(Math.Abs(load.StartLoad), Math.Abs(load.EndLoad)));
                _loads.Add(view);
                Add(view);
                _manager?.AddLoad(view, false);
            }
        }

        public void Cleanup()
        {
            foreach (LineLoadView3d load in _loads)
                _manager?.RemoveLoad(load, false);
            _loads.Clear();
            StrongestForce = 0;
            Clear();
        }
    }

    /// <summary>
    /// A support drawn by its kind: a pyramid under the node (pinned), the pyramid on a roller
    /// (movable) or a block (fixed).
    /// </summary>
    public class SupportView3dShape : SupportView3d
    {
        private readonly List<GraphElement> _parts = new List<GraphElement>();
        private readonly Material _material;

        public SupportView3dShape(StaticSupport support, int rowId, StaticMaterialContext materials)
            : base(support.ID, rowId, SConv.Vect(support.Rotation), materials)
        {
            switch (support.Type)
            {
                case StaticSupportDisplayType.SSDT_MOVABLE:
                    _material = materials.SupportMove;
                    AddPart(new SupportPyramid(BaseCircuit, 120f));
                    AddPart(new SupportCylinder(30f, 120f, 12), new vec3(0, -150, 0));
                    break;
                case StaticSupportDisplayType.SSDT_PINNED:
                    _material = materials.SupportPinned;
                    AddPart(new SupportPyramid(BaseCircuit, 120f));
                    break;
                default:
                    _material = materials.SupportFixed;
                    AddPart(new SupportCylinder(60f, 60f, 4));
                    break;
            }
            SetSupportPosition(support.Node.GetPosition());
        }

        private void AddPart(GraphElement part, vec3? offset = null)
        {
            (part as SupportPyramid)?.SetWireframeRef(this);
            (part as SupportCylinder)?.SetWireframeRef(this);
            part.SetMaterial(_material);
            if (offset.HasValue)
                part.SetPosition(offset.Value);
            _parts.Add(part);
            Add(part);
        }

        public override void HighlightOn()
        {
            base.HighlightOn();
            foreach (GraphElement part in _parts)
                part.SetMaterial(_materials.SupportSelected);
        }

        public override void HighlightOff()
        {
            base.HighlightOff();
            foreach (GraphElement part in _parts)
                part.SetMaterial(_material);
        }
    }

    /// <summary>
    /// The supports of the framework; the supports of a row of the fixation table (same row id)
    /// can be highlighted together.
    /// </summary>
    public class SupportView3dGroup : StaticGraphElement
    {
        private readonly List<SupportView3d> _supports = new List<SupportView3d>();

        public void FromList(List<StaticSupport> supports, StaticMaterialContext materials)
        {
            foreach (StaticSupport support in supports)
            {
                if (support.Node == null)
                    continue;
                StaticViewSupportFixation fixation = support as StaticViewSupportFixation;
                SupportView3dShape view = new SupportView3dShape(support, fixation != null ? fixation.FixationRowId : support.ID, materials);
                _supports.Add(view);
                Add(view);
            }
        }

        /// <summary>Highlights the supports of the row and no other (a row id no support has: none).</summary>
        public void HighlightSupportsById(int rowId)
        {
            foreach (SupportView3d support in _supports)
            {
                if (support.RowId == rowId)
                    support.HighlightOn();
                else if (support.Highlighted)
                    support.HighlightOff();
            }
        }

        public void Cleanup()
        {
            _supports.Clear();
            Clear();
        }
    }

    /// <summary>
    /// The panes of the construction drawn as transparent faces between their corners.
    /// </summary>
    public class WindowInfillManager : StaticGraphElement
    {
        private Static3DFramework _framework;
        private ShapeModel _shape;

        public void Initialize(Static3DFramework framework, ShapeModel shape)
        {
            _framework = framework;
            _shape = shape;
        }

        /// <summary>A face per panel of the framework, in place of the earlier ones.</summary>
        public void CreateInfils()
        {
            Clear();
            if (_framework == null)
                return;
            Material glass = new Material(new vec3(0.7f, 0.85f, 1f), 0.3f);
            foreach (StaticPanel panel in _framework.Panels)
            {
                List<StaticNode> corners = panel.Corners;
                for (int i = 0; i < corners.Count; i++)
                {
                    Line border = new Line(SConv.Vect(corners[i].GetPosition()), SConv.Vect(corners[(i + 1) % corners.Count].GetPosition()));
                    border.SetMaterial(glass);
                    border.Pickable = false;
                    Add(border);
                }
            }
        }
    }
}
