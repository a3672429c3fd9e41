// Part of the replacement for the DXF library's IO: the ASCII DXF group-code writer and reader that the
// entities, tables and sections write themselves to and read themselves from.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using WW.Cad.Model;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.IO
{
    internal sealed class DxfCodeWriter
    {
        private readonly TextWriter _w;

        public DxfCodeWriter(TextWriter w)
        {
            _w = w;
        }

        /// <summary>The handle of the block record that owns the entities being written (group code 330).</summary>
        public ulong OwnerHandle { get; set; }

        public void Write(int code, string value)
        {
            _w.Write(code.ToString(CultureInfo.InvariantCulture).PadLeft(3));
            _w.Write("\r\n");
            _w.Write(value ?? "");
            _w.Write("\r\n");
        }

        public void Write(int code, int value) => Write(code, value.ToString(CultureInfo.InvariantCulture));

        public void Write(int code, double value)
        {
            string s = value.ToString("R", CultureInfo.InvariantCulture);
            if (s.IndexOf('.') < 0 && s.IndexOf('E') < 0)
                s += ".0";
            Write(code, s);
        }

        /// <summary>A point as three groups: code, code + 10, code + 20.</summary>
        public void Write(int code, Point3D p)
        {
            Write(code, p.X);
            Write(code + 10, p.Y);
            Write(code + 20, p.Z);
        }

        public void Write(int code, Vector3D v) => Write(code, new Point3D(v.X, v.Y, v.Z));

        public void WriteHandle(int code, ulong handle) => Write(code, handle.ToString("X", CultureInfo.InvariantCulture));

        /// <summary>ACI colour (62) or true colour (62 nearest plus 420).</summary>
        public void WriteColor(EntityColor color)
        {
            switch (color.ColorType)
            {
                case ColorType.ByLayer: break;
                case ColorType.ByBlock: Write(62, 0); break;
                case ColorType.ByColor: Write(62, 7); Write(420, color.Rgb); break;
                default: Write(62, color.ColorIndex); break;
            }
        }
    }

    /// <summary>Reads group code / value pairs; <see cref="Push"/> puts one pair back.</summary>
    internal sealed class DxfCodeReader
    {
        private readonly TextReader _r;
        private bool _pushed;

        public DxfCodeReader(TextReader r, DxfReadContext context)
        {
            _r = r;
            Context = context;
        }

        public DxfReadContext Context { get; }
        public int Code { get; private set; }
        public string Value { get; private set; }
        public int Line { get; private set; }

        public bool Next()
        {
            if (_pushed)
            {
                _pushed = false;
                return true;
            }
            string code = _r.ReadLine();
            if (code == null)
                return false;
            string value = _r.ReadLine();
            Line += 2;
            if (value == null || !int.TryParse(code.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out int c))
                throw new InvalidDataException("Invalid DXF group at line " + (Line - 1) + ": '" + code + "'");
            Code = c;
            Value = value.Trim();
            return true;
        }

        public void Push() => _pushed = true;

        public bool Is(int code, string value) => Code == code && string.Equals(Value, value, StringComparison.OrdinalIgnoreCase);

        public double DoubleValue => double.Parse(Value, NumberStyles.Float, CultureInfo.InvariantCulture);
        public int IntValue => int.Parse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        public short ShortValue => short.Parse(Value, NumberStyles.Integer, CultureInfo.InvariantCulture);
        public ulong HandleValue => ulong.Parse(Value, NumberStyles.HexNumber, CultureInfo.InvariantCulture);

        /// <summary>When the group is the X, Y or Z of the point at <paramref name="code"/>, the point with that
        /// coordinate replaced.</summary>
        public bool ReadPoint(int code, Point3D current, out Point3D result)
        {
            result = current;
            if (Code == code) result = new Point3D(DoubleValue, current.Y, current.Z);
            else if (Code == code + 10) result = new Point3D(current.X, DoubleValue, current.Z);
            else if (Code == code + 20) result = new Point3D(current.X, current.Y, DoubleValue);
            else return false;
            return true;
        }
    }

    /// <summary>The model being read: table entries by name, made on first mention when a section refers
    /// to one before its table is read.</summary>
    internal sealed class DxfReadContext
    {
        public DxfReadContext(DxfModel model)
        {
            Model = model;
        }

        public DxfModel Model { get; }

        public DxfLayer Layer(string name)
        {
            var layer = Model.GetLayerWithName(name);
            if (layer == null)
            {
                layer = new DxfLayer(name) { LineType = Model.ContinuousLineType };
                Model.Layers.Add(layer);
            }
            return layer;
        }

        public DxfLineType LineType(string name)
        {
            var lt = Model.GetLineTypeWithName(name);
            if (lt == null)
            {
                lt = new DxfLineType(name);
                Model.LineTypes.Add(lt);
            }
            return lt;
        }

        public DxfTextStyle TextStyle(string name)
        {
            var style = Model.TextStyles[name];
            if (style == null)
            {
                style = new DxfTextStyle(name, "");
                Model.TextStyles.Add(style);
            }
            return style;
        }

        public DxfBlock Block(string name)
        {
            var block = Model.GetBlockWithName(name);
            if (block == null)
            {
                block = new DxfBlock(name);
                Model.Blocks.Add(block);
            }
            return block;
        }
    }
}
