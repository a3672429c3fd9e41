using WW.Cad.Model;
using WW.Cad.Model.Entities;
using WW.Cad.Model.Tables;

namespace VisualDrawing.CADInterop
{
    /// <summary>
    /// This visitor class sets the layer of every DXf entities it
    /// recursively visits. It inherits from <see cref="PreorderDxfEntityVisitor"/>.
    /// </summary>
    public sealed class SetLayerVisitor : PreorderDxfEntityVisitor
    {
        private readonly DxfLayer _layer;

        public SetLayerVisitor(DxfLayer layer)
        {
            _layer = layer;
        }

        protected override void VisitEntity(DxfEntity entity)
        {
            entity.Layer = _layer;
        }
    }
    
    
    /// <summary>
    /// This visitor class sets the <see cref="Transparency"/> of every DXf
    /// entities it recursively visits. It inherits from <see cref="PreorderDxfEntityVisitor"/>.
    /// </summary>
    public sealed class SetTransparencyVisitor : PreorderDxfEntityVisitor
    {
        private readonly Transparency _transparency;

        public SetTransparencyVisitor(Transparency transparency)
        {
            _transparency = transparency;
        }

        public SetTransparencyVisitor(byte alpha) : this(Transparency.Create(alpha))
        {
        }

        protected override void VisitEntity(DxfEntity entity)
        {
            entity.Transparency = _transparency;
        }
    }
    

    
    /// <summary>
    /// This visitor class sets both the layer and the <see cref="Transparency"/> of every DXf
    /// entities it recursively visits. It inherits from <see cref="PreorderDxfEntityVisitor"/>.
    /// </summary>
    public class SetLayerAndTransparencyVisitor : PreorderDxfEntityVisitor
    {
        private readonly DxfLayer _layer;
        private readonly Transparency _transparency;

        /// <summary>
        /// Private so every public constructor also sets the transparency.
        /// </summary>
        private SetLayerAndTransparencyVisitor(DxfLayer layer)
        {
            _layer = layer;
        }

        public SetLayerAndTransparencyVisitor(DxfLayer layer, Transparency transparency) : this(layer)
        {
            _transparency = transparency;
        }

        /// <summary>
        /// Converts the alpha byte with Transparency.Create before storing it.
        /// </summary>
        public SetLayerAndTransparencyVisitor(DxfLayer layer, byte alpha) : this(layer, Transparency.Create(alpha))
        {
        }

        protected override void VisitEntity(DxfEntity entity)
        {
            entity.Layer = _layer;
            entity.Transparency = _transparency;
        }
    }
}
