using System;
using System.Text;

namespace Welnevan.RubyScripting.Utils
{
    /// <summary>
    /// Creates instances of one Ruby class through the DLR's instance creation on the class
    /// object, which is looked up once when the factory is initialized.
    /// </summary>
    internal class DLRRubyFactory : IRubyObjectFactory
    {
        private readonly int _maximalCtrParameterCount;
        private ScriptInterpreter _interpreter;
        private object _rubyClass;

        public DLRRubyFactory(string rubyClassName, int maximalCtrParameterCount)
        {
            RubyClassName = rubyClassName;
            _maximalCtrParameterCount = maximalCtrParameterCount;
        }

        public string RubyClassName { get; private set; }

        /// <summary>
        /// A reference to the class, so a class that is not defined is reported when the
        /// definitions run.
        /// </summary>
        public void AppendRubyDefinitions(StringBuilder bld)
        {
            bld.Append(RubyClassName);
            bld.Append('\n');
        }

        public void Initialize(ScriptInterpreter interpreter)
        {
            _interpreter = interpreter;
            _rubyClass = interpreter.Execute(RubyClassName);
        }

        public object Create(params object[] ctrArgs)
        {
            if (ctrArgs.Length > _maximalCtrParameterCount)
                throw new ArgumentException(string.Format("{0}: at most {1} constructor arguments are supported!", RubyClassName, _maximalCtrParameterCount));
            return _interpreter.Engine.Operations.CreateInstance(_rubyClass, ctrArgs);
        }
    }
}
