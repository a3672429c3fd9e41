/*
 * Naming scope with a parent scope that returns a name for a suggested name and creates
 * sub-scopes.
 */
namespace Castle.DynamicProxy.Generators
{
	public interface INamingScope
 	{
 		INamingScope ParentScope { get; }
 		string GetUniqueName(string suggestedName);
 		INamingScope SafeSubScope();
 	}
}
