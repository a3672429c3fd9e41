/*
 * Displays a WireframeDimension as a Dimension primitive inside a new VisualObject created on each
 * call. The start and end points are transformed by the dimension's own transform and converted to
 * float vectors. The display and world units are cast to Dimension.Units by numeric value.
 */
using System;
using Welnevan.VisualModeler3.Utils;
using Welnevan.Wireframe.Scripting;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.SceneGraph;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.VisualModeler3.Appearance;
using PartCon = Welnevan.ProductConfigurator;

namespace RenviRen.Tools
{
  public class WireframeDimensionView : View3D
  {
    WireframeDimension WireframeDimension
    {
      get { return (WireframeDimension)ProjectElement; }
    }
    public WireframeDimensionView(WireframeDimension dim)
      : base(dim)
    {
    }

    public class Factory : IViewFactory
    {
      public ProjectElementView CreateView(ProjectElement element)
      {
        return new WireframeDimensionView((WireframeDimension)element);
      }
    }

    [Obsolete("Use ViewType64 instead!")]
    protected override ulong TypeULImpl
    {
      get { return RenviRenViewTypes.WireframeDimension; }
    }

    protected override VisualObject CreateOrFindObject()
    {
      VisualMaterial mat = Materials.Default;
      mat.DiffuseColor = new Vect3(0, 201.0 / 255.0, 0);
      mat.SpecularColor = new Vect3(1, 1, 1);
      mat.SpecularPower = 2;
      mat.EmissiveColor = new Vect3(0, 0, 0);
      mat.Alpha = 0;

      VisualObject vo = new VisualObject(false);

      // Both points go through the same transform, so the measured span is taken in the
      // transformed space.
      Dimension d = new Dimension((Vect3F)Vect3.Transform(WireframeDimension.Start, WireframeDimension.Transform),
                            (Vect3F)Vect3.Transform(WireframeDimension.End, WireframeDimension.Transform),
                            (Dimension.Units)WireframeDimension.DisplayUnit, (Dimension.Units)WireframeDimension.WorldCoordUnit);
      (d.Data)["Dimension"] = WireframeDimension;
      vo.Add(d);

      return vo;
    }
  }
}
