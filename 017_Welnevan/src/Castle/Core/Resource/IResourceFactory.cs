namespace Castle.Core.Resource
{
	/// <summary>
	/// Abstract factory to create Resources
	/// </summary>
	public interface IResourceFactory
	{
		/// <summary>
		/// Reports whether this factory handles the uri; check it before calling either Create
		/// overload.
		/// </summary>
		bool Accept(CustomUri uri);
		
		IResource Create(CustomUri uri);
		
		IResource Create(CustomUri uri, string basePath);
	}
}
