/*
 * Keeps a two-way mapping between drawing layer Guids and DXF layers, which is used both for
 * export and for import. One dictionary maps Guid to DxfLayer, and the other maps DXF layer name
 * to Guid. Lookups that miss create the counterpart on the fly and register it in both maps.
 * AddLayer and RemoveLayer are the only writers, apart from Clear, and they refuse to act when one
 * map knows a key the other does not.
 */
using System;
using System.Collections.Generic;
using VisualDrawing.CADInterop.Export.Dxf2;
using VisualDrawing.CADInterop.Import.Dxf2;
using VisualDrawing.Elements;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;

namespace VisualDrawing.CADInterop
{
    public class DxfLayerProvider : ILayerProvider, IDxfLayerProvider, IVisualDrawingLayerProvider, IClearable
    {
        public ExportConfiguration Configuration { get; set; }

        /// <summary>
        /// The color provider may be null here, but GetLayer(VisualDrawingElement) dereferences it
        /// whenever it must create a layer.
        /// </summary>
        public DxfLayerProvider(IDxfColorProvider colorProvider = null)
        {
            ColorProvider = colorProvider;
            _dxfLayers = new Dictionary<Guid, DxfLayer>();
            _vdLayers = new Dictionary<string, Guid>();
        }

        public IDxfColorProvider ColorProvider { get; }

        private readonly Dictionary<Guid, DxfLayer> _dxfLayers;
        private readonly Dictionary<string, Guid> _vdLayers;

        /// <summary>
        /// Checks the Guid side only; ContainsLayer(string) checks the name side.
        /// </summary>
        public bool ContainsLayer(Guid id)
        {
            return _dxfLayers.ContainsKey(id);
        }

        /// <summary>
        /// Same call with the arguments in the other order; the consistency check lives in the
        /// overload it calls.
        /// </summary>
        public bool AddLayer(Guid vdLayer, DxfLayer dxfLayer)
        {
            return AddLayer(dxfLayer, vdLayer);
        }

        public bool RemoveLayer(Guid vdLayer, DxfLayer dxfLayer)
        {
            return RemoveLayer(dxfLayer, vdLayer);
        }

        public DxfLayer GetLayer(VisualDrawingElement element)
        {
            DxfLayer dxfLayer;
            // On a miss, Configuration must already be set, because the new layer takes its
            // default line type and line weight from it.
            if (_dxfLayers.TryGetValue(element.LayerId, out dxfLayer))
                return dxfLayer;

            // create new DxfLayer, add it to the collection and then return it
            dxfLayer = new DxfLayer(NextLayerName())
            {
                Color = ColorProvider.GetColor(element),
                LineType = Configuration.DefaultLineType,
                LineWeight = Configuration.DefaultLineWeight
            };
            AddLayer(element.LayerId, dxfLayer);
            return dxfLayer;
        }

        /// <summary>
        /// Same create-on-miss path as the element overload, except that new layers are black and
        /// need no color provider.
        /// </summary>
        public DxfLayer GetLayer(Guid layerID)
        {
            DxfLayer dxfLayer;
            if (_dxfLayers.TryGetValue(layerID, out dxfLayer))
                return dxfLayer;

            // create new DxfLayer, add it to the collection and then return it
            dxfLayer = new DxfLayer(NextLayerName())
            {
                Color = Color.CreateFromRgb(0, 0, 0),
                LineType = Configuration.DefaultLineType,
                LineWeight = Configuration.DefaultLineWeight
            };
            AddLayer(layerID, dxfLayer);
            return dxfLayer;
        }

        private string NextLayerName()
        {
            // Starts at the count plus one and steps past names already taken: with "Layer 1" and
            // "Layer 3" mapped, 3 is taken, so "Layer 4" is returned.
            var number = _dxfLayers.Count + 1;
            while (_vdLayers.ContainsKey("Layer " + number))
                number++;
            return "Layer " + number;
        }

        public bool ContainsLayer(string layerName)
        {
            return _vdLayers.ContainsKey(layerName);
        }

        public bool AddLayer(DxfLayer dxfLayer, Guid vdLayer)
        {
            // If one of these don't contains the layer id, they are inconsistent and throw an exception.
            var paranoiaControl = _vdLayers.ContainsKey(dxfLayer.Name);
            var paranoiaControl2 = _dxfLayers.ContainsKey(vdLayer);
            // Throws when only one of the name key and the Guid key is present.
            if (paranoiaControl ^ paranoiaControl2)
                throw new InvalidOperationException("Inconsistent mapping of layers!");

            _vdLayers[dxfLayer.Name] = vdLayer;
            _dxfLayers[vdLayer] = dxfLayer;
            // Returns true when both keys were already present, in which case both entries are
            // overwritten, and false for a new pair.
            return paranoiaControl;
        }

        public bool RemoveLayer(DxfLayer dxfLayer, Guid vdLayer)
        {
            // If one of these doesn't contains the layer Id, they are inconsistent and throw an exception.
            var paranoiaControl = _vdLayers.ContainsKey(dxfLayer.Name);
            var paranoiaControl2 = _dxfLayers.ContainsKey(vdLayer);
            if (paranoiaControl ^ paranoiaControl2)
                throw new InvalidOperationException("Inconsistent mapping of layers!");

            // After the check above, either both keys exist and are removed, giving true, or
            // neither exists, giving false.
            return _vdLayers.Remove(dxfLayer.Name) && _dxfLayers.Remove(vdLayer);
        }

        public Guid GetLayer(DxfEntity entity)
        {
            return GetLayer(entity.Layer);
        }


        /// <summary>
        /// Keyed by layer name, so distinct DxfLayer objects with the same name resolve to the same
        /// Guid; unknown names get a fresh Guid.
        /// </summary>
        public Guid GetLayer(DxfLayer dxfLayer)
        {
            Guid id;
            if (_vdLayers.TryGetValue(dxfLayer.Name, out id))
                return id;

            id = Guid.NewGuid();
            AddLayer(dxfLayer, id);
            return id;
        }

        public void Clear()
        {
            _dxfLayers.Clear();
            _vdLayers.Clear();
        }

        /// <summary>
        /// Empties both maps and then leaves exactly this one pair registered.
        /// </summary>
        public void ClearExcept(DxfLayer layer, Guid id)
        {
            Clear();
            AddLayer(layer, id);
        }
    }
}
