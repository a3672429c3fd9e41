// Replacement for the DXF library's file IO: DxfWriter writes a model as an ASCII DXF (R2000 layout: HEADER,
// TABLES, BLOCKS, ENTITIES, OBJECTS) and DxfReader reads one back (header, LTYPE/LAYER/STYLE tables, blocks,
// and the entities this replacement knows; others are skipped). DWG is not supported: DwgWriter says so.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.IO
{
    public static class DxfWriter
    {
        private static readonly Dictionary<DxfVersion, string> Versions = new Dictionary<DxfVersion, string>
        {
            { DxfVersion.Dxf9, "AC1009" }, { DxfVersion.Dxf10, "AC1009" }, { DxfVersion.Dxf12, "AC1009" },
            { DxfVersion.Dxf13, "AC1012" }, { DxfVersion.Dxf14, "AC1014" }, { DxfVersion.Dxf15, "AC1015" },
            { DxfVersion.Dxf18, "AC1018" }, { DxfVersion.Dxf21, "AC1021" }, { DxfVersion.Dxf24, "AC1024" },
            { DxfVersion.Dxf27, "AC1027" }
        };

        internal static string VersionString(DxfVersion v) => Versions.TryGetValue(v, out string s) ? s : "AC1015";

        public static void Write(string fileName, DxfModel model)
        {
            using (var stream = File.Create(fileName))
                Write(stream, model);
        }

        public static void Write(Stream stream, DxfModel model)
        {
            model.CheckAndSetHandles();
            ulong next = model.NextHandle;
            Func<ulong> newHandle = () => next++;
            var body = new StringWriter(CultureInfo.InvariantCulture);
            var w = new DxfCodeWriter(body);
            ulong modelSpace = newHandle(), paperSpace = newHandle();
            WriteTables(w, model, newHandle, modelSpace, paperSpace);
            WriteBlocks(w, model, newHandle, modelSpace, paperSpace);
            Section(w, "ENTITIES");
            w.OwnerHandle = modelSpace;
            foreach (var e in model.Entities)
                e.WriteDxf(w);
            w.OwnerHandle = 0;
            w.Write(0, "ENDSEC");
            Section(w, "OBJECTS");
            // The OBJECTS section holds one empty dictionary whatever the model contains, whereas
            // the library writes the model's objects here.
            w.Write(0, "DICTIONARY");
            w.WriteHandle(5, newHandle());
            w.Write(330, "0");
            w.Write(100, "AcDbDictionary");
            w.Write(281, 1);
            w.Write(0, "ENDSEC");
            w.Write(0, "EOF");

            var writer = new StreamWriter(stream, new UTF8Encoding(false));
            var hw = new DxfCodeWriter(writer);
            // The header gets only these six variables. The body is always laid out with R2000
            // subclass markers and handles, even when $ACADVER is given an older string such as
            // AC1009. The library instead writes the full header in the layout of the model's
            // version.
            Section(hw, "HEADER");
            hw.Write(9, "$ACADVER");
            hw.Write(1, VersionString(model.Header.AcadVersion));
            hw.Write(9, "$DWGCODEPAGE");
            hw.Write(3, "ANSI_1252");
            hw.Write(9, "$HANDSEED");
            hw.WriteHandle(5, next);
            hw.Write(9, "$INSUNITS");
            hw.Write(70, (int)model.Header.InsertionUnits);
            hw.Write(9, "$PDMODE");
            hw.Write(70, (int)model.Header.PointDisplayMode);
            hw.Write(9, "$PDSIZE");
            hw.Write(40, model.Header.PointDisplaySize);
            hw.Write(0, "ENDSEC");
            writer.Write(body.ToString());
            writer.Flush();
        }

        private static void Section(DxfCodeWriter w, string name)
        {
            w.Write(0, "SECTION");
            w.Write(2, name);
        }

        private static void Table(DxfCodeWriter w, string name, ulong handle, int count)
        {
            w.Write(0, "TABLE");
            w.Write(2, name);
            w.WriteHandle(5, handle);
            w.Write(330, "0");
            w.Write(100, "AcDbSymbolTable");
            w.Write(70, count);
        }

        private static void Record(DxfCodeWriter w, string type, ulong handle, ulong table, string subclass, string name)
        {
            w.Write(0, type);
            w.WriteHandle(5, handle);
            w.WriteHandle(330, table);
            w.Write(100, "AcDbSymbolTableRecord");
            w.Write(100, subclass);
            w.Write(2, name);
            w.Write(70, 0);
        }

        private static void WriteTables(DxfCodeWriter w, DxfModel model, Func<ulong> newHandle, ulong modelSpace, ulong paperSpace)
        {
            Section(w, "TABLES");
            ulong t = newHandle();
            Table(w, "LTYPE", t, model.LineTypes.Count);
            foreach (var lt in model.LineTypes)
            {
                Record(w, "LTYPE", lt.Handle, t, "AcDbLinetypeTableRecord", lt.Name);
                w.Write(3, lt.Description);
                w.Write(72, 65);
                w.Write(73, lt.Elements.Count);
                w.Write(40, lt.TotalLength);
                foreach (var e in lt.Elements)
                {
                    w.Write(49, e.Length);
                    w.Write(74, 0);
                }
            }
            w.Write(0, "ENDTAB");

            t = newHandle();
            Table(w, "LAYER", t, model.Layers.Count);
            foreach (var layer in model.Layers)
            {
                Record(w, "LAYER", layer.Handle, t, "AcDbLayerTableRecord", layer.Name);
                short aci = layer.Color.ColorType == ColorType.ByColorIndex ? layer.Color.ColorIndex : (short)7;
                w.Write(62, layer.Enabled ? aci : -aci);
                if (layer.Color.ColorType == ColorType.ByColor)
                    w.Write(420, layer.Color.Rgb);
                w.Write(6, layer.LineType?.Name ?? "Continuous");
                w.Write(370, layer.LineWeight);
                if (layer.Transparency.TransparencyType == TransparencyType.Alpha && layer.Transparency.Alpha != 255)
                {
                    w.Write(1001, "AcCmTransparency");
                    w.Write(1071, layer.Transparency.ToDxf());
                }
            }
            w.Write(0, "ENDTAB");

            t = newHandle();
            Table(w, "STYLE", t, model.TextStyles.Count);
            foreach (var style in model.TextStyles)
            {
                Record(w, "STYLE", style.Handle, t, "AcDbTextStyleTableRecord", style.Name);
                w.Write(40, 0.0);
                w.Write(41, 1.0);
                w.Write(50, 0.0);
                w.Write(71, 0);
                w.Write(42, 2.5);
                w.Write(3, style.FontFilename ?? "");
                w.Write(4, "");
            }
            w.Write(0, "ENDTAB");

            t = newHandle();
            Table(w, "APPID", t, 2);
            Record(w, "APPID", newHandle(), t, "AcDbRegAppTableRecord", "ACAD");
            Record(w, "APPID", newHandle(), t, "AcDbRegAppTableRecord", "AcCmTransparency");
            w.Write(0, "ENDTAB");

            t = newHandle();
            Table(w, "BLOCK_RECORD", t, model.Blocks.Count + 2);
            Record(w, "BLOCK_RECORD", modelSpace, t, "AcDbBlockTableRecord", "*Model_Space");
            Record(w, "BLOCK_RECORD", paperSpace, t, "AcDbBlockTableRecord", "*Paper_Space");
            foreach (var block in model.Blocks)
            {
                Record(w, "BLOCK_RECORD", block.Handle, t, "AcDbBlockTableRecord", block.Name);
                w.Write(70, (int)block.BlockUnits);
            }
            w.Write(0, "ENDTAB");
            w.Write(0, "ENDSEC");
        }

        private static void WriteBlocks(DxfCodeWriter w, DxfModel model, Func<ulong> newHandle, ulong modelSpace, ulong paperSpace)
        {
            Section(w, "BLOCKS");
            WriteBlock(w, newHandle, modelSpace, "*Model_Space", Point3D.Zero, "", Enumerable.Empty<DxfEntity>());
            WriteBlock(w, newHandle, paperSpace, "*Paper_Space", Point3D.Zero, "", Enumerable.Empty<DxfEntity>());
            foreach (var block in model.Blocks)
                WriteBlock(w, newHandle, block.Handle, block.Name, block.BasePoint, block.Description, block.Entities);
            w.Write(0, "ENDSEC");
        }

        private static void WriteBlock(DxfCodeWriter w, Func<ulong> newHandle, ulong record, string name, Point3D basePoint,
                                       string description, IEnumerable<DxfEntity> entities)
        {
            w.Write(0, "BLOCK");
            w.WriteHandle(5, newHandle());
            w.WriteHandle(330, record);
            w.Write(100, "AcDbEntity");
            w.Write(8, "0");
            w.Write(100, "AcDbBlockBegin");
            w.Write(2, name);
            w.Write(70, 0);
            w.Write(10, basePoint);
            w.Write(3, name);
            w.Write(1, "");
            if (!string.IsNullOrEmpty(description))
                w.Write(4, description);
            w.OwnerHandle = record;
            foreach (var e in entities)
                e.WriteDxf(w);
            w.OwnerHandle = 0;
            w.Write(0, "ENDBLK");
            w.WriteHandle(5, newHandle());
            w.WriteHandle(330, record);
            w.Write(100, "AcDbEntity");
            w.Write(8, "0");
            w.Write(100, "AcDbBlockEnd");
        }
    }

    public static class DxfReader
    {
        public static DxfModel Read(string fileName)
        {
            using (var stream = File.OpenRead(fileName))
                return Read(stream);
        }

        public static DxfModel Read(Stream stream)
        {
            var model = new DxfModel();
            var context = new DxfReadContext(model);
            var r = new DxfCodeReader(new StreamReader(stream, Encoding.UTF8, true), context);
            var hatches = new List<DxfHatch>();
            while (r.Next())
            {
                if (r.Is(0, "EOF"))
                    break;
                if (!r.Is(0, "SECTION") || !r.Next())
                    continue;
                switch (r.Value.ToUpperInvariant())
                {
                    case "HEADER": ReadHeader(r, model); break;
                    case "TABLES": ReadTables(r, model); break;
                    case "BLOCKS": ReadBlocks(r, model, hatches); break;
                    case "ENTITIES": ReadEntities(r, model.Entities, hatches); break;
                }
            }
            // Hatches name their boundary entities by handle; those may come later in the file.
            var byHandle = new Dictionary<ulong, DxfEntity>();
            foreach (var e in model.Entities.Concat(model.Blocks.SelectMany(b => b.Entities)))
                if (e.Handle != 0)
                    byHandle[e.Handle] = e;
            foreach (var hatch in hatches)
            {
                foreach (var pair in hatch.BoundaryHandles)
                    if (byHandle.TryGetValue(pair.Value, out DxfEntity boundary))
                        pair.Key.BoundaryObjects.Add(boundary);
                hatch.BoundaryHandles.Clear();
                if (hatch.Pattern != null && DxfPatternStore.GetPatternWithName(hatch.Pattern.Name) == null)
                    DxfPatternStore.Add(hatch.Pattern);
            }
            model.CheckAndSetHandles();
            return model;
        }

        private static readonly Dictionary<string, DxfVersion> Versions = new Dictionary<string, DxfVersion>
        {
            { "AC1009", DxfVersion.Dxf12 }, { "AC1012", DxfVersion.Dxf13 }, { "AC1014", DxfVersion.Dxf14 },
            { "AC1015", DxfVersion.Dxf15 }, { "AC1018", DxfVersion.Dxf18 }, { "AC1021", DxfVersion.Dxf21 },
            { "AC1024", DxfVersion.Dxf24 }, { "AC1027", DxfVersion.Dxf27 }
        };

        private static void ReadHeader(DxfCodeReader r, DxfModel model)
        {
            string variable = null;
            while (r.Next() && !r.Is(0, "ENDSEC"))
            {
                if (r.Code == 9)
                {
                    variable = r.Value.ToUpperInvariant();
                    continue;
                }
                switch (variable)
                {
                    case "$ACADVER":
                        model.Header.AcadVersion = Versions.TryGetValue(r.Value, out DxfVersion v) ? v
                            : string.CompareOrdinal(r.Value, "AC1027") > 0 ? DxfVersion.Dxf27 : DxfVersion.Dxf12;
                        break;
                    case "$PDMODE": model.Header.PointDisplayMode = (PointDisplayMode)r.IntValue; break;
                    case "$PDSIZE": model.Header.PointDisplaySize = r.DoubleValue; break;
                    case "$INSUNITS": model.Header.InsertionUnits = (DrawingUnits)r.IntValue; break;
                    case "$HANDSEED": model.NextHandle = r.HandleValue; break;
                }
            }
        }

        private static void ReadTables(DxfCodeReader r, DxfModel model)
        {
            while (r.Next() && !r.Is(0, "ENDSEC"))
            {
                if (r.Code != 0)
                    continue;
                switch (r.Value.ToUpperInvariant())
                {
                    case "LTYPE": ReadLineType(r, model); break;
                    case "LAYER": ReadLayer(r, model); break;
                    case "STYLE": ReadStyle(r, model); break;
                }
            }
        }

        /// <summary>The groups of one table record or entity, up to the next group 0.</summary>
        private static IEnumerable<DxfCodeReader> Groups(DxfCodeReader r)
        {
            while (r.Next())
            {
                if (r.Code == 0)
                {
                    r.Push();
                    yield break;
                }
                yield return r;
            }
        }

        private static void ReadLineType(DxfCodeReader r, DxfModel model)
        {
            string name = null, description = "";
            ulong handle = 0;
            var elements = new List<double>();
            foreach (var g in Groups(r))
            {
                if (g.Code == 2) name = g.Value;
                else if (g.Code == 3) description = g.Value;
                else if (g.Code == 5) handle = g.HandleValue;
                else if (g.Code == 49) elements.Add(g.DoubleValue);
            }
            if (name == null)
                return;
            var lt = model.GetLineTypeWithName(name);
            if (lt == null)
            {
                lt = new DxfLineType(name);
                model.LineTypes.Add(lt);
            }
            lt.Description = description;
            lt.Elements.Clear();
            lt.Elements.AddRange(elements.Select(e => new DxfLineType.Element(e)));
            lt.Handle = handle;
        }

        private static void ReadLayer(DxfCodeReader r, DxfModel model)
        {
            string name = null, lineType = null;
            ulong handle = 0;
            short aci = 7, weight = -3;
            int? rgb = null, transparency = null;
            foreach (var g in Groups(r))
            {
                switch (g.Code)
                {
                    case 2: name = g.Value; break;
                    case 5: handle = g.HandleValue; break;
                    case 62: aci = g.ShortValue; break;
                    case 420: rgb = g.IntValue; break;
                    case 6: lineType = g.Value; break;
                    case 370: weight = g.ShortValue; break;
                    case 1071: transparency = g.IntValue; break;
                }
            }
            if (name == null)
                return;
            var layer = model.GetLayerWithName(name);
            if (layer == null)
            {
                layer = new DxfLayer(name);
                model.Layers.Add(layer);
            }
            layer.Handle = handle;
            layer.Enabled = aci >= 0;
            layer.Color = rgb.HasValue ? Color.CreateFromRgb((byte)(rgb.Value >> 16), (byte)(rgb.Value >> 8), (byte)rgb.Value)
                                       : Color.CreateFromColorIndex(System.Math.Abs(aci));
            layer.LineType = lineType == null ? model.ContinuousLineType : r.Context.LineType(lineType);
            layer.LineWeight = weight;
            if (transparency.HasValue)
                layer.Transparency = Transparency.FromDxf(transparency.Value);
        }

        private static void ReadStyle(DxfCodeReader r, DxfModel model)
        {
            string name = null, font = "";
            ulong handle = 0;
            foreach (var g in Groups(r))
            {
                if (g.Code == 2) name = g.Value;
                else if (g.Code == 3) font = g.Value;
                else if (g.Code == 5) handle = g.HandleValue;
            }
            if (string.IsNullOrEmpty(name))
                return;
            var style = r.Context.TextStyle(name);
            style.FontFilename = font;
            style.Handle = handle;
        }

        private static void ReadBlocks(DxfCodeReader r, DxfModel model, List<DxfHatch> hatches)
        {
            while (r.Next() && !r.Is(0, "ENDSEC"))
            {
                if (!r.Is(0, "BLOCK"))
                    continue;
                string name = null, description = "";
                Point3D basePoint = Point3D.Zero;
                ulong handle = 0;
                DxfLayer layer = null;
                foreach (var g in Groups(r))
                {
                    if (g.Code == 2) name = g.Value;
                    else if (g.Code == 4) description = g.Value;
                    else if (g.Code == 8) layer = g.Context.Layer(g.Value);
                    else if (g.ReadPoint(10, basePoint, out Point3D p)) basePoint = p;
                }
                bool layout = name == null || name.StartsWith("*Model_Space", StringComparison.OrdinalIgnoreCase)
                              || name.StartsWith("*Paper_Space", StringComparison.OrdinalIgnoreCase);
                var block = layout ? new DxfBlock(name ?? "") : r.Context.Block(name);
                block.BasePoint = basePoint;
                block.Description = description;
                block.Layer = layer;
                block.Handle = layout ? 0 : handle;
                ReadEntities(r, block.Entities, hatches, "ENDBLK");
            }
        }

        private static void ReadEntities(DxfCodeReader r, DxfEntityCollection target, List<DxfHatch> hatches, string end = "ENDSEC")
        {
            while (r.Next())
            {
                if (r.Is(0, end))
                {
                    if (end == "ENDBLK")
                        foreach (var g in Groups(r)) { }
                    return;
                }
                if (r.Code != 0)
                    continue;
                DxfEntity entity = Create(r.Value.ToUpperInvariant());
                if (entity == null)
                {
                    // An entity type that Create does not know is read past and dropped, whereas
                    // the library reads far more types, such as splines, multiline text and
                    // dimensions.
                    foreach (var g in Groups(r)) { }
                    continue;
                }
                bool paperSpace = false;
                foreach (var g in Groups(r))
                {
                    if (g.Code == 67)
                        paperSpace = g.IntValue == 1;
                    else
                        entity.ReadCode(g);
                }
                if (entity is DxfPolyline2D polyline)
                    ReadVertices(r, polyline);
                else if (entity is DxfInsert insert)
                    ReadAttributes(r, insert);
                if (entity.Layer == null)
                    entity.Layer = r.Context.Layer("0");
                if (entity.LineType == null)
                    entity.LineType = r.Context.Model.ByLayerLineType;
                // Entities flagged as paper space by group 67 are discarded here, while the
                // library keeps them on their paper-space layout.
                if (paperSpace)
                    continue;
                if (entity is DxfHatch hatch)
                    hatches.Add(hatch);
                target.Add(entity);
            }
        }

        private static DxfEntity Create(string type)
        {
            switch (type)
            {
                case "LINE": return new DxfLine();
                case "POINT": return new DxfPoint();
                case "CIRCLE": return new DxfCircle();
                case "ARC": return new DxfArc();
                case "ELLIPSE": return new DxfEllipse();
                case "TEXT": return new DxfText();
                case "ATTDEF": return new DxfAttributeDefinition();
                case "LWPOLYLINE": return new DxfLwPolyline();
                case "POLYLINE": return new DxfPolyline2D();
                case "HATCH": return new DxfHatch();
                case "INSERT": return new DxfInsert();
                default: return null;
            }
        }

        /// <summary>The VERTEX entities up to SEQEND. 3-D polylines and meshes keep no vertices here.</summary>
        private static void ReadVertices(DxfCodeReader r, DxfPolyline2D polyline)
        {
            while (r.Next())
            {
                if (r.Code != 0)
                    continue;
                string type = r.Value.ToUpperInvariant();
                if (type != "VERTEX")
                {
                    if (type == "SEQEND")
                        foreach (var g in Groups(r)) { }
                    else
                        r.Push();
                    return;
                }
                var vertex = new DxfVertex2D();
                foreach (var g in Groups(r))
                    vertex.ReadCode(g);
                vertex.Layer = vertex.Layer ?? polyline.Layer;
                polyline.Vertices.Add(vertex);
            }
        }

        private static void ReadAttributes(DxfCodeReader r, DxfInsert insert)
        {
            while (r.Next())
            {
                if (r.Code != 0)
                    continue;
                string type = r.Value.ToUpperInvariant();
                if (type != "ATTRIB")
                {
                    if (type == "SEQEND")
                        foreach (var g in Groups(r)) { }
                    else
                        r.Push();
                    return;
                }
                var attribute = new DxfAttribute();
                foreach (var g in Groups(r))
                    attribute.ReadCode(g);
                insert.Attributes.Add(attribute);
            }
        }
    }

    /// <summary>DWG is a closed binary format that this replacement does not write.</summary>
    public static class DwgWriter
    {
        public static void Write(string fileName, DxfModel model)
        {
            // This stub always throws, unlike the library's DwgWriter, which writes the model as a
            // DWG file.
            throw new NotSupportedException("DWG files are not supported; save the drawing as DXF.");
        }
    }
}
