/*
 * Validates a wireframe element source as a whole.
 */
namespace Welnevan.Wireframe
{
    public interface IWireframeResourceValidator
    {
        void Validate(IWireframeElementSource wireframeElements);
    }
}
