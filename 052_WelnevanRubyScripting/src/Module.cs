/*
 * Base for named modules; subclasses implement Register, which is given a ScriptInterpreter.
 */
namespace Welnevan.RubyScripting {
  public abstract class Module {

    public string Name { get; private set; }

    public Module(string name) {
      Name = name;
    }

    protected internal abstract void Register(ScriptInterpreter scriptInterpreter);
  }
}
