/*
 * Names a directory that holds library documents and resolves paths relative to it; the root named
 * MainRoot counts as the main root.
 */
using System;
using System.IO;
using Welnevan.Utils;

namespace Welnevan.ProductModeling.LegacyCMF
{
	public class LibraryRoot : IEquatable<LibraryRoot>
	{
		public const string MainRootName = "MainRoot";

		public DirectoryInfo Directory { get; private set; }

		public string Name { get; private set; }

		public bool IsMainRoot
		{
			get { return Name == MainRootName; }
		}

		public string Path
		{
			get { return Directory.FullName; }
		}

		public LibraryRoot(string path, string name) :
			this(new DirectoryInfo(path), name)
		{
		}

		public LibraryRoot(DirectoryInfo directory, string name)
		{
			Directory = directory;
			Name = name;
		}

		public FileInfo GetSubfile(string relativePath)
		{
			return new FileInfo(GetFullPath(relativePath));
		}

		public string GetFullPath(string relativePath)
		{
			// Path.Combine returns relativePath unchanged when it is already rooted.
			return System.IO.Path.Combine(Directory.FullName, relativePath);
		}

		public bool Contains(FileInfo fi)
		{
			return Directory.IsInDirectory(fi);
		}

		public bool Contains(DirectoryInfo dir)
		{
			return Directory.IsSameDirectoryOrSubdirectory(dir);
		}

		public static LibraryRoot CreateMainRoot(string path)
		{
			return new LibraryRoot(path, MainRootName);
		}

		public override bool Equals(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			var other = (LibraryRoot)obj;
			return Equals(other);
		}

		public override int GetHashCode()
		{
			// The hash uses only the type and the full path, which keeps it consistent with
			// Equals.
			return HashCodeUtil.Hash(GetType(), Directory.FullName.GetHashCode());
		}

		/// <summary>
		/// Roots are equal when their full directory paths match exactly as strings, so the
		/// comparison is case-sensitive; the name is not compared, so a main root and a named root
		/// on one folder are equal.
		/// </summary>
		public bool Equals(LibraryRoot other)
		{
			return other != null && Directory.FullName == other.Directory.FullName;
		}

		public DocumentView<T> EditNewDocument<T>(IDocumentDefinition definition)
		{
			return (DocumentView<T>) (object) DocumentView.CreateNew(this, definition);
		}
	}
}
