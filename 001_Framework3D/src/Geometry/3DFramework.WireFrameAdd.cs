/*
 * Groups part of a wireframe under an integer ID, exposing its model as a HydroWireframeModel and
 * drawing the ID from that model when constructed with one.
 */
namespace Framework3D.Geometry {
    using Welnevan.Serialization.Attributes;
    using Welnevan.Wireframe;
    
    public class HydroWireframeConstructionGroup : WireframeGroup {
        [Ref]
        public HydroWireframeModel Wireframe {
            get {
                // The as-cast returns null if the stored model is another WireframeModel type,
                // which the second constructor accepts.
                return mWireframe as HydroWireframeModel;
            }
            set {
                mWireframe = value;
            }
        }
        
        public HydroWireframeConstructionGroup() {
        }
        
        public HydroWireframeConstructionGroup(WireframeModel wireframe) {
            // The model must be set first, because the next line reads its GroupIdProvider; a null
            // argument fails there.
            mWireframe = wireframe;
            IntID = mWireframe.GroupIdProvider.NewId();
        }
    }
}
