/*
 * Keeps a DXF model and a VisualDrawingDatabase mirrored in both directions. The constructor
 * imports the model's entities, optionally filtered, through the import visitor and stores the
 * resulting elements and layers in the database. Activate then subscribes to change events on both
 * sides. CurrentEventDirection acts as a gate: DXF-side handlers act only while it is
 * Dxf2VisualDrawing, and drawing-side handlers act only while it is VisualDrawing2Dxf, so a change
 * made by one handler on the other side is not echoed back. Mapping is given to both visitors and
 * links DXF handles to element ids.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Welnevan.ProductModeling.Utils;
using VisualDrawing.CADInterop.Export.Dxf2;
using VisualDrawing.CADInterop.Import.Dxf2;
using VisualDrawing.Elements;
using VisualDrawing.Events;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;

namespace VisualDrawing.CADInterop
{
    public class DxfSynchronizer : DisposableBase
    {
        #region Limited Interface
        /// <summary>
        /// Links DXF handles to element ids for both import and export. The lookup methods and the
        /// selection handlers read it, and AbandonModel clears it.
        /// </summary>
        public readonly VisualDrawingMappingNode Mapping;
        #endregion // Limited Interface

        CADEventDirection _currentEventDirection;
        public DxfEntityVisitor Dxf2VDVisitor { get; }
        public VisualDrawingDxfExportVisitor VD2DxfVisitor { get; }
        public VisualDrawingDatabase DrawingDatabase { get; }

        public DxfModel Model { get; }

        public DxfEntityCollection Entities => Model.Entities;
        public DxfLayerCollection Layers => Model.Layers;

        public IVisualDrawingLayerProvider Dxf2VDLayerProvider => Dxf2VDVisitor.Converter.LayerProvider;

        public DxfLayer DefaultLayer { get; }

        public Guid DefaultLayerID { get; }

        public ObservableCollection<DxfEntity> SelectedEntities { get; }

        public CADEventDirection CurrentEventDirection
        {
            get => _currentEventDirection;
            set
            {
                // The previous value is kept so a caller can switch direction briefly and then
                // restore it with LastEventDirection.
                LastEventDirection = _currentEventDirection;
                _currentEventDirection = value;
            }
        }
        /// <summary>
        /// Holds the value CurrentEventDirection had before its latest assignment. The internal
        /// switches in AbandonModel and Layer_Removed also overwrite it.
        /// </summary>
        public CADEventDirection LastEventDirection { get; private set; }

        public DxfSynchronizer(VisualDrawingDatabase db, DxfModel model, bool activeInCtor, bool autoCleanModel = true) 
            : this(db, model, null, null, activeInCtor, autoCleanModel) { }

        /// <summary>
        /// An entity is imported only when it passes every filter that is given, and layerFilter is
        /// applied to entity.Layer. With both filters null, all of model.Entities are adopted.
        /// </summary>
        public DxfSynchronizer(VisualDrawingDatabase db, DxfModel model, Predicate<DxfEntity> entityFilter = null, Predicate<DxfLayer> layerFilter = null, bool activeInCtor = true, bool autoCleanModel = true)
        {
            DrawingDatabase = db;
            Model = model;
            SelectedEntities = new ObservableCollection<DxfEntity>();

            Mapping = new VisualDrawingMappingNode(null, null);

            DefaultLayer = model.ZeroLayer;
            DefaultLayerID = db.DefaultLayerID;

            // The same layer provider goes to both visitors, with the model's zero layer
            // pre-registered under the database's default layer id, so the zero layer resolves to
            // DefaultLayerID.
            var dxflp = new DxfLayerProvider(new DxfColorProvider());
            dxflp.AddLayer(DefaultLayer, DefaultLayerID);

            Dxf2VDVisitor = new DxfEntityVisitor(db.Factory, dxflp, Mapping)
            {
                ActualDrawingPriority = db.ActualDrawingPriority,
                Configuration =
                {
                    DefaultLineStyle = VisualDrawing.Graphics.VisualPen.LineStyles.Solid,
                    PixelsPerMillimeter = 5.684210526315789
                },
            };

            var dxfltp = new DxfLineTypeProvider(model);

            VD2DxfVisitor = new VisualDrawingDxfExportVisitor(model, dxflp, dxfltp, Mapping)
            {
                Configuration = new ExportConfiguration
                {
                    DefaultLineType = model.ContinuousLineType,
                    DefaultLineWeight = 5,
                    SaveDxfInBinaryFormat = true
                }
            };

            if (entityFilter != null)
            {
                AdoptEntities(model, autoCleanModel, layerFilter == null
                    ? model.Entities.Where(e => entityFilter(e)).ToArray()
                    : model.Entities.Where(entity => layerFilter(entity.Layer) && entityFilter(entity)).ToArray());
            }
            else if (layerFilter != null)
            {
                AdoptEntities(model, autoCleanModel, model.Entities.Where(entity => layerFilter(entity.Layer)).ToArray());
            }
            else
            {
                AdoptEntities(model, autoCleanModel, model.Entities);
            }

            // The direction is set and the handlers are attached only after the initial import, so
            // the elements that AdoptEntities adds to the database are not handed back to the
            // export visitor.
            CurrentEventDirection = CADEventDirection.Dxf2VisualDrawing;

            if (activeInCtor)
                Activate();
        }

        /// <summary>
        /// Returns false when the import layer provider has no layer of that name. Otherwise it
        /// looks the DXF layer up in Model.Layers by name and returns its mapped id.
        /// </summary>
        public bool TryGetVisualLayer(string dxfLayerName, out Guid id)
        {
            if (!Dxf2VDLayerProvider.ContainsLayer(dxfLayerName))
            {
                id = Guid.Empty;
                return false;
            }

            var dxfLayer = Model.Layers[dxfLayerName];
            id = Dxf2VDLayerProvider.GetLayer(dxfLayer);
            return true;
        }

        public bool TryGetVisualLayer(DxfLayer dxfLayer, out Guid id)
        {
            if (!Dxf2VDLayerProvider.ContainsLayer(dxfLayer.Name))
            {
                id = Guid.Empty;
                return false;
            }
            id = Dxf2VDLayerProvider.GetLayer(dxfLayer);
            return true;
        }
        /// <summary>
        /// Looks the id up in the export visitor's layer provider, which Layer_Inserted fills for
        /// DXF layers inserted while the synchronizer is active.
        /// </summary>
        public bool TryGetDxfLayer(Guid id, out DxfLayer layer)
        {
            if (!VD2DxfVisitor.Converter.LayerProvider.ContainsLayer(id))
            {
                layer = null;
                return false;
            }

            layer = VD2DxfVisitor.Converter.LayerProvider.GetLayer(id);
            return true;
        }

        public bool TryGetVisualDrawingElement(ulong handle, out VisualDrawingElement element)
        {
            if (Mapping.TryGetGuid(handle, out var id))
            {
                element = DrawingDatabase[id];
                return true;
            }

            element = null;
            return false;
        }
        /// <summary>
        /// The entity is found by a linear scan of Model.Entities for the mapped handle.
        /// </summary>
        public bool TryGetDxfEntity(Guid id, out DxfEntity entity)
        {
            if (Mapping.TryGetHandle(id, out var handle))
            {
                entity = Model.Entities.FirstOrDefault(e => e.Handle == handle);
                return true;
            }

            entity = null;
            return false;
        }

        /// <summary>
        /// Switching to Dxf2VisualDrawing lets the clears below flow through DxfEntityDeleted and
        /// Layer_Removed when the synchronizer is active, which removes the mirrored elements and
        /// layers from the database. The caller's direction is restored at the end.
        /// </summary>
        public void AbandonModel(bool purgeLayersToo = true)
        {
            var previousDirection = CurrentEventDirection;
            CurrentEventDirection = CADEventDirection.Dxf2VisualDrawing;

            Entities.Clear();

            if (purgeLayersToo)
            {
                Layers.Clear();
                // The default layer is added back after the clear so the model keeps the zero
                // layer that the provider maps to DefaultLayerID.
                Layers.Add(DefaultLayer);

                DrawingDatabase.RemoveEmptyLayers();
            }

            Mapping.Clear();

            CurrentEventDirection = previousDirection;
        }

        /// <summary>
        /// Entities are visited between BeginImport and EndImport. The visitor's collected elements
        /// and layers reach the database only afterwards, in StoreNewlyImportedElements.
        /// </summary>
        void AdoptEntities(DxfModel model, bool autoCleanModel, System.Collections.Generic.IEnumerable<DxfEntity> entitiesToAdopt)
        {
            Dxf2VDVisitor.BeginImport(model, autoCleanModel);
            foreach (var entity in entitiesToAdopt)
            {
                entity.Accept(Dxf2VDVisitor);
            }
            Dxf2VDVisitor.EndImport();

            StoreNewlyImportedElements();
        }

        #region Handling DXF -> VisualDrawing events

        /// <summary>
        /// Selection changes are ignored while the direction is Dxf2VisualDrawing. Otherwise the
        /// DXF entity mapped to the element is added to SelectedEntities at most once, and an
        /// element with no mapped handle throws.
        /// </summary>
        void DrawingDatabase_ElementSelected(VisualDrawingElement element)
        {
            if (Equals(_currentEventDirection, CADEventDirection.Dxf2VisualDrawing))
            {
                return;
            }

            if (Mapping.TryGetHandle(element.Id, out var handle_of_entity_corresponding_to_selected_element))
            {
                if (SelectedEntities.Any(entity => entity.Handle == handle_of_entity_corresponding_to_selected_element)) return; // Selection was initiated by us, and we have already added the entity to the SelectedEntities list.
                SelectedEntities.Add(Entities.First(e => e.Handle == handle_of_entity_corresponding_to_selected_element));
            }
            else throw new InvalidOperationException("Trying to select a DXF entity that was not imported at all!");
        }

        /// <summary>
        /// Removes the mapped entity from SelectedEntities. It throws when the element is unmapped
        /// or when its entity is not in the list.
        /// </summary>
        void DrawingDatabase_ElementDeselected(VisualDrawingElement element)
        {
            if (Equals(_currentEventDirection, CADEventDirection.Dxf2VisualDrawing))
            {
                // Since the element being deselected is the same that is being selected to deselect another element,
                // we simply return as we will do our real work while processing the Selected event.
                return;
            }

            if (Mapping.TryGetHandle(element.Id, out var handle_of_entity_corresponding_to_deselected_element))
            {
                var entityToDeselect = SelectedEntities.FirstOrDefault(entity => entity.Handle == handle_of_entity_corresponding_to_deselected_element);
                if (entityToDeselect != null)
                {
                    if (!SelectedEntities.Remove(entityToDeselect))
                        throw new InvalidOperationException("Failed to deselect a DXF entity!");
                }
                else throw new InvalidOperationException("Trying to deselect a DXF entity that was not selected at all!");
            }
            else throw new InvalidOperationException("Trying to deselect a DXF entity that was not imported at all!");
        }

        void Layer_Removed(object sender, int index, DxfLayer item)
        {
            if (CurrentEventDirection != CADEventDirection.Dxf2VisualDrawing)
                return;

            // The database's last remaining layer and any layer unknown to the import provider are
            // left alone.
            if (DrawingDatabase.LayerCount > 1 && Dxf2VDLayerProvider.ContainsLayer(item.Name))
            {
                var id = Dxf2VDVisitor.Converter.LayerProvider.GetLayer(item);
                if (id.Equals(DefaultLayerID))
                    return; // Not remove Default Layer.
                // The direction is flipped while the database layer is removed, so any
                // ElementRemoved events raised there reach DrawingElementDeleted instead of being
                // ignored. It is then set back to Dxf2VisualDrawing, which the guard above ensures
                // was its value on entry.
                CurrentEventDirection = CADEventDirection.VisualDrawing2Dxf;
                DrawingDatabase.RemoveLayer(id);
                CurrentEventDirection = CADEventDirection.Dxf2VisualDrawing;
                // The provider entry is dropped only after the database layer is gone, because
                // GetLayer above needs it.
                Dxf2VDVisitor.Converter.LayerProvider.RemoveLayer(item, id);
            }
        }

        void Layer_Inserted(object sender, int index, DxfLayer item)
        {
            if (CurrentEventDirection != CADEventDirection.Dxf2VisualDrawing || item.Model?.Entities == null)
                return; // ignoring when we're importing, and also when the layer is a dummy created by DxfLayerProvider.defaultLayer

            // Registers the layer's id with the export provider so elements placed on that layer
            // can be exported to it.
            var id = Dxf2VDLayerProvider.GetLayer(item);
            VD2DxfVisitor.Converter.LayerProvider.AddLayer(id, item);
            // We don't create layers in the DrawingDatabase for empty DXF layers until we know there are entities
        }

        void DxfEntityDeleted(object sender, int index, DxfEntity item)
        {
            if (CurrentEventDirection != CADEventDirection.Dxf2VisualDrawing)
                return;

            // Entities with no mapped element, such as those skipped by the constructor's filters,
            // are ignored.
            if(!Dxf2VDVisitor.EntityMapping.TryGetGuid(item.Handle, out var id))
                return;

            // The element is removed before its mapping entry is popped. Because the direction is
            // Dxf2VisualDrawing, the resulting ElementRemoved is ignored by DrawingElementDeleted.
            DrawingDatabase.RemoveElement(id);
            Dxf2VDVisitor.EntityMapping.TryPopGuid(item.Handle, out id);
        }

        void DxfEntityAdded(object sender, int index, DxfEntity item)
        {
            if (CurrentEventDirection != CADEventDirection.Dxf2VisualDrawing)
                return;

            // Each added entity is imported as its own batch, with model cleaning off, and is then
            // stored the same way as the initial import.
            Dxf2VDVisitor.BeginImport(item.Model, false);
            item.Accept(Dxf2VDVisitor);
            Dxf2VDVisitor.EndImport();

            StoreNewlyImportedElements();
        }

        #endregion
        #region Handling VisualDrawing -> DXF events

        void DrawingElementDeleted(VisualDrawingElement element)
        {
            if (CurrentEventDirection != CADEventDirection.VisualDrawing2Dxf)
                return;

            // TryPopHandle both finds and removes the mapping entry, and elements with no handle
            // are ignored.
            if(!VD2DxfVisitor.ElementMapping.TryPopHandle(element.Id, out var handle))
                return;
            var dxfObjectToRemove = Entities.First(e => e.Handle == handle);

            // Filled circles and ellipses are exported as a DxfHatch whose boundary objects are
            // separate model entities, so those are removed before the hatch. The Remove calls
            // raise DxfEntityDeleted, which returns because the direction is VisualDrawing2Dxf.
            if (element is VisualCircle visualCircle && visualCircle.Filled || element is VisualEllipse visualEllipse && visualEllipse.Filled)
            {
                if (dxfObjectToRemove is DxfHatch hatch)
                {
                    foreach (var boundaryObject in hatch.BoundaryPaths.SelectMany(boundaryPath => boundaryPath.BoundaryObjects))
                    {
                        Entities.Remove(boundaryObject);
                    }
                }
                else throw new InvalidOperationException($"A(n) {element} was mapped to a(n) {dxfObjectToRemove.EntityType} instead of DxfHatch. Please revisit the implementation of {nameof(VisualDrawingDxfExportVisitor)}");
            }
            Entities.Remove(dxfObjectToRemove);
        }

        void DrawingElementAdded(VisualDrawingElement element)
        {
            if (CurrentEventDirection != CADEventDirection.VisualDrawing2Dxf)
                return;

            // The element goes to the export visitor, which was built with this model, the shared
            // layer provider and Mapping.
            element.Accept(VD2DxfVisitor);
        }
        #endregion // Event handling

        void StoreNewlyImportedElements()
        {
            // Layers the import visitor gathered that the database lacks are created first, empty.
            // Elements are then added, which creates any layers they still need.
            DrawingDatabase.CreateEmptyLayers(Dxf2VDVisitor.Layers.Where(l => !DrawingDatabase.ContainsLayer(l)));
            DrawingDatabase.AddElementsAndCreateLayer(Dxf2VDVisitor.Elements);
        }

        /// <summary>
        /// Handlers are detached first, so only the manual calls below propagate changes. With the
        /// direction forced to Dxf2VisualDrawing, the mirrored elements and layers are removed from
        /// the database before the model is disposed.
        /// </summary>
        protected override void DisposeManaged()
        {
            Deactivate();

            CurrentEventDirection = CADEventDirection.Dxf2VisualDrawing;

            foreach (var e in Entities) DxfEntityDeleted(null, 0, e);

            foreach (var layer in Layers)
            {
                Layer_Removed(null, 0, layer);
            }

            Model.Dispose();
        }


        /// <summary>
        /// Does nothing after disposal. Deactivate detaches the same eight handlers.
        /// </summary>
        public void Activate()
        {
            if (IsDisposed)
                return;

            DrawingDatabase.ElementAdded += DrawingElementAdded;
            DrawingDatabase.ElementRemoved += DrawingElementDeleted;
            DrawingDatabase.ElementSelected += DrawingDatabase_ElementSelected;
            DrawingDatabase.ElementDeselected += DrawingDatabase_ElementDeselected;
            Model.Entities.Added += DxfEntityAdded;
            Model.Entities.Removed += DxfEntityDeleted;
            Model.Layers.Inserted += Layer_Inserted;
            Model.Layers.Removed += Layer_Removed;
        }

        public void Deactivate()
        {
            if (IsDisposed)
                return;

            DrawingDatabase.ElementAdded -= DrawingElementAdded;
            DrawingDatabase.ElementRemoved -= DrawingElementDeleted;
            DrawingDatabase.ElementSelected -= DrawingDatabase_ElementSelected;
            DrawingDatabase.ElementDeselected -= DrawingDatabase_ElementDeselected;
            Model.Entities.Added -= DxfEntityAdded;
            Model.Entities.Removed -= DxfEntityDeleted;
            Model.Layers.Inserted -= Layer_Inserted;
            Model.Layers.Removed -= Layer_Removed;
        }
    }
}
