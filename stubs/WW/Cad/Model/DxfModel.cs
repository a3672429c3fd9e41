// Replacement for the DXF library's DxfModel: the drawing with its header, tables (layers, line types, text
// styles), blocks and model-space entities, and the handles that tie them together.
using System;
using System.Collections.Generic;
using System.Linq;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;

namespace WW.Cad.Model
{
    public enum DxfVersion
    {
        Dxf9 = 9,
        Dxf10 = 10,
        Dxf12 = 12,
        Dxf13 = 13,
        Dxf14 = 14,
        Dxf15 = 15,
        Dxf18 = 18,
        Dxf21 = 21,
        Dxf24 = 24,
        Dxf27 = 27
    }

    /// <summary>
    /// Only six of the DXF $INSUNITS codes are named here. The header variable also defines others,
    /// such as 3 for miles and 7 for kilometres, which this enum can hold only as unnamed values.
    /// </summary>
    public enum DrawingUnits
    {
        Unitless = 0,
        Inches = 1,
        Feet = 2,
        Millimeters = 4,
        Centimeters = 5,
        Meters = 6
    }

    /// <summary>$PDMODE: how points are shown.</summary>
    public enum PointDisplayMode
    {
        /// <summary>
        /// Only the base $PDMODE marks 0 to 4 are named. DXF adds 32 for a circle and 64 for a
        /// square around the mark, so a combined value such as 34 has no name here.
        /// </summary>
        Dot = 0,
        None = 1,
        Plus = 2,
        Cross = 3,
        ShortLine = 4
    }

    public class DxfHeader
    {
        public DxfVersion AcadVersion { get; set; } = DxfVersion.Dxf15;
        public PointDisplayMode PointDisplayMode { get; set; }
        public double PointDisplaySize { get; set; }
        public DrawingUnits InsertionUnits { get; set; }
    }

    /// <summary>An object with a DXF handle (group code 5).</summary>
    public abstract class DxfHandledObject
    {
        public ulong Handle { get; set; }

        /// <summary>The object that owns this one (a block for block entities).</summary>
        public object OwnerObjectSoftReference { get; set; }
    }

    public delegate void ItemEventHandler<T>(object sender, int index, T item);

    public class DxfModel : IDisposable
    {
        private ulong _nextHandle = 1;

        public DxfHeader Header { get; } = new DxfHeader();
        public DxfEntityCollection Entities { get; }
        public DxfLayerCollection Layers { get; }
        public DxfTableCollection<DxfLineType> LineTypes { get; }
        public DxfTableCollection<DxfTextStyle> TextStyles { get; }
        public DxfTableCollection<DxfBlock> Blocks { get; }

        public DxfLayer ZeroLayer { get; }
        public DxfLineType ByLayerLineType { get; }
        public DxfLineType ByBlockLineType { get; }
        public DxfLineType ContinuousLineType { get; }
        public DxfTextStyle DefaultTextStyle { get; }

        public DxfModel()
        {
            Entities = new DxfEntityCollection(this, null);
            Layers = new DxfLayerCollection(this);
            LineTypes = new DxfTableCollection<DxfLineType>(this);
            TextStyles = new DxfTableCollection<DxfTextStyle>(this);
            Blocks = new DxfTableCollection<DxfBlock>(this);
            ByBlockLineType = new DxfLineType("ByBlock");
            ByLayerLineType = new DxfLineType("ByLayer");
            ContinuousLineType = new DxfLineType("Continuous");
            LineTypes.Add(ByBlockLineType);
            LineTypes.Add(ByLayerLineType);
            LineTypes.Add(ContinuousLineType);
            ZeroLayer = new DxfLayer("0") { LineType = ContinuousLineType };
            Layers.Add(ZeroLayer);
            DefaultTextStyle = new DxfTextStyle("Standard", "arial.ttf");
            TextStyles.Add(DefaultTextStyle);
        }

        public DxfModel(DxfVersion version) : this()
        {
            Header.AcadVersion = version;
        }

        public DxfLayer GetLayerWithName(string name) => Layers.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));
        public DxfBlock GetBlockWithName(string name) => Blocks.FirstOrDefault(b => string.Equals(b.Name, name, StringComparison.OrdinalIgnoreCase));
        public DxfLineType GetLineTypeWithName(string name) => LineTypes.FirstOrDefault(l => string.Equals(l.Name, name, StringComparison.OrdinalIgnoreCase));

        /// <summary>Gives the object the next free handle.</summary>
        public void SetHandle(DxfHandledObject obj)
        {
            obj.Handle = _nextHandle++;
        }

        /// <summary>Gives a handle to every table entry, block and entity that has none (or a taken one).</summary>
        public void CheckAndSetHandles()
        {
            var used = new HashSet<ulong>();
            foreach (var o in AllObjects())
                if (o.Handle != 0)
                {
                    if (!used.Add(o.Handle))
                        o.Handle = 0;
                    else if (o.Handle >= _nextHandle)
                        _nextHandle = o.Handle + 1;
                }
            foreach (var o in AllObjects())
                if (o.Handle == 0)
                    SetHandle(o);
        }

        internal ulong NextHandle
        {
            get { return _nextHandle; }
            set { _nextHandle = System.Math.Max(_nextHandle, value); }
        }

        internal IEnumerable<DxfHandledObject> AllObjects()
        {
            foreach (var l in LineTypes) yield return l;
            foreach (var l in Layers) yield return l;
            foreach (var s in TextStyles) yield return s;
            foreach (var b in Blocks)
            {
                yield return b;
                foreach (var e in AllEntities(b.Entities)) yield return e;
            }
            foreach (var e in AllEntities(Entities)) yield return e;
        }

        private static IEnumerable<DxfEntity> AllEntities(IEnumerable<DxfEntity> entities)
        {
            foreach (var e in entities)
            {
                yield return e;
                foreach (var child in e.OwnedEntities())
                    yield return child;
            }
        }

        public void Dispose()
        {
        }
    }
}

namespace WW.Cad.Model
{
    /// <summary>A reference to a model object; references to the same object are equal, and Null refers to none.</summary>
    public sealed class DxfObjectReference
    {
        private readonly object _target;

        public static readonly DxfObjectReference Null = new DxfObjectReference(null);

        private DxfObjectReference(object target)
        {
            _target = target;
        }

        public static DxfObjectReference GetReference(object target) => target == null ? Null : new DxfObjectReference(target);

        public object Value => _target;

        public override bool Equals(object obj) => obj is DxfObjectReference r && ReferenceEquals(r._target, _target);
        public override int GetHashCode() => _target == null ? 0 : System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(_target);
        public static bool operator ==(DxfObjectReference a, DxfObjectReference b) => Equals(a, b);
        public static bool operator !=(DxfObjectReference a, DxfObjectReference b) => !Equals(a, b);
    }
}
