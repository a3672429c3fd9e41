/*
 * Imports a model file into plain data: geometries keyed by id, one material per geometry id and,
 * for Collada, the root scene nodes that place those geometries. ReadFile chooses the reader by
 * extension. Collada is read in a fixed order: images, effects and materials first, then meshes,
 * which also record each geometry's material symbol, and only then scene nodes, whose geometry
 * instances bind materials to meshes already read. The 3DS reader walks the binary chunk tree
 * recursively and joins object and material names afterwards. Both readers set the static unit
 * factor, so it reflects the file read last.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.VisualModeler3.Presentation;
using Welnevan.ImportExport.Import.Collada;
using AppearanceMaterials = Welnevan.VisualModeler3.Appearance.Materials;

namespace Welnevan.ImportExport.Import
{
	/// <summary>
	/// Reads a model file: Collada (.dae, or the first .dae of a .kmz/.zip archive) or 3D Studio
	/// (.3ds). The geometries are kept as index lists over their positions, normals and texture
	/// coordinates, each with the material it is drawn with; a Collada file also gives its scene
	/// nodes, which place the geometries (a 3DS object carries its own placement). Texture images
	/// go into the texture cache when one is given.
	/// </summary>
	public class ModelerImport : IModelerImport
	{
		private readonly string _fileName;
		private readonly string _workingDirectory;
		private readonly Dictionary<string, LibraryGeometry> _geometries = new Dictionary<string, LibraryGeometry>();
		private readonly List<LibraryNode> _visualSceneNodes = new List<LibraryNode>();

		/// <summary>
		/// An archive is unpacked into workingDirectory, or into a new temporary directory when it
		/// is null.
		/// </summary>
		public ModelerImport(string fileName, string workingDirectory)
		{
			_fileName = fileName;
			_workingDirectory = workingDirectory;
		}

		/// <summary>
		/// The millimetres one unit of the last file read stands for.
		/// </summary>
		public static double ToMilimeter { get; private set; } = 1;

		public TextureCache TextureCache { get; set; }

		public bool IsColladaImport { get; private set; }

		public string ErrorMessage { get; private set; }

		public IEnumerable<string> LibraryGeometryIds
		{
			get { return _geometries.Keys; }
		}

		public LibraryGeometry GetLibraryGeometry(string id)
		{
			// Throws KeyNotFoundException for an id that is not in LibraryGeometryIds.
			return _geometries[id];
		}

		/// <summary>
		/// The material of each geometry, by geometry id.
		/// </summary>
		public Dictionary<string, VisualMaterial> Materials { get; } = new Dictionary<string, VisualMaterial>();

		public int ImportedMaterialCount
		{
			// Several geometries may share one material, so this counts each material once, as
			// Distinct compares them.
			get { return Materials.Values.Distinct().Count(); }
		}

		public IEnumerable<LibraryNode> VisualSceneNodes
		{
			get { return _visualSceneNodes; }
		}

		public static FileType GetFileType(string fileName)
		{
			// The extension is lower-cased, so "Model.DAE" is treated like "model.dae"; any other
			// extension gives unknown, which makes ReadFile throw.
			switch (Path.GetExtension(fileName).ToLowerInvariant())
			{
				case ".3ds": return FileType._3ds;
				case ".dae": return FileType.dae;
				case ".kmz": return FileType.kmz;
				case ".zip": return FileType.zip;
				default: return FileType.unknown;
			}
		}

		public void ReadFile()
		{
			try
			{
				switch (GetFileType(_fileName))
				{
					case FileType._3ds:
						Read3ds(_fileName);
						break;
					case FileType.dae:
						ReadCollada(_fileName);
						break;
					case FileType.kmz:
					case FileType.zip:
						ReadCollada(ExtractCollada(_fileName));
						break;
					default:
						throw new NotSupportedException("Unknown model file type: " + _fileName);
				}
			}
			catch (Exception e)
			{
				// The message is kept for callers that only inspect ErrorMessage, and the
				// exception is still rethrown with its stack.
				ErrorMessage = e.Message;
				throw;
			}
		}

		#region Archives

		private string ExtractCollada(string archive)
		{
			// Without a working directory, each call unpacks into a fresh, uniquely named
			// temporary folder.
			var directory = _workingDirectory ?? Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			new FastZip().ExtractZip(archive, directory, null);
			// Subfolders are searched and the first match returned is used; texture paths are
			// later resolved against that file's folder.
			var dae = Directory.GetFiles(directory, "*.dae", SearchOption.AllDirectories).FirstOrDefault();
			if (dae == null)
				throw new InvalidDataException("The archive holds no Collada (.dae) file: " + archive);
			return dae;
		}

		#endregion

		#region Collada

		private static IEnumerable<XElement> Children(XElement element, string name)
		{
			// Matching by local name ignores the Collada XML namespace. A null parent yields
			// nothing, so chains such as Child(Child(x, "a"), "b") give null instead of throwing
			// when a level is missing.
			return element == null ? Enumerable.Empty<XElement>() : element.Elements().Where(e => e.Name.LocalName == name);
		}

		private static XElement Child(XElement element, string name)
		{
			return Children(element, name).FirstOrDefault();
		}

		private static string Attribute(XElement element, string name)
		{
			return (string) element?.Attribute(name);
		}

		private static string Reference(string url)
		{
			// Strips the leading '#' of a local reference, so "#mesh1" gives "mesh1"; any other
			// string is returned as it is.
			return url != null && url.StartsWith("#") ? url.Substring(1) : url;
		}

		private static double[] Numbers(string text)
		{
			// A null separator array splits on any whitespace, and the invariant culture reads
			// "1.5" the same under every locale. A missing text gives an empty array, and a
			// non-numeric token throws FormatException.
			return (text ?? "").Split((char[]) null, StringSplitOptions.RemoveEmptyEntries)
				.Select(s => double.Parse(s, CultureInfo.InvariantCulture)).ToArray();
		}

		private void ReadCollada(string path)
		{
			IsColladaImport = true;
			var root = XDocument.Load(path).Root;
			var directory = Path.GetDirectoryName(path);

			var asset = Child(root, "asset");
			var meter = Attribute(Child(asset, "unit"), "meter");
			// Converts the asset's metres per unit to millimetres, so meter="0.0254" gives 25.4;
			// with no unit element, one unit counts as one millimetre.
			ToMilimeter = meter != null ? double.Parse(meter, CultureInfo.InvariantCulture) * 1000 : 1;
			// Y up is turned to Z up: (x, y, z) becomes (x, -z, y).
			var up = ((string) Child(asset, "up_axis") ?? "Y_UP").Trim() == "Y_UP"
				? Matrix4x4.CreateRotationX(System.Math.PI / 2)
				: Matrix4x4.Identity;

			// Maps each image id to the trimmed path in init_from; an image without init_from maps
			// to an empty string.
			var images = Children(Child(root, "library_images"), "image")
				.ToDictionary(i => Attribute(i, "id"), i => ((string) Child(i, "init_from") ?? "").Trim());
			var effects = Children(Child(root, "library_effects"), "effect")
				.ToDictionary(e => Attribute(e, "id"), e => ReadEffect(e, images, directory));
			// A material whose effect reference is missing or unknown falls back to the default
			// material.
			var materials = Children(Child(root, "library_materials"), "material")
				.ToDictionary(m => Attribute(m, "id"), m =>
				{
					VisualMaterial effect;
					return effects.TryGetValue(Reference(Attribute(Child(m, "instance_effect"), "url")) ?? "", out effect) ? effect : AppearanceMaterials.Default;
				});

			// Only geometries that contain a mesh element are kept; the others get no entry.
			var geometryElements = Children(Child(root, "library_geometries"), "geometry").ToList();
			foreach (var geometry in geometryElements)
			{
				var mesh = Child(geometry, "mesh");
				if (mesh != null)
					_geometries[Attribute(geometry, "id")] = ReadMesh(Attribute(geometry, "id"), mesh);
			}

			// Library nodes are indexed by id so that instance_node references can be resolved
			// while the scene is read.
			var libraryNodes = Children(Child(root, "library_nodes"), "node").ToDictionary(n => Attribute(n, "id") ?? "", n => n);
			var sceneUrl = Reference(Attribute(Child(Child(root, "scene"), "instance_visual_scene"), "url"));
			var scenes = Children(Child(root, "library_visual_scenes"), "visual_scene").ToList();
			// Uses the scene that the scene element points to, or the first visual scene when that
			// reference is missing or unknown; with no visual scene at all, no nodes are read.
			var scene = scenes.FirstOrDefault(s => Attribute(s, "id") == sceneUrl) ?? scenes.FirstOrDefault();
			foreach (var node in Children(scene, "node"))
			{
				// Only root nodes get the up-axis matrix as parent; their children are read with
				// the identity, so the axis change is applied once per tree.
				var libraryNode = ReadNode(node, libraryNodes, materials, up);
				libraryNode.Init();
				_visualSceneNodes.Add(libraryNode);
			}
		}

		/// <summary>
		/// The node with its local placement (times the parent's for a root node); each geometry
		/// instance becomes a child node whose url is the geometry's id.
		/// </summary>
		private LibraryNode ReadNode(XElement node, Dictionary<string, XElement> libraryNodes, Dictionary<string, VisualMaterial> materials, Matrix4x4 parent)
		{
			// A node without an id gets a fresh GUID, which also serves as its name when it has no
			// name.
			var id = Attribute(node, "id") ?? Guid.NewGuid().ToString();
			// In row-vector form, local times parent applies the node's own transform first and
			// the parent's after it.
			var result = new LibraryNode(id, Attribute(node, "name") ?? id, null, NodeTransformation(node) * parent);
			int instance = 0;
			foreach (var geometry in Children(node, "instance_geometry"))
			{
				var geometryId = Reference(Attribute(geometry, "url"));
				BindMaterial(geometryId, geometry, materials);
				// Each instance becomes a child named after the node with a running counter, for
				// example "n1#geometry0" and "n1#geometry1", whose url is the geometry id and
				// whose placement is the identity.
				result.AddChild(new LibraryNode(id + "#geometry" + instance++, geometryId, geometryId, Matrix4x4.Identity));
			}
			foreach (var child in Children(node, "node"))
				result.AddChild(ReadNode(child, libraryNodes, materials, Matrix4x4.Identity));
			foreach (var reference in Children(node, "instance_node"))
			{
				XElement referenced;
				// An instance_node whose target is not in library_nodes is skipped.
				if (libraryNodes.TryGetValue(Reference(Attribute(reference, "url")) ?? "", out referenced))
					result.AddChild(ReadNode(referenced, libraryNodes, materials, Matrix4x4.Identity));
			}
			return result;
		}

		/// <summary>
		/// The node's transform elements in row-vector form; the last element is applied first.
		/// </summary>
		private static Matrix4x4 NodeTransformation(XElement node)
		{
			var result = Matrix4x4.Identity;
			foreach (var element in node.Elements())
			{
				var v = Numbers(element.Value);
				Matrix4x4 m;
				switch (element.Name.LocalName)
				{
					case "matrix":
						// Collada lists the column-vector matrix row by row.
						m = new Matrix4x4(v).Transposed;
						break;
					case "translate":
						m = Matrix4x4.CreateTranslation(v[0], v[1], v[2]);
						break;
					case "rotate":
						// The axis is normalized and the angle is converted from degrees to
						// radians, so 90 becomes π/2.
						m = Matrix4x4.CreateRotation(new Vect3(v[0], v[1], v[2]).Normalized, v[3] * System.Math.PI / 180);
						break;
					case "scale":
						m = Matrix4x4.CreateScale(v[0], v[1], v[2]);
						break;
					default:
						continue;
				}
				// Each element is multiplied in on the left, so translate followed by rotate gives
				// R times T, and a row vector is rotated first and then translated. Elements other
				// than the four handled are ignored.
				result = m * result;
			}
			return result;
		}

		/// <summary>
		/// The geometry takes the material bound to the symbol of its first primitive group, the
		/// first binding found.
		/// </summary>
		private void BindMaterial(string geometryId, XElement instanceGeometry, Dictionary<string, VisualMaterial> materials)
		{
			LibraryGeometry geometry;
			// Only the first instance of a geometry decides its material, and ids that name no
			// mesh that was read are skipped.
			if (geometryId == null || Materials.ContainsKey(geometryId) || !_geometries.TryGetValue(geometryId, out geometry))
				return;
			var bindings = Children(Child(Child(instanceGeometry, "bind_material"), "technique_common"), "instance_material").ToList();
			// ReadMesh recorded this symbol from the first primitive group that carries a material
			// attribute, which is why meshes are read before scene nodes.
			var symbol = _materialSymbols.ContainsKey(geometryId) ? _materialSymbols[geometryId] : null;
			// Falls back to the first binding when none matches the symbol; a target that names no
			// known material leaves the geometry without an entry.
			var binding = bindings.FirstOrDefault(b => Attribute(b, "symbol") == symbol) ?? bindings.FirstOrDefault();
			VisualMaterial material;
			if (binding != null && materials.TryGetValue(Reference(Attribute(binding, "target")) ?? "", out material))
				Materials[geometryId] = material;
		}

		private readonly Dictionary<string, string> _materialSymbols = new Dictionary<string, string>();

		private VisualMaterial ReadEffect(XElement effect, Dictionary<string, string> images, string directory)
		{
			var material = AppearanceMaterials.Default;
			var profile = Child(effect, "profile_COMMON");
			var technique = Child(profile, "technique");
			// Takes the first shading model present, checked in the order lambert, phong, blinn,
			// constant; when none is present, nothing below changes the material.
			var shading = new[] { "lambert", "phong", "blinn", "constant" }.Select(n => Child(technique, n)).FirstOrDefault(e => e != null);
			var diffuse = Child(shading, "diffuse");
			var color = Numbers((string) Child(diffuse, "color"));
			// Only a colour with at least three numbers sets the diffuse colour; a fourth, alpha
			// component is ignored here.
			if (color.Length >= 3)
				material.DiffuseColor = new Vect3F(color[0], color[1], color[2]);
			var transparency = Numbers((string) Child(Child(shading, "transparency"), "float"));
			// Alpha is set only when both transparency and transparent are given. With
			// opaque="RGB_ZERO", a transparency of 0.3 gives alpha 0.7; otherwise alpha is the
			// transparency itself.
			if (transparency.Length == 1 && Child(shading, "transparent") != null)
				material.Alpha = (float) (Attribute(Child(shading, "transparent"), "opaque") == "RGB_ZERO" ? 1 - transparency[0] : transparency[0]);

			var texture = Attribute(Child(diffuse, "texture"), "texture");
			// Textures are loaded only when a texture cache was set before reading.
			if (texture != null && TextureCache != null)
			{
				var parameters = Children(profile, "newparam").ToDictionary(p => Attribute(p, "sid") ?? "", p => p);
				XElement sampler, surface;
				string image = texture;
				// The texture attribute may name a sampler newparam, whose source names a surface
				// newparam, whose init_from is the image id; when the attribute is not a parameter
				// sid, it is used as the image id directly.
				if (parameters.TryGetValue(texture, out sampler))
				{
					var surfaceSid = ((string) Child(Child(sampler, "sampler2D"), "source") ?? "").Trim();
					image = parameters.TryGetValue(surfaceSid, out surface) ? ((string) Child(Child(surface, "surface"), "init_from") ?? "").Trim() : surfaceSid;
				}
				string file;
				if (images.TryGetValue(image, out file))
				{
					var imagePath = Path.Combine(directory, Uri.UnescapeDataString(file.Replace("file://", "")));
					if (File.Exists(imagePath))
					{
						// Any file other than .png is stored as JPEG.
						var format = Path.GetExtension(imagePath).ToLowerInvariant() == ".png" ? TextureFormat.Png : TextureFormat.Jpeg;
						material.TextureData = new TextureData { TextureUrl = TextureCache.AddTextureFromSerializedData(File.ReadAllBytes(imagePath), format).Url };
					}
				}
			}
			return material;
		}

		private class Source
		{
			public double[] Values;
			public int Stride;
		}

		/// <summary>
		/// All primitive groups of the mesh in one geometry: polygons are split into triangle fans,
		/// lines kept as position index pairs. Without normals, each triangle gets its own.
		/// </summary>
		private LibraryGeometry ReadMesh(string id, XElement mesh)
		{
			// Sources are keyed by id, each holding its flat numbers and its accessor stride,
			// which is 1 when none is given.
			var sources = Children(mesh, "source").ToDictionary(s => Attribute(s, "id"), s => new Source
			{
				Values = Numbers((string) Child(s, "float_array")),
				Stride = int.Parse(Attribute(Child(Child(s, "technique_common"), "accessor"), "stride") ?? "1", CultureInfo.InvariantCulture)
			});
			var vertices = Child(mesh, "vertices");
			var vertexInputs = Children(vertices, "input").ToDictionary(i => Attribute(i, "semantic"), i => Reference(Attribute(i, "source")));

			// A mesh without a POSITION input in vertices throws KeyNotFoundException.
			Source positions = sources[vertexInputs["POSITION"]], normals = null, texcoords = null;
			// When vertices also carries NORMAL, normals are indexed like positions, and every
			// triangle reuses its position indices for them.
			bool normalsByVertex = vertexInputs.ContainsKey("NORMAL");
			if (normalsByVertex)
				normals = sources[vertexInputs["NORMAL"]];

			var geometry = new LibraryGeometry(id)
			{
				PositionCoordinates = Vect3s(positions).ToList(),
				LineIndices = new List<Vect2>()
			};
			var normalList = new List<Vect3F>();
			var texcoordList = new List<Vect2F>();
			var lines = new List<Vect2>();

			foreach (var group in mesh.Elements().Where(e => new[] { "triangles", "polylist", "polygons", "lines", "linestrips" }.Contains(e.Name.LocalName)))
			{
				// Remembers the first material symbol of this mesh for BindMaterial.
				if (!_materialSymbols.ContainsKey(id) && Attribute(group, "material") != null)
					_materialSymbols[id] = Attribute(group, "material");
				var inputs = Children(group, "input").ToList();
				// Each vertex in a p list takes the largest offset plus one integers; with VERTEX
				// at 0, NORMAL at 1 and TEXCOORD at 2, the stride is 3.
				int stride = inputs.Max(i => int.Parse(Attribute(i, "offset") ?? "0", CultureInfo.InvariantCulture)) + 1;
				Func<string, int> offset = semantic =>
				{
					var input = inputs.FirstOrDefault(i => Attribute(i, "semantic") == semantic);
					return input == null ? -1 : int.Parse(Attribute(input, "offset") ?? "0", CultureInfo.InvariantCulture);
				};
				int vertexOffset = offset("VERTEX"), normalOffset = offset("NORMAL"), texcoordOffset = offset("TEXCOORD");
				var normalInput = inputs.FirstOrDefault(i => Attribute(i, "semantic") == "NORMAL");
				var texcoordInput = inputs.FirstOrDefault(i => Attribute(i, "semantic") == "TEXCOORD");
				// The first normal and texcoord sources met are used for the whole geometry.
				if (normalInput != null && normals == null)
					normals = sources[Reference(Attribute(normalInput, "source"))];
				if (texcoordInput != null && texcoords == null)
					texcoords = sources[Reference(Attribute(texcoordInput, "source"))];

				var pLists = Children(group, "p").Select(p => Numbers(p.Value).Select(d => (int) d).ToArray()).ToList();
				if (group.Name.LocalName == "lines" || group.Name.LocalName == "linestrips")
				{
					// For lines, each pair of vertices is one segment and k steps over two
					// vertices. For line strips, k steps over one vertex, so a strip a, b, c gives
					// (a, b) and (b, c). Only position indices are kept.
					foreach (var p in pLists)
						for (int k = 0; k + stride < p.Length; k += group.Name.LocalName == "lines" ? 2 * stride : stride)
							lines.Add(new Vect2(p[k + vertexOffset], p[k + stride + vertexOffset]));
					continue;
				}

				// Polygons as vertex counts over one list (polylist), one list each (polygons) or
				// three vertices each (triangles).
				IEnumerable<int[]> polygons;
				if (group.Name.LocalName == "polylist")
				{
					var counts = Numbers((string) Child(group, "vcount")).Select(d => (int) d);
					var all = pLists.FirstOrDefault() ?? new int[0];
					int start = 0;
					// Each polygon takes its vertex count times the stride in integers, so vcount
					// "3 4" with stride 2 takes 6 and then 8 numbers. ToList runs the lambda once
					// and in order, which matters because the lambda advances start.
					polygons = counts.Select(c => { var polygon = all.Skip(start).Take(c * stride).ToArray(); start += c * stride; return polygon; }).ToList();
				}
				else if (group.Name.LocalName == "polygons")
					polygons = pLists;
				else
					polygons = pLists.SelectMany(p => Enumerable.Range(0, p.Length / (3 * stride)).Select(t => p.Skip(t * 3 * stride).Take(3 * stride).ToArray())).ToList();

				foreach (var polygon in polygons)
				{
					// A fan over n corners yields n - 2 triangles, (0, 1, 2) and (0, 2, 3) for a
					// quad; fewer than three corners yield none.
					int n = polygon.Length / stride;
					for (int k = 1; k + 1 < n; k++)
					{
						var corners = new[] { 0, k, k + 1 }.Select(c => c * stride).ToArray();
						var triangle = new TriangleIndex();
						triangle.Position = new Vect3(polygon[corners[0] + vertexOffset], polygon[corners[1] + vertexOffset], polygon[corners[2] + vertexOffset]);
						if (normalsByVertex)
							triangle.Normal = triangle.Position;
						else if (normalOffset >= 0)
							triangle.Normal = new Vect3(polygon[corners[0] + normalOffset], polygon[corners[1] + normalOffset], polygon[corners[2] + normalOffset]);
						else
						{
							// No normals in the file: the triangle's own.
							var a = geometry.PositionCoordinates[(int) triangle.Position.x];
							// The face normal comes from the cross product of two edges, so its
							// direction follows the corner order; each new normal is appended and
							// all three corners index it.
							var face = Vect3F.Cross(geometry.PositionCoordinates[(int) triangle.Position.y] - a, geometry.PositionCoordinates[(int) triangle.Position.z] - a).Normalized;
							normalList.Add(face);
							int index = normalList.Count - 1;
							triangle.Normal = new Vect3(index, index, index);
						}
						// Texture indices come from the group's TEXCOORD input, one per corner.
						if (texcoordOffset >= 0)
							triangle.Texture = new Vect3(polygon[corners[0] + texcoordOffset], polygon[corners[1] + texcoordOffset], polygon[corners[2] + texcoordOffset]);
						geometry.TriangleIndices.Add(triangle);
					}
				}
			}

			// Without a normal source, the per-triangle normals collected above are used instead.
			geometry.NormalCoordinates = normals != null ? Vect3s(normals).ToList() : normalList;
			// Only the first two values of each texture coordinate are read, whatever the stride.
			geometry.TextureCoordinates = texcoords != null
				? Enumerable.Range(0, texcoords.Values.Length / texcoords.Stride).Select(i => new Vect2F((float) texcoords.Values[i * texcoords.Stride], (float) texcoords.Values[i * texcoords.Stride + 1])).ToList()
				: texcoordList;
			geometry.LineIndices = lines;
			return geometry;
		}

		private static IEnumerable<Vect3F> Vect3s(Source source)
		{
			// Reads the first three values of each stride-sized item, so stride 4 skips every
			// fourth number, and stops when fewer than three values remain.
			for (int i = 0; i + 2 < source.Values.Length; i += source.Stride)
				yield return new Vect3F(source.Values[i], source.Values[i + 1], source.Values[i + 2]);
		}

		#endregion

		#region 3D Studio

		/// <summary>
		/// Reads the objects' vertices, faces, texture coordinates and placement and the materials'
		/// names, diffuse colours and texture files; a 3DS file has no unit, so one unit is one
		/// millimetre.
		/// </summary>
		private void Read3ds(string path)
		{
			IsColladaImport = false;
			// A 3DS file carries no unit, so the factor is reset for this file.
			ToMilimeter = 1;
			var colors = new Dictionary<string, VisualMaterial>();
			var objectMaterials = new Dictionary<string, string>();
			using (var reader = new BinaryReader(File.OpenRead(path)))
				Read3dsChunks(reader, reader.BaseStream.Length, null, colors, objectMaterials, Path.GetDirectoryName(path));
			// objectMaterials maps objects to material names, and colors maps names to materials;
			// an object whose material name is unknown gets no entry here.
			foreach (var entry in objectMaterials)
			{
				VisualMaterial material;
				if (colors.TryGetValue(entry.Value, out material))
					Materials[entry.Key] = material;
			}
			// Every geometry still without a material gets the default one.
			foreach (var id in _geometries.Keys.Where(id => !Materials.ContainsKey(id)).ToList())
				Materials[id] = AppearanceMaterials.Default;
		}

		private void Read3dsChunks(BinaryReader reader, long end, LibraryGeometry current, Dictionary<string, VisualMaterial> materials,
			Dictionary<string, string> objectMaterials, string directory)
		{
			// A chunk header is a two-byte id followed by a four-byte length, so the loop stops
			// when fewer than six bytes remain before end.
			while (reader.BaseStream.Position + 6 <= end)
			{
				ushort id = reader.ReadUInt16();
				// Operands are evaluated left to right, so Position is read after the id and
				// before the length; subtracting 2 gives the chunk start, and the length includes
				// the header, so a chunk at 100 with length 20 ends at 120.
				long chunkEnd = reader.BaseStream.Position - 2 + reader.ReadUInt32();
				switch ((Export3DS.ChunkType) id)
				{
					case Export3DS.ChunkType.MAIN3DS:
					case Export3DS.ChunkType.EDIT3DS:
					case Export3DS.ChunkType.OBJ_TRIMESH:
						// Container chunks hold no data of their own, so their sub-chunks are read
						// within the same bounds, passing the current object on.
						Read3dsChunks(reader, chunkEnd, current, materials, objectMaterials, directory);
						break;
					case Export3DS.ChunkType.EDIT_MATERIAL:
						Read3dsMaterial(reader, chunkEnd, materials, directory);
						break;
					case Export3DS.ChunkType.EDIT_OBJECT:
						var name = ReadString(reader);
						var geometry = new LibraryGeometry(name)
						{
							PositionCoordinates = new List<Vect3F>(),
							NormalCoordinates = new List<Vect3F>(),
							TextureCoordinates = new List<Vect2F>()
						};
						Read3dsChunks(reader, chunkEnd, geometry, materials, objectMaterials, directory);
						// Objects without faces are not kept as geometries.
						if (geometry.TriangleIndices.Count > 0)
						{
							_geometries[name] = geometry;
							// Normals one a triangle, as the file has none.
							for (int t = 0; t < geometry.TriangleIndices.Count; t++)
							{
								var p = geometry.TriangleIndices[t].Position;
								var a = geometry.PositionCoordinates[(int) p.x];
								geometry.NormalCoordinates.Add(Vect3F.Cross(geometry.PositionCoordinates[(int) p.y] - a, geometry.PositionCoordinates[(int) p.z] - a).Normalized);
								// Normal t belongs to triangle t, so all three corners index it.
								geometry.TriangleIndices[t].Normal = new Vect3(t, t, t);
							}
						}
						break;
					case Export3DS.ChunkType.TRI_VERTEXL:
						for (int n = reader.ReadUInt16(), i = 0; i < n; i++)
							current.PositionCoordinates.Add(new Vect3F(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle()));
						break;
					case Export3DS.ChunkType.TRI_TEXCOORDS:
						for (int n = reader.ReadUInt16(), i = 0; i < n; i++)
							current.TextureCoordinates.Add(new Vect2F(reader.ReadSingle(), reader.ReadSingle()));
						break;
					case Export3DS.ChunkType.TRI_FACEL1:
						for (int n = reader.ReadUInt16(), i = 0; i < n; i++)
						{
							var corners = new Vect3(reader.ReadUInt16(), reader.ReadUInt16(), reader.ReadUInt16());
							// Skips the flags word that follows the three corner indices of each
							// face.
							reader.ReadUInt16();
							// Texture coordinates are listed per vertex, so texture indices equal
							// position indices.
							current.TriangleIndices.Add(new TriangleIndex { Position = corners, Texture = corners });
						}
						// The face list is followed, inside the same chunk, by sub-chunks such as
						// the material assignment, which are read after the faces.
						Read3dsChunks(reader, chunkEnd, current, materials, objectMaterials, directory);
						break;
					case Export3DS.ChunkType.TRI_MATERIAL:
						// Only the first material named for an object is kept.
						if (!objectMaterials.ContainsKey(current.ID))
							objectMaterials[current.ID] = ReadString(reader);
						break;
					case Export3DS.ChunkType.TRI_LOCAL:
						var m = new double[12];
						for (int i = 0; i < 12; i++)
							m[i] = reader.ReadSingle();
						// The twelve floats are three axis rows followed by the translation; they
						// become the rows of a 4x4 matrix with the translation in the last row,
						// the row-vector form used elsewhere.
						current.Transformation = new Matrix4x4(m[0], m[1], m[2], 0, m[3], m[4], m[5], 0, m[6], m[7], m[8], 0, m[9], m[10], m[11], 1);
						break;
				}
				// Jumping to the chunk end skips unknown chunks and any bytes a case left unread.
				reader.BaseStream.Position = chunkEnd;
			}
		}

		private void Read3dsMaterial(BinaryReader reader, long end, Dictionary<string, VisualMaterial> materials, string directory)
		{
			var material = AppearanceMaterials.Default;
			string name = null;
			while (reader.BaseStream.Position + 6 <= end)
			{
				ushort id = reader.ReadUInt16();
				long chunkEnd = reader.BaseStream.Position - 2 + reader.ReadUInt32();
				switch ((Export3DS.ChunkType) id)
				{
					case Export3DS.ChunkType.EDIT_MATERIAL_NAME:
						name = ReadString(reader);
						break;
					case Export3DS.ChunkType.EDIT_MATERIAL_DIFFUSE:
						var colorId = reader.ReadUInt16();
						reader.ReadUInt32();
						// The colour sub-chunk holds either float RGB or byte RGB, which is scaled
						// to 0..1, so bytes 255, 51, 0 give 1, 0.2, 0.
						material.DiffuseColor = colorId == (ushort) Export3DS.ChunkType.COL_RGB
							? new Vect3F(reader.ReadSingle(), reader.ReadSingle(), reader.ReadSingle())
							: new Vect3F(reader.ReadByte() / 255f, reader.ReadByte() / 255f, reader.ReadByte() / 255f);
						break;
					case Export3DS.ChunkType.EDIT_MATERIAL_TEXTURE_MAP:
						while (reader.BaseStream.Position + 6 <= chunkEnd)
						{
							ushort subId = reader.ReadUInt16();
							long subEnd = reader.BaseStream.Position - 2 + reader.ReadUInt32();
							// Only the mapping file name sub-chunk names a texture; its path is
							// taken relative to the 3DS file's folder.
							var file = Path.Combine(directory, subId == (ushort) Export3DS.ChunkType.EDIT_MATERIAL_MAPPING_FILENAME ? ReadString(reader) : "");
							if (TextureCache != null && File.Exists(file))
							{
								var format = Path.GetExtension(file).ToLowerInvariant() == ".png" ? TextureFormat.Png : TextureFormat.Jpeg;
								material.TextureData = new TextureData { TextureUrl = TextureCache.AddTextureFromSerializedData(File.ReadAllBytes(file), format).Url };
							}
							reader.BaseStream.Position = subEnd;
						}
						break;
				}
				reader.BaseStream.Position = chunkEnd;
			}
			// A material without a name chunk is not stored.
			if (name != null)
				materials[name] = material;
		}

		private static string ReadString(BinaryReader reader)
		{
			var bytes = new List<byte>();
			// Reads a zero-terminated string; the terminator is consumed but not included.
			for (byte b = reader.ReadByte(); b != 0; b = reader.ReadByte())
				bytes.Add(b);
			// The bytes are decoded with the system's default encoding.
			return Encoding.Default.GetString(bytes.ToArray());
		}

		#endregion
	}
}
