/*
 * Managed collection of profile definitions that writes itself as a Profiles XML element and reads
 * Profile elements back, passing each entry to the serialization context.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductModeling.LegacyCMF;
using Welnevan.ProductConfigurator.Configuration;
using Welnevan.ProductConfigurator.Utils;
using Welnevan.RubyScripting;
using Welnevan.RubyScripting.Utils;
using IronRuby.Builtins;
using Welnevan.MathF.Extrusion;

namespace Welnevan.ProductConfigurator.CommonTypes
{
	[Managed("XmlProfileDefinitionCollection")]
	[EnableStaticProxyGeneration]
	public class XmlProfileDefinitionCollection : ManagedCollection<XmlProfileDefinition>
	{

		protected override XElement Serialize(ManagedSerializationContext ctx, string name, params object[] args)
		{
			// Each definition is serialized by the context with a null name, and the results
			// become children of one Profiles element.
			var elementXml = new XElement("Profiles", this.Select(t => ctx.Serialize(t, null)));
			return elementXml;
		}

		protected override void Deserialize(XElement xml, ManagedDeserializationContext ctx, params object[] args)
		{
			// Profile elements are collected at any depth below the given element and appended to
			// whatever the collection already holds.
			base.AddRange(ctx.DeserializeAll<XmlProfileDefinition>(xml.Descendants("Profile")));
		}
	}
}
