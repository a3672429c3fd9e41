/*
 * Pairs a category ID with an optional icon; the one-argument constructor leaves Icon null, and
 * neither value changes afterwards.
 */
namespace Welnevan.LibraryManager
{
	internal class LibraryCategory
	{
		private string mId;
		private string mIcon;
		public string ID
		{
			get
			{
				return this.mId;
			}
		}

		public string Icon
		{
			get
			{
				return this.mIcon;
			}
		}

		internal LibraryCategory(string pId)
		{
			this.mId = pId;
		}
		internal LibraryCategory(string pId, string pIcon)
		{
			this.mId = pId;
			this.mIcon = pIcon;
		}
	}
}
