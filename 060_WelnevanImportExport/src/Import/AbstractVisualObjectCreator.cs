/*
 * Builds a scene-graph VisualObject from a file: callers use CreateVisualObject, which hands off
 * to the subclass's CreateVisualObjectImpl.
 */
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.ImportExport.Import
{
  public abstract class AbstractVisualObjectCreator
  {
    /// <summary>
    /// Set once by the constructor; subclasses read it when loading.
    /// </summary>
    protected string _filePath;
    protected AbstractVisualObjectCreator(string filePath) { _filePath = filePath; }
    protected abstract VisualObject CreateVisualObjectImpl();

    public VisualObject CreateVisualObject()
    {
      return CreateVisualObjectImpl();
    }
  }
}
