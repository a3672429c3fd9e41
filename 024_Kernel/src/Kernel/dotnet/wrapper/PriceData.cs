/*
 * Pairs an article code with a date parsed once in the constructor; both stay read-only
 * afterwards.
 */
using System;
using System.Globalization;

namespace Kernel.dotnet.wrapper
{
	[ContextClass(TranslateID = 986, DefaultLabel = "Price data")]
	public class PriceData
	{
		private string _article;
		private DateTime _date;

		[ContextProperty(TranslateID = 987, DefaultLabel = "Date")]
		public DateTime Date
		{
			get { return _date; }
		}

		[ContextProperty(TranslateID = 988, DefaultLabel = "Article")]
		public string Article
		{
			get { return _article; }
		}

		public PriceData(string article, string date)
		{
			this._article = article;

			// Requires a two-digit day, a two-digit month and a four-digit year separated by
			// slashes. A one-digit day throws FormatException and null throws
			// ArgumentNullException, so no object is built with an unparsed date.
			DateTime dateTime = DateTime.ParseExact(date, "dd/MM/yyyy", CultureInfo.InvariantCulture);
			this._date = dateTime;

		}
	}
}
