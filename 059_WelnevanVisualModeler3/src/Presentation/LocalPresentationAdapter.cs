/*
 * Connects a presentation listener to a renderer in the same process. Commit brackets and commands
 * go directly to the renderer's PresentationCommandAcceptor, while text measurement, the texture
 * cache and the canvas are taken from the renderer.
 */
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Presentation.UI;
using System.Threading.Tasks;


namespace Welnevan.VisualModeler3.Presentation
{
  public class LocalPresentationAdapter : IPresentationAdapter
  {
    private readonly IRenderer _renderer;

    public IRenderer Renderer => _renderer;
    public TextureCache TextureCache => _renderer.Device.TextureCache;

    public LocalPresentationAdapter(IRenderer renderer)
    {
      _renderer = renderer;
    }

    public void BeginCommit()
    {
      _renderer.PresentationCommandAcceptor.BeginCommit();
    }

    public Task BeginCommitAsync()
    {
      return _renderer.PresentationCommandAcceptor.BeginCommitAsync();
    }

    public void Execute(PresentationCommand command)
    {
      // The command dispatches itself, so the acceptor method that gets called depends on the
      // command's concrete type.
      command.Execute(_renderer.PresentationCommandAcceptor);
    }

    public void EndCommit()
    {
      _renderer.PresentationCommandAcceptor.EndCommit();
    }

    public Task EndCommitAsync()
    {
      return _renderer.PresentationCommandAcceptor.EndCommitAsync();
    }

    public Vect2F MeasureString(string text, string fontId)
    {
      return _renderer.MeasureString(text, fontId);
    }

    /// <summary>
    /// The renderer is returned as the canvas, which compiles only because IRenderer converts to
    /// ICameraCanvas.
    /// </summary>
    public ICameraCanvas Canvas => Renderer;
  }
}
