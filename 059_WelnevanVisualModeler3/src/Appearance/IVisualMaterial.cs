using Welnevan.H3D;

namespace Welnevan.VisualModeler3.Appearance
{
    /// <summary>
    /// A material given to a node: a material value or a reference to one, saved with the node in
    /// H3D files. Any two materials conflict as modifiers, so a material reference has one material
    /// parent.
    /// </summary>
    public interface IVisualMaterial : IAppearanceModifier, IH3DSerializable
    {
    }
}
