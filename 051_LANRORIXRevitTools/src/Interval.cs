using System;

using Autodesk.Revit.DB;

namespace LANRORIX.RevitTools
{
  /// <summary>
  /// Class representing a 1D interval.
  /// </summary>
  public class Interval
  {
    // Members
    private double m_min;
    /// <summary>
    /// The constructor does not check that min is not greater than max; Length goes negative when
    /// it is.
    /// </summary>
    private double m_max;

    /// <summary>
    ///  A real number that represents the minimum value of the interval.
    /// </summary>
    public double Min
    {
      get{ return m_min;}
    }

    /// <summary>
    ///  A real number that represents the maximum value of the interval.
    /// </summary>
    public double Max
    {
      get { return m_max; }
    }

    /// <summary>
    /// The length of the interval
    /// </summary>
    public double Length
    {
      get { return m_max - m_min; }
    }

    /// <summary>
    /// Constructor for an interval given minimum and maximum range.
    /// </summary>
    /// <param name="min">
    /// The minimum interval value.
    /// </param>
    /// <param name="max">
    /// The maximum interval value.
    /// </param>
    public Interval(double min, double max)
    {
      m_min = min;
      m_max = max;
    }

    /// <summary>
    /// Determines if this interval intersects with another interval.
    /// </summary>
    /// <param name="other">
    /// Another interval
    /// </param>
    /// <returns>
    /// True if this interval intersects with another. Otherwise false.
    /// </returns>
    public bool Intersects(Interval other)
    {
      // Intervals that only touch, or overlap by less than epsilon, do not count as intersecting.
      // Example: [0,1] and [1,2] give false.
      return m_min < other.m_max - Tolerance.Global.Epsilon && other.m_min < m_max - Tolerance.Global.Epsilon;
    }

    /// <summary>
    /// Performs a comparison of two intervals and evaluates if left interval is less 
    /// than the right interval
    /// </summary>
    /// <param name="lhs"> A left interval</param>
    /// <param name="rhs"> A right interval</param>
    /// <returns></returns>
    public static bool operator <(Interval lhs, Interval rhs)
    {
      // Intervals that touch or overlap give false for both < and >, so neither operator is the
      // inverse of the other.
      return lhs.m_max < rhs.m_min - Tolerance.Global.Epsilon;
    }

    /// <summary>
    /// Performs a comparison of two intervals and evaluates if left interval is greater
    /// than the right interval
    /// </summary>
    /// <param name="lhs"> A left interval</param>
    /// <param name="rhs"> A right interval</param>
    /// <returns></returns>
    public static bool operator >(Interval lhs, Interval rhs)
    {
      return rhs.m_max < lhs.m_min - Tolerance.Global.Epsilon;
    }

    /// <summary>
    /// Using the minimum and maximum values of each interval
    /// a new interval is computed where the minimum value is the maximum
    /// of the lowest values, and where the maximum value is the minimum of the
    /// highest values.
    /// </summary>
    /// <param name="other">
    /// A secondary comparison interval.
    /// </param>
    /// <returns>
    /// A newly computed interval that represents the 
    /// intersection of both this and the other interval.
    /// </returns>
    public Interval IntersectWith(Interval other)
    {
      Interval resultInterval = null;

      if (Intersects(other))
      {
        // Reached only when Intersects holds, so the result always has a positive length;
        // otherwise null is returned.
        resultInterval = 
          new Interval(Math.Max(m_min, other.m_min), Math.Min(m_max, other.m_max));
      }

      return resultInterval;
    }

    /// <summary>
    /// Using the minimum and maximum values of each interval
    /// a new interval is computed where the minimum value is the minimum
    /// of the lowest values, and where the maximum value is the maximum of the
    /// highest values.
    /// </summary>
    /// <param name="other">
    /// A secondary comparison interval.
    /// </param>
    /// <returns>
    /// A newly computed interval that represents the union of this and the other interval.
    /// </returns>
    public Interval UnionWith(Interval other)
    {
       // We don't have to check if the intervals intersect
      Interval resultInterval =
          new Interval(Math.Min(m_min, other.m_min), Math.Max(m_max, other.m_max));

      return resultInterval;
    }

    /// <summary>
    /// Expand the min and max to include another intervals values.
    /// </summary>
    /// <param name="other">
    /// A secondary comparison interval.
    /// </param>
    public void Expand(Interval other)
    {
      // Changes this interval in place, unlike UnionWith, which returns a new one.
      m_min = Math.Min(m_min, other.m_min);
      m_max = Math.Max(m_max, other.m_max);
    }

    /// <summary>
    /// Expand the min and max to include another value.
    /// </summary>
    /// <param name="value">
    /// A secondary comparison value.
    /// </param>
    public void Expand(double value)
    {
      m_min = Math.Min(m_min, value);
      m_max = Math.Max(m_max, value);
    }
  }
}
