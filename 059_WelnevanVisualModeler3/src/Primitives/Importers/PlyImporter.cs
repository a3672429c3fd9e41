/*
 * Reads a PLY file in two phases. First, header lines become element descriptions with a name, a
 * count and typed properties. Then the body is read element by element in header order, from a
 * queue of text tokens for ascii files or directly from the BinaryReader for binary ones. Vertex
 * elements add positions and, when present, normals and texture coordinates; face index lists
 * become triangle fans. The collected arrays become a polyhedron, a mesh or both, as the options
 * ask.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Geometry;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.GeometryModeling;

namespace Welnevan.VisualModeler3.Primitives.Importers
{
  /// <summary>
  /// Reads a PLY file (ascii or binary little endian): the vertex positions, their normals and
  /// texture coordinates when the file has them, and the faces, split into triangle fans. Vertices
  /// without normals get the mean of the normals of their faces.
  /// </summary>
  class PlyImporter : IGeometryImporter
  {
    public static readonly PlyImporter Instance = new PlyImporter();

    private class Element
    {
      public string Name;
      public int Count;
      public readonly List<Tuple<string, string, string>> Properties = new List<Tuple<string, string, string>>(); // name, type, list count type
    }

    public void Import(Stream stream, ModelElements options, out Polyhedron polyhedron, ref Mesh mesh)
    {
      // ASCII decoding makes ReadChar consume one byte per character. Reading the header this way
      // leaves the stream at the first body byte for binary reads.
      var reader = new BinaryReader(stream, Encoding.ASCII);
      string format = null;
      var elements = new List<Element>();
      // The header ends only at "end_header". The leading "ply" line and comment lines match no
      // branch and are skipped. A file without "end_header" reads on until ReadChar throws at the
      // end of the stream.
      for (string line = ReadLine(reader); line != "end_header"; line = ReadLine(reader))
      {
        var words = line.Split((char[]) null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) continue;
        if (words[0] == "format") format = words[1];
        else if (words[0] == "element") elements.Add(new Element { Name = words[1], Count = int.Parse(words[2], CultureInfo.InvariantCulture) });
        else if (words[0] == "property" && words[1] == "list") elements.Last().Properties.Add(Tuple.Create(words[4], words[3], words[2]));
        else if (words[0] == "property") elements.Last().Properties.Add(Tuple.Create(words[2], words[1], (string) null));
      }
      bool ascii = format == "ascii";
      // Any other format, including big endian or a missing format line (null), is rejected.
      if (!ascii && format != "binary_little_endian")
        throw new NotSupportedException("PLY format " + format + " is not supported!");

      var positions = new List<Vect3>();
      var normals = new List<Vect3F>();
      var uvs = new List<Vect2F>();
      var triangles = new List<int>();
      // An ascii body is split on whitespace once, and each Read takes the next token whatever the
      // declared type.
      var tokens = ascii ? new Queue<string>(ReadToEnd(reader).Split((char[]) null, StringSplitOptions.RemoveEmptyEntries)) : null;
      foreach (var element in elements)
      {
        for (int i = 0; i < element.Count; i++)
        {
          // Values are collected per element instance. If an element has several list properties,
          // only the last one is kept in list.
          var values = new Dictionary<string, double>();
          int[] list = null;
          foreach (var p in element.Properties)
          {
            if (p.Item3 != null)
            {
              list = new int[(int) Read(reader, tokens, p.Item3)];
              for (int k = 0; k < list.Length; k++)
                list[k] = (int) Read(reader, tokens, p.Item2);
            }
            else
              values[p.Item1] = Read(reader, tokens, p.Item2);
          }
          if (element.Name == "vertex")
          {
            // A vertex without x, y or z makes the lookup throw KeyNotFoundException.
            positions.Add(new Vect3(values["x"], values["y"], values["z"]));
            if (values.ContainsKey("nx"))
              normals.Add(new Vect3F(values["nx"], values["ny"], values["nz"]));
            double u, v;
            // && binds tighter than ||, so the u and v pair is tried first and the s and t pair
            // only if it fails.
            if (values.TryGetValue("u", out u) && values.TryGetValue("v", out v) || values.TryGetValue("s", out u) && values.TryGetValue("t", out v))
              uvs.Add(new Vect2F((float) u, (float) v));
          }
          else if (element.Name == "face" && list != null)
          {
            // Fan triangulation: the list [0,1,2,3] gives (0,1,2) and (0,2,3). Lists with fewer
            // than three indices add nothing.
            for (int k = 1; k + 1 < list.Length; k++)
              triangles.AddRange(new[] { list[0], list[k], list[k + 1] });
          }
        }
      }

      // Normals are all or nothing. If even one vertex lacked a normal, the normals of every
      // vertex are recomputed.
      if (normals.Count != positions.Count)
        normals = VertexNormals(positions, triangles);
      var indices = triangles.ToArray();
      var vertices = new VertexPNT[positions.Count];
      for (int i = 0; i < vertices.Length; i++)
        vertices[i] = new VertexPNT((Vect3F) positions[i], normals[i], uvs.Count == positions.Count ? uvs[i] : Vect2F.Zero);

      polyhedron = null;
      if (GeometryModelingUtils.EvaluatePolyhedron(options))
        polyhedron = new Polyhedron
        {
          Vertices = positions.ToArray(),
          Halfedge2Vertex = indices,
          SurfaceGroups = new[] { new TriangleList(0, indices.Length / 3) }
        };
      if (GeometryModelingUtils.EvaluateMeshes(options))
        mesh = new Mesh(vertices, indices, new[] { new TriangleList(0, indices.Length / 3) },
                        new AABB3F(vertices.Select(v => v.Position)));
    }

    private static List<Vect3F> VertexNormals(List<Vect3> positions, List<int> triangles)
    {
      var sums = new Vect3[positions.Count];
      for (int t = 0; t < triangles.Count; t += 3)
      {
        Vect3 a = positions[triangles[t]], b = positions[triangles[t + 1]], c = positions[triangles[t + 2]];
        // The cross product is not normalised. Its length is twice the triangle's area, so larger
        // faces weigh more in each vertex's sum.
        var n = Vect3.Cross(b - a, c - a);
        for (int k = 0; k < 3; k++)
          sums[triangles[t + k]] += n;
      }
      // A zero sum, as for a vertex in no face, stays zero instead of being divided by a zero
      // length.
      return sums.Select(n => (Vect3F) (n.Length > 0 ? n / n.Length : n)).ToList();
    }

    private static string ReadLine(BinaryReader reader)
    {
      var sb = new StringBuilder();
      // Carriage returns are dropped, so CRLF and LF headers read the same.
      for (char c = reader.ReadChar(); c != '\n'; c = reader.ReadChar())
        if (c != '\r') sb.Append(c);
      return sb.ToString().Trim();
    }

    private static string ReadToEnd(BinaryReader reader)
    {
      var bytes = reader.ReadBytes((int) (reader.BaseStream.Length - reader.BaseStream.Position));
      return Encoding.ASCII.GetString(bytes);
    }

    private static double Read(BinaryReader reader, Queue<string> tokens, string type)
    {
      if (tokens != null)
        return double.Parse(tokens.Dequeue(), CultureInfo.InvariantCulture);
      switch (type)
      {
        case "char": case "int8": return reader.ReadSByte();
        case "uchar": case "uint8": return reader.ReadByte();
        case "short": case "int16": return reader.ReadInt16();
        case "ushort": case "uint16": return reader.ReadUInt16();
        case "int": case "int32": return reader.ReadInt32();
        case "uint": case "uint32": return reader.ReadUInt32();
        case "float": case "float32": return reader.ReadSingle();
        case "double": case "float64": return reader.ReadDouble();
        default: throw new NotSupportedException("PLY property type " + type + " is not supported!");
      }
    }
  }
}
