using Kernel.dotnet.Framework;
using Kernel.dotnet.MBC;
using System;
using System.Collections.Generic;

namespace Kernel.dotnet
{
  /// <summary>
  /// This record contains the translation from the TranslateTxt and according statistic information
  /// </summary>
  public class TranslationRecord
  {
    ///<summary>the amount of occurrences of the object having this translation</summary>
    private int _occurrences;

    ///<summary>the translation from TranslateTxt</summary>
    private string _translateTxtTranslation;

    public int Occurrences
    {
      get { return _occurrences; }
    }

    public string TranslateTxtTranslation
    {
      get { return _translateTxtTranslation; }
    }

    ///<summary>
    ///the fallback translations that differ from the translation from TranslateTxt.
    ///This allows to see which fallback cases occurred which again makes debugging easier
    ///</summary>
    public List<string> TranslationDiffs { get { return _translationDiffs; } }
    private List<string> _translationDiffs = new List<string>();

    public TranslationRecord(string translateTxtTranslation)
    {
      this._translateTxtTranslation = translateTxtTranslation;
      this._occurrences = 0;
    }

    /// <summary>
    /// Only fallbacks that differ from "__" plus the translation are recorded; for example,
    /// "__Door" with a translation of "Door" is not recorded.
    /// </summary>
    public void IncrementOccurrenceCount(string fallbackTranslation)
    {
      if (!fallbackTranslation.Equals(("__" + _translateTxtTranslation)))
      {
        _translationDiffs.Add(fallbackTranslation);
      }
      // The count goes up for every call, whether or not a difference was recorded.
      _occurrences = _occurrences + 1;
    }

    /// <summary>
    /// Resets the statistics but keeps the translation itself.
    /// </summary>
    public void Clean()
    {
      _occurrences = 0;
      _translationDiffs.Clear();
    }
  }
}
