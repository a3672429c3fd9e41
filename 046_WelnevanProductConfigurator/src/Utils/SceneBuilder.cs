/*
 * Builds up a scene's transform state and its dimension annotations from script commands.
 * SceneBuilderBase pushes one matrix per translate, rotate, scale or transform command onto a
 * TransformStack3D. Del pops matrices and DelAll clears the stack. Dimension maps its two points
 * through the current product matrix and then asks the optional factory to create the annotation.
 * SceneBuilderInterfaceBase exposes these operations as script methods and converts script values
 * to numbers (null becomes 0). It also picks among argument forms, while subclasses supply the
 * Builder it forwards to.
 */
using System;
using System.Collections.Generic;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.RubyScripting;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Utils;
using Welnevan.RubyScripting.Attributes;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using Welnevan.ProductModeling;

namespace Welnevan.ProductConfigurator.Utils
{

	public class SceneBuilderBase
  {
    public const string DimensionString = "Dimension";
    /// <summary>
    /// Every transform command pushes exactly one matrix here; CurrentTransform reads the stack's
    /// current product.
    /// </summary>
    protected TransformStack3D TransformStack { get; }
    protected IDimensionFactory DimensionFactory { get; }

    /// <summary>
    /// Filled only by Dimension, and only when a factory exists.
    /// </summary>
    private readonly List<IDimension> _dimensions = new List<IDimension>();

    public Matrix4x4 CurrentTransform
    {
      get { return TransformStack.CurrentProduct; }
    }

    public IEnumerable<IDimension> Dimensions
    {
      get { return _dimensions; }
    }

    public int DimensionCount
    {
      get { return _dimensions.Count; }
    }

    public DimensionUnits DimensionDisplayUnit { get; set; }
    public DimensionUnits DimensionWorldCoordUnit { get; set; }
    public Vect4F DimensionColor { get; set; }

    /// <summary>
    /// A null factory silently disables dimension creation. The color starts as black until a
    /// script sets it.
    /// </summary>
    public SceneBuilderBase(TransformStack3D transformStack, IDimensionFactory dimensionFactory = null)
    {
      TransformStack = transformStack;
      DimensionFactory = dimensionFactory;
      DimensionColor = Vect4F.Black;
    }

    public SceneBuilderBase(IDimensionFactory dimensionFactory = null)
      : this(new TransformStack3D(), dimensionFactory)
    {
    }

    public void Add(double x, double y, double z)
    {
      TransformStack.Push(Matrix4x4.CreateTranslation(x, y, z));
    }

    public void Rotx(double angle)
    {
      // Script angles are in degrees and are converted to radians before the rotation matrix is
      // built.
      angle = BaseMath.Deg2Rad(angle);
      TransformStack.Push(Matrix4x4.CreateRotationX(angle));
    }

    public void Roty(double angle)
    {
      angle = BaseMath.Deg2Rad(angle);
      TransformStack.Push(Matrix4x4.CreateRotationY(angle));
    }

    public void Rotz(double angle)
    {
      angle = BaseMath.Deg2Rad(angle);
      TransformStack.Push(Matrix4x4.CreateRotationZ(angle));
    }

    public void Mul(double x, double y, double z)
    {
      TransformStack.Push(Matrix4x4.CreateScale(x, y, z));
    }

    public void Transform(Matrix4x4 m)
    {
      TransformStack.Push(m);
    }

    /// <summary>
    /// entfernen von Transformationsbefehlen
    /// </summary>
    /// <param name="n">Anzahl der letzten Transformationen</param>
    public void Del(int n = 1)
    {
      // Pops one pushed matrix per iteration; n of zero or less pops nothing.
      for (int i = 0; i < n; i++)
      {
        TransformStack.PopSilent();
      }
    }

    public void DelAll()
    {
      TransformStack.Clear();
    }

    public void Dimension(Vect3 start, Vect3 end, NamedParameterIndex paramIndex, string description = null)
    {
      if (DimensionFactory != null)
      {
        var t = CurrentTransform; // local variable to not use ref on property
        // The points are transformed in place when the call is made, so transforms pushed or
        // popped later do not move an already created dimension.
        Matrix4x4.HomogeneTransform(ref start, ref t);
        Matrix4x4.HomogeneTransform(ref end, ref t);

        // The builder itself is handed to the factory together with the world-space points.
        var d = DimensionFactory.CreateDimension(
          (Vect3F)start,
          (Vect3F)end,
          paramIndex,
          description,
          this);

        _dimensions.Add(d);
      }
    }
  }

  public abstract class SceneBuilderInterfaceBase
  {
    private readonly IObjectContext _objectProvider;

    protected SceneBuilderInterfaceBase()
    {
      // The library is captured at construction, so an execution context must be current when a
      // subclass is created.
      _objectProvider = ExecutionContext.Current.ScriptInterpreter.Library;
    }

    protected abstract SceneBuilderBase Builder { get; }

    #region commands

    /// <summary>
    /// verschieben, skalieren, rotieren
    /// </summary>
    [ScriptMethod]
    public void addx(object x)
    {
      // The offset goes through F, so it passes through single precision before it is widened to
      // double, unlike add, which uses D.
      Builder.Add(F(x), 0, 0);
    }

    [ScriptMethod]
    public void addy(object y)
    {
      Builder.Add(0, F(y), 0);
    }

    [ScriptMethod]
    public void addz(object z)
    {
      Builder.Add(0, 0, F(z));
    }

    [ScriptMethod]
    public void add(object x, object y = null, object z = null)
    {
      // Omitted y or z arguments become 0, so add(5) translates along x only.
      Builder.Add(D(x), D(y), D(z));
    }

    [ScriptMethod]
    public void rotx(object angle)
    {
      Builder.Rotx(D(angle));
    }

    [ScriptMethod]
    public void roty(object angle)
    {
      Builder.Roty(D(angle));
    }

    [ScriptMethod]
    public void rotz(object angle)
    {
      Builder.Rotz(D(angle));
    }

    [ScriptMethod]
    public void mulx(object x)
    {
      // The other axes get 1, so they stay unscaled.
      Builder.Mul(D(x), 1, 1);
    }

    [ScriptMethod]
    public void muly(object y)
    {
      Builder.Mul(1, D(y), 1);
    }

    [ScriptMethod]
    public void mulz(object z)
    {
      Builder.Mul(1, 1, D(z));
    }

    [ScriptMethod]
    public void mul(object x, object y = null, object z = null)
    {
      // A single argument scales uniformly on all three axes. Once y is given, a missing z keeps
      // a scale of 1.
      if (y == null)
      {
        // Examples: mul(2) scales by (2,2,2), mul(2,3) by (2,3,1), and mul(2,3,4) by (2,3,4).
        Builder.Mul(D(x), D(x), D(x));
        return;
      }
      Builder.Mul(D(x), D(y), z == null ? 1 : D(z));
    }

    [ScriptMethod]
    public void transform(object m)
    {
      // The argument must provide 16 numbers in the order ParseMatrix4x4 reads them.
      Builder.Transform(RubyHelpers.ParseMatrix4x4(m));
    }

    [ScriptMethod]
    public void delall()
    {
      Builder.DelAll();
    }

    [ScriptMethod]
    public void del(object n = null)
    {
      if (n == null)
      {
        Builder.Del(1);
        return;
      }
      // For example, del(3) pops the last three pushed transforms.
      Builder.Del(IntegerType.ToInt32(n));
    }

    [ScriptMethod]
    public void dimension_display_unit(object value)
    {
      Builder.DimensionDisplayUnit = ParseDimensionUnits(value);
    }
    
    [ScriptMethod]
    public void dimension_world_unit(object value)
    {
      Builder.DimensionWorldCoordUnit = ParseDimensionUnits(value);
    }

    [ScriptMethod]
    public void dimension_color(object value)
    {
      var arr = RubyHelpers.TryGetRubyArray(value);
      
      // Four elements are read as RGBA; otherwise the first three are read as RGB with an alpha of
      // 1.
      if(arr.Count == 4) 
        Builder.DimensionColor = (Vect4F)RubyHelpers.ParseVect4(arr);
      else
        Builder.DimensionColor = new Vect4F((Vect3F)RubyHelpers.ParseVect3(arr), 1.0f);
    }

    [ScriptMethod]
    public void dimension(params object[] args)
    {
      ScriptParameterReference paramRef = null;
      Vect3 start, end;
      string description = null;

      RubyArray arr;
      // arr stays null when the first argument is not convertible, which routes to the path or
      // vertex-list branch.
      ArrayType.TryConvertToRubyArray(args[0], out arr);

      // If the first argument is not an array or its first element is itself an array, the call is
      // dimension([p1, p2, ...] or path, param, desc); otherwise it is dimension(p1, p2, param, desc).
      if (arr == null || arr[0] is RubyArray)
      {
        var verts = RubyHelpers.ExtractVertexArrayFromRubyArrayOrPath(args[0], _objectProvider);
        // Only the first two vertices are used. Example: [[0,0],[5,0],[9,9]] gives start (0,0,0)
        // and end (5,0,0).
        start = verts[0];
        end = verts[1];

        if (args.Length > 1)
        {
          // A non-reference argument leaves paramRef null, which the check below rejects.
          paramRef = args[1] as ScriptParameterReference;
        }
        if (args.Length > 2)
        {
          description = ScriptUtils.TryGetString(args[2]);
        }
      }
      else
      {
        // Point form: each point is its own array or parameter reference, so the parameter and
        // description shift one position to the right.
        start = RubyHelpers.ParseVect3(args[0]);
        end = RubyHelpers.ParseVect3(args[1]);
        if (args.Length > 2)
        {
          paramRef = args[2] as ScriptParameterReference;
        }
        if (args.Length > 3)
        {
          description = ScriptUtils.TryGetString(args[3]);
        }
      }

      // argument count :[[vects], paramRef, description]
      if (args.Length < 2 || args.Length > 4)
      {
        throw new ArgumentException("Invalid args for 'dimension' command : [[point], [point]], parameter, description");
      }

      if (paramRef == null)
      {
        throw new ArgumentException("Invalid argument for 'dimension' command: invalid parameter reference !");
      }

			// Only the named index of the framework-side reference is passed to the builder.
			Builder.Dimension(start, end, paramRef.__FrameworkParameterReference.NamedIndex, description);
    }
    #endregion

    private static DimensionUnits ParseDimensionUnits(object value)
    {
      // The value is lowercased before Enum.Parse, which compares case-sensitively. Unit member
      // names must therefore match in lowercase, and other text makes Enum.Parse throw.
      string valString = ScriptUtils.TryGetString(value).ToLower();
      return (DimensionUnits)Enum.Parse(typeof(DimensionUnits), valString);
    }


    protected static float F(object x)
    {
      // Returning 0 for null lets omitted optional script arguments mean no offset.
      if (x == null)
        return 0f;
      return x.ToSingle();
    }

    protected static double D(object x)
    {
      if (x == null)
        return 0d;
      return x.ToDouble();
    }

  }
}
