using System;

using Autodesk.Revit.DB;

namespace LANRORIX.RevitTools
{
  /// <summary>
  /// A tolerance class holding values for calculations involving close coordinates.
  /// </summary>
  public class Tolerance
  {
    /// <summary>
    /// One shared instance that Interval reads, so changing its Epsilon affects every comparison
    /// that uses Global.
    /// </summary>
    public static Tolerance Global = new Tolerance();

    /// <summary>
    /// The epsilon value represents the precision of a double.
    /// <para type="element">
    /// For example, if the values of a pair of numbers only differ by 
    /// an epsilon value then the values are equal.
    /// </para>
    /// 
    /// </summary>
    public double Epsilon
    {
      get
      {
        return m_epsilon;
      }
      set
      {
        m_epsilon = value;
      }
    }
     
     /// <summary>
     /// The default is 1e-8, in whatever units the compared values use.
     /// </summary>
     private double m_epsilon = 0.00000001;

    /// <summary>
    /// Default Constructor
    /// </summary>
    public Tolerance()
    {
    }

    /// <summary>
    /// Determines if two double values are within a tolerance of each other.
    /// </summary>
    /// <param name="value1">
    /// primary value
    /// </param>
    /// <param name="value2">
    /// comparison value
    /// </param>
    /// <returns>
    /// True if the double values are within the tolerance, false if not.
    /// </returns>
    public bool IsAlmostEqual(double value1, double value2)
    {
      // The check is strict: values exactly one epsilon apart count as not equal.
      return Math.Abs(value1 - value2) < m_epsilon;
    }
  }
}
