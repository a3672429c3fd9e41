/*
 * Covers the conversion between extrusion shapes and the Ruby arrays that scripts use. A profile
 * is written as nested arrays of loop vertices, with each vertex given as four numbers. A Ruby
 * array of loops builds a ScriptProfile whose clone keeps the first loop as the contour and the
 * rest as holes.
 */
using IronRuby.Builtins;
using Welnevan.Math.LinearAlgebra;
using Welnevan.MathF.Extrusion;
using Welnevan.ProductConfigurator.Utils;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorTests
{
    public class RubyHelpersTests
    {
        /// <summary>
        /// The corners run counterclockwise from (from, from); Square(0, 10) is the outer contour
        /// and Square(2, 8) a hole inside it.
        /// </summary>
        private static Loop Square(double from, double to)
        {
            return new Loop(new[] { new Vect2(from, from), new Vect2(to, from), new Vect2(to, to), new Vect2(from, to) });
        }

        [Fact]
        public void AProfileWithAHoleIsWrittenAsOneArrayOfItsLoops()
        {
            var profile = new ProfileShape(Square(0, 10), new[] { Square(2, 8) });

            // With a hole, the outer array wraps the contour's loop and then the hole's loop; each
            // vertex is written as x, y and two zeros.
            Assert.Equal("[[[0,0,0,0],[10,0,0,0],[10,10,0,0],[0,10,0,0]],[[2,2,0,0],[8,2,0,0],[8,8,0,0],[2,8,0,0]]]",
                RubyHelpers.ProfileToRubyString(profile));
            // Without holes, only the contour's vertex array is written, with no extra level of
            // nesting.
            Assert.Equal("[[0,0,0,0],[10,0,0,0],[10,10,0,0],[0,10,0,0]]",
                RubyHelpers.ProfileToRubyString(new ProfileShape(Square(0, 10))));
        }

        [Fact]
        public void APolygonBecomesOneRubyArrayPerVertex()
        {
            RubyArray vertices = RubyHelpers.PolygonToRubyArray(Square(0, 10));

            Assert.Equal(4, vertices.Count);
            // Vertex 2 is the corner (10, 10); the last entry is the integer 0 while the others
            // are doubles, so the element types are compared too.
            Assert.Equal(new object[] { 10.0, 10.0, 0.0, 0 }, ((RubyArray)vertices[2]).ToArray());
        }

        [Fact]
        public void AContourAndItsHoleGivenAsOneArrayMakeAProfileThatClonesWithTheHole()
        {
            var loops = new RubyArray { RubyHelpers.PolygonToRubyArray(Square(0, 10)), RubyHelpers.PolygonToRubyArray(Square(2, 8)) };

            // The profile is cloned so that the test checks the hole survives the copy.
            var profile = new global::Welnevan.ProductConfigurator.CommonTypes.ScriptProfile(loops).clone();

            Assert.Equal(4, profile.size);
            Assert.Single((RubyArray)profile.holes);
        }
    }
}
