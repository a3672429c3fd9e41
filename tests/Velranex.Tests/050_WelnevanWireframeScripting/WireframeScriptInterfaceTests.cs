using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using Welnevan.Math.LinearAlgebra;
using Welnevan.RubyScripting;
using Welnevan.Wireframe;
using Welnevan.Wireframe.Scripting;
using Xunit;

namespace Velranex.Tests.WireframeScriptingTests
{
    public class WireframeScriptInterfaceTests
    {
        /// <summary>
        /// A script run: the context that Script.ExecuteImpl makes current (PreExec to PostExec)
        /// while the script's interfaces are made and called. No interpreter starts here (its
        /// start-up runs Ruby, which the stand-in refuses), so the run has an uninitialised one:
        /// the wireframe calls tested use neither it nor its library.
        /// </summary>
        private sealed class ScriptRun : ExecutionContext
        {
            public ScriptRun() : base(null, null, (ScriptInterpreter)FormatterServices.GetUninitializedObject(typeof(ScriptInterpreter)), false, null) { }

            public void Bracket(string name) =>
                typeof(ExecutionContext).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }

        /// <summary>
        /// A wireframe script's calls, made on the interface a run hands it, add named edges to
        /// the functionality's model at the transform the script has pushed; the closed polygon
        /// becomes a face when the operation ends.
        /// </summary>
        [Fact]
        public void AScriptsRegularPolygonBecomesNamedEdgesAndAFaceOfTheWireframe()
        {
            var model = new WireframeModel();
            var functionality = new ProxyWireframeFunctionality(model);
            var run = new ScriptRun();
            run.Bracket("PreExec");
            try
            {
                var script = new WireframeScriptInterface(functionality, null);
                script.beginop();
                script.add(500);
                script.regpoly(4, 100, "side");
                script.endop();
            }
            finally
            {
                run.Bracket("PostExec");
            }

            Assert.Equal(new[] { "side-1", "side-2", "side-3", "side-4" }, model.AllEdges.Select(e => e.CustomId.Id).OrderBy(id => id));
            Assert.All(model.Verts, v => Assert.Equal(100, (v.Coords - new Vect3(500, 0, 0)).Length, 3));
            Assert.Single(model.AllFaces);
            Assert.All(model.Elements, e => Assert.Same(functionality.WireframeGroup, e.Group));
        }

        /// <summary>A script's mul (SceneBuilderInterfaceBase) with x and y scales those axes and leaves z as it is.</summary>
        [Fact]
        public void MulWithoutZKeepsTheHeight()
        {
            var functionality = new ProxyWireframeFunctionality(new WireframeModel());
            var run = new ScriptRun();
            run.Bracket("PreExec");
            try
            {
                new WireframeScriptInterface(functionality, null).mul(2, 3);
            }
            finally
            {
                run.Bracket("PostExec");
            }

            var t = functionality.WireframeBuilder.CurrentTransform;
            Assert.Equal(new Vect3(200, 300, 100), Matrix4x4.HomogeneTransform(new Vect3(100, 100, 100), ref t));
        }
    }
}
