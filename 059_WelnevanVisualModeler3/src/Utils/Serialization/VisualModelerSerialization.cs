using Welnevan.Serialization;
using Welnevan.VisualModeler3.Appearance;

namespace Welnevan.VisualModeler3.Utils.Serialization
{
    /// <summary>
    /// Makes the visual modeler's serializable types, such as its materials, known to a
    /// serialization profile.
    /// </summary>
    public static class VisualModelerSerialization
    {
        /// <summary>
        /// Pass false for thisCallIsRootInit when this is called as part of another initialisation,
        /// so the simplified type map is extended only once, by the outermost call.
        /// </summary>
        public static void Init(SerializationProfile profile, bool thisCallIsRootInit = true)
        {
            SerializationProfile.EnsureComponentRegistered<VisualMaterial>();

            if (thisCallIsRootInit)
            {
                profile.ExtendSimplifyedTypeMap();
            }
        }
    }
}
