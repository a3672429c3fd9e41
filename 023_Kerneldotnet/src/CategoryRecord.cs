using System;
using System.Collections.Generic;

namespace Kernel.dotnet
{
  /// <summary>
  /// This record contains all translations of objects for the specified category
  /// </summary>
  public class CategoryRecord
  {
    private string _categoryName;

    public string CategoryName
    {
      get { return _categoryName; }
    }

    Dictionary<int, TranslationRecord> _translations = new Dictionary<int, TranslationRecord>();

    public Dictionary<int, TranslationRecord> Translations { get { return _translations; } }

    public CategoryRecord(string categoryName)
    {
      this._categoryName = categoryName;
    }

    /// <summary>
    /// Adds the record for the specified object that is represented by received ID.
    /// </summary>
    /// <param name="id">Object id.</param>
    /// <param name="translateTxtTranslation">Translation found in TranslateTxt.</param>
    public void AddRecord(int id, String translateTxtTranslation)
    {
      TranslationRecord translation = null;

      if (!this._translations.TryGetValue(id, out translation))
      {
        translation = new TranslationRecord(translateTxtTranslation);
        this._translations.Add(id, translation);
      }
    }

    /// <summary>
    /// AddRecord must have run for this id first, or the dictionary lookup throws
    /// KeyNotFoundException.
    /// </summary>
    public void AddOccurrence(int id, String fallbackTranslation)
    {
      this._translations[id].IncrementOccurrenceCount(fallbackTranslation);
    }
  
    /// <summary>
    /// Resets the counts of every record but keeps the ids and their translations.
    /// </summary>
    public void Clean()
    {
      foreach (KeyValuePair<int, TranslationRecord> pair in _translations)
      {
        pair.Value.Clean();
      }
    }
  }
}
