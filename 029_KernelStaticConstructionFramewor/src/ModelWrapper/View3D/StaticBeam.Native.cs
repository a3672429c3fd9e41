/*
 * Splits a beam whose edge list has gaps into one beam per connected run. Copies beam fields to
 * and from native beam records, mapping end nodes through dictionaries.
 */
using System;
using System.Collections.Generic;

namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper.View3D
{
    using Framework = Static3DFramework;

    public partial class StaticBeam
    {
        /// <summary>
        /// After edges were taken out of the beam, each unbroken run of the edges it kept becomes a
        /// beam of its own in the beam's place, and the beam leaves the framework.
        /// </summary>
        internal void Update(Framework framework)
        {
            // The flag limits the split to once per edge change; it is reset before any early
            // return.
            if (!_edgesModified)
            {
                return;
            }
            _edgesModified = false;
            List<List<StaticEdge>> runs = new List<List<StaticEdge>>();
            foreach (StaticEdge edge in _edges)
            {
                // A new run starts when the last edge's end node is not this edge's begin node;
                // example: edges A–B, B–C, D–E give the runs [A–B, B–C] and [D–E].
                if (runs.Count == 0 || runs[runs.Count - 1][runs[runs.Count - 1].Count - 1].EndNode != edge.BeginNode)
                {
                    runs.Add(new List<StaticEdge>());
                }
                runs[runs.Count - 1].Add(edge);
            }
            // A single run that still reaches from the beam's begin to its end means nothing was
            // cut out, so the beam stays as it is.
            if (runs.Count == 1 && runs[0][0].BeginNode == _begin && runs[0][runs[0].Count - 1].EndNode == _end)
            {
                return;
            }
            List<StaticBeam> parts = new List<StaticBeam>();
            foreach (List<StaticEdge> run in runs)
            {
                // Each part spans from its run's first begin node to its last end node.
                parts.Add(new StaticBeam(this, run[0].BeginNode.GetPosition(), run[run.Count - 1].EndNode.GetPosition(), framework));
            }
            // The index is read before ApplyRemove, so the parts are inserted where the beam
            // stood.
            int index = framework.Beams.IndexOf(this);
            ApplyRemove(framework);
            framework.Beams.InsertRange(index, parts);
        }

        internal static unsafe StaticBeam FromNative(H_StaticBeam* native, Dictionary<IntPtr, StaticNode> nodes)
        {
            // A FixedBeam type makes a StaticFixedBeam; every other type makes a plain StaticBeam.
            StaticBeam beam = native->Type == H_StaticBeam.BeamType.FixedBeam ? new StaticFixedBeam(native->ID) : new StaticBeam(native->ID);
            // Both end nodes must already be in the map, keyed by native pointer, or the lookup
            // throws.
            beam._begin = nodes[(IntPtr)native->Begin];
            beam._end = nodes[(IntPtr)native->End];
            beam._beamType = native->Type;
            beam._panelID = native->PanelID;
            beam._turnAngle = native->TurnAngle;
            beam._limitType = native->LimitType;
            beam._limitAbsoluteXId = native->LimitAbsoluteXId;
            beam._limitRelativeXId = native->LimitRelativeXId;
            beam._limitAbsoluteYId = native->LimitAbsoluteYId;
            beam._limitRelativeYId = native->LimitRelativeYId;
            beam.deletable = native->Deletable != 0;
            beam._dislocationEnabled = native->DislocationEnabled != 0;
            beam._canBeDivided = native->CanBeDivided != 0;
            // The beam registers with both of its end nodes, so each node lists the beams
            // connected to it.
            beam._begin.ConnectedBeams.Add(beam);
            beam._end.ConnectedBeams.Add(beam);
            return beam;
        }

        internal unsafe void ToNative(H_StaticBeam* native, Dictionary<StaticNode, IntPtr> nodes)
        {
            native->ID = _id;
            // Both end nodes must be keys of the map. Flags are stored as bytes 1 or 0, and
            // FromNative reads any non-zero byte back as true.
            native->Begin = (H_StaticNode*)nodes[_begin];
            native->End = (H_StaticNode*)nodes[_end];
            native->Type = _beamType;
            native->PanelID = _panelID;
            native->TurnAngle = _turnAngle;
            native->LimitType = _limitType;
            native->LimitAbsoluteXId = _limitAbsoluteXId;
            native->LimitRelativeXId = _limitRelativeXId;
            native->LimitAbsoluteYId = _limitAbsoluteYId;
            native->LimitRelativeYId = _limitRelativeYId;
            native->Deletable = (byte)(deletable ? 1 : 0);
            native->DislocationEnabled = (byte)(_dislocationEnabled ? 1 : 0);
            native->CanBeDivided = (byte)(_canBeDivided ? 1 : 0);
        }
    }
}
