using System;
using System.Collections.Generic;
using Welnevan.Math.LinearAlgebra;
using StaticCalcModule;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    /// <summary>
    /// The statics geometry of each shape. x runs along the shape's length, y up and z away from
    /// the house wall. A panel is laid out from its corners A, B, C (D = A + C - B): the members
    /// running up it (mullions, rafters) stand at the gaps along B→A, the members across it
    /// (transoms) at the gaps along B→C; the panel's corners are listed A, B, C, D. The edges of a
    /// panel cannot be deleted; a line two panels share belongs to both (panel id -1).
    /// </summary>
    public partial class ShapeGeometryHelper
    {
        private unsafe H_StaticsObject* _statics;
        private bool emptyPanel;

        public ShapeGeometryHelper()
        {
            nodeId = 0;
            beamId = 0;
            panelId = 0;
            supportId = 0;
            limitChannelDisplacement = null;
            roofDeadLoad = 0.0;
            facadeDeadLoad = 0.0;
        }

        private unsafe void ReleaseResources()
        {
            windLoadSettings = null;
            _statics = null;
        }

        /// <summary>
        /// Builds the statics geometry of the construction's shape with the construction's
        /// limits (and the limits of single beams these add), hands it to the construction and
        /// loads it into the construction's framework.
        /// </summary>
        public static unsafe void GenerateFramework(ModelWrapper.StaticConstruction staticConstruction)
        {
            using (ShapeGeometryHelper helper = new ShapeGeometryHelper())
            {
                helper.limitChannelDisplacement = staticConstruction.LimitChannelDisplacements;
                H_StaticsObject* statics = helper.GenerateGeometry(staticConstruction.ShapeModel);
                // A shape whose sizes are not entered yet has a panel without area: no geometry.
                staticConstruction.Statics = helper.emptyPanel ? null : statics;
                staticConstruction.LimitChannelDisplacements = helper.limitChannelDisplacement;
            }
            NativeToInternal3DFramework(staticConstruction);
        }

        #region Shapes

        private unsafe H_StaticsObject* GenerateGeometryForWindow(WindowModel model)
        {
            BeginStatics();
            H_WindowModel* native = (H_WindowModel*)model.GetShapeModel();
            PanelGrid grid = AddPanel(Vect3.Zero, new Vect3(native->Length, 0, 0), new Vect3(0, native->Height, 0),
                Gaps(model.VentDistances, native->NumberOfVents - 1, native->Length), Gaps(null, 0, native->Height),
                LimitChannelDisplacementType.II, LimitChannelDisplacementType.II, H_StaticBeam.BeamType.FixedBeam);
            AddCornerSupports(grid);
            return _statics;
        }

        private unsafe H_StaticsObject* GenerateGeometryForCompositeConstruction(CompositeConstructionModel model)
        {
            BeginStatics();
            AddCornerSupports(AddMullionTransomPanel(model,
                LimitChannelDisplacementType.OriginalMullionVertical, LimitChannelDisplacementType.BeamHorizontal | LimitChannelDisplacementType.BeamVertical));
            return _statics;
        }

        /// <summary>
        /// The pane hangs on the wall at its top edge and rests at its front edge: each rafter is
        /// pinned at the wall and movable at the front.
        /// </summary>
        private unsafe H_StaticsObject* GenerateGeometryForOnePane(OnePaneModel model)
        {
            BeginStatics();
            double length = model.Length;
            double slope = Math.Sqrt(model.Height * model.Height + model.B * model.B);
            PanelGrid grid = AddPanel(new Vect3(0, model.Height, 0), new Vect3(length, model.Height, 0), new Vect3(0, 0, model.B),
                Gaps(model.RaftersDistances, model.Rafters, length), Gaps(model.TransomsDistances, model.Transoms, slope),
                LimitChannelDisplacementType.ONE_PANE_RAFTER, LimitChannelDisplacementType.VERTICAL_CURT_LEFT_TRANSOM | LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM,
                H_StaticBeam.BeamType.RegularBeam);
            AddLineSupports(grid, 0, BeamLoadSupportType.Pinned);
            AddLineSupports(grid, grid.Across.Count - 1, BeamLoadSupportType.Move);
            return _statics;
        }

        /// <summary>
        /// The left pane rises from its eave to the ridge, the right pane falls from the ridge to
        /// its eave; each rafter is pinned at the left eave and movable at the right one.
        /// </summary>
        private unsafe H_StaticsObject* GenerateGeometryForTwoPanes(TwoPanesModel model)
        {
            BeginStatics();
            H_TwoPanesModel* native = (H_TwoPanesModel*)model.GetShapeModel();
            double length = model.Length;
            List<double> rafters = Gaps(model.RaftersDistances, native->Rafters, length);
            Vect3 ridge = new Vect3(0, model.H1, model.B1);
            PanelGrid left = AddPanel(Vect3.Zero, new Vect3(length, 0, 0), ridge,
                rafters, Gaps(model.TransomsLeftDistances, native->TransomsLeft, Math.Sqrt(model.H1 * model.H1 + model.B1 * model.B1)),
                LimitChannelDisplacementType.RaftVertical, LimitChannelDisplacementType.TransomHorizontal | LimitChannelDisplacementType.TransomVertical,
                H_StaticBeam.BeamType.RegularBeam);
            PanelGrid right = AddPanel(ridge, ridge + new Vect3(length, 0, 0), new Vect3(0, model.H1 - model.H2, model.B1 + model.B2),
                rafters, Gaps(model.TransomsRightDistances, native->TransomsRight, Math.Sqrt(model.H2 * model.H2 + model.B2 * model.B2)),
                LimitChannelDisplacementType.RaftVertical, LimitChannelDisplacementType.TransomHorizontal | LimitChannelDisplacementType.TransomVertical,
                H_StaticBeam.BeamType.RegularBeam);
            AddLineSupports(left, 0, BeamLoadSupportType.Pinned);
            AddLineSupports(right, right.Across.Count - 1, BeamLoadSupportType.Move);
            return _statics;
        }

        /// <summary>
        /// A facade is held by its rows of supports (see Static3DFramework.GetFixationDef).
        /// </summary>
        private unsafe H_StaticsObject* GenerateGeometryForFacade(FacadeModel model)
        {
            BeginStatics();
            AddMullionTransomPanel(model,
                LimitChannelDisplacementType.VERTICAL_CURT_MULLION, LimitChannelDisplacementType.VERTICAL_CURT_LEFT_TRANSOM | LimitChannelDisplacementType.VERTICAL_CURT_UPPER_TRANSOM);
            return _statics;
        }

        /// <summary>
        /// The sloped part (panel 1) leans back from the facade's top edge.
        /// </summary>
        private unsafe H_StaticsObject* GenerateGeometryForSlopedFacade(SloppedFacadeModel model)
        {
            BeginStatics();
            AddSlopedPartOnFacade(model, 0.0, model.B,
                LimitChannelDisplacementType.RaftVertical, LimitChannelDisplacementType.RoofTranHorizontal | LimitChannelDisplacementType.RoofTranVertical,
                LimitChannelDisplacementType.MullionVertical, LimitChannelDisplacementType.FacadeTranHorizontal | LimitChannelDisplacementType.FacadeTranVertical);
            return _statics;
        }

        /// <summary>
        /// The roof (panel 1) rises from the eave on the front facade (panel 2) to the house wall;
        /// the eave carries the eave transom limits.
        /// </summary>
        private unsafe H_StaticsObject* GenerateGeometryForVeranda(VerandaModel model)
        {
            BeginStatics();
            PanelGrid roof = AddSlopedPartOnFacade(model, model.B, 0.0,
                LimitChannelDisplacementType.IRafter, LimitChannelDisplacementType.I_TransomIX | LimitChannelDisplacementType.I_TransomIY,
                LimitChannelDisplacementType.II, LimitChannelDisplacementType.II_TransomIX | LimitChannelDisplacementType.II_TransomIY);
            AddLimitTypeToBeam(roof.AcrossBeam(0), LimitChannelDisplacementType.I_TransomEaveIX | LimitChannelDisplacementType.I_TransomEaveIY);
            return _statics;
        }

        private unsafe PanelGrid AddMullionTransomPanel(MullionTransomModel model, LimitChannelDisplacementType mullionLimit, LimitChannelDisplacementType transomLimit)
        {
            return AddPanel(Vect3.Zero, new Vect3(model.Length, 0, 0), new Vect3(0, model.Height, 0),
                Gaps(model.MullionsDistances, model.Mullions, model.Length), Gaps(model.TransomsDistances, model.Transoms, model.Height),
                mullionLimit, transomLimit, H_StaticBeam.BeamType.RegularBeam);
        }

        /// <summary>
        /// The facade (panel 2) stands at depth facadeZ; the sloped part (panel 1) rises from its
        /// top edge to depth topZ. Each mullion is pinned at the ground, each rafter movable at the
        /// top. Gives the sloped part, whose first transom is the shared eave.
        /// </summary>
        private unsafe PanelGrid AddSlopedPartOnFacade(SlopedPartOnFacadeModel model, double facadeZ, double topZ,
            LimitChannelDisplacementType rafterLimit, LimitChannelDisplacementType topTransomLimit,
            LimitChannelDisplacementType mullionLimit, LimitChannelDisplacementType transomLimit)
        {
            H_SlopedPartOnFacadeModel* native = model.Native;
            double length = model.Length;
            Vect3 eave = new Vect3(0, model.H2, facadeZ);
            PanelGrid top = AddPanel(eave, eave + new Vect3(length, 0, 0), new Vect3(0, model.H2 + model.H1, topZ),
                Gaps(model.RaftersDistances, native->Rafters, length), Gaps(model.TransomsTopDistances, native->TransomsTop, Math.Sqrt(model.H1 * model.H1 + model.B * model.B)),
                rafterLimit, topTransomLimit, H_StaticBeam.BeamType.RegularBeam);
            PanelGrid facade = AddPanel(new Vect3(0, 0, facadeZ), new Vect3(length, 0, facadeZ), eave,
                Gaps(model.MullionsDistances, native->Mullions, length), Gaps(model.TransomsDistances, native->Transoms, model.H2),
                mullionLimit, transomLimit, H_StaticBeam.BeamType.RegularBeam);
            AddLineSupports(facade, 0, BeamLoadSupportType.Pinned);
            AddLineSupports(top, top.Across.Count - 1, BeamLoadSupportType.Move);
            return top;
        }

        private unsafe H_StaticsObject* GenerateGeometryForBeam(BeamModel model)
        {
            BeginStatics();
            H_StaticNode* begin = MakeNode(0.0, 0.0);
            H_StaticNode* end = MakeNode(model.Length, 0.0);
            H_StaticBeam* beam = MakeBeam(begin, end, H_StaticBeam.BeamType.RegularBeam, 0, LimitChannelDisplacementType.BeamHorizontal | LimitChannelDisplacementType.BeamVertical);
            beam->Deletable = 0;
            MakeSupport(begin, beam, BeamLoadSupportType.Pinned);
            MakeSupport(end, beam, BeamLoadSupportType.Move);
            return _statics;
        }

        private unsafe H_StaticsObject* GenerateGeometryForNotSupportedShape()
        {
            BeginStatics();
            return _statics;
        }

        #endregion

        #region Native geometry

        /// <summary>
        /// The nodes of a panel by line: Up[i] runs from the panel's B-A edge to its C-D edge,
        /// Across[j] from its B-C edge to its A-D edge.
        /// </summary>
        private unsafe class PanelGrid
        {
            public readonly List<List<IntPtr>> Up = new List<List<IntPtr>>();
            public readonly List<List<IntPtr>> Across = new List<List<IntPtr>>();
            public readonly List<IntPtr> UpBeams = new List<IntPtr>();
            public readonly List<IntPtr> AcrossBeams = new List<IntPtr>();

            public H_StaticBeam* UpBeam(int index)
            {
                return (H_StaticBeam*)UpBeams[index];
            }

            public H_StaticBeam* AcrossBeam(int index)
            {
                return (H_StaticBeam*)AcrossBeams[index];
            }
        }

        private unsafe void BeginStatics()
        {
            _statics = H_StaticsObject.New();
        }

        /// <summary>
        /// Positions of the members from the panel's edge: its own edge at 0, the members at the
        /// given gaps when there is one per member, else evenly spread, the far edge at total.
        /// </summary>
        private static List<double> Gaps(List<int> distances, int count, double total)
        {
            List<double> positions = new List<double>();
            positions.Add(0.0);
            if (count > 0)
            {
                double position = 0.0;
                for (int i = 0; i < count; i++)
                {
                    position += ShapeModel.FitsCount(distances, count) ? distances[i] : total / (count + 1);
                    positions.Add(position);
                }
            }
            positions.Add(total);
            return positions;
        }

        private unsafe PanelGrid AddPanel(Vect3 b, Vect3 a, Vect3 c, List<double> upPositions, List<double> acrossPositions,
            LimitChannelDisplacementType upLimit, LimitChannelDisplacementType acrossLimit, H_StaticBeam.BeamType edgeType)
        {
            int id = ++panelId;
            emptyPanel |= a == b || c == b;
            Vect3 alongA = Vect3.Normalize(a - b);
            Vect3 alongC = Vect3.Normalize(c - b);
            PanelGrid grid = new PanelGrid();
            for (int i = 0; i < upPositions.Count; i++)
            {
                List<IntPtr> line = new List<IntPtr>();
                for (int j = 0; j < acrossPositions.Count; j++)
                {
                    line.Add((IntPtr)GetOrMakeNode(b + alongA * upPositions[i] + alongC * acrossPositions[j]));
                }
                grid.Up.Add(line);
            }
            for (int j = 0; j < acrossPositions.Count; j++)
            {
                grid.Across.Add(grid.Up.ConvertAll(line => line[j]));
            }
            for (int i = 0; i < grid.Up.Count; i++)
            {
                bool edge = i == 0 || i == grid.Up.Count - 1;
                grid.UpBeams.Add((IntPtr)GetOrMakeBeam(grid.Up[i], edge ? edgeType : H_StaticBeam.BeamType.RegularBeam, id, upLimit, !edge));
            }
            for (int j = 0; j < grid.Across.Count; j++)
            {
                bool edge = j == 0 || j == grid.Across.Count - 1;
                grid.AcrossBeams.Add((IntPtr)GetOrMakeBeam(grid.Across[j], edge ? edgeType : H_StaticBeam.BeamType.RegularBeam, id, acrossLimit, !edge));
            }
            H_StaticPanel* panel = NativeHeap.New<H_StaticPanel>();
            panel->ID = id;
            List<IntPtr> first = grid.Up[0];
            List<IntPtr> last = grid.Up[grid.Up.Count - 1];
            IntPtr[] corners = { last[0], first[0], first[first.Count - 1], last[last.Count - 1] };
            panel->CornerCount = corners.Length;
            for (int k = 0; k < corners.Length; k++)
            {
                panel->CornerIds[k] = ((H_StaticNode*)corners[k])->ID;
            }
            H_StaticsObject.Panels(_statics).Add((IntPtr)panel);
            return grid;
        }

        private unsafe H_StaticNode* GetOrMakeNode(Vect3 position)
        {
            foreach (IntPtr item in H_StaticsObject.Nodes(_statics))
            {
                H_StaticNode* node = (H_StaticNode*)item;
                if ((new Vect3(node->X, node->Y, node->Z) - position).Length < 0.1)
                {
                    return node;
                }
            }
            return MakeNode(position.x, position.y, position.z);
        }

        /// <summary>
        /// The beam along the line of nodes; a line that another panel made already is shared.
        /// </summary>
        private unsafe H_StaticBeam* GetOrMakeBeam(List<IntPtr> line, H_StaticBeam.BeamType type, int panel, LimitChannelDisplacementType limit, bool deletable)
        {
            H_StaticNode* begin = (H_StaticNode*)line[0];
            H_StaticNode* end = (H_StaticNode*)line[line.Count - 1];
            foreach (IntPtr item in H_StaticsObject.Beams(_statics))
            {
                H_StaticBeam* existing = (H_StaticBeam*)item;
                if ((existing->Begin == begin && existing->End == end) || (existing->Begin == end && existing->End == begin))
                {
                    existing->PanelID = -1;
                    return existing;
                }
            }
            H_StaticBeam* beam = MakeBeam(begin, end, type, panel, limit);
            beam->Deletable = (byte)(deletable ? 1 : 0);
            return beam;
        }

        internal unsafe H_StaticNode* MakeNode(double posX, double posY, double posZ)
        {
            H_StaticNode* node = NativeHeap.New<H_StaticNode>();
            node->ID = ++nodeId;
            node->X = posX;
            node->Y = posY;
            node->Z = posZ;
            H_StaticsObject.Nodes(_statics).Add((IntPtr)node);
            return node;
        }

        internal unsafe H_StaticBeam* MakeBeam(H_StaticNode* node1, H_StaticNode* node2, H_StaticBeam.BeamType beamType, int panelID, double turnAngle, LimitChannelDisplacementType limitType)
        {
            H_StaticBeam* beam = NativeHeap.New<H_StaticBeam>();
            beam->ID = ++beamId;
            beam->Begin = node1;
            beam->End = node2;
            beam->Type = beamType;
            beam->PanelID = panelID;
            beam->TurnAngle = turnAngle;
            beam->Deletable = 1;
            beam->DislocationEnabled = 1;
            beam->CanBeDivided = 1;
            H_StaticsObject.Beams(_statics).Add((IntPtr)beam);
            AddLimitTypeToBeam(beam, limitType);
            return beam;
        }

        private unsafe void MakeSupport(H_StaticNode* node, H_StaticBeam* beam, BeamLoadSupportType type)
        {
            H_StaticSupport* support = NativeHeap.New<H_StaticSupport>();
            support->ID = ++supportId;
            support->NodeId = node->ID;
            support->BeamId = beam == null ? 0 : beam->ID;
            support->Type = (ESupportType)type;
            bool pinned = type == BeamLoadSupportType.Pinned;
            support->DisplayType = pinned ? StaticSupportDisplayType.SSDT_PINNED : StaticSupportDisplayType.SSDT_MOVABLE;
            support->FixedUX = (byte)(pinned ? 1 : 0);
            support->FixedUY = (byte)(pinned ? 1 : 0);
            support->FixedUZ = 1;
            H_StaticsObject.Supports(_statics).Add((IntPtr)support);
        }

        private unsafe void AddCornerSupports(PanelGrid grid)
        {
            List<IntPtr> first = grid.Up[0];
            List<IntPtr> last = grid.Up[grid.Up.Count - 1];
            MakeSupport((H_StaticNode*)first[0], null, BeamLoadSupportType.Pinned);
            MakeSupport((H_StaticNode*)first[first.Count - 1], null, BeamLoadSupportType.Pinned);
            MakeSupport((H_StaticNode*)last[0], null, BeamLoadSupportType.Pinned);
            MakeSupport((H_StaticNode*)last[last.Count - 1], null, BeamLoadSupportType.Pinned);
        }

        /// <summary>
        /// A support at the end of each member running up the panel, on its across line.
        /// </summary>
        private unsafe void AddLineSupports(PanelGrid grid, int acrossLine, BeamLoadSupportType type)
        {
            for (int i = 0; i < grid.Up.Count; i++)
            {
                MakeSupport((H_StaticNode*)grid.Up[i][acrossLine], grid.UpBeam(i), type);
            }
        }

        /// <summary>
        /// Writes the ids of the beam's deflection limits, when the limits have them.
        /// </summary>
        private static unsafe void UpdateLimitChannelDisplacement(H_StaticBeam* beam, StaticLimitChannelDisplacement limits)
        {
            if (limits == null)
            {
                return;
            }
            H_StaticNode* begin = beam->Begin;
            H_StaticNode* end = beam->End;
            double length = new Vect3(end->X - begin->X, end->Y - begin->Y, end->Z - begin->Z).Length;
            int absX, relX, absY, relY;
            if (GetLimitChannelDisplacement((LimitChannelDisplacementType)beam->LimitType, limits, length, beam->ID, &absX, &relX, &absY, &relY))
            {
                beam->LimitAbsoluteXId = absX;
                beam->LimitRelativeXId = relX;
                beam->LimitAbsoluteYId = absY;
                beam->LimitRelativeYId = relY;
            }
        }

        /// <summary>
        /// Sets every beam's limit ids from the construction's limits; beams without a limit type
        /// and beams whose limits are missing get none. A relative limit that grows with the span
        /// adds a limit per beam; storeLimits writes the extended set back to the construction.
        /// </summary>
        public static unsafe void UpdateLimitChannelDisplacement(ModelWrapper.StaticConstruction staticConstruction, bool storeLimits)
        {
            StaticLimitChannelDisplacement limits = staticConstruction.LimitChannelDisplacements;
            foreach (StaticBeam beam in staticConstruction.Framework.Beams)
            {
                int absX = 0, relX = 0, absY = 0, relY = 0;
                double length = (beam._end.GetPosition() - beam._begin.GetPosition()).Length;
                if (beam._limitType == 0 || !GetLimitChannelDisplacement((LimitChannelDisplacementType)beam._limitType, limits, length, beam.ID, &absX, &relX, &absY, &relY))
                {
                    absX = relX = absY = relY = 0;
                }
                beam._limitAbsoluteXId = absX;
                beam._limitRelativeXId = relX;
                beam._limitAbsoluteYId = absY;
                beam._limitRelativeYId = relY;
            }
            if (storeLimits)
            {
                staticConstruction.LimitChannelDisplacements = limits;
            }
        }

        #endregion

        #region Support rows

        /// <summary>
        /// The supports of the panel's rows: on every member that runs up the panel, one at the
        /// row's distance from the panel's lower edge. Rows of type None hold nothing.
        /// </summary>
        internal static List<StaticViewSupportFixation> MakeSupportFixations(StaticPanel panel, List<StaticInternalSupportFixation> rows, List<StaticNode> refAllNodes, ref int nodeIdCounter, ref int fixationCounter)
        {
            List<StaticViewSupportFixation> fixations = new List<StaticViewSupportFixation>();
            if (rows == null || panel.Corners.Count < 4)
            {
                return fixations;
            }
            Vect3 a = panel.Corners[0].GetPosition();
            Vect3 b = panel.Corners[1].GetPosition();
            Vect3 up = panel.Corners[2].GetPosition() - b;
            Vect3 along = Vect3.Normalize(a - b);
            Vect3 upDir = Vect3.Normalize(up);
            List<Vect3> feet = new List<Vect3>();
            foreach (StaticBeam beam in panel.Beams)
            {
                Vect3 begin = beam._begin.GetPosition();
                Vect3 dir = Vect3.Normalize(beam._end.GetPosition() - begin);
                if (Math.Abs(Math.Abs(dir * upDir) - 1.0) > 0.00001)
                {
                    continue;
                }
                Vect3 foot = b + along * ((begin - b) * along);
                if (!feet.Exists(f => (f - foot).Length < 0.1))
                {
                    feet.Add(foot);
                }
            }
            foreach (StaticInternalSupportFixation row in rows)
            {
                if (row.Type == BeamLoadSupportType.None)
                {
                    continue;
                }
                foreach (Vect3 foot in feet)
                {
                    Vect3 top = foot + up;
                    Vect3 low = foot.y <= top.y ? foot : top;
                    Vect3 high = foot.y <= top.y ? top : foot;
                    Vect3 position = GetPointOnLine(low, high, row.Distance);
                    fixations.Add(CreateFixation(position, Vect3.Zero, row.RowId, row.Type, refAllNodes, ref nodeIdCounter, ref fixationCounter));
                }
            }
            return fixations;
        }

        #endregion
    }
}
