using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ProductConfigurator.VisualModel
{
    /// <summary>
    /// Kifele megjelenitett, "amorf" (azaz scriptbol befolyasolhato parameteru) objektum-reprezentaciovol rendelkezo terecske kezelo objektum.
    /// </summary>
    public class PrimitiveHandle
    {
        /// <summary>
        /// Null when created through Empty; code reading this field has to allow for that.
        /// </summary>
        internal VisualPrimitive _primitive;
        public PrimitiveHandle(VisualPrimitive primitive)
        {
            _primitive = primitive;
        }
        /// <summary>
        /// Returns a new instance on every access, so two Empty handles are never reference-equal.
        /// </summary>
        public static PrimitiveHandle Empty
        {
            get
            {
                return new PrimitiveHandle(null);
            }
        }
    }
}
