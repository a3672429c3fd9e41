/*
 * Replaces a set of open DXF curves with as few joined 2D polylines as their meeting endpoints
 * allow, as one undoable command. The constructor sorts the input into lightweight polylines, 2D
 * polylines, lines and arcs, and builds a remove command for each one from the synchronizer's
 * handle-to-element mapping. On first execution, Generate converts copies of all of them to
 * DxfPolyline2D. It then grows a seed polyline by joining any piece whose end lies within
 * DwgRepairSettings.JoinEps of one of the seed's ends, and each joined result becomes an add
 * command. Execution runs every remove before every add, and undo walks both lists backwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math;
using VisualDrawing.CADInterop.Import.Dxf2;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using Welnevan.Commands;
using VisualDrawing.Elements;
using WW.Actions;

namespace VisualDrawing.CADInterop.Commands
{
    public class JoinOpenCurvesCommand : SynchronisedCommand
    {
        /// <summary>
        /// The four entity types the constructor picks out of its input; entities of any other type
        /// are ignored, though they still take part in the same-model check.
        /// </summary>
        public static readonly Type[] SupportedEntityTypes = {typeof(DxfLwPolyline), typeof(DxfPolyline2D), typeof(DxfLine), typeof(DxfArc)};

        /// <summary>
        /// Handed to every child command: the remove commands take it in the constructor, the add
        /// commands when first executed.
        /// </summary>
        public CommandInvoker Invoker;

        /// <summary>
        /// Filled in the order 2D polylines, lightweight polylines, lines, arcs; its length is the
        /// sum of the four arrays below.
        /// </summary>
        private readonly SynchronisedRemoveCommand[] _removePolyline;
        /// <summary>
        /// Null until FirstExecuteCore runs, because the joined polylines are only generated then.
        /// </summary>
        private SynchronisedAddCommand[] _addPolyline;

        private readonly DxfLwPolyline[] _lwPolylines;
        private readonly DxfPolyline2D[] _polyline2Ds;
        private readonly DxfLine[] _lines;
        private readonly DxfArc[] _arcs;

        public JoinOpenCurvesCommand(DxfSynchronizer synchronizer, IEnumerable<DxfEntity> input)
            : this(synchronizer, input, new CommandInvoker())
	    {            
	    }

        public JoinOpenCurvesCommand(DxfSynchronizer synchronizer, IEnumerable<DxfEntity> input, CommandInvoker invoker)
            :base(synchronizer)
        {
            if (synchronizer.Model == null)
                throw new ArgumentNullException("synchronizer", "Can't perform join command without a valid model.");
            Invoker = invoker;

            // Materialised once because the sequence is enumerated by the model check and by each
            // OfType call below.
            var entities = input as DxfEntity[] ?? input.ToArray();
            if(entities.Any(pl => pl.Model != synchronizer.Model))
                throw new ArgumentException("All open curves have to belong to the same model in order to join them.", "input");

            // Closed polylines, and those for which Utils.TryClose returns true, are left out, so
            // they are neither removed nor joined; lines and arcs are always taken.
            _lwPolylines = entities.OfType<DxfLwPolyline>().Where(pl => !pl.Closed && !Utils.TryClose(pl, DwgRepairSettings.JoinEps)).ToArray();
            _polyline2Ds = entities.OfType<DxfPolyline2D>().Where(pl => !pl.Closed && !Utils.TryClose(pl, DwgRepairSettings.JoinEps)).ToArray();
            _lines = entities.OfType<DxfLine>().ToArray();
            _arcs = entities.OfType<DxfArc>().ToArray();

            _removePolyline = new SynchronisedRemoveCommand[_lwPolylines.Length + _polyline2Ds.Length + _lines.Length + _arcs.Length];
            int index = 0;

            foreach (DxfPolyline2D polyline in _polyline2Ds)
            {
                Guid elementId;
                // Every selected curve must map to a drawing element; one unmapped handle aborts
                // the whole constructor with an ArgumentException.
                if (synchronizer.Mapping.TryGetGuid(polyline.Handle, out elementId))
                {
                    _removePolyline[index++] = new SynchronisedRemoveCommand(synchronizer, elementId, polyline){Invoker = Invoker};
                }
                else
                {
                    throw new ArgumentException("Cannot find a corresponding visual drawing element to a DXF entity.", "synchronizer");
                }
            }
            foreach (DxfLwPolyline polyline in _lwPolylines)
            {
                Guid elementId;
                if (synchronizer.Mapping.TryGetGuid(polyline.Handle, out elementId))
                {
                    _removePolyline[index++] = new SynchronisedRemoveCommand(synchronizer, elementId, polyline){Invoker = Invoker};
                }
                else
                {
                    throw new ArgumentException("Cannot find a corresponding visual drawing element to a DXF entity.", "synchronizer");
                }
            }
            foreach (DxfLine line in _lines)
            {
                Guid elementId;
                if (synchronizer.Mapping.TryGetGuid(line.Handle, out elementId))
                {
                    _removePolyline[index++] = new SynchronisedRemoveCommand(synchronizer, elementId, line){Invoker = Invoker};
                }
                else
                {
                    throw new ArgumentException("Cannot find a corresponding visual drawing element to a DXF entity.", "synchronizer");
                }
            }
            foreach (DxfArc arc in _arcs)
            {
                Guid elementId;
                if (synchronizer.Mapping.TryGetGuid(arc.Handle, out elementId))
                {
                    _removePolyline[index++] = new SynchronisedRemoveCommand(synchronizer, elementId, arc){Invoker = Invoker};
                }
                else
                {
                    throw new ArgumentException("Cannot find a corresponding visual drawing element to a DXF entity.", "synchronizer");
                }
            }
        }

	    protected override bool FirstExecuteCore()
	    {
		    base.FirstExecuteCore();

		    // Generate runs before any remove and works on copies. Each joined polyline must
		    // become exactly one drawing element, and Single throws if the visitor yields none or
		    // several.
		    _addPolyline = Generate().Select(pl =>
			    {
				    VisualDrawingElement element = Synchronizer.Dxf2VDVisitor.VisitSingleElement(Synchronizer.Model, pl).Single();
				    return new SynchronisedAddCommand(Synchronizer, element, pl) {Invoker = Invoker};
			    }).ToArray();

		    return ExecuteCore();
        }

	    protected override bool ExecuteCore()
        {
	        // The && in Aggregate short-circuits: after the first command that does not return
	        // Success, no later Execute is called, and every add is skipped too. Example: removes
	        // [ok, fail, ok] run only the first two, and no add runs.
	        bool firstExecuted = _removePolyline.Aggregate(true, (current, removeCommand) => current && removeCommand.Execute() == Result.Success);

	        return _addPolyline.Aggregate(firstExecuted, (current, addCommand) => current && addCommand.Execute() == Result.Success);
        }

        protected override void UnexecuteCore()
        {
            // Undo mirrors execution in reverse: adds are undone last-first, then removes, so the
            // removed entities return after the joined ones are gone.
            for(int i = _addPolyline.Length - 1; i >= 0; i--)
            {
                _addPolyline[i].Unexecute();
            }
            for (int i = _removePolyline.Length - 1; i >= 0; i--)
            {
                _removePolyline[i].Unexecute();              
            }
        }
        
	    private IEnumerable<DxfPolyline2D> Generate()
        {
	        // Nothing to join; this return also keeps polylines[0] below from being read on an
	        // empty list.
	        if (_lwPolylines.Length + _polyline2Ds.Length + _lines.Length + _arcs.Length == 0)
		        return new DxfPolyline2D[0];

		    var cleaner = new DxfCleaner(Welnevan.Math.ApproximateComparer.LargeTolerance);
		    // Source and target are the same model, so the 2D polylines are cloned into the model
		    // they came from; ResolveReferences is called once all joining is done.
		    var cloneContext = new CloneContext(Synchronizer.Model, Synchronizer.Model);

		    var polylines = new List<DxfPolyline2D>(_polyline2Ds.Length + _lwPolylines.Length + _lines.Length + _arcs.Length);
		    var joinedPolylines = new List<DxfPolyline2D>();

		    #region Copy the polylines and transform them to DxfPolyline2D

		    foreach (DxfLwPolyline polyline in _lwPolylines)
		    {
			    // Only line type, layer and colour are carried over to the new polyline; the
			    // vertices are converted one by one.
			    var polyline2D = new DxfPolyline2D {LineType = polyline.LineType, Layer = polyline.Layer, Color = polyline.Color};
			    polyline2D.Vertices.AddRange(polyline.Vertices.Select(Utils.ConvertVertex<DxfVertex2D>));
			    polylines.Add(polyline2D);
		    }
		    foreach (DxfLine line in _lines)
		    {
			    var polyline = new DxfPolyline2D {LineType = line.LineType, Layer = line.Layer, Color = line.Color};
			    // A line becomes a two-vertex polyline with zero bulge, keeping only the X and Y
			    // of its end points.
			    polyline.Vertices.Add(new WW.Math.Point2D(line.Start.X, line.Start.Y));
				polyline.Vertices.Add(new WW.Math.Point2D(line.End.X, line.End.Y));
				polylines.Add(polyline);
		    }
		    foreach (DxfArc arc in _arcs)
		    {
				var polyline = new DxfPolyline2D { LineType = arc.LineType, Layer = arc.Layer, Color = arc.Color };
				// The arc's end points are computed on its circle from the start and end angles.
				// The bulge on the start vertex describes the arc segment to the end vertex and is
				// derived from the arc's sweep angle.
				var startVertex = new DxfVertex2D(arc.Center.X + arc.Radius*Math.Cos(arc.StartAngle),
				                                  arc.Center.Y + arc.Radius*Math.Sin(arc.StartAngle))
				                  {Bulge = DxfVertex2D.GetBulgeFromIncludedAngle(Dxf2VDConverter.GetSweepAngleFromArc(arc))};
				var endVertex = new DxfVertex2D(arc.Center.X + arc.Radius*Math.Cos(arc.EndAngle),
				                                arc.Center.Y + arc.Radius*Math.Sin(arc.EndAngle));
				polyline.Vertices.Add(startVertex);
				polyline.Vertices.Add(endVertex);
				polylines.Add(polyline);
		    }
		    // Existing 2D polylines are cloned last, so the first seed comes from the lightweight
		    // polylines, lines or arcs, whichever group is non-empty first.
		    polylines.AddRange(_polyline2Ds.Select(polyline => (DxfPolyline2D)polyline.Clone(cloneContext)));
		    #endregion

		    // Each outer pass takes the first remaining piece as a seed, grows it, keeps it if
		    // valid and removes it, until no pieces are left; a piece that joins nothing still
		    // comes out as its own polyline.
		    do
		    {
			    int count;
			    var newPolyline = polylines[0];
			    // Passes repeat while the seed gains vertices, because a piece skipped earlier may
			    // touch an end that a later join created. Example: pieces (0,0)-(1,0),
			    // (1,1)-(0,1), (1,0)-(1,1): pass one skips the second line and joins the third at
			    // (1,0); pass two joins the second at the new end (1,1).
			    do
			    {
				    count = newPolyline.Vertices.Count;

				    for (int i = 1; i < polylines.Count; i++)
				    {
					    if (TryJoin(newPolyline.Vertices, polylines[i].Vertices))
					    {
							// The i-- keeps the next piece from being skipped after the removal
							// shifts the list.
							polylines.RemoveAt(i--);
							// Once the seed closes, the rest of this pass is skipped.
							if (Utils.TryClose(newPolyline, DwgRepairSettings.JoinEps))
							{
								break;
							}
					    }
				    }

			    } while (polylines.Count > 1 && newPolyline.Vertices.Count > count);

				// The joined polyline gets a handle in the model before it is cleaned and turned
				// into an add command.
				Synchronizer.Model.SetHandle(newPolyline);
				// A joined polyline the cleaner reports as invalid is not returned, so no add
				// command is made for it.
				newPolyline.Accept(cleaner);
				if (cleaner.LastVisitedEntityIsValid)
				{
					joinedPolylines.Add(newPolyline);
				}

			    polylines.Remove(newPolyline);
		    } while (polylines.Count > 0);

		    cloneContext.ResolveReferences();

		    return joinedPolylines;
        }

		/// <summary>
		/// Joins source onto an end of target in place when an end of each lies within JoinEps. It
		/// checks start-start, start-end, end-start and end-end in that order and uses the first
		/// match; the shared joint vertex of source is not copied. Both lists must hold at least
		/// one vertex. It returns false and leaves target unchanged when no ends meet.
		/// </summary>
		private static bool TryJoin<TVertex1, TVertex2>(IList<TVertex1> target, IList<TVertex2> source)
			where TVertex1 : IVertex2D, new()
			where TVertex2 : IVertex2D, new()
		{
			TVertex1 targetStart = target[0], targetEnd = target[target.Count - 1];
			TVertex2 sourceStart = source[0], sourceEnd = source[source.Count - 1];

			if ((WW.Math.Point2D.AreApproxEqual(sourceStart.Position, targetStart.Position, DwgRepairSettings.JoinEps)))
			{
				// Start meets start: source must run backwards, so its reversed copy is prepended;
				// the copy's last vertex is the shared joint and is skipped.
				List<TVertex2> tempVertices = RevertLoop(source);

				SetBulgeOnJoint(targetStart, tempVertices[tempVertices.Count - 1]);

				for (int j = tempVertices.Count - 2; j >= 0; j--) //source first item will equal target first item
				{
					// Inserting at 0 from the end leaves the reversed copy's first vertex at the
					// front. Example: source a,b,c with a on the target's start gives c,b, then
					// the target's vertices.
					target.Insert(0, Utils.ConvertVertex<TVertex1>(tempVertices[j]));
				}
				return true;
			}
			if (WW.Math.Point2D.AreApproxEqual(sourceStart.Position, targetEnd.Position, DwgRepairSettings.JoinEps))
			{
				// Start meets end: source continues target in its own direction, so its vertices
				// after the first are appended.
				SetBulgeOnJoint(targetEnd, sourceStart);

				for (int j = 1; j < source.Count; j++) //source first item will equal target last item
				{
					target.Add(Utils.ConvertVertex<TVertex1>(source[j]));
				}
				return true;
			}
			if (WW.Math.Point2D.AreApproxEqual(sourceEnd.Position, targetStart.Position, DwgRepairSettings.JoinEps))
			{
				// End meets start: source keeps its direction and is prepended without its last
				// vertex.
				SetBulgeOnJoint(targetStart, sourceEnd);

				for (int j = source.Count - 2; j >= 0; j--) //source last item will equal target first item
				{
					target.Insert(0, Utils.ConvertVertex<TVertex1>(source[j]));
				}
				return true;
			}
			if (WW.Math.Point2D.AreApproxEqual(sourceEnd.Position, targetEnd.Position, DwgRepairSettings.JoinEps))
			{
				// End meets end: the reversed copy is appended after its first vertex, which is
				// the joint.
				List<TVertex2> tempVertices = RevertLoop(source);

				SetBulgeOnJoint(targetEnd, tempVertices[0]);

				for (int j = 1; j < tempVertices.Count; j++) //source last item will equal target last item
				{
					target.Add(Utils.ConvertVertex<TVertex1>(tempVertices[j]));
				}
				return true;
			}
			return false;
		}

	    /// <summary>
	    /// Copies source's bulge onto target's joint vertex only when target's bulge is zero by
	    /// JoinApx and source's is not; a non-zero bulge already on target is kept.
	    /// </summary>
	    private static void SetBulgeOnJoint<TVertex1, TVertex2>(TVertex1 target, TVertex2 source)
		    where TVertex1 : IVertex2D
		    where TVertex2 : IVertex2D
	    {
		    if (DwgRepairSettings.JoinApx.IsZero(target.Bulge) && !DwgRepairSettings.JoinApx.IsZero(source.Bulge))
		    {
			    target.Bulge = source.Bulge;
		    }
	    }

	    /// <summary>
	    /// Returns a reversed copy with positions and widths copied. Each new vertex takes the
	    /// negated bulge of the vertex before it in the original order, because after reversal the
	    /// arc that followed that vertex starts from this one and turns the other way. The first
	    /// original vertex takes the negated bulge of the last, as for a closed loop. Example: v0
	    /// (bulge 0.5), v1 (bulge 0) become v1 (-0.5), v0 (-0).
	    /// </summary>
	    private static List<TVertex> RevertLoop<TVertex>(IList<TVertex> originalVertices)
			where TVertex : IVertex2D, new()
	    {
		    var tempVertices = new List<TVertex>();
		    for (int i = originalVertices.Count - 1; i >= 0; i--)
		    {
			    var thisVertex = originalVertices[i];
			    TVertex newVertex = new TVertex
			                               {
				                               Position = thisVertex.Position,
				                               StartWidth = thisVertex.StartWidth,
				                               EndWidth = thisVertex.EndWidth
			                               };
			    if (i > 0)
			    {
				    TVertex thatVertex = originalVertices[i - 1];
				    newVertex.Bulge = -thatVertex.Bulge;
			    }
			    else
			    {
				    TVertex thatVertex = originalVertices[originalVertices.Count - 1];
				    newVertex.Bulge = -thatVertex.Bulge;
			    }
			    tempVertices.Add(newVertex);
		    }
		    return tempVertices;
	    }
    }
}
