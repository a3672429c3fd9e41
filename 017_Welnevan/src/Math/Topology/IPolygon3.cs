/*
 * 3D polygon with indexed, settable vertices, edge access by index, vertex add and remove, and
 * holes that are polygons themselves.
 */
namespace Welnevan.Math.Topology
{
	using System.Collections;
	using System.Collections.Generic;

	public interface IPolygon3
	{
		IVertex3 this[int index] { get; set; }

		IEnumerator Vertices { get; }

		int VertexCount { get; }

		/// <summary>
		/// Sits beside VertexCount and HoleCount as a separate count.
		/// </summary>
		int AllVertexCount { get; }

		int HoleCount { get; }

		IEdge3 GetEdge(int p_index);

		void AddVertex(IVertex3 p_vertex);

		void RemoveVertex(int p_index);

		IPolygon3 GetHole(int p_index);

		List<IPolygon3> Holes { get; }
	}
}
