using Xunit;

namespace Velranex.Tests.RubyScriptingTests
{
    public class LowerCasePreprocessorTests
    {
        /// <summary>
        /// Upper-case script code gets every interface's method names back, also where a short
        /// name of one interface (wireframe "line") stands inside a longer one of another
        /// (drawing "setlinewidth2").
        /// </summary>
        [Fact]
        public void UpperCaseCodeGetsTheMethodNamesOfAllInterfaces()
        {
            var wireframe = new global::Welnevan.RubyScripting.Metadata.ScriptInterfaceMetadata(typeof(global::Welnevan.Wireframe.Scripting.WireframeScriptInterface));
            var drawing = new global::Welnevan.RubyScripting.Metadata.ScriptInterfaceMetadata(typeof(global::Welnevan.ProductConfigurator.Drawing.DrawingScriptInterface));

            string code = global::Welnevan.RubyScripting.LowerCasePreprocessor.Instance.Preprocess("LINE([0,0,0], [1,0,0])\nSETLINEWIDTH2(2)", wireframe, drawing);

            Assert.Equal("line([0,0,0], [1,0,0])\nsetlinewidth2(2)", code);
        }
    }
}
