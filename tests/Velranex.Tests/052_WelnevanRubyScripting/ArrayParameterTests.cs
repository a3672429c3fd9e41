using IronRuby.Builtins;
using Xunit;

namespace Velranex.Tests.RubyScriptingTests
{
    public class ArrayParameterTests
    {
        /// <summary>
        /// A script reaches an array parameter as a Ruby array holding its elements.
        /// </summary>
        [Fact]
        public void AnArrayParameterValueBecomesAScriptArrayOfItsElements()
        {
            var widths = new global::Welnevan.RubyScripting.ParameterManagement.ParameterDefinition(
                "widths", global::Welnevan.RubyScripting.Typing.BuiltinTypes.Numeric, 1, "", "", "", null);

            var script = (RubyArray)widths.ConvertToScriptObject(new object[] { 1.0, 2.5 });

            Assert.Equal(new object[] { 1.0, 2.5 }, script);
        }

        /// <summary>
        /// Equal array values hash alike, nested arrays by their elements; a null element hashes as nothing.
        /// </summary>
        [Fact]
        public void EqualArrayValuesHaveEqualHashes()
        {
            var grid = new global::Welnevan.RubyScripting.ParameterManagement.ParameterDefinition(
                "grid", global::Welnevan.RubyScripting.Typing.BuiltinTypes.Numeric, 2, "", "", "", null);
            var names = new global::Welnevan.RubyScripting.ParameterManagement.ParameterDefinition(
                "names", global::Welnevan.RubyScripting.Typing.BuiltinTypes.Text, 1, "", "", "", null);
            object[] a = { new object[] { 1.0, 2.0 } }, b = { new object[] { 1.0, 2.0 } };

            Assert.True(grid.ValuesEqual(a, b));
            Assert.Equal(grid.GetHashCode(a), grid.GetHashCode(b));
            Assert.Equal(names.GetHashCode(new object[] { null, "x" }), names.GetHashCode(new object[] { null, "x" }));
        }
    }
}
