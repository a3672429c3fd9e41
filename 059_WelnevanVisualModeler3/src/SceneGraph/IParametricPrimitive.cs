/*
 * Exposes effective PrimitiveParameters and evaluates geometry against a
 * PrimitiveEvaluationContext.
 */
using Welnevan.VisualModeler3.Primitives;
namespace Welnevan.VisualModeler3.SceneGraph
{
  public interface IParametricPrimitive
  {
    PrimitiveParameters EffectiveParameters { get; }
    void EvaluateGeometry(PrimitiveEvaluationContext context);
  }
}
