/*
 * Registers itself by running one Ruby require statement for each given library name, in the order
 * the names were given.
 */
namespace Welnevan.RubyScripting
{
	public class LibraryModule : Module
	{
		private string[] _requires;
		
		public LibraryModule(string name, params string[] requires) : base(name)
		{
			_requires = requires;
		}
		
		protected internal override void Register(ScriptInterpreter scriptInterpreter) {
			foreach (string require in _requires) {
				scriptInterpreter.Execute(string.Format("require '{0}'", require), false);
			}
		}
	}
}
