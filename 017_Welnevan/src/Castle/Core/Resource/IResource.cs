namespace Castle.Core.Resource
{
	using System;
	using System.IO;
	using System.Text;
	
	/// <summary>
	/// Used by Resources out there in various filesystems to supply a 
	/// common interface to outputs.
	/// </summary>
	/// <remarks>
	/// Used by Resources out there in various filesystems to supply a 
	/// common interface to outputs.
	/// </remarks>
	public interface IResource : IDisposable
	{
		string FileBasePath { get; }
		
		TextReader GetStreamReader();
		
		/// <summary>
		/// Same as the parameterless overload, but decodes the text with the given encoding.
		/// </summary>
		TextReader GetStreamReader(Encoding encoding);
		
		IResource CreateRelative(string relativePath);
	}
		
	/// <summary>
	/// Factory delegate that takes no inputs and yields a Stream.
	/// </summary>
	public delegate Stream StreamFactory();
}
