/*
 * Stores a location for a hot spot, exposed read-only; Copy builds a new hot spot at that same
 * location.
 */
using Welnevan.Math.LinearAlgebra;
namespace VisualDrawing {
  public class VisualHotSpot {
    private Vect2 mLocation;

    public Vect2 Location { get { return mLocation; } }

    public VisualHotSpot(Vect2 pPosition) { mLocation = pPosition; }

    public VisualHotSpot Copy() { return new VisualHotSpot(mLocation); }
  }
}
