/*
 * Converts a visual drawing element tree into a DXF model through VD2DxfConverter. Each converted
 * entity is added either to the model or to the block currently being filled. Its handle is
 * recorded under the element's Guid in a tree of mapping nodes. A symbol becomes a block plus an
 * insert. Visiting a symbol saves the current block and mapping node, fills a new child node, and
 * restores both afterwards. ConvertSingleElement turns off model storing to get back one converted
 * entity. Dimensions, curves, elliptical arcs, pictures and the base element type throw
 * NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Utils;
using VisualDrawing.Elements;
using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;

namespace VisualDrawing.CADInterop.Export.Dxf2
{
    public class VisualDrawingDxfExportVisitor : IVisualDrawingVisitor
    {
        public List<string> Warnings;

        public VD2DxfConverter Converter;
        public DxfModel Model;
        /// <summary>
        /// Null while visiting top-level elements, in which case entities go to Model.Entities;
        /// otherwise it is the block of the symbol being exported.
        /// </summary>
        DxfBlock _currentBlock;

        // Mapping Structure
        VisualDrawingMappingNode _visualDrawingMappingRoot;
        /// <summary>
        /// The mapping node that StoreMapping writes to; it moves to a child node for the duration
        /// of each symbol visit.
        /// </summary>
        VisualDrawingMappingNode _currentVisualDrawingMappingNode;

        /// <summary>
        /// When false, a top-level entity is captured in _currentConversionResult instead of being
        /// added. New blocks and layers are also not added to the model.
        /// </summary>
        bool _storeEntityInModel;
        DxfEntity _currentConversionResult;

        public StoreEntityEventHandler OnEntityStoring;
            
        /// <summary>
        /// Delegates to the layer provider, so Converter must exist before this property is read or
        /// set.
        /// </summary>
        public ExportConfiguration Configuration
        {
            get { return Converter.LayerProvider.Configuration; }
            set { Converter.LayerProvider.Configuration = value; }
        }

        public VisualDrawingMappingNode ElementMapping { 
            get { return _visualDrawingMappingRoot; }
            // Null is ignored and the existing tree is kept. A non-null root also resets the
            // current node to that root.
            set {
                if (value == null)
                    return;
                _visualDrawingMappingRoot = value;
                _currentVisualDrawingMappingNode = _visualDrawingMappingRoot;
            }
        }

        public VisualDrawingDxfExportVisitor(DxfModel model, IDxfLineTypeProvider lineTypeProvider = null, VisualDrawingMappingNode root = null)
            : this(model, new DxfLayerProvider(new DxfColorProvider()), lineTypeProvider, root)
        {
        }

        public VisualDrawingDxfExportVisitor(DxfModel model, IDxfLayerProvider layerProvider, IDxfLineTypeProvider lineTypeProvider = null, VisualDrawingMappingNode root = null)
        {
            Model = model;
            // Without a line type provider, a default provider bound to this model is used.
            Converter = new VD2DxfConverter(layerProvider, lineTypeProvider ?? new DxfLineTypeProvider(model));
            // Set after Converter because the property writes through Converter.LayerProvider.
            Configuration = new ExportConfiguration
                                {
                                    DefaultLineType = model.ContinuousLineType,
                                    DefaultLineWeight = -3,
                                    SaveDxfInBinaryFormat = true,
                                };
           // Goes through the setter so the current mapping node starts at the root.
           ElementMapping = root ?? new VisualDrawingMappingNode(null, null);
            _storeEntityInModel = true;
        }

        /// <summary>
        /// Converts one element without adding it to the model. The storing flag is restored on
        /// return and also when an exception is thrown.
        /// </summary>
        public DxfEntity ConvertSingleElement(VisualDrawingElement element)
        {
            // Gets its result from the field that StoreEntity fills while storing is off and no
            // block is open.
            var store = _storeEntityInModel;
            _storeEntityInModel = false;
            try
            {
                element.Accept(this);

                if (_currentConversionResult == null)
                    throw new InvalidOperationException("Could not convert a Visual Drawing Element to a DXF Entity: " + element);

                return _currentConversionResult;
            }
            finally
            {
                _storeEntityInModel = store;
            }
        }

        private void StoreMapping(Guid id, DxfHandledObject entity)
        {
            // The handle is assigned before it is read, so the mapping pair holds a real model
            // handle.
            Model.SetHandle(entity);
            _currentVisualDrawingMappingNode.AddKeyPair(id, entity.Handle);
        }

        private void StoreEntity(DxfEntity entity)
        {
            // An open block takes precedence over the storing flag, so a symbol's contents always
            // go into its block.
            if (_currentBlock == null)
            {
                if (!_storeEntityInModel)
                {
                    _currentConversionResult = entity;
                    return;
                }
                Model.Entities.Add(entity);
            }
            else
                _currentBlock.Entities.Add(entity);
            // Ensure uniquific. Adding existing layer will simply do nothing.
            if (_storeEntityInModel && !Model.Layers.Contains(entity.Layer.Name))
                Model.Layers.Add(entity.Layer);
        }

        /// <summary>
        /// Stores and maps an entity. Entities without an element of their own, such as inserts and
        /// the outline under a hatch, use StoreEntity alone.
        /// </summary>
        private void Store(Guid id, DxfEntity entity)
        {
            StoreEntity(entity);
            StoreMapping(id, entity);
        }

        public void Visit(VisualDrawingElement element)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// An empty BlockName always gets a new, uniquely named block. A named block that already
        /// exists in the model is reused, and the symbol's elements are not exported again.
        /// </summary>
        public void Visit(VisualSymbol symbol)
        {
            DxfBlock lastBlock = _currentBlock;
            VisualDrawingMappingNode lastVdNode = _currentVisualDrawingMappingNode;
            string validName;
            if (string.IsNullOrEmpty(symbol.BlockName))
            {
                // If no name is supplied, use a generated name and do not reference an existing block
                validName = IOUtils.GetUniqueTitle(Model.Blocks.Select(b => b.Name), "AutoGeneratedBlock");
                _currentBlock = null;
            }
            else
            {
                validName = Utils.GetValidNameForBlock(symbol.BlockName);
                _currentBlock = Model.GetBlockWithName(validName);
            }

            // A new child mapping node is created for every symbol, even one that reuses an
            // existing block.
            _currentVisualDrawingMappingNode = new VisualDrawingMappingNode(lastVdNode, null);

            if (_currentBlock == null)
            {
                _currentBlock = new DxfBlock(validName);
                if (_storeEntityInModel)
                    Model.Blocks.Add(_currentBlock);

                // The block gets a handle even when storing is off and it is not added to
                // Model.Blocks.
                Model.SetHandle(_currentBlock);

                foreach (VisualDrawingElement e in symbol.Collection.Elements)
                    e.Accept(this);
            }

            Vect2 scale = symbol.Transform.Scale;

            var insert = new DxfInsert(
                _currentBlock,
                Math2DxfConverter.Convert3D(symbol.Transform.Translation)
                )
                             {
                                 Layer = Converter.LayerProvider.GetLayer(symbol),  
                                 Rotation = symbol.Transform.RotationAngle,
                                 ScaleFactor = new WW.Math.Vector3D(scale.x, scale.y, 1),
                                 
                             };
            // A non-constant Name attribute carries the symbol's tag on the insert.
            insert.AddAttribute(new DxfAttributeDefinition() { Style = Model.DefaultTextStyle, Constant = false, TagString = "Name" }, symbol.Tag);
            Model.SetHandle(insert);

            // The insert is not mapped through StoreMapping; it is linked to the symbol through
            // the label of the child node.
            _currentVisualDrawingMappingNode.Label = new Tuple<ulong, Guid>(insert.Handle, symbol.Id);

            // Restored before StoreEntity so the insert lands in the enclosing block, or in the
            // model for a top-level symbol.
            _currentBlock = lastBlock;
            _currentVisualDrawingMappingNode = lastVdNode;

            StoreEntity(insert);
        }

        public void Visit(VisualAngleDimension angleDimension)
        {
            throw new System.NotSupportedException();
        }

        public void Visit(VisualCADDimension cadDimension)
        {
            throw new System.NotSupportedException();
        }

        public void Visit(VisualDimension dimension)
        {
            throw new System.NotSupportedException();
        }

        public void Visit(VisualLockableDimension lockableDimension)
        {
            throw new System.NotSupportedException();
        }

        public void Visit(VisualDot dot)
        {
            var point = this.Converter.Convert(dot);
            // This is a model-wide header value, so the size of the last dot exported applies to
            // all points.
            Model.Header.PointDisplaySize = dot.Size;            
            Store(dot.Id, point);
        }

        public void Visit(VisualCurve curve)
        {
            throw new NotSupportedException();
        }

        public void Visit(VisualLine line)
        {
            Store(line.Id, this.Converter.Convert(line));
        }

        public void Visit(VisualSimpleArc simpleArc)
        {
            Store(simpleArc.Id, this.Converter.Convert(simpleArc));
        }

        public void Visit(VisualEllipticalArc ellipticalArc)
        {
            throw new System.NotSupportedException();
        }

        public void Visit(VisualPolyCurve polyCurve)
        {
            Store(polyCurve.Id, this.Converter.Convert2LwPolyline(polyCurve));
        }

        public void Visit(VisualCircle circle)
        {
            // A filled circle exports its outline and a hatch, and only the hatch is mapped to the
            // circle's id.
            var circleToHatch = Converter.Convert(circle);
            if (circle.Filled)
            {
                var hatch = new DxfHatch
                    {
                        Color = Converter.LayerProvider.ColorProvider.GetFillColor(circle.GraphicsResource),
                        Layer = circleToHatch.Layer
                    };
                Converter.ApplyTransform(hatch, circle);


                hatch.Pattern = Converter.Convert(circle.GraphicsResource.VBasicBrush.Style);

                var boundaryPath = new DxfHatch.BoundaryPath(BoundaryPathType.External | BoundaryPathType.Polyline | BoundaryPathType.Derived);
                boundaryPath.BoundaryObjects.Add(circleToHatch);

                Vect2 center = circle.Center;
                // Two vertices with bulge 1 each describe a semicircle, because a bulge of 1 means
                // a 180 degree arc. For centre (0,0) and radius 2, the arcs run from (2,0) to
                // (-2,0) and back, forming the full circle.
                boundaryPath.PolylineData = new DxfHatch.BoundaryPath.Polyline(true,
                                                                               new[]
                                                                                   {
                                                                                       new DxfHatch.BoundaryPath.Polyline.
                                                                                           Vertex(
                                                                                           center.x + circle.Radius,
                                                                                           center.y, 1),
                                                                                       new DxfHatch.BoundaryPath.Polyline.
                                                                                           Vertex(
                                                                                           center.x - circle.Radius,
                                                                                           center.y, 1)
                                                                                   });
                hatch.BoundaryPaths.Add(boundaryPath);

                // The outline is stored before the hatch, and both share the circle's layer.
                StoreEntity(circleToHatch);
                Store(circle.Id, hatch);    
            }
            else
            {
                Store(circle.Id, circleToHatch);
            }
        }

        public void Visit(VisualEllipse ellipse) {
            var dxfEllipse = Converter.Convert(ellipse);
            if (ellipse.Filled)
            {
                // The hatch takes its colour from the fill colour of the graphics resource and its
                // layer from the exported ellipse.
                var hatch = new DxfHatch() {Color = Converter.LayerProvider.ColorProvider.GetFillColor(ellipse.GraphicsResource), Layer = dxfEllipse.Layer};
                if (ellipse.Filled)
                {
                    hatch.Pattern = Converter.Convert(ellipse.GraphicsResource.VBasicBrush.Style);
                }

                var boundaryPath = new DxfHatch.BoundaryPath(BoundaryPathType.External | BoundaryPathType.Derived);
                boundaryPath.BoundaryObjects.Add(dxfEllipse);

                // A bulged polyline holds only circular arcs, so the boundary is one full elliptic
                // edge taken from the exported ellipse, with both radii and the element transform.
                boundaryPath.Edges.Add(new DxfHatch.BoundaryPath.EllipseEdge
                                           {
                                               Center = new WW.Math.Point2D(dxfEllipse.Center.X, dxfEllipse.Center.Y),
                                               MajorAxisEndPoint = new WW.Math.Vector2D(dxfEllipse.MajorAxisEndPoint.X, dxfEllipse.MajorAxisEndPoint.Y),
                                               MinorToMajorRatio = dxfEllipse.MinorToMajorRatio,
                                               EndAngle = 2 * System.Math.PI
                                           });
                hatch.BoundaryPaths.Add(boundaryPath);

                // As with circles, the outline is stored unmapped ahead of the hatch, and the
                // hatch carries the ellipse's id.
                StoreEntity(dxfEllipse);
                Store(ellipse.Id, hatch);
            }

            else Store(ellipse.Id, dxfEllipse);
        }

        public void Visit(VisualShape shape)
        {
            Store(shape.Id, this.Converter.Convert(shape));
        }

        public void Visit(VisualPicture picture)
        {
            throw new System.NotSupportedException();
        }

        public void Visit(VisualText text)
        {
            Store(text.Id, this.Converter.Convert(text));
        }
    }
}
