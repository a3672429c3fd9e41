/*
 * Holds a named group of library elements together with its type, category, resources, style and
 * frame series. The internal constructors turn a type string into LibraryType and fall back to
 * style "1". The public constructor instead keys the library by an enum category name. Elements
 * live in one list: AddElement guards it against display-name duplicates, while AddElements and
 * RemoveElement act on it directly.
 */
using Welnevan.UIControls;
using System.Collections.Generic;
using System.Linq;
using System;

namespace Welnevan.LibraryManager
{
	public class Library
	{
		#region Fields
		private string mId = "";
		private bool mIsCustom;
		private string mDisplayName;
		/// <summary>
		/// This default style applies when the internal constructors receive a null or empty style
		/// ID.
		/// </summary>
		private string mStyleID = "1";
		private List<ILibraryElement> mElements = new List<ILibraryElement>();
		private LibraryCategory mCategory;
		private LibraryType mType;
		private string mResources;
		private string mFrameSeries;
		private Enum mCategoryName;
		#endregion Fields

		#region Properties

		internal bool IsCustom
		{
			get { return mIsCustom; }
			set { mIsCustom = value; }
		}

		public string DisplayName
		{
			get { return this.mDisplayName; }
		}

		internal LibraryCategory Category
		{
			get { return this.mCategory; }
		}

		internal LibraryType Type
		{
			get { return this.mType; }
		}

		internal string Resources
		{
			get { return this.mResources; }
		}

		internal string FrameSeries
		{
			get { return this.mFrameSeries; }
		}

		internal string StyleID
		{
			get { return this.mStyleID; }
			set { this.mStyleID = value; }
		}
		#endregion Properties

		public IEnumerable<ILibraryElement> Elements
		{
			// Returns the backing list itself, not a copy.
			get { return this.mElements; }
		}

		public int ElementCount
		{
			get { return this.mElements.Count; }
		}

		internal Enum CategoryName
		{
			get { return mCategoryName; }
		}

		public string ID
		{
			get { return mId; }
		}

		internal enum LibraryType
		{
			Template,
			Object,
			Property
		}

		#region Constructor

		internal Library(string pId, string pDisplayName, string pType, string pResources, LibraryCategory pCategory, string pStyleID)
		{
			this.mDisplayName = pDisplayName;
			this.mResources = pResources;
			this.mId = pId;

			// The type string is matched case-insensitively, so "Object" gives LibraryType.Object;
			// any other string leaves mType at its default, Template. pType must not be null,
			// because ToLower is called on it.
			switch (pType.ToLower())
			{
				case "template":
					this.mType = LibraryType.Template;
					break;

				case "object":
					this.mType = LibraryType.Object;
					break;
				case "property":
					this.mType = LibraryType.Property;
					break;
				default:
					pType = null;
					break;

			}

			this.mCategory = pCategory;
			if (!string.IsNullOrEmpty(pStyleID))
				this.mStyleID = pStyleID;
		}

		internal Library(string pId, string pDisplayName, string pType, string pResources,
			LibraryCategory pCategory, string pStyleID, string pFrameSeries)
			: this(pId, pDisplayName, pType, pResources, pCategory, pStyleID)
		{
			this.mFrameSeries = pFrameSeries;
		}

		/// <summary>
		/// Leaves ID empty and Type at Template, and stores the style ID as given, even when it is
		/// null or empty.
		/// </summary>
		public Library(Enum pName, string pDisplayName, string pStyleID)
		{
			mCategoryName = pName;
			mDisplayName = pDisplayName;
			mStyleID = pStyleID;
		}
		#endregion Constructor

		#region Methods
		public void AddElement(ILibraryElement pElement)
		{
			// Skips the element when one with the same display name already exists, compared
			// ignoring case under the invariant culture; for example, "Door" blocks "DOOR".
			if (!this.mElements.Exists(element => string.Equals(element.DisplayName, pElement.DisplayName, StringComparison.InvariantCultureIgnoreCase)))
			{
				this.mElements.Add(pElement);
			}
		}

		public void AddElements(IEnumerable<ILibraryElement> collection)
		{
			// Adds every element without the display-name check that AddElement performs, so
			// duplicates can enter the list here.
			this.mElements.AddRange(collection);
		}

		public void RemoveElement(ILibraryElement pLibraryElement)
		{
			// Matching uses the element's Equals, so for LibraryElement another instance with
			// equal ID, display name and icon matches. Only the first match is removed.
			if (this.mElements.Contains(pLibraryElement))
			{
				this.mElements.Remove(pLibraryElement);
			}
		}

		public override string ToString()
		{
			return this.mDisplayName.ToString();
		}
		#endregion Methods
	}
}
