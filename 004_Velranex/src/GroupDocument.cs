using System.Collections.Generic;

/// <summary>
/// A document (photo) shown with the objects of a group: where it comes from, its name and its
/// caption in each language.
/// </summary>
public class GroupDocument
{
	public static List<GroupDocument> GroupDocuments { get; } = new List<GroupDocument>();

	public static int NumberOfDocumentsPerObjectToDisplay { get; set; }

	public string OriginalFilename { get; set; }

	public string PhotosOriginalFilename { get; set; }

	public object PhotoName { get; set; }

	/// <summary>Caption per locale key, for example "en_US".</summary>
	public Dictionary<string, string> PhotoTextTranslations { get; set; }

	public List<int> NamesTextures { get; } = new List<int>();
}
