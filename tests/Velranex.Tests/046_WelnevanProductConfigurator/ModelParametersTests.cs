/*
 * Checks that saving a product's model parameters, layered over a set of defaults, writes both the
 * values that override a default and the parameters that the defaults lack.
 */
using System.Linq;
using System.Xml.Linq;
using Welnevan.ProductConfigurator.Configuration;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorTests
{
    public class ModelParametersTests
    {
        [Fact]
        public void AProductsOwnParameterThatTheDefaultsLackIsSaved()
        {
            // The third argument is the set that this one is layered over; the defaults pass null
            // for it.
            var defaults = new ModelParameters(null, XElement.Parse(
                @"<ProductSettings><ModelParameters><ModelParameter name=""Width"" value=""1000"" /></ModelParameters></ProductSettings>"), null);
            var product = new ModelParameters(null, XElement.Parse(
                @"<ProductSettings><ModelParameters><ModelParameter name=""Width"" value=""1200"" /><ModelParameter name=""Glazing"" value=""Triple"" /></ModelParameters></ProductSettings>"), defaults);

            var saved = new XElement("ProductSettings");
            product.Save(saved);

            // ToDictionary throws on a repeated name, so writing Width twice would also fail the
            // test.
            var values = saved.Descendants("ModelParameter").ToDictionary(e => (string)e.Attribute("name"), e => (string)e.Attribute("value"));
            Assert.Equal("1200", values["Width"]);
            Assert.Equal("Triple", values["Glazing"]);
        }
    }
}
