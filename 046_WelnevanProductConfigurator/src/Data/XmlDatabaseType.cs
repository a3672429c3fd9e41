/*
 * Describes the XML database as a user type for the scripting layer, mapping it to
 * ScriptXmlDatabase under the names given to the base descriptor. A shared Instance is provided.
 */
using Welnevan.ProductModeling;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.ParameterManagement;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.ProductConfigurator.Data
{
	public class XmlDatabaseType : UserTypeDescriptor
	{
		public static readonly XmlDatabaseType Instance = new XmlDatabaseType();

		public XmlDatabaseType() : base("xml database", "XmlDatabase", false, typeof(ScriptXmlDatabase), typeof(ScriptXmlDatabase))
		{
		}
	}
}
