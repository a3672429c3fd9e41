// Replacement for the DXF library's block references: INSERT with its array layout and ATTRIB entities,
// and ATTDEF, with the insertion transforms and DXF group codes.
using System;
using System.Collections.Generic;
using System.Linq;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.Model.Entities
{
    public class DxfAttributeDefinition : DxfText
    {
        public string TagString { get; set; } = "";
        public bool Constant { get; set; }

        public override string EntityType => "ATTDEF";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbText");
            WriteText(w);
            w.Write(100, "AcDbAttributeDefinition");
            // The tag is written again as the prompt under code 3, and a prompt read from code 3
            // is dropped; the library's class keeps its own prompt string.
            w.Write(3, TagString);
            w.Write(2, TagString);
            w.Write(70, Constant ? 2 : 0);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.Code == 2) { TagString = r.Value; return true; }
            if (r.Code == 70) { Constant = (r.IntValue & 2) != 0; return true; }
            return r.Code == 3 || base.ReadCode(r);
        }
    }

    public class DxfAttribute : DxfText
    {
        public string TagString { get; set; } = "";

        public override string EntityType => "ATTRIB";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbText");
            WriteText(w);
            w.Write(100, "AcDbAttribute");
            w.Write(2, TagString);
            w.Write(70, 0);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.Code == 2) { TagString = r.Value; return true; }
            if (r.Code == 70) return true;
            return base.ReadCode(r);
        }
    }

    public abstract class DxfInsertBase : DxfEntity
    {
        public DxfBlock Block { get; set; }
        public Point3D InsertionPoint { get; set; }

        /// <summary>Rotation in radians.</summary>
        public double Rotation { get; set; }

        public Vector3D ScaleFactor { get; set; } = new Vector3D(1, 1, 1);
        public List<DxfAttribute> Attributes { get; private set; } = new List<DxfAttribute>();
        public int RowCount { get; set; } = 1;
        public int ColumnCount { get; set; } = 1;
        public double RowSpacing { get; set; }
        public double ColumnSpacing { get; set; }

        /// <summary>Adds an attribute with the definition's tag and style and the given text at the insertion point.</summary>
        public DxfAttribute AddAttribute(DxfAttributeDefinition definition, string text)
        {
            var attribute = new DxfAttribute
            {
                TagString = definition.TagString,
                Style = definition.Style,
                Text = text ?? "",
                Height = definition.Height,
                AlignmentPoint1 = InsertionPoint,
                Layer = Layer
            };
            Attributes.Add(attribute);
            return attribute;
        }

        /// <summary>For each array cell [row, column], the transform from block to world coordinates:
        /// scale, rotate, then move to the insertion point plus the cell's offset.</summary>
        public Matrix4D[,] BlockInsertionTransformations
        {
            get
            {
                int rows = System.Math.Max(1, RowCount), cols = System.Math.Max(1, ColumnCount);
                var result = new Matrix4D[rows, cols];
                double c = System.Math.Cos(Rotation), s = System.Math.Sin(Rotation);
                for (int i = 0; i < rows; i++)
                    for (int j = 0; j < cols; j++)
                    {
                        double ox = j * ColumnSpacing, oy = i * RowSpacing;
                        var m = new Matrix4D(
                            c * ScaleFactor.X, -s * ScaleFactor.Y, 0, InsertionPoint.X + c * ox - s * oy,
                            s * ScaleFactor.X, c * ScaleFactor.Y, 0, InsertionPoint.Y + s * ox + c * oy,
                            0, 0, ScaleFactor.Z, InsertionPoint.Z,
                            0, 0, 0, 1);
                        result[i, j] = Transform * m;
                    }
                return result;
            }
        }

        public override void TransformMe(TransformConfig config, Matrix4D m)
        {
            InsertionPoint = m.Transform(InsertionPoint);
            double scale = Geometry2D.Scale(m);
            double sy = m.FlipsOrientation() ? -scale : scale;
            ScaleFactor = new Vector3D(ScaleFactor.X * scale, ScaleFactor.Y * sy, ScaleFactor.Z);
            Rotation += Geometry2D.Rotation(m);
            foreach (var a in Attributes)
                a.TransformMe(config, m);
        }

        protected override void CopyDeep()
        {
            Attributes = Attributes.Select(a => (DxfAttribute)a.Clone(null)).ToList();
        }

        internal override IEnumerable<DxfEntity> OwnedEntities() => Attributes;
    }

    public class DxfInsert : DxfInsertBase
    {
        public DxfInsert()
        {
        }

        public DxfInsert(DxfBlock block, Point3D insertionPoint)
        {
            Block = block;
            InsertionPoint = insertionPoint;
        }

        public override string EntityType => "INSERT";
        public override void Accept(IEntityVisitor visitor) => visitor.Visit(this);

        internal override void WriteDxf(DxfCodeWriter w)
        {
            WriteCommon(w, "AcDbBlockReference");
            if (Attributes.Count > 0) w.Write(66, 1);
            w.Write(2, Block?.Name ?? "");
            w.Write(10, InsertionPoint);
            if (ScaleFactor.X != 1) w.Write(41, ScaleFactor.X);
            if (ScaleFactor.Y != 1) w.Write(42, ScaleFactor.Y);
            if (ScaleFactor.Z != 1) w.Write(43, ScaleFactor.Z);
            if (Rotation != 0) w.Write(50, Rotation * 180 / System.Math.PI);
            if (ColumnCount > 1) w.Write(70, ColumnCount);
            if (RowCount > 1) w.Write(71, RowCount);
            if (ColumnSpacing != 0) w.Write(44, ColumnSpacing);
            if (RowSpacing != 0) w.Write(45, RowSpacing);
            WriteExtrusion(w);
            if (Attributes.Count == 0)
                return;
            foreach (var a in Attributes)
            {
                a.OwnerObjectSoftReference = OwnerObjectSoftReference;
                a.WriteDxf(w);
            }
            new DxfSequenceEnd { Layer = Layer, OwnerObjectSoftReference = OwnerObjectSoftReference }.WriteDxf(w);
        }

        internal override bool ReadCode(DxfCodeReader r)
        {
            if (r.ReadPoint(10, InsertionPoint, out Point3D p)) { InsertionPoint = p; return true; }
            switch (r.Code)
            {
                case 2: Block = r.Context.Block(r.Value); return true;
                case 66: return true;
                case 41: ScaleFactor = new Vector3D(r.DoubleValue, ScaleFactor.Y, ScaleFactor.Z); return true;
                case 42: ScaleFactor = new Vector3D(ScaleFactor.X, r.DoubleValue, ScaleFactor.Z); return true;
                case 43: ScaleFactor = new Vector3D(ScaleFactor.X, ScaleFactor.Y, r.DoubleValue); return true;
                case 50: Rotation = r.DoubleValue * System.Math.PI / 180; return true;
                case 70: ColumnCount = r.IntValue; return true;
                case 71: RowCount = r.IntValue; return true;
                case 44: ColumnSpacing = r.DoubleValue; return true;
                case 45: RowSpacing = r.DoubleValue; return true;
            }
            return base.ReadCode(r);
        }
    }
}
