namespace WindLoad
{
	/// <summary>
	/// Summary description for TranslationData.
	/// </summary>
	public class TranslationData
	{
		public TranslationData()
		{
		}

		public int TransID;
		public string TransGroup;
		public string Name;

		/// <summary>
		/// Cleared state means an id of -1 and both strings empty rather than null.
		/// </summary>
		public void Clear()
		{
			TransID = -1;
			TransGroup = "";
			Name = "";
		}
	}
}
