/*
 * Entity owner that also carries an integer ID and can pre-size its face list.
 */
namespace Welnevan.ImportExport.Sketchup
{
  public class SketchupComponentDefinition : SketchupEntityOwner
  {
    public int ID { get; }

    public SketchupComponentDefinition(int id)
    {
      ID = id;
    }

    public SketchupComponentDefinition(int id, int expectedNumberOfFaces)
      : base(expectedNumberOfFaces)
    {
      ID = id;
    }
  }
}
