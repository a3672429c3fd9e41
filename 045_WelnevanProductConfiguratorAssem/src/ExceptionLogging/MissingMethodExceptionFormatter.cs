using System;
using System.Text.RegularExpressions;

namespace Welnevan.ProductConfigurator.Assembling.ExceptionLogging
{
    public class MissingMethodExceptionFormatter : ExceptionMessageFormatter
    {
        /// <summary>
        /// The pattern is greedy and "." skips newlines, so it matches from the first backtick to
        /// the last apostrophe on that line.
        /// </summary>
        private readonly string _searchText = "`(.*)'";

        public override string GetMessage(System.Exception exception)
        {
            string original = (exception as MissingMethodException).Message;

            if (Regex.IsMatch(original, _searchText))
            {
                string memberName = Regex.Match(original, _searchText).Value;
                // Removes the backtick and apostrophe: "`Foo.Bar'" becomes "Foo.Bar". A message
                // with no match is returned unchanged.
                memberName = memberName.Substring(1, memberName.Length - 2);
                return "Missing method: " + memberName + Environment.NewLine;
            }
            else
                return original + Environment.NewLine;
        }
    }
}
