using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Kernel.dotnet
{
	public partial class HN_Localization : System.IDisposable
	{
		private unsafe HM_LanguageText* _pLanguageText;
		/// <summary>
		/// Recording state and records are static, so one recording covers every instance and
		/// context at once.
		/// </summary>
		private static bool _isRecording = false;
		private static List<CategoryRecord> _categoriesRecords = new List<CategoryRecord>();
		private Dictionary<int, string> _translations;
		private string _context;

		private language_type LanguageId;

		/// <summary>
		/// Loads language(s) for a given context
		/// </summary>
		/// <param name="setDeveloperIfNeeded">Automatically use the developer language in case the language for the context can not be loaded</param>
		/// <param name="context">The context which will be loaded</param>
		public HN_Localization(string context, eLanguageCode givenLanguage, bool setDeveloperIfNeeded)
		{
			this._context = context;
			this._translations = loadTranslations(context, givenLanguage, setDeveloperIfNeeded);
		}

		/// <summary>
		/// Like HNLocalization(string context, eLanguageCode givenLanguage, bool setDeveloperIfNeeded) with <paramref name="setDeveloperIfNeeded"/> = false.
		/// </summary>
		public HN_Localization(string context, eLanguageCode givenLanguage)
		{
			this._context = context;
			this._translations = loadTranslations(context, givenLanguage, false);
		}

		/// <summary>
		/// Like HNLocalization(string context, eLanguageCode givenLanguage, bool setDeveloperIfNeeded) with givenLanguage = eLanguageCode.NONE
		/// and setDeveloperIfNeeded = false
		/// </summary>
		public HN_Localization(string context)
		{
			this._context = context;
			this._translations = loadTranslations(context, eLanguageCode.NONE, false);
		}

		~HN_Localization()
		{
			this.Dispose(false);
		}

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				this.DisposeManaged();
				return;
			}
			this.ReleaseUnmanaged();
		}
		public void Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}
		private void DisposeManaged()
		{
		}
		private void ReleaseUnmanaged()
		{
		}
		/// <summary>
		/// Based on id search the corresponding string.
		/// </summary>
		/// <param name="id">given id</param>
		/// <returns>true if id is found, false, otherwise.</returns>
		public bool FindID(int id)
		{
			// Checks only the translations loaded at construction; nothing is reloaded here.
			return this._translations.ContainsKey(id);
		}

		/// <summary>
		/// Translates a given string into the developer language
		/// <para>
		/// Loads language in case it needs to. Failes if failed to enforce specified language.
		/// </para>
		/// </summary>
		public static string Translate(String context, int id, eLanguageCode forceLanguage, string defaultString, params object[] args)
		{
			// Loads the context's translations on every call instead of reusing an instance's
			// table.
			Dictionary<int, string> translations = loadTranslations(context, forceLanguage, false);
			return translateId(translations, context, id, defaultString, args);
		}

		/// <summary>
		/// Translates a given string into the developer language
		/// <para>
		/// Will fail if called withouth preceeding load since no language has been set.
		/// </para>
		/// </summary>
		public static string Translate(String context, int id, string defaultString, params object[] args)
		{
			Dictionary<int, string> translations = loadTranslations(context, eLanguageCode.NONE, false);
			return translateId(translations, context, id, defaultString, args);
		}

		/// <summary>
		/// Translates a given string into the developer language
		/// <para>
		/// This Method uses the language currently loaded by the current instance of the class.
		/// </para>
		/// </summary>
		public string Translate(int id, string defaultString, params object[] args)
		{
			return translateId(_translations, _context, id, defaultString, args);
		}

		/// <summary>
		/// The text with the id in the loaded language; empty when the context has none.
		/// </summary>
		public string Translate(int id)
		{
			return translateId(_translations, _context, id, string.Empty);
		}

		/// <summary>
		/// Searches the id corresponding to a string. 
		/// <para>
		/// Only returns an id in case the given context contains this string.
		/// </para>
		/// </summary>
		public static int SearchID(String context, string translate, eLanguageCode originLanguage)
		{
			Dictionary<int, string> translations = loadTranslations(context, originLanguage, false);
			return searchId(translations, translate);
		}
		/// <summary>
		/// Searches the id corresponding to a string.
		/// <para>
		/// Only returns an id in case the this instance of localization contains this string.
		/// </para>
		/// </summary>
		public int SearchID(string translate)
		{
			return searchId(_translations, translate);
		}


		/// <summary>
		/// Starts a new recording and cleans up previously recorded records.
		/// </summary>
		public static void Record()
		{
			// Recording is off while records are cleaned, so no translation lands in them midway.
			// Records are emptied but stay in the list, so their categories carry over.
			_isRecording = false;
			cleanupRecords(false);
			_isRecording = true;
		}

		/// <summary>
		/// Stops recording and returns the recording.
		/// </summary>
		public static List<CategoryRecord> Extract()
		{
			_isRecording = false;
			// Returns the live list, not a copy: a later Record() cleans the same objects the
			// caller holds.
			return _categoriesRecords;
		}

		/// <summary>
		/// Translates a passed id with a given context into an other language or into the developer language
		/// 
		/// <para>
		/// You can additionally (if you use the correct placeholders) include multiple additional inputs
		/// </para>
		/// </summary>
		/// <param name="translations">Potential Translations</param>
		private static string translateId(Dictionary<int, string> translations, String context, int id, string defaultString, params object[] args)
		{
			// The default string is used only when the id is absent. Example: absent id 7 with
			// "Layer {0}" and argument 3 gives "Layer 3".
			string s = defaultString;
			if (translations.ContainsKey(id))
			{
				s = translations[id];
				if (_isRecording)
				{
					CategoryRecord categoryRecord = getCategoryRecordByCategoryName(context);
					categoryRecord.AddOccurrence(id, defaultString);
				}
			}
			else if (_isRecording){
				CategoryRecord categoryRecord = getCategoryRecordByCategoryName(context);
				categoryRecord.AddRecord(id, "<???>");
				categoryRecord.AddOccurrence(id, "__<???>");
			}
			// Translated and default strings both go through String.Format, so a stray brace or a
			// placeholder index past args throws FormatException.
			return String.Format(s, args);
		}

		/// <summary>
		/// Searches an id based on a string in a given localization. Results in -1 if there is no match based on the given word.
		/// </summary>
		private static int searchId(Dictionary<int, string> translations, string translate)
		{
			// Matching is exact and case-sensitive. With duplicate texts the first key in
			// dictionary enumeration order wins, and that order is not defined.
			foreach (KeyValuePair<int, string> keyValuePair in translations)
			{
				if (keyValuePair.Value != translate)
				continue;
				return keyValuePair.Key;
			}
			// This cannot be told apart from a real id of -1.
			return -1;
		}

		/// <summary>
		/// Returns a category given its name out of all recordings
		/// </summary>
		private static CategoryRecord getCategoryRecordByCategoryName(string categoryName) {
			// Names are compared case-sensitively and the first match wins; a record with a null
			// name throws here.
			foreach (CategoryRecord categoryRecord in _categoriesRecords)
			{
				if (categoryRecord.CategoryName.Equals(categoryName))
					return categoryRecord;
			}
			// Callers get null when no record for the category exists yet.
			return null;
		}

		/// <summary>
		/// Starts Recording the occurences for a localization.
		/// </summary>
		private static void startRecording()
		{
			_isRecording = true;
		}
		/// <summary>
		/// Stops recording the occurences for a localization
		/// </summary>
		private static void stopRecording() {
			_isRecording = false;
		}

		/// <summary>
		/// Cleans up the recordings.
		/// </summary>
		/// <param name="hardCleanup">If set true this also deletes the records</param>
		private static void cleanupRecords(bool hardCleanup) {
			if (_categoriesRecords != null) {
				foreach (CategoryRecord categoryRecord in _categoriesRecords) {
					categoryRecord.Clean();
				}
				if (hardCleanup) {
					(_categoriesRecords as IDisposable)?.Dispose();
				}
			}
		}
	}
}
