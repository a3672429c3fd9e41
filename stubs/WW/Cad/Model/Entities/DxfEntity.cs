// Replacement for the DXF library's entity base, entity collection (with undoable add), visitor interfaces and
// cloning context: common entity properties (layer, line type, colour, line weight, transparency, handle,
// extrusion) with their DXF group codes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using WW.Actions;
using WW.Cad.Drawing;
using WW.Cad.IO;
using WW.Cad.Model.InventorDrawing;
using WW.Cad.Model.Tables;
using WW.Math;

namespace WW.Cad.Model.Entities
{
    public abstract class DxfEntity : DxfHandledObject
    {
        public DxfLayer Layer { get; set; }
        public DxfLineType LineType { get; set; }
        public EntityColor Color { get; set; } = EntityColor.ByLayer;

        /// <summary>Line weight in 1/100 mm; -1 ByLayer, -2 ByBlock, -3 default (group code 370).</summary>
        public short LineWeight { get; set; } = -1;

        public Transparency Transparency { get; set; } = Transparency.ByLayer;

        /// <summary>A colour book entry; this replacement reads none, so it stays null.</summary>
        public DxfColor DxfColor { get; set; }

        public Vector3D ZAxis { get; set; } = new Vector3D(0, 0, 1);

        public DxfModel Model { get; internal set; }

        /// <summary>The DXF entity name (group code 0), e.g. LINE.</summary>
        public abstract string EntityType { get; }

        public abstract void Accept(IEntityVisitor visitor);

        /// <summary>The transform from the entity's object coordinate system (its extrusion, group codes
        /// 210-230) to world coordinates, by the arbitrary axis algorithm.</summary>
        public Matrix4D Transform
        {
            get
            {
                Vector3D n = ZAxis;
                double len = n.GetLength();
                if (len == 0 || (System.Math.Abs(n.X) < 1e-12 && System.Math.Abs(n.Y) < 1e-12 && n.Z > 0))
                    return Matrix4D.Identity;
                n = n * (1 / len);
                Vector3D ax = System.Math.Abs(n.X) < 1.0 / 64 && System.Math.Abs(n.Y) < 1.0 / 64
                    ? Cross(new Vector3D(0, 1, 0), n) : Cross(new Vector3D(0, 0, 1), n);
                ax = ax * (1 / ax.GetLength());
                Vector3D ay = Cross(n, ax);
                ay = ay * (1 / ay.GetLength());
                return new Matrix4D(ax.X, ay.X, n.X, 0, ax.Y, ay.Y, n.Y, 0, ax.Z, ay.Z, n.Z, 0, 0, 0, 0, 1);
            }
        }

        private static Vector3D Cross(Vector3D a, Vector3D b) =>
            new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);

        /// <summary>Applies <paramref name="transform"/> to the entity's geometry.</summary>
        public virtual void TransformMe(TransformConfig config, Matrix4D transform)
        {
            throw new NotSupportedException("Transforming a " + EntityType + " is not supported.");
        }

        /// <summary>Applies the transform and records it in <paramref name="undoGroup"/>, so that undoing the
        /// group applies the inverse and doing it again reapplies the transform.</summary>
        public void TransformMe(TransformConfig config, Matrix4D transform, CommandGroup undoGroup)
        {
            TransformMe(config, transform);
            undoGroup?.Add(new TransformCommand(this, config, transform));
        }

        private sealed class TransformCommand : IUndoableCommand
        {
            private readonly DxfEntity _entity;
            private readonly TransformConfig _config;
            private readonly Matrix4D _transform;

            public TransformCommand(DxfEntity entity, TransformConfig config, Matrix4D transform)
            {
                _entity = entity;
                _config = config;
                _transform = transform;
            }

            public void Do(CommandInvoker invoker) => _entity.TransformMe(_config, _transform);
            public void Undo(CommandInvoker invoker) => _entity.TransformMe(_config, _transform.GetInverse());
        }

        /// <summary>A copy without handle, in the context's target model.</summary>
        public virtual object Clone(CloneContext context)
        {
            var copy = (DxfEntity)MemberwiseClone();
            copy.Handle = 0;
            copy.Model = null;
            copy.CopyDeep();
            context?.Register(copy);
            return copy;
        }

        /// <summary>Replaces shared mutable parts (vertex lists, boundaries) by copies after MemberwiseClone.</summary>
        protected virtual void CopyDeep()
        {
        }

        /// <summary>Entities held by this one (vertices, attributes) that carry their own handles.</summary>
        internal virtual IEnumerable<DxfEntity> OwnedEntities()
        {
            yield break;
        }

        internal void WriteCommon(DxfCodeWriter w, string subclass)
        {
            w.Write(0, EntityType);
            w.WriteHandle(5, Handle);
            if (w.OwnerHandle != 0)
                w.WriteHandle(330, w.OwnerHandle);
            w.Write(100, "AcDbEntity");
            w.Write(8, Layer?.Name ?? "0");
            if (LineType != null && LineType.Name != "ByLayer")
                w.Write(6, LineType.Name);
            w.WriteColor(Color);
            if (LineWeight != -1)
                w.Write(370, LineWeight);
            if (Transparency.TransparencyType != TransparencyType.ByLayer)
                w.Write(440, Transparency.ToDxf());
            if (subclass != null)
                w.Write(100, subclass);
        }

        internal void WriteExtrusion(DxfCodeWriter w)
        {
            if (ZAxis.X != 0 || ZAxis.Y != 0 || ZAxis.Z != 1)
                w.Write(210, ZAxis);
        }

        /// <summary>The entity-specific group codes.</summary>
        internal abstract void WriteDxf(DxfCodeWriter w);

        /// <summary>Takes one group of the entity; false when the code is not the entity's.</summary>
        internal virtual bool ReadCode(DxfCodeReader r)
        {
            switch (r.Code)
            {
                case 5: Handle = r.HandleValue; return true;
                case 8: Layer = r.Context.Layer(r.Value); return true;
                case 6: LineType = r.Context.LineType(r.Value); return true;
                case 62: if (Color.ColorType != ColorType.ByColor) Color = EntityColor.CreateFromColorIndex(r.ShortValue); return true;
                case 420: int rgb = r.IntValue; Color = EntityColor.CreateFromRgb((byte)(rgb >> 16), (byte)(rgb >> 8), (byte)rgb); return true;
                case 370: LineWeight = r.ShortValue; return true;
                case 440: Transparency = Transparency.FromDxf(r.IntValue); return true;
                case 210: ZAxis = new Vector3D(r.DoubleValue, ZAxis.Y, ZAxis.Z); return true;
                case 220: ZAxis = new Vector3D(ZAxis.X, r.DoubleValue, ZAxis.Z); return true;
                case 230: ZAxis = new Vector3D(ZAxis.X, ZAxis.Y, r.DoubleValue); return true;
                default: return false;
            }
        }

        public override string ToString() => EntityType + " [" + Handle.ToString("X") + "]";
    }

    /// <summary>A colour-book colour of an entity.</summary>
    public class DxfColor
    {
        public Color Color { get; set; }
    }

    /// <summary>The entities of the model space or of a block; adding sets the entity's model and owner.</summary>
    public class DxfEntityCollection : IList<DxfEntity>
    {
        private readonly List<DxfEntity> _items = new List<DxfEntity>();
        private readonly DxfBlock _block;

        internal DxfEntityCollection(DxfModel model, DxfBlock block)
        {
            Model = model;
            _block = block;
        }

        internal DxfModel Model { get; set; }

        public event ItemEventHandler<DxfEntity> Added;
        public event ItemEventHandler<DxfEntity> Removed;

        public int Count => _items.Count;
        public bool IsReadOnly => false;

        public DxfEntity this[int index]
        {
            get { return _items[index]; }
            set
            {
                RemoveAt(index);
                Insert(index, value);
            }
        }

        public void Add(DxfEntity item) => Insert(_items.Count, item);

        public void AddRange(IEnumerable<DxfEntity> items)
        {
            foreach (var e in items.ToList())
                Add(e);
        }

        public void Insert(int index, DxfEntity item)
        {
            _items.Insert(index, item);
            item.Model = Model ?? _block?.Model;
            if (_block != null)
                item.OwnerObjectSoftReference = _block;
            Added?.Invoke(this, index, item);
        }

        public bool Remove(DxfEntity item)
        {
            int i = _items.IndexOf(item);
            if (i < 0)
                return false;
            RemoveAt(i);
            return true;
        }

        public void RemoveAt(int index)
        {
            var item = _items[index];
            _items.RemoveAt(index);
            Removed?.Invoke(this, index, item);
        }

        /// <summary>Removes every entity of <paramref name="items"/>; with <paramref name="removeOwned"/> also
        /// hatches' boundary entities from this collection.</summary>
        public void RemoveRange(IEnumerable<DxfEntity> items, bool removeOwned)
        {
            foreach (var e in items.ToList())
            {
                Remove(e);
                if (removeOwned && e is DxfHatch hatch)
                    foreach (var b in hatch.BoundaryPaths.SelectMany(p => p.BoundaryObjects).ToList())
                        Remove(b);
            }
        }

        public void Clear()
        {
            while (_items.Count > 0)
                RemoveAt(_items.Count - 1);
        }

        public bool Contains(DxfEntity item) => _items.Contains(item);
        public int IndexOf(DxfEntity item) => _items.IndexOf(item);
        public void CopyTo(DxfEntity[] array, int arrayIndex) => _items.CopyTo(array, arrayIndex);
        public IEnumerator<DxfEntity> GetEnumerator() => _items.ToList().GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();

        public static class Actions
        {
            /// <summary>Adding an entity as an undoable command.</summary>
            public class Add : IUndoableCommand
            {
                private readonly DxfEntityCollection _collection;
                private readonly DxfEntity _entity;

                public Add(DxfEntityCollection collection, DxfEntity entity)
                {
                    _collection = collection;
                    _entity = entity;
                }

                public void Do(CommandInvoker invoker)
                {
                    _collection.Add(_entity);
                    invoker?.Done(this);
                }

                public void Undo(CommandInvoker invoker)
                {
                    _collection.Remove(_entity);
                    invoker?.Undone(this);
                }
            }

            /// <summary>Removing the entity at an index as an undoable command; undo puts it back there.</summary>
            public class Remove : IUndoableCommand
            {
                private readonly DxfEntityCollection _collection;
                private readonly int _index;
                private readonly DxfEntity _entity;

                public Remove(DxfEntityCollection collection, int index)
                {
                    _collection = collection;
                    _index = index;
                    _entity = collection[index];
                }

                public void Do(CommandInvoker invoker)
                {
                    _collection.Remove(_entity);
                    invoker?.Done(this);
                }

                public void Undo(CommandInvoker invoker)
                {
                    _collection.Insert(System.Math.Min(_index, _collection.Count), _entity);
                    invoker?.Undone(this);
                }
            }
        }
    }

    public enum ReferenceResolutionType
    {
        IgnoreMissing,
        CloneMissing
    }

    /// <summary>Copies entities from one model to another; <see cref="ResolveReferences"/> points the copies
    /// at the target model's layers and line types (cloning missing ones when asked).</summary>
    public class CloneContext
    {
        private readonly List<DxfEntity> _clones = new List<DxfEntity>();

        public CloneContext(DxfModel sourceModel, DxfModel targetModel, ReferenceResolutionType resolution = ReferenceResolutionType.IgnoreMissing)
        {
            SourceModel = sourceModel;
            TargetModel = targetModel;
            Resolution = resolution;
        }

        public DxfModel SourceModel { get; }
        public DxfModel TargetModel { get; }
        public ReferenceResolutionType Resolution { get; }

        internal void Register(DxfEntity clone) => _clones.Add(clone);

        public void ResolveReferences()
        {
            if (TargetModel == null || TargetModel == SourceModel)
                return;
            foreach (var e in _clones)
            {
                if (e.Layer != null)
                {
                    var layer = TargetModel.GetLayerWithName(e.Layer.Name);
                    if (layer == null && Resolution == ReferenceResolutionType.CloneMissing)
                    {
                        layer = new DxfLayer(e.Layer.Name) { Color = e.Layer.Color, LineWeight = e.Layer.LineWeight, Transparency = e.Layer.Transparency };
                        TargetModel.Layers.Add(layer);
                    }
                    e.Layer = layer ?? TargetModel.ZeroLayer;
                }
                if (e.LineType != null)
                {
                    var lt = TargetModel.GetLineTypeWithName(e.LineType.Name);
                    if (lt == null && Resolution == ReferenceResolutionType.CloneMissing)
                    {
                        lt = new DxfLineType(e.LineType.Name, e.LineType.Elements.Select(x => x.Length).ToArray());
                        TargetModel.LineTypes.Add(lt);
                    }
                    e.LineType = lt ?? TargetModel.ByLayerLineType;
                }
            }
            _clones.Clear();
        }
    }
}
