/*
 * Exposes an item's product definition name and product instance name.
 */
namespace Welnevan.VisualModeler3.SceneGraph.Utils
{
  public interface IProductData
  {
    string ProductDefinitionName { get; }
    string ProductInstanceName { get; }
  }
}
