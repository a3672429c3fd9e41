using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using VisualDrawing.Elements;
using System.Diagnostics.Contracts;
using WW.Cad.Model.Entities;
using WW.Math;
#if(DEBUG)
#endif
namespace VisualDrawing.CADInterop.Commands
{
    public class HatchifyCommand : SynchronisedCommand
    {
        public WW.Actions.CommandInvoker Invoker;
        private readonly SynchronisedRemoveCommand[] _removePolylineCommands;
        private SynchronisedAddCommand[] _addHatchCommands;
        private readonly DxfLwPolyline[] _lwPolylines;
        private readonly DxfPolyline2D[] _polyline2Ds;
        private readonly IArcSegmentationStrategy _arcSegmentationStrategy;
        public HatchifyCommand(DxfSynchronizer synchronizer,
            IEnumerable<DxfEntity> input)
            : this(synchronizer, input, new WW.Actions.CommandInvoker())
        {

        }

        public HatchifyCommand(DxfSynchronizer synchronizer,
            IEnumerable<DxfEntity> input, WW.Actions.CommandInvoker invoker)
            : base(synchronizer)
        {
            if (synchronizer.Model == null)
                throw new ArgumentNullException("synchronizer", "Can't perform join command without a valid model.");

            Invoker = invoker;
            _arcSegmentationStrategy = new ByArcLengthSegmentationStrategy(10u, 32u);
            var enumerable = input as DxfEntity[] ?? input.ToArray();
            _lwPolylines = enumerable.OfType<DxfLwPolyline>()
                .Where(pl =>
                    pl.Closed || Utils.TryClose(pl, DwgRepairSettings.HatchifyEps)
                ).ToArray();
            _polyline2Ds = enumerable.OfType<DxfPolyline2D>()
                .Where(pl =>
                    pl.Closed || Utils.TryClose(pl, DwgRepairSettings.HatchifyEps)
                ).ToArray();
            if (_lwPolylines.Any(pl => pl.Model != synchronizer.Model) ||
                _polyline2Ds.Any(pl => pl.Model != synchronizer.Model))
                throw new ArgumentException(
                    "All polylines have to belong to the same model in order to create hatches from them.", "input");
            _removePolylineCommands = new SynchronisedRemoveCommand[_lwPolylines.Length + _polyline2Ds.Length];
            for (int i = 0; i < _polyline2Ds.Length; i++)
            {
                Guid guid;
                if (synchronizer.Mapping.TryGetGuid(_polyline2Ds[i].Handle, out guid))
                    _removePolylineCommands[i] =
                        new SynchronisedRemoveCommand(synchronizer, guid, _polyline2Ds[i]) { Invoker = Invoker };
                else throw new ArgumentException("Cannot find a corresponding visual drawing element to a DXF entity.",
                    "synchronizer");
            }

            for (int i = _polyline2Ds.Length; i < _removePolylineCommands.Length; i++)
            {
                Guid guid;
                if (synchronizer.Mapping.TryGetGuid(_lwPolylines[i - _polyline2Ds.Length].Handle, out guid))
                    _removePolylineCommands[i] =
                        new SynchronisedRemoveCommand(synchronizer, guid, _lwPolylines[i - _polyline2Ds.Length])
                        { Invoker = Invoker };
                else throw new ArgumentException("Cannot find a corresponding visual drawing element to a DXF entity.",
                    "synchronizer");
            }
        }

        protected override bool FirstExecuteCore()
        {
            base.FirstExecuteCore();
            _addHatchCommands = Generate().Select(pl =>
            {
                var convertedPolyline =
                    Synchronizer.Dxf2VDVisitor.VisitSingleElement(Synchronizer.Model, pl).Single();
                return
                    new SynchronisedAddCommand(Synchronizer, convertedPolyline,
                        pl)
                    { Invoker = Invoker };
            }).ToArray();
            return ExecuteCore();
        }
        protected override bool ExecuteCore()
        {
            bool ok = _removePolylineCommands.Aggregate(true, (current, removeCommand) => current && (removeCommand.Execute() == Result.Successful));
            return _addHatchCommands.Aggregate(ok, (current, addCommand) => current && (addCommand.Execute() == Result.Successful));
        }

        protected override void UnexecuteCore()
        {
            for (int i = _addHatchCommands.Length - 1; i >= 0; i--)
            {
                _addHatchCommands[i].Unexecute();
            }
            for (int i = _removePolylineCommands.Length - 1; i >= 0; i--)
            {
                _removePolylineCommands[i].Unexecute();
            }
        }

        private IEnumerable<DxfHatch> Generate()
        {
            var trees = new List<LoopTreeNode>();
            var loopNodes = new List<LoopTreeNode>(_lwPolylines.Length + _polyline2Ds.Length);
            loopNodes.AddRange(_lwPolylines.Select(pl => new LoopTreeNode(Segmentate(pl.Vertices), pl)));
            loopNodes.AddRange(_polyline2Ds.Select(pl => new LoopTreeNode(Segmentate(pl.Vertices), pl)));
            while (loopNodes.Count > 0)
            {
                LoopTreeNode newLoopNode = loopNodes[0];
                if (
                    loopNodes.Skip(1).All(t => !t.TryMergeNode(newLoopNode, ref DwgRepairSettings.HatchifyApx)) &&
                    trees.All(t => !t.TryMergeNode(newLoopNode, ref DwgRepairSettings.HatchifyApx)))
                {
                    trees.Add(newLoopNode);
                }
                loopNodes.Remove(newLoopNode);
            }
            return trees.Select(node => node.CreateHatch());
        }

        private void AggregateSegmentation(ICollection<Vect2> vertices, Vect2 start, Vect2 end, Vect2 center, bool isPositiveSweep)
        {
            double magnitude = (start - center).Length;
            double startAngle = (start - center).Angle;
            double endAngle = (end - center).Angle;
            double sweep;
            if (startAngle < endAngle)
            {
                sweep = isPositiveSweep ? endAngle - startAngle : -(2 * Math.PI - endAngle + startAngle);
            }
            else
            {
                sweep = isPositiveSweep ? 2 * Math.PI - startAngle + endAngle : -(startAngle - endAngle);
            }
            uint numberOfDisrectizationSegments = _arcSegmentationStrategy.GetNumberOfSegments(magnitude, sweep);
            double deltaAngle = sweep / numberOfDisrectizationSegments;
            double angle = startAngle;
            double radius = magnitude;
            for (int i = 0; i < numberOfDisrectizationSegments; i++)
            {
                vertices.Add(new Vect2(center.x + Math.Cos(angle) * radius, center.y + Math.Sin(angle) * radius));
                angle += deltaAngle;
            }
        }
        private IList<Vect2> Segmentate(IVertex2DCollection polylineVertices)
        {
            var vertices = new List<Vect2>(polylineVertices.Count);
            for (int j = 0; j < polylineVertices.Count; j++)
            {
                AddSegmentFromVertexInfo(vertices, polylineVertices.GetIVertex2D(j),
                     polylineVertices.GetIVertex2D((j + 1) % polylineVertices.Count));
            }
            return vertices;
        }
        private void AddSegmentFromVertexInfo(List<Vect2> vertices, IVertex2D currentVertex, IVertex2D nextVertex)
        {
            if (DwgRepairSettings.HatchifyApx.IsZero(currentVertex.Bulge))
            {
                vertices.Add(new Vect2(currentVertex.Position.X, currentVertex.Position.Y));
                return;
            }
            bool isPositiveSweep = DwgRepairSettings.HatchifyApx.IsPositive(currentVertex.Bulge);
            Point2D arcCenter = DxfVertex2D.GetArcCenterFromEndPointsAndBulge(currentVertex.Position,
                nextVertex.Position,
                currentVertex.Bulge);
            AggregateSegmentation(vertices, new Vect2(currentVertex.Position.X, currentVertex.Position.Y),
                new Vect2(nextVertex.Position.X, nextVertex.Position.Y),
                new Vect2(arcCenter.X, arcCenter.Y), isPositiveSweep);
        }

        #region Meta

        public static readonly Type[]
            SupportedEntityTypes = new[]
            {
                typeof (DxfLwPolyline),
                typeof (DxfPolyline2D)
            };
        #endregion
    }
}
