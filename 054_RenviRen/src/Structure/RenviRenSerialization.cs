using Welnevan.ParametricBlocks;
using Welnevan.Serialization;
using Welnevan.Wireframe;

namespace RenviRen.Structure
{
    /// <summary>
    /// Registers the structure's components with a serialization profile, and makes the contexts
    /// that save a structure.
    /// </summary>
    public static class RenviRenSerialization
    {
        /// <summary>
        /// Pass false when this runs inside a larger init, so that only the outermost call extends
        /// the simplified type map.
        /// </summary>
        public static void Init(SerializationProfile profile, bool thisCallIsRootInit = true)
        {
            SerializationProfile.EnsureComponentRegistered<Structure>();
            SerializationProfile.EnsureComponentRegistered<BuildingBlock>();
            SerializationProfile.EnsureComponentRegistered<WireframeModel>();

            if (thisCallIsRootInit)
                profile.ExtendSimplifyedTypeMap();
        }

        public static void Init(SerializationContext ctx)
        {
            Init(ctx.Profile);
        }

        public static SerializationContext CreateSerializationContext()
        {
            var ctx = new SerializationContext();
            Init(ctx);
            return ctx;
        }
    }
}
