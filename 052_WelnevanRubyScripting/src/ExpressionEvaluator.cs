using System.Collections.Generic;
using Welnevan.RubyScripting.ParameterManagement;
using System.Linq;
using Welnevan.RubyScripting.Typing;

namespace Welnevan.RubyScripting
{
	/// <summary>
	/// Caches one compiled script per code string and parameter signature; the lock guards only the cache, execution runs
	/// outside it.
	/// </summary>
	public class ExpressionEvaluator {
		private ScriptInterpreter _scriptInterpreter;
		private Dictionary<string, ParametricScript> _cache = new Dictionary<string, ParametricScript>();
		private object monitor = new object();
		
		public ExpressionEvaluator(ScriptInterpreter scriptInterpreter) {
			_scriptInterpreter = scriptInterpreter;
		}
		
		/// <summary>
		/// Each type comes from the runtime value, e.g. an int value yields an integer-typed
		/// parameter defaulting to that type's default.
		/// </summary>
		private ParameterDefinitionCollection CreateParameterDefinitions(Dictionary<string, object> parameters) {
			return new ParameterDefinitionCollection(parameters.Select<KeyValuePair<string, object>, ParameterDefinition>(kv => {
				TypeDescriptor type = BuiltinTypes.PrimitiveTypeOf(kv.Value);
				return new ParameterDefinition(kv.Key, type, 0, type.DefaultValue.ToString(), type.DefaultValue.ToString(), "", _scriptInterpreter);
			}));
		}
		
		private string CacheKey(string code, Dictionary<string, object> parameters) {
			return string.Join("\u0001", parameters.Select(kv => kv.Key + "\u0002" + (kv.Value == null ? "" : BuiltinTypes.PrimitiveTypeOf(kv.Value).DisplayName)).ToArray()) + "\u0003" + code;
		}
		
		public object Evaluate(string code, Dictionary<string, object> parameterValues) {
			ParametricScript expr;
			string key = CacheKey(code, parameterValues);
			lock (monitor) {
				// Key is the code plus the parameter names and the types their definitions take, so
				// differently typed or named values get their own definitions.
				if (!_cache.TryGetValue(key, out expr)) {
					StaticCodeProvider codeProvider = new StaticCodeProvider(code, CreateParameterDefinitions(parameterValues));
					expr = new ParametricScript(string.Empty, _scriptInterpreter, codeProvider);
					_cache[key] = expr;
				}
			}
			return expr.Execute(parameterValues, new object[][]{});
		}
		
		public object Evaluate(string code) {
			return Evaluate(code, new Dictionary<string, object>());
		}
	}
}
