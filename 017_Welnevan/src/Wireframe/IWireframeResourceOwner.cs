/*
 * Owns a settable WireframeResourceCollection.
 */
namespace Welnevan.Wireframe
{
    public interface IWireframeResourceOwner
    {
        WireframeResourceCollection WireframeResourceCollection { get; set; }
    }
}
