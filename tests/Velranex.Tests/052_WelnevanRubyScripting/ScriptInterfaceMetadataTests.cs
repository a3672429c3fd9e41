/*
 * Checks that a class marked with the ImplicitScriptInterface attribute has its public methods
 * listed in the script interface metadata, although none of them carries a marking of its own.
 */
using System.Linq;
using Xunit;

namespace Velranex.Tests.RubyScriptingTests
{
    public class ScriptInterfaceMetadataTests
    {
        [global::Welnevan.RubyScripting.Attributes.ImplicitScriptInterface]
        public class GlazingTools
        {
            /// <summary>
            /// Deliberately left without any attribute, so the test sees a public method that only
            /// the class-level marking can expose.
            /// </summary>
            public double PaneArea(double width, double height) => width * height;
        }

        /// <summary>
        /// An implicit script interface hands scripts its public methods, marked or not.
        /// </summary>
        [Fact]
        public void AnImplicitInterfaceGivesScriptsItsUnmarkedPublicMethods()
        {
            var tools = new global::Welnevan.RubyScripting.Metadata.ScriptInterfaceMetadata(typeof(GlazingTools));

            Assert.Contains(tools.Methods, m => m.Name == "PaneArea");
        }
    }
}
