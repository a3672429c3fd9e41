/*
 * Exception carrying the name and SUResult of a failed SketchupAPI call, plus optional caller
 * info; Message is built from the name and result only.
 */
using System;

using static Welnevan.ImportExport.Sketchup.Slapi;

namespace Welnevan.ImportExport.Sketchup
{
  /// <summary>
  /// An exception that indicates that the SketchupAPI reported an error.
  /// </summary>
  public class SketchupApiException
      : Exception
  {
    public string ApiFunctionName { get; }
    public SUResult ApiFunctionResult { get; }
    /// <summary>
    /// Not part of Message, so handlers must read it directly to see the attached context.
    /// </summary>
    public object Info { get; }
    public SketchupApiException(string apiFunctionName, SUResult apiFunctionResult, object info = null)
    {
      ApiFunctionName = apiFunctionName;
      ApiFunctionResult = apiFunctionResult;
      Info = info;
    }

    public override string Message
    {
      get
      {
        // Overrides Message because the constructor passes no text to the base Exception.
        return string.Format("Sketchup API function {0}() failed with error {1}!", ApiFunctionName, ApiFunctionResult);
      }
    }
  }
}
