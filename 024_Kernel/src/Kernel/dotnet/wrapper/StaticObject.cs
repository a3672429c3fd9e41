/*
 * Wraps a native statics object. It exposes the object's name and passes release on to its cached
 * drawing and beams.
 */
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
    [Kernel.dotnet.ContextClass(TranslateID = 106, DefaultLabel = "Static Object")]
    public partial class StaticObject : Kernel.dotnet.NativeStaticsObject
    {
        public unsafe StaticObject(H_StaticsObject* t) : base(t)
        {
        }

        #region Private fields

        private ImageDrawing _drawing = null;
        private List<StaticBeam> _beams = null;
        private List<StaticPanel> _panels = null;

        #endregion

        #region Public properties

        [Kernel.dotnet.ContextProperty(TranslateID = 52, DefaultLabel = "Name")]
        public unsafe string Name
        {
            get
            {
                // The name is read through the object's H_StaticItem* view and turned into a new
                // managed string on each read.
                return new string(Module1.sku(Module1.txe((H_StaticItem*)pointer)));
            }
        }

        #endregion

        #region Public methods

        public virtual void ReleaseComponents()
        {
            if (this._drawing != null) this._drawing.ReleaseComponents();
            // The drawing is released first, then each beam in list order. _panels is not visited.
            if (this._beams != null) this._beams.ForEach(beam => beam.ReleaseComponents());
        }

        #endregion
    }
}
