/*
 * Two preprocessors transform script source: the default one returns it unchanged, while the
 * lower-case one strips spaces before parentheses and restores the exact casing of known method
 * names.
 */
using System.Linq;
using Welnevan.RubyScripting.Metadata;
using System.Text;
using System;
using System.Text.RegularExpressions;

namespace Welnevan.RubyScripting
{
	public class DefaultPreprocessor : IPreprocessor
	{
		public static readonly DefaultPreprocessor Instance = new DefaultPreprocessor();
		
		public virtual string Preprocess(string originalCode, params ScriptInterfaceMetadata[] commands) {
			return originalCode;
		}
	}
	
	public class LowerCasePreprocessor : IPreprocessor
	{
		public static readonly LowerCasePreprocessor Instance = new LowerCasePreprocessor();
		
		public virtual string Preprocess(string originalCode, params ScriptInterfaceMetadata[] commands) {
			// The lookahead requires an even number of double quotes after the parenthesis, so
			// only parentheses outside string literals lose their preceding whitespace.
			StringBuilder sb = new StringBuilder(Regex.Replace(originalCode, @"\s*\((?=([^""]*""[^""]*"")*[^""]*$)", "(" /*removes input space bevor bracket*/));
			// Longest names go first so that a shorter name inside a longer one cannot rewrite
			// part of it; for example, GET would otherwise spoil GETXY.
			foreach (var meth in commands.SelectMany(cmd => cmd.Methods).OrderByDescending(m => m.RubyName.Length)) {
				sb.Replace(meth.RubyName.ToUpperInvariant(), meth.RubyName);
			}
			return sb.ToString();
		}
	}
}
