

/*
 * Builds a PresentationListener that combines a local adapter for the renderer with the default
 * command factory.
 */
namespace Welnevan.VisualModeler3.Presentation
{
  internal class LocalPresentationListener : PresentationListener
  {
    public LocalPresentationListener(IRenderer renderer)
      : base(new LocalPresentationAdapter(renderer), new DefaultPresentationCommandFactory())
    {
    }
  }
}
