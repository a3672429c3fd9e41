/*
 * Replaces closed polylines that carry segment widths with several width-free lightweight
 * polylines, splitting at every vertex with a non-zero width. Exorcise scans a collection, and
 * each DxfLwPolyline or DxfPolyline2D that is closed, or can be closed within
 * DwgRepairSettings.ExorciseEps, is passed to TryExorcisePolyline. A polyline is replaced only
 * when that returns two or more pieces, which take over its layer, line type and color. The model
 * overload also reassigns handles afterwards.
 */
using System.Collections.Generic;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using Welnevan.Math;
using WW.Math;

namespace VisualDrawing.CADInterop.Import.Dxf2
{
	public static class Exorciser
	{
		/// <summary>
		/// Widths within 0.05 of zero count as zero.
		/// </summary>
		public static readonly ApproximateComparer LineWidthApx = new ApproximateComparer(0.05);

		public static void Exorcise(DxfModel model)
		{
			Exorcise(model.Entities);
			model.CheckAndSetHandles();
		}

		public static void Exorcise(DxfBlock block)
		{
			// Unlike the model overload, this does not reassign handles.
			Exorcise(block.Entities);
		}

		public static void Exorcise(DxfEntityCollection entities)
		{
			List<DxfEntity> collectedEntities = new List<DxfEntity>();
			for (int i = 0; i < entities.Count; i++)
			{
				var entity = entities[i];
				var polyline = entity as DxfLwPolyline;
				if (polyline != null)
				{
					ICollection<DxfEntity> exorcisedEntities;
					// The split runs only if the polyline was closed or TryClose succeeded; Closed
					// is read after that attempt.
					if ((polyline.Closed || polyline.TryClose(DwgRepairSettings.ExorciseEps)) &&
						polyline.Vertices.TryExorcisePolyline(polyline.Closed, out exorcisedEntities))
					{
						InitExorcisedEntities(entity, exorcisedEntities);
						// Decrementing i after RemoveAt makes the next iteration read the entity
						// that moved into this index. Pieces are held apart so the loop never
						// visits them.
						entities.RemoveAt(i);
						collectedEntities.AddRange(exorcisedEntities);
						i--;
					}
				}
				else
				{
					var polyline2 = entity as DxfPolyline2D;
					if (polyline2 != null)
					{
						if (polyline2.Closed || polyline2.TryClose(DwgRepairSettings.ExorciseEps))
						{
							ICollection<DxfEntity> exorcisedEntities;
							if (polyline2.Vertices.TryExorcisePolyline(polyline2.Closed, out exorcisedEntities))
							{
								InitExorcisedEntities(entity, exorcisedEntities);
								entities.RemoveAt(i);
								collectedEntities.AddRange(exorcisedEntities);
								i--;
							}
						}
					}
				}
			}
			// The pieces are appended after all remaining entities, so they do not keep the
			// original polyline's position in the collection.
			entities.AddRange(collectedEntities);
		}

		public static void InitExorcisedEntities(DxfEntity originalEntity, IEnumerable<DxfEntity> exorcisedEntities)
		{
			foreach (var entity in exorcisedEntities)
			{
				InitExorcisedEntity(originalEntity, entity);
			}
		}

		public static void InitExorcisedEntity(DxfEntity originalEntity, DxfEntity exorcisedEntity)
		{
			exorcisedEntity.Layer = originalEntity.Layer;
			exorcisedEntity.LineType = originalEntity.LineType;
			exorcisedEntity.Color = originalEntity.Color;
		}

		/// <summary>
		/// Each converted vertex joins the current piece. A vertex with non-zero width gets its
		/// widths zeroed, ends the current piece (emitted only if it has two or more vertices), and
		/// a new empty piece starts. Example: A, B(width), C, D closed, with A apart from D, gives
		/// [A,B] and [C,D,A], so the method returns true.
		/// </summary>
		internal static bool TryExorcisePolyline<TVertex>(this IList<TVertex> input, bool inputWasClosed, out ICollection<DxfEntity> exorcisedEntities) where TVertex : IVertex2D, new()
		{
			List<DxfEntity> result = new List<DxfEntity>();
			var polyline = new DxfLwPolyline();
			for (int i = 0; i < input.Count; i++)
			{
				var vertex = input[i].ConvertVertex<DxfLwPolyline.Vertex>();

				polyline.Vertices.Add(vertex);

				if (LineWidthApx.IsZero(vertex.StartWidth) && LineWidthApx.IsZero(vertex.EndWidth))
				{
					continue;
				}

				vertex.StartWidth = vertex.EndWidth = 0;
				if (polyline.Vertices.Count > 1)
				{
					polyline.TryClose(DwgRepairSettings.ExorciseApx.Eps);
					result.Add(polyline);
				}

				polyline = new DxfLwPolyline();
			}

			if (polyline.Vertices.Count > 0)
			{
				if (inputWasClosed)
				{
					// For closed input, the first vertex is appended to close the loop unless the
					// last vertex already sits on it within ExorciseEps.
					if (!Point2D.AreApproxEqual(input[0].Position, input[input.Count - 1].Position,
						DwgRepairSettings.ExorciseEps))
					{
						polyline.Vertices.Add(input[0].ConvertVertex<DxfLwPolyline.Vertex>());
					}
				}
				if (polyline.Vertices.Count > 1)
				{
					polyline.TryClose(DwgRepairSettings.ExorciseApx.Eps);
					result.Add(polyline);
				}
			}
			exorcisedEntities = result;
			// Returns true only for two or more pieces; the out collection is set even when false.
			return result.Count > 1;
		}
	}
}
