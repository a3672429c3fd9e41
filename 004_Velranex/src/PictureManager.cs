using System.IO;

/// <summary>The pictures of the permanent data: where the kernel keeps them and their cache.</summary>
public class PictureManager
{
	private static PictureManager s_Instance;

	private PictureManager()
	{
	}

	public static PictureManager Instance => s_Instance ?? (s_Instance = new PictureManager());

	/// <summary>The folder of the picture cache of the open permanent data.</summary>
	public string CacheFolder { get; private set; }

	/// <summary>Takes the picture settings of the open permanent data and makes the cache folder.</summary>
	public void ApplyConfiguration()
	{
		string folder = global::Module1.PictureManager_CacheFolder();
		CacheFolder = folder;
		if (!string.IsNullOrEmpty(folder))
		{
			Directory.CreateDirectory(folder);
		}
	}
}
