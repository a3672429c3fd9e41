/*
 * Extends ICamera with rotate and pan between two mouse positions and zoom by an integer delta,
 * and supports duplication.
 */
using Welnevan.ProductModeling;
using Welnevan.MathF.LinearAlgebra;

namespace Welnevan.VisualModeler3.Presentation
{
  public interface IUserCamera : ICamera,IDuplicatable
  {
    void Rotate(Vect2F fromMouse, Vect2F toMouse);
    void Pan(Vect2F fromMouse, Vect2F toMouse);
    void Zoom(int delta);
  }
}
