/*
 * Reads a serialized Geometry from a stream with BinaryFormatter and returns its polyhedron and
 * mesh; options is ignored.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using Welnevan.H3D;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives.Importers
{
  class BinaryImporter : IGeometryImporter
  {
    public static readonly BinaryImporter Instance = new BinaryImporter();

    public void Import(Stream stream, ModelElements options, out Polyhedron polyhedron, ref Mesh mesh)
    {
      IFormatter formatter = new BinaryFormatter { Binder = new VersionIndependentSerializationBinder() };

      // A root object of another type makes this cast throw; the incoming mesh value is replaced,
      // not merged.
      Geometry geometry = (Geometry)formatter.Deserialize(stream);
      polyhedron = geometry.Polyhedron;
      mesh = geometry.Mesh;
    }
  }
}
