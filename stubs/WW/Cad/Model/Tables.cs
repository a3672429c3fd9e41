// Replacement for the DXF library's table entries and their collections: layers, line types, text styles
// and blocks, each with the DXF properties that the reader and writer carry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Math;
using Color = WW.Cad.Model.Color;

namespace WW.Cad.Model.Tables
{
    public interface INamedObject
    {
        string Name { get; }
    }

    public class DxfLayer : DxfHandledObject, INamedObject
    {
        public DxfLayer(string name)
        {
            Name = name;
        }

        public string Name { get; set; }
        public Color Color { get; set; } = Color.CreateFromColorIndex(7);
        public DxfLineType LineType { get; set; }
        public short LineWeight { get; set; } = -3;
        public Transparency Transparency { get; set; } = Transparency.Create(255);
        public bool Enabled { get; set; } = true;
        public DxfModel Model { get; internal set; }
    }

    public class DxfLineType : DxfHandledObject, INamedObject
    {
        public class Element
        {
            public Element(double length)
            {
                Length = length;
            }

            /// <summary>Dash (positive), gap (negative) or dot (zero), group code 49.</summary>
            public double Length { get; set; }
        }

        public DxfLineType(string name, params double[] elements)
        {
            Name = name;
            foreach (var e in elements)
                Elements.Add(new Element(e));
        }

        public string Name { get; set; }
        public string Description { get; set; } = "";
        public List<Element> Elements { get; } = new List<Element>();
        public double TotalLength => Elements.Sum(e => System.Math.Abs(e.Length));
    }

    public class DxfTextStyle : DxfHandledObject, INamedObject
    {
        public DxfTextStyle(string name, string fontFilename)
        {
            Name = name;
            FontFilename = fontFilename;
        }

        public string Name { get; set; }
        public string FontFilename { get; set; }

        /// <summary>The font family of the style's font file (its name without extension), else the generic sans serif.</summary>
        public FontFamily FontFamily
        {
            get
            {
                string family = System.IO.Path.GetFileNameWithoutExtension(FontFilename ?? "");
                try
                {
                    return family.Length > 0 ? new FontFamily(family) : FontFamily.GenericSansSerif;
                }
                catch (ArgumentException)
                {
                    return FontFamily.GenericSansSerif;
                }
            }
        }

        public FontStyle FontStyle { get; set; } = FontStyle.Regular;
    }

    /// <summary>The BLOCK entity that starts a block definition; it carries the block's own properties.</summary>
    public class DxfBlockBegin
    {
        public short LineWeight { get; set; } = -3;
        public Transparency Transparency { get; set; } = Transparency.Create(255);
    }

    public class DxfBlock : DxfHandledObject, INamedObject
    {
        public DxfBlock(string name)
        {
            Name = name;
            Entities = new DxfEntityCollection(null, this);
        }

        public string Name { get; set; }
        public string Description { get; set; } = "";
        public DrawingUnits BlockUnits { get; set; }
        public Point3D BasePoint { get; set; }
        public DxfBlockBegin BlockBegin { get; } = new DxfBlockBegin();
        public DxfEntityCollection Entities { get; }
        public DxfLayer Layer { get; set; }

        /// <summary>Moves the base point to the origin.</summary>
        public Matrix4D BaseTransformation
        {
            get
            {
                var m = Matrix4D.Identity;
                m.M03 = -BasePoint.X;
                m.M13 = -BasePoint.Y;
                m.M23 = -BasePoint.Z;
                return m;
            }
        }

        public DxfModel Model
        {
            get { return Entities.Model; }
            internal set
            {
                Entities.Model = value;
                foreach (var e in Entities)
                    e.Model = value;
            }
        }
    }

    /// <summary>Table entries by name, in insertion order, with events for inserts and removals.</summary>
    public class DxfTableCollection<T> : IEnumerable<T> where T : DxfHandledObject, INamedObject
    {
        private readonly List<T> _items = new List<T>();

        internal DxfTableCollection(DxfModel model)
        {
            Model = model;
        }

        public DxfModel Model { get; }

        public event ItemEventHandler<T> Inserted;
        public event ItemEventHandler<T> Removed;

        public int Count => _items.Count;

        public T this[int index] => _items[index];

        public T this[string name] => _items.FirstOrDefault(i => string.Equals(i.Name, name, StringComparison.OrdinalIgnoreCase));

        public bool Contains(string name) => this[name] != null;

        public bool Contains(T item) => _items.Contains(item);

        public void Add(T item)
        {
            _items.Add(item);
            Attach(item, Model);
            Inserted?.Invoke(this, _items.Count - 1, item);
        }

        public bool Remove(T item)
        {
            int i = _items.IndexOf(item);
            if (i < 0)
                return false;
            _items.RemoveAt(i);
            Attach(item, null);
            Removed?.Invoke(this, i, item);
            return true;
        }

        public void Clear()
        {
            while (_items.Count > 0)
                Remove(_items[_items.Count - 1]);
        }

        private static void Attach(T item, DxfModel model)
        {
            if (item is DxfLayer layer) layer.Model = model;
            if (item is DxfBlock block) block.Model = model;
        }

        public IEnumerator<T> GetEnumerator() => _items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class DxfLayerCollection : DxfTableCollection<DxfLayer>
    {
        internal DxfLayerCollection(DxfModel model) : base(model)
        {
        }
    }
}
