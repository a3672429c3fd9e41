/*
 * Builds native static geometry from shape models and answers geometric queries on the managed
 * node and beam graph. GenerateGeometry dispatches on the shape type to per-shape generators that
 * return native H_StaticsObject pointers. UpdateModelDistances reads a panel's corners, finds the
 * nodes along two of its edges that start a beam parallel to the other edge, and writes the
 * rounded integer gaps between them back into the shape model. Tolerance tests decide whether
 * points lie on a segment and whether beam directions match. GetLimitChannelDisplacement turns a
 * limit type into absolute and relative ids through out pointers, and the fixation builders thread
 * node and support counters through ref parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using StaticCalcModule;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper;
using Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D;

namespace Kernel.StaticConstruction.FrameworkHelper
{
    public partial class ShapeGeometryHelper : IDisposable
    {
        internal int nodeId;
        internal int beamId;
        internal int panelId;
        internal int supportId;
        internal unsafe H_String* windLoadSettings;
        /// <summary>
        /// Limit set passed to the per-beam update each time AddLimitTypeToBeam attaches a limit
        /// type to a native beam.
        /// </summary>
        internal StaticLimitChannelDisplacement limitChannelDisplacement;
        internal double roofDeadLoad;
        internal double facadeDeadLoad;

        /// <summary>
        /// Casts the model with 'as' to the subtype that matches its ShapeType and returns that
        /// generator's native result. A model whose runtime type does not match its ShapeType
        /// reaches the generator as null. Any type without a case, such as a value added to the
        /// enum later, goes to the not-supported generator.
        /// </summary>
        public unsafe H_StaticsObject* GenerateGeometry(ShapeModel shapeModel)
        {
            switch (shapeModel.ShapeType)
            {
                case ShapeType.Window:
                    return GenerateGeometryForWindow(shapeModel as WindowModel);

                case ShapeType.CompositeConstruction:
                    return GenerateGeometryForCompositeConstruction(shapeModel as CompositeConstructionModel);

                case ShapeType.OnePane:
                    return GenerateGeometryForOnePane(shapeModel as OnePaneModel);

                case ShapeType.TwoPanes:
                    return GenerateGeometryForTwoPanes(shapeModel as TwoPanesModel);

                case ShapeType.Facade:
                    return GenerateGeometryForFacade(shapeModel as FacadeModel);

                case ShapeType.SloppedFacade:
                    return GenerateGeometryForSlopedFacade(shapeModel as SloppedFacadeModel);

                case ShapeType.Veranda:
                    return GenerateGeometryForVeranda(shapeModel as VerandaModel);

                case ShapeType.Beam:
                    return GenerateGeometryForBeam(shapeModel as BeamModel);

                default:
                    return GenerateGeometryForNotSupportedShape();
            }
        }

        /// <summary>
        /// Tries every unordered pair of the given nodes. Four corners give six pairs, and the two
        /// diagonals are included. Each pair's beam chain is appended, so the result is the
        /// concatenation of the chains found between node pairs.
        /// </summary>
        public static List<StaticBeam> GetPanelCornerBeams(List<StaticNode> panelNodes)
        {
            List<StaticBeam> outList = new List<StaticBeam>();

            for (int i = 0; i < panelNodes.Count; ++i)
            {
                for (int j = i + 1; j < panelNodes.Count; ++j)
                {
                    outList.AddRange(ShapeGeometryHelper.GetBeamsInLine(panelNodes[i], panelNodes[j]));
                }
            }

            return outList;
        }

        /// <summary>
        /// Follows a chain of collinear beams from begin toward end. At each node it takes the
        /// first connected beam whose far node lies in the direction of end, then recurses from
        /// that far node. If no beam at some node points toward end, the list holds only the beams
        /// found so far, and may be empty.
        /// </summary>
        public static List<StaticBeam> GetBeamsInLine(StaticNode begin, StaticNode end)
        {
            List<StaticBeam> outList = new List<StaticBeam>();

            Vect3 correctDir = new Vect3(begin.x - end.x, begin.y - end.y, begin.z - end.z);

            Vect3 correctDirNorm = Vect3.Normalize(correctDir);

            // Both branches orient the beam so that tBeginNode is the far node and tEndNode is
            // begin. This assumes the beam is attached to begin at one of its two ends.
            foreach (StaticBeam beam in begin.ConnectedBeams)
            {
                StaticNode tBeginNode = beam._begin;
                StaticNode tEndNode;

                if (tBeginNode == begin)
                {
                    tEndNode = tBeginNode;
                    tBeginNode = beam._end;
                }
                else
                {
                    tEndNode = beam._end;
                }

                Vect3 beamDir = new Vect3(tEndNode.x - tBeginNode.x, tEndNode.y - tBeginNode.y, tEndNode.z - tBeginNode.z);

                Vect3 beamDirNorm = Vect3.Normalize(beamDir);

                // The two directions are unit vectors, so a difference shorter than 1e-5 means
                // they match. Beams pointing the opposite way give a difference near 2 and are
                // skipped.
                Vect3 res = new Vect3(correctDirNorm.x - beamDirNorm.x, correctDirNorm.y - beamDirNorm.y, correctDirNorm.z - beamDirNorm.z);

                if (res.Length < 0.00001)
                {
                    outList.Add(beam);

                    if (tBeginNode != end)
                    {
                        outList.AddRange(GetBeamsInLine(tBeginNode, end));
                    }

                    // Only one matching beam is followed per node, so parallel duplicate beams add
                    // just the first one in ConnectedBeams order.
                    break;
                }
            }

            return outList;
        }

        public static void UpdateLimitChannelDisplacement(ModelWrapper.StaticConstruction staticConstruction)
        {
            // Delegates to the two-argument overload with the flag set to true.
            UpdateLimitChannelDisplacement(staticConstruction, true);
        }

        /// <summary>
        /// Computes distance lists per panel and assigns them to the shape-specific properties. If
        /// the panel count is not the one expected for the shape (one or two), the method returns
        /// and the model keeps its old lists. Shapes with no case here, such as Beam, leave every
        /// list null and also match nothing in the second switch, so they are left unchanged.
        /// </summary>
        public static void UpdateModelDistances(ModelWrapper.StaticConstruction staticConstruction)
        {
            List<int> mDists = null;
            List<int> tDists = null;
            List<int> mOutDists = null;
            List<int> tOutDists = null;

            switch (staticConstruction.ShapeModel.ShapeType)
            {
                case ShapeType.Window:
                case ShapeType.CompositeConstruction:
                case ShapeType.OnePane:
                case ShapeType.Facade:
                    {
                        if (staticConstruction.Framework.Panels.Count != 1)
                        {
                            return;
                        }

                        StaticPanel panel = staticConstruction.Framework.Panels[0];

                        ShapeGeometryHelper.GetDistancesForPanel(staticConstruction.Framework, panel, ref mDists, ref tDists);
                    }
                    break;

                case ShapeType.TwoPanes:
                case ShapeType.SloppedFacade:
                case ShapeType.Veranda:
                    {
                        if (staticConstruction.Framework.Panels.Count != 2)
                        {
                            return;
                        }

                        // For two-panel shapes, the first panel feeds mDists/tDists and the second
                        // feeds mOutDists/tOutDists; the second switch decides which of these
                        // reach the model.
                        StaticPanel panel1 = staticConstruction.Framework.Panels[0];

                        ShapeGeometryHelper.GetDistancesForPanel(staticConstruction.Framework, panel1, ref mDists, ref tDists);

                        StaticPanel panel2 = staticConstruction.Framework.Panels[1];

                        ShapeGeometryHelper.GetDistancesForPanel(staticConstruction.Framework, panel2, ref mOutDists, ref tOutDists);
                    }
                    break;
            }

            switch (staticConstruction.ShapeModel.ShapeType)
            {
                case ShapeType.Window:
                    {
                        WindowModel window = staticConstruction.ShapeModel as WindowModel;

                        window.VentDistances = mDists;
                    }
                    break;

                case ShapeType.CompositeConstruction:
                    {
                        CompositeConstructionModel composite = staticConstruction.ShapeModel as CompositeConstructionModel;

                        composite.MullionsDistances = mDists;
                        composite.TransomsDistances = tDists;
                    }
                    break;

                case ShapeType.OnePane:
                    {
                        OnePaneModel onePane = staticConstruction.ShapeModel as OnePaneModel;

                        onePane.RaftersDistances = mDists;
                        onePane.TransomsDistances = tDists;
                    }
                    break;

                case ShapeType.TwoPanes:
                    {
                        TwoPanesModel twoPanes = staticConstruction.ShapeModel as TwoPanesModel;

                        // TwoPanes takes its rafter distances from the second panel and one
                        // transom list from each panel; the first panel's mullion-direction list
                        // is not assigned.
                        twoPanes.RaftersDistances = mOutDists;
                        twoPanes.TransomsLeftDistances = tDists;
                        twoPanes.TransomsRightDistances = tOutDists;
                    }
                    break;

                case ShapeType.Facade:
                    {
                        FacadeModel facade = staticConstruction.ShapeModel as FacadeModel;

                        facade.MullionsDistances = mDists;
                        facade.TransomsDistances = tDists;
                    }
                    break;

                case ShapeType.SloppedFacade:
                    {
                        SloppedFacadeModel sloppedFacade = staticConstruction.ShapeModel as SloppedFacadeModel;

                        sloppedFacade.RaftersDistances = mDists;
                        sloppedFacade.TransomsTopDistances = tDists;
                        sloppedFacade.MullionsDistances = mOutDists;
                        sloppedFacade.TransomsDistances = tOutDists;
                    }
                    break;

                case ShapeType.Veranda:
                    {
                        VerandaModel veranda = staticConstruction.ShapeModel as VerandaModel;

                        veranda.RaftersDistances = mDists;
                        veranda.TransomsTopDistances = tDists;
                        veranda.MullionsDistances = mOutDists;
                        veranda.TransomsDistances = tOutDists;
                    }
                    break;
            }
        }

        /// <summary>
        /// Picks a beam with the smallest y and turns off its dislocation. A beam replaces the
        /// current pick when any of its endpoint y values is below any endpoint y of the pick, and
        /// ties keep the earlier beam. An empty list changes nothing.
        /// </summary>
        private static void DisableDeflectionOnFixedVerandaBeam(List<StaticBeam> beams)
        {
            if (beams.Count == 0)
            {
                return;
            }

            StaticBeam lowestBeam = beams[0];

            foreach (StaticBeam beam in beams)
            {
                if (beam._begin.y >= lowestBeam._begin.y &&
                        beam._end.y >= lowestBeam._begin.y &&
                        beam._begin.y >= lowestBeam._end.y &&
                        beam._end.y >= lowestBeam._end.y)
                {
                    continue;
                }

                lowestBeam = beam;
            }

            lowestBeam._dislocationEnabled = false;
        }

        /// <summary>
        /// Uses the first three corners as A, B and C, with B as the shared corner. Mullion gaps
        /// are measured along B to A for nodes that carry a beam parallel to B to C. Transom gaps
        /// are measured along B to C for nodes that carry a beam parallel to B to A. Both lists are
        /// measured from B.
        /// </summary>
        private static void GetDistancesForPanel(Static3DFramework framework, StaticPanel panel, ref List<int> outDistMullions, ref List<int> outDistTransoms)
        {
            StaticNode A = panel.Corners[0];
            StaticNode B = panel.Corners[1];
            StaticNode C = panel.Corners[2];

            Vect3 beamDir1 = new Vect3(B.x - C.x, B.y - C.y, B.z - C.z);
            Vect3 beamDir1Norm = Vect3.Normalize(beamDir1);

            outDistMullions = GetDistances(framework, B, A, beamDir1Norm);

            Vect3 beamDir2 = new Vect3(B.x - A.x, B.y - A.y, B.z - A.z);
            Vect3 beamDir2Norm = Vect3.Normalize(beamDir2);

            outDistTransoms = GetDistances(framework, B, C, beamDir2Norm);
        }

        /// <summary>
        /// Returns integer gaps, measured from beginNode, between interior nodes of the segment
        /// that carry a beam in the given direction. Endpoints are excluded, and each node is
        /// counted at most once because of the break.
        /// </summary>
        private static List<int> GetDistances(Static3DFramework framework, StaticNode beginNode, StaticNode endNode, Vect3 correctBeamDir)
        {
            List<double> mDists = new List<double>();

            Vect3 beginPos = beginNode.GetPosition();
            Vect3 endPos = endNode.GetPosition();

            foreach (StaticNode node in framework.Nodes)
            {
                if (!ShapeGeometryHelper.IsPointOnLine(node.GetPosition(), beginPos, endPos) || node == beginNode || node == endNode)
                {
                    continue;
                }

                Vect3 beamDirNorm;

                foreach (StaticBeam beam in node.ConnectedBeams)
                {
                    StaticNode tBeginNode = beam._begin;
                    StaticNode tEndNode;

                    // Both branches produce the vector from the far node to this node, so
                    // correctBeamDir must point back toward the node. With B - C, a match means
                    // the beam runs from the node toward the C side.
                    if (tBeginNode == node)
                    {
                        tEndNode = beam._end;

                        Vect3 beamDir = new Vect3(tBeginNode.x - tEndNode.x, tBeginNode.y - tEndNode.y, tBeginNode.z - tEndNode.z);

                        beamDirNorm = Vect3.Normalize(beamDir);
                    }
                    else
                    {
                        tEndNode = tBeginNode;
                        tBeginNode = beam._end;

                        Vect3 beamDir = new Vect3(tBeginNode.x - tEndNode.x, tBeginNode.y - tEndNode.y, tBeginNode.z - tEndNode.z);

                        beamDirNorm = Vect3.Normalize(beamDir);
                    }

                    Vect3 res = new Vect3(correctBeamDir.x - beamDirNorm.x, correctBeamDir.y - beamDirNorm.y, correctBeamDir.z - beamDirNorm.z);

                    if (Math.Abs(res.Length) <= 0.00001)
                    {
                        Vect3 dist = new Vect3(beginPos.x - node.x, beginPos.y - node.y, beginPos.z - node.z);

                        mDists.Add(dist.Length);

                        break;
                    }
                }
            }

            // Removes later entries within 0.1 of a kept earlier value, so nodes at nearly the
            // same spot count once. The j decrement re-checks the index that shifted down after
            // RemoveAt.
            for (int i = 0; i < mDists.Count; ++i)
            {
                double dist = mDists[i];

                for (int j = i + 1; j < mDists.Count; ++j)
                {
                    if (Math.Abs(dist - mDists[j]) < 0.1)
                    {
                        mDists.RemoveAt(j);
                        --j;
                    }
                }
            }

            mDists.Sort();

            double prevDist = 0.0;
            double error = 0.0;

            List<int> outList = new List<int>();

            // Converts sorted positions to rounded gaps and carries each gap's rounding remainder
            // into the next. Positions 10.4, 20.8 and 31.2 give gaps 10 (error 0.4), 11 (10.8,
            // error -0.2) and 10 (9.8). Math.Round rounds halves to even, so 2.5 becomes 2.
            foreach (double dist in mDists)
            {
                double diff = dist - prevDist + error;

                double roundDiff = Math.Round(diff);

                error = diff - roundDiff;

                outList.Add((int)roundDiff);

                prevDist = diff + prevDist;
            }

            return outList;
        }

        /// <summary>
        /// True only when both endpoints lie within the segment tolerance, so a beam that reaches
        /// past either line point fails.
        /// </summary>
        private static bool IsBeamOnLine(StaticBeam beam, ref Vect3 linePoint1, ref Vect3 linePoint2)
        {
            return ShapeGeometryHelper.IsNodeOnLine(beam._begin, ref linePoint1, ref linePoint2) && ShapeGeometryHelper.IsNodeOnLine(beam._end, ref linePoint1, ref linePoint2);
        }

        /// <summary>
        /// Tests the finite segment, not the infinite line: the two distances from the node to the
        /// points must add up to the segment length within 0.1. For the segment (0,0,0)-(10,0,0),
        /// node (5,0.5,0) gives 10.0499 and passes, while (12,0,0) gives 14 and fails.
        /// </summary>
        private static bool IsNodeOnLine(StaticNode node, ref Vect3 linePoint1, ref Vect3 linePoint2)
        {
            Vect3 d = new Vect3(linePoint1.x - node.x, linePoint1.y - node.y, linePoint1.z - node.z);

            Vect3 e = new Vect3(linePoint2.x - node.x, linePoint2.y - node.y, linePoint2.z - node.z);

            Vect3 f = new Vect3(linePoint1.x - linePoint2.x, linePoint1.y - linePoint2.y, linePoint1.z - linePoint2.z);

            double error = e.Length + d.Length;

            return Math.Abs(error - f.Length) < 0.1;
        }

        /// <summary>
        /// Places the node on the z = 0 plane through the three-coordinate overload.
        /// </summary>
        internal unsafe H_StaticNode* MakeNode(double posX, double posY)
        {
            return this.MakeNode(posX, posY, 0.0);
        }

        /// <summary>
        /// The overloads fill in a turn angle of 0 and a limit type of None as defaults for the
        /// full MakeBeam overload.
        /// </summary>
        internal unsafe H_StaticBeam* MakeBeam(H_StaticNode* node1, H_StaticNode* node2, H_StaticBeam.BeamType beamType, int panelID, LimitChannelDisplacementType limitType)
        {
            return this.MakeBeam(node1, node2, beamType, panelID, 0, limitType);
        }

        internal unsafe H_StaticBeam* MakeBeam(H_StaticNode* node1, H_StaticNode* node2, H_StaticBeam.BeamType beamType, int panelID, double turnAngle)
        {
            return this.MakeBeam(node1, node2, beamType, panelID, turnAngle, LimitChannelDisplacementType.None);
        }

        internal unsafe H_StaticBeam* MakeBeam(H_StaticNode* node1, H_StaticNode* node2, H_StaticBeam.BeamType beamType, int panelID)
        {
            return this.MakeBeam(node1, node2, beamType, panelID, 0, LimitChannelDisplacementType.None);
        }

        /// <summary>
        /// Passes the limit type as its integer value to Module1.odh, then updates the beam against
        /// this instance's limitChannelDisplacement. Set that field before calling.
        /// </summary>
        private unsafe void AddLimitTypeToBeam(H_StaticBeam* beam, LimitChannelDisplacementType limitType)
        {
            Module1.odh(beam, (int)limitType);

            UpdateLimitChannelDisplacement(beam, this.limitChannelDisplacement);
        }

        /// <summary>
        /// Fills the X and Y absolute and relative limit ids for a beam and returns false when an
        /// absolute id cannot be verified. On failure some out values may already be written and
        /// others left untouched, so callers should read them only after a true result.
        /// </summary>
        private static unsafe bool GetLimitChannelDisplacement(LimitChannelDisplacementType limitType, StaticLimitChannelDisplacement limits, double beamLength, int beamId, int* outAbsTypeX, int* outRelTypeX, int* outAbsTypeY, int* outRelTypeY)
        {
            // A custom per-beam limit uses one absolute id for both axes and has no relative id,
            // which is marked with -1.
            if ((limitType & LimitChannelDisplacementType.CustomLimitForBeam) != 0)
            {
                int id = limits.VerifyAbsoluteId((int)limitType);

                *outAbsTypeX = id;

                if (id == -1)
                {
                    return false;
                }

                *outRelTypeX = -1;

                *outAbsTypeY = *outAbsTypeX;
                *outRelTypeY = *outRelTypeX;

                return true;
            }

            int idX;
            int idY;

            switch (limitType)
            {
                case LimitChannelDisplacementType.None:
                case LimitChannelDisplacementType.Mullion:
                case LimitChannelDisplacementType.TransomVertical:
                case LimitChannelDisplacementType.TransomHorizontal:
                case (LimitChannelDisplacementType)0x10:
                case LimitChannelDisplacementType.Facade:
                case LimitChannelDisplacementType.Roof:
                    {
                        // A relative limit below -1 is read as a divider. It creates a
                        // beam-specific absolute limit equal to the absolute limit plus a tenth of
                        // the beam length divided by the divider, stored under id beamId + 0x4000,
                        // and resolves that id recursively. For example, absolute 2, relative -3
                        // and length 3000 give 2 + 300 / 3 = 102.
                        if (limits.GetRelLimit(limitType) < -1)
                        {
                            int divider = -limits.GetRelLimit(limitType);

                            double newLimit = limits.GetAbsLimit(limitType) + beamLength * 0.1 / divider;

                            int newLimitType = beamId + 0x4000;

                            limits.Add(newLimitType, newLimit, 0);

                            return GetLimitChannelDisplacement((LimitChannelDisplacementType)newLimitType, limits, beamLength, beamId, outAbsTypeX, outRelTypeX, outAbsTypeY, outRelTypeY);
                        }

                        // Single-axis types use the same absolute and relative ids for X and Y.
                        int id = limits.VerifyAbsoluteId((int)limitType);

                        *outAbsTypeX = id;

                        if (id == -1)
                        {
                            return false;
                        }

                        *outRelTypeX = limits.GetRelativeId((int)limitType);

                        *outAbsTypeY = *outAbsTypeX;
                        *outRelTypeY = *outRelTypeX;

                        return true;
                    }

                // Combined values are split into their two parts, with the higher bit used for X
                // and the lower bit for Y. For example, 0x300 gives X 0x200 and Y 0x100. Both
                // absolute ids are always written, but the relative ids are written only when both
                // verify.
                case LimitChannelDisplacementType.TransomHorizontal | LimitChannelDisplacementType.TransomVertical:
                    idX = (int)LimitChannelDisplacementType.TransomHorizontal;
                    idY = (int)LimitChannelDisplacementType.TransomVertical;
                    break;

                case (LimitChannelDisplacementType)0x300:
                    idX = 0x200;
                    idY = 0x100;
                    break;

                case (LimitChannelDisplacementType)0xC00:
                    idX = 0x800;
                    idY = 0x400;
                    break;

                case (LimitChannelDisplacementType)0x3000:
                    idX = 0x2000;
                    idY = 0x1000;
                    break;

                default:
                    // Any other combination of flags throws, so new limit types need a case here.
                    throw new NotImplementedException("Limit case not implemented");
            }

            *outAbsTypeX = limits.VerifyAbsoluteId(idX);

            int temp = limits.VerifyAbsoluteId(idY);

            *outAbsTypeY = temp;

            if (*outAbsTypeX != -1 && temp != -1)
            {
                *outRelTypeX = limits.GetRelativeId(idX);
                *outRelTypeY = limits.GetRelativeId(idY);

                return true;
            }

            return false;
        }

        /// <summary>
        /// Increments the shared counter before building, so a counter starting at 0 gives id 1. An
        /// unsupported type throws only after the counter has changed. The fixation is registered
        /// in the node's ConnectedSupports.
        /// </summary>
        private static StaticViewSupportFixation CreateFixation(StaticNode fixNode, Vect3 angle, int rowID, BeamLoadSupportType type, List<StaticNode> refAllNodes, ref int fixationCounter)
        {
            ++fixationCounter;

            StaticViewSupportFixation fixation = new StaticViewSupportFixation(fixationCounter, rowID);

            switch (type)
            {
                case BeamLoadSupportType.BLST_PINNED:
                    fixation.Type = StaticSupportDisplayType.SSDT_PINNED;
                    break;

                case BeamLoadSupportType.BLST_MOVE:
                    fixation.Type = StaticSupportDisplayType.SSDT_MOVABLE;
                    break;

                default:
                    throw new Exception("ShapeGeometryHelper::CreateFixation : load type not implemented");
            }

            fixation.Node = fixNode;
            fixation.Node.ConnectedSupports.Add(fixation);

            fixation.Rotation = angle;

            fixation._nativeType = (ESupportType)type;

            switch (type)
            {
                case BeamLoadSupportType.BLST_PINNED:
                    {
                        // Pinned fixes all three translations and leaves every rotation free.
                        fixation._fixedUX = true;
                        fixation._fixedUY = true;
                        fixation._fixedUZ = true;
                        fixation._fixedRX = false;
                        fixation._fixedRY = false;
                        fixation._fixedRZ = false;
                    }
                    break;

                case BeamLoadSupportType.BLST_MOVE:
                    {
                        // Movable fixes only the z translation.
                        fixation._fixedUX = false;
                        fixation._fixedUY = false;
                        fixation._fixedUZ = true;
                        fixation._fixedRX = false;
                        fixation._fixedRY = false;
                        fixation._fixedRZ = false;
                    }
                    break;

                default:
                    throw new Exception("ShapeGeometryHelper::CreateFixation : support type not implemented");
            }

            return fixation;
        }

        /// <summary>
        /// Reuses the first listed node that lies within 5.0 of the position, which is not
        /// necessarily the nearest one. Otherwise it creates a node with the next id and appends it
        /// to refAllNodes, so later calls can snap to it.
        /// </summary>
        private static StaticViewSupportFixation CreateFixation(Vect3 position, Vect3 angle, int rowID, BeamLoadSupportType type, List<StaticNode> refAllNodes, ref int nodeIdCounter, ref int fixationCounter)
        {
            StaticNode foundNode = null;

            foreach (StaticNode node in refAllNodes)
            {
                Vect3 resultPos = new Vect3(node.x - position.x, node.y - position.y, node.z - position.z);

                if (resultPos.Length < 5.0)
                {
                    foundNode = node;

                    break;
                }
            }

            if (foundNode == null)
            {
                ++nodeIdCounter;

                foundNode = new StaticNode(nodeIdCounter);

                foundNode.SetPosition(position);

                refAllNodes.Add(foundNode);
            }

            return ShapeGeometryHelper.CreateFixation(foundNode, angle, rowID, type, refAllNodes, ref fixationCounter);
        }

        /// <summary>
        /// Returns begin plus distance times the unit vector toward end. It does not clamp, so a
        /// distance beyond the segment or below zero extrapolates. Begin (0,0,0), end (0,10,0) and
        /// distance 4 give (0,4,0).
        /// </summary>
        private static Vect3 GetPointOnLine(Vect3 begin, Vect3 end, double distance)
        {
            Vect3 outPoint;

            Vect3 correctDir = new Vect3(end.x - begin.x, end.y - begin.y, end.z - begin.z);

            Vect3 correctDirNorm = Vect3.Normalize(correctDir);

            outPoint = new Vect3(correctDirNorm.x * distance + begin.x, correctDirNorm.y * distance + begin.y, correctDirNorm.z * distance + begin.z);

            return outPoint;
        }

        /// <summary>
        /// Re-expresses gaps measured from the other end, keeping the count. With gaps 10, 20, 30
        /// and full length 100, the positions 10, 30, 60 become 40, 70, 90 from the far end, so the
        /// output is 40, 30, 20. The original first gap is dropped and replaced by the remainder.
        /// </summary>
        private static List<int> ReverseDistances(List<int> distances, int fullLength)
        {
            List<int> outDistances = new List<int>(distances.Count);

            int fullDist = 0;

            for (int i = 0; i < distances.Count; ++i)
            {
                fullDist += distances[i];
            }

            int roundDist = fullLength - fullDist;

            for (int i = distances.Count - 1; i >= 0; --i)
            {
                outDistances.Add(roundDist);

                roundDist = distances[i];
            }

            return outDistances;
        }

        /// <summary>
        /// True only when the four points are collinear and in the order p1, p2, p3, p4, within
        /// 1e-5. Points 0, 1, 2, 3 on the x axis give 3 = 3, while the order 0, 2, 1, 3 gives 5
        /// against 3.
        /// </summary>
        private static bool ArePointsInLine(Vect3 p1, Vect3 p2, Vect3 p3, Vect3 p4)
        {
            Vect3 dir1 = new Vect3(p1.x - p2.x, p1.y - p2.y, p1.z - p2.z);

            double len1 = dir1.Length;

            Vect3 dir2 = new Vect3(p2.x - p3.x, p2.y - p3.y, p2.z - p3.z);

            double len2 = dir2.Length;

            Vect3 dir3 = new Vect3(p3.x - p4.x, p3.y - p4.y, p3.z - p4.z);

            double len3 = dir3.Length;

            Vect3 dir4 = new Vect3(p1.x - p4.x, p1.y - p4.y, p1.z - p4.z);

            double diff = (len2 + len1 + len3) - dir4.Length;

            return diff < 0.00001 && diff > -0.00001;
        }

        /// <summary>
        /// The same segment test as IsNodeOnLine, applied to a plain position, with the same 0.1
        /// tolerance on the sum of distances.
        /// </summary>
        private static bool IsPointOnLine(Vect3 point, Vect3 linePoint1, Vect3 linePoint2)
        {
            Vect3 d = new Vect3(linePoint1.x - point.x, linePoint1.y - point.y, linePoint1.z - point.z);

            Vect3 e = new Vect3(linePoint2.x - point.x, linePoint2.y - point.y, linePoint2.z - point.z);

            Vect3 f = new Vect3(linePoint1.x - linePoint2.x, linePoint1.y - linePoint2.y, linePoint1.z - linePoint2.z);

            double error = e.Length + d.Length;

            return Math.Abs(error - f.Length) < 0.1;
        }

        #region IDisposable Members

        /// <summary>
        /// Resources are released only on an explicit Dispose; a call with false does nothing here.
        /// </summary>
        protected virtual void Dispose(bool disposing)

        { 
            if (disposing) 
            {
                ReleaseResources();
            }
        }

        /// <summary>
        /// Suppresses finalization after the resources have been released.
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);

            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
