/*
 * Reads geometry from a Stream under ModelElements options, returning a Polyhedron, with a Mesh
 * passed by ref.
 */
using System.IO;
using Welnevan.VisualModeler3.GeometryModeling;
namespace Welnevan.VisualModeler3.Primitives
{
  public interface IGeometryImporter
  {
    void Import(Stream stream, ModelElements options, out Polyhedron polyhedron, ref Mesh mesh);
  }
}
