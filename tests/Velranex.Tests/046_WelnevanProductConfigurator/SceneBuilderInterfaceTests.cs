using System.Reflection;
using System.Runtime.Serialization;
using Welnevan.Math.LinearAlgebra;
using Welnevan.RubyScripting;
using Welnevan.Wireframe;
using Welnevan.Wireframe.Scripting;
using Xunit;

namespace Velranex.Tests.ProductConfiguratorTests
{
    public class SceneBuilderInterfaceTests
    {
        /// <summary>The context a script run makes current while its interfaces are made and called.</summary>
        private sealed class ScriptRun : ExecutionContext
        {
            public ScriptRun() : base(null, null, (ScriptInterpreter)FormatterServices.GetUninitializedObject(typeof(ScriptInterpreter)), false, null) { }

            public void Bracket(string name) =>
                typeof(ExecutionContext).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
        }

        /// <summary>A script's mul with x and y scales those axes and leaves z as it is.</summary>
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
