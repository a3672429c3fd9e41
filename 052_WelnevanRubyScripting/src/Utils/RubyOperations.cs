using System.Collections.Generic;
using System.Linq;
using System.Text;
using IronRuby.Runtime;

namespace Welnevan.RubyScripting.Utils
{
    public class RubyOperations
    {
        private ScriptInterpreter _scriptInterpreter;

        private Dictionary<string, IRubyObjectFactory> _factories = new Dictionary<string, IRubyObjectFactory>();

        public RubyOperations(ScriptInterpreter scriptInterpreter)
        {
            _scriptInterpreter = scriptInterpreter;
        }
        /// <summary>
        /// Returns an instance of the given class. All ctr arguments are given to the ruby ctr.
        /// If an InitFactories call was made earlier which included the given class, the instance is created via the DLR framework.
        /// Otherwise, a slower call through the script interpreter is made.
        /// </summary>
        public object CreateInstance(string rubyClass, params object[] ctrArgs)
        {
            IRubyObjectFactory factory;
            // Factories exist only for classes registered through InitFactory or InitFactories;
            // any other name takes the interpreter path.
            if (_factories.TryGetValue(rubyClass, out factory))
            {
                return factory.Create(ctrArgs);
            }
            else
            {
                return _scriptInterpreter.CreateInstanceWithAFuckingSlowIronrubyCall(rubyClass, ctrArgs);
            }
        }
        /// <summary>
        /// Creates a factory for a new ruby class. This is a DLR operation for maximal performance.
        /// </summary>
        public void InitFactory(string rubyClass, int maximalCtrParameterCount = 9)
        {
            InitFactories(new string[] { rubyClass }, maximalCtrParameterCount);
        }

        /// <summary>
        /// Creates a factory for a ruby class whose instances are made by invoking its constructor.
        /// </summary>
        public void InitFactory(string rubyClass, CallSiteKind callSiteKind)
        {
            InitFactory(rubyClass);
        }

        /// <summary>
        /// Creates factories for new ruby classes. This is a DLR operation for maximal performance.
        /// The factories can be used with 'CreateInstance'.
        /// 
        /// Must be called before any CreateInstance call. Only ctor calls are generated for the given amount.
        /// </summary>
        public void InitFactories(IEnumerable<string> rubyClassNames, int maximalCtrParameterCount = 9)
        {
            var sb = new StringBuilder();
            // ToArray forces every factory to be built once, so both loops below work on the same
            // instances.
            var factories = rubyClassNames.Select(cn => CreateFactoryForClass(cn, maximalCtrParameterCount)).ToArray();
            foreach (var factory in factories)
            {
                // Registering again under the same class name replaces the earlier factory.
                _factories[factory.RubyClassName] = factory;
                // All definitions go into one script so the interpreter executes them in a single
                // call.
                factory.AppendRubyDefinitions(sb);
            }
            // Definitions must be executed before Initialize, which runs against the interpreter
            // after they are defined.
            _scriptInterpreter.Execute(sb.ToString(), false);
            foreach (var factory in factories)
                factory.Initialize(_scriptInterpreter);
        }

        /// <summary>
        /// Call a member of the given object with parameters.
        /// </summary>
        public object InvokeMember(object obj, string memberName, params object[] parameters)
        {
            return _scriptInterpreter.Engine.Operations.InvokeMember(obj, memberName, parameters);
        }

        private static IRubyObjectFactory CreateFactoryForClass(string rubyClassName, int maximalCtrParameterCount)
        {
            return new DLRRubyFactory(rubyClassName, maximalCtrParameterCount);
        }
    }
}
