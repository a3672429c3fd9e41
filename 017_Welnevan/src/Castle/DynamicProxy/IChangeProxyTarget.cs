namespace Castle.DynamicProxy
{
	/// <summary>
	/// This interface supports the <see cref="ProxyGenerator" /> infrastructure
	/// and is not intended to be used directly from your code.
	/// Indicates a proxy capable of changing the targets it invokes.
	/// </summary>
	public interface IChangeProxyTarget
	{
		/// <summary>
		/// Changes the proxy target.
		/// </summary>
		/// <param name="target">The new proxy target.</param>
		void ChangeProxyTarget(object target);
		/// <summary>
		/// Unlike ChangeProxyTarget, this swaps the target only for the current invocation, not for
		/// the proxy.
		/// </summary>
		void ChangeInvocationTarget(object target);
	}
}
