/*
 * A path is an ordered array of IProjectElementIndex values, each selecting one child of the
 * element reached so far. FromRootTo and Between build paths by walking IndexingParent upward and
 * reversing the collected indices. In dual mode they wrap compositor indices in
 * DualCompositorIndex and mark the path dual. Equality and StartsWith compare the indices
 * pairwise, and FindDescendantImpl resolves the path from a start element, asking the lookup
 * context for a special child before each index's own FindChild. Append, SubPath and Join return
 * new paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Welnevan.ProductModeling;
using Welnevan.Serialization.Attributes;
using Welnevan.Utils;

namespace Welnevan.AppFwExt.ProjectFramework
{
	/// <summary>
	///   Absolute path of a ProjectElement with regards to its parent:
	///   1/2/3/4 describes a path from the ProjectElement's indexing parent with <see cref="PositionalIndex">positional index</see> 1
	///   to the ProjectElement's first child with positional index 2, and so forth until reaching
	///   the ProjectElement.
	/// </summary>
	[Serializable]
	public sealed class ProjectElementPath : IEquatable<ProjectElementPath>, IEnumerable<IProjectElementIndex>, IDuplicatable
	{
		[Child("Indices")]
		private IProjectElementIndex[] _indices;

		public int Length => _indices.Length;

		public bool IsEmpty => _indices.Length == 0;

		/// <summary>
		/// Set only by FromRootTo and Between; paths from Append, SubPath, Join and Duplicate are
		/// never dual.
		/// </summary>
		public bool IsDual { get; private set; }

		#region Constructor

		/// <summary>
		///   This is a parameterless constructor that demands initialization of parametrized properties
		///   (due to object initializer)
		///
		///   This must be available otherwise the YAML deserializer breaks
		/// </summary>
		public ProjectElementPath() : this(new IProjectElementIndex[0])
		{
		}

		public ProjectElementPath(params IProjectElementIndex[] indices)
		{
			// The array is stored without copying, so a caller that keeps and changes it changes
			// this path.
			_indices = indices;
		}

		public ProjectElementPath(IEnumerable<IProjectElementIndex> indices) : this(indices.ToArray())
		{
		}

		#endregion

		#region SubPath

		private static readonly IProjectElementIndex[] EmptyIndexArray = new IProjectElementIndex[0];
		public static ProjectElementPath Empty { get; } = new ProjectElementPath(EmptyIndexArray);

		public ProjectElementPath SubPath(int startIndex, int length)
		{
			// Only the end bound is checked. Example: on a path of length 4, SubPath(1, 3) copies
			// indices 1 to 3, while SubPath(2, 3) throws.
			if (startIndex + length > Length)
			{
				throw new InvalidOperationException("ProjectElementPath.SubPath(): startIndex + length > Count");
			}

			var indices = new IProjectElementIndex[length];

			Array.Copy(_indices, startIndex, indices, 0, length);

			return new ProjectElementPath(indices);
		}

		public bool StartsWith(ProjectElementPath other)
		{
			// A longer prefix can never match; an empty other matches any path.
			if (other.Length > Length)
			{
				return false;
			}

			var otherElements = other._indices;

			for (var i = 0; i < otherElements.Length; i++)
			{
				if (!_indices[i].Equals(otherElements[i]))
				{
					return false;
				}
			}

			return true;
		}

		#endregion

		#region Operator +
		public static ProjectElementPath Join(ProjectElementPath a, ProjectElementPath b)
		{
			// Example: a = 1/2 and b = 3 give 1/2/3; IsDual of the inputs is not carried over.
			var sum = new IProjectElementIndex[a.Length + b.Length];

			for (var i = 0; i < a.Length; i++)
			{
				sum[i] = a[i];
			}

			for (var i = 0; i < b.Length; i++)
			{
				sum[i + a.Length] = b[i];
			}

			return new ProjectElementPath(sum);
		}

		public static ProjectElementPath operator +(ProjectElementPath a, ProjectElementPath b)
		{
			return Join(a, b);
		}

		#endregion

		#region Factory
		public static ProjectElementPath FromRootTo(IProjectElement element, bool dual = false)
		{
			var indices = new List<IProjectElementIndex>();

			// An element without an indexing parent is the root itself and gets the empty path.
			if (element.IndexingParent == null)
			{
				return Empty;
			}

			while (element != null)
			{
				var index = element.Index;
				if (index == null)
				{
					throw new InvalidOperationException($"ProjectElement.Index is not initalized for a {element.GetType()} instance!");
				}

				// A compositor index is replaced by a DualCompositorIndex bound to this element,
				// which keeps the element's current index and passes the element as indexOwner
				// when resolving.
				if (dual && index.DualIndexingMode == DualIndexingMode.Compositor)
				{
					index = new DualCompositorIndex(element);
				}

				indices.Add(index);
				element = element.IndexingParent;
			}

			// Example: for root R > A > B the loop collects B, A, R; dropping R and reversing
			// gives A/B.
			indices.RemoveAt(indices.Count - 1);//remove Root from path
			indices.Reverse();

			return new ProjectElementPath(indices)
			{
				IsDual = dual
			};
		}

		public static ProjectElementPath Between(IProjectElement from, IProjectElement to, bool dual = false, bool includeFromIndex = false)
		{
			if (from == null)
			{
				throw new ArgumentNullException(nameof(from));
			}

			// Checked before any comparison with from, so a root to gives the empty path whatever
			// from is.
			if (to.IndexingParent == null)
			{
				return Empty;
			}

			var indices = new List<IProjectElementIndex>();

			// Reference comparison. The loop stops on reaching from, so from's own index is added
			// only when includeFromIndex is set.
			while (to != from)
			{
				var index = to.Index;
				if (index == null)
				{
					throw new InvalidOperationException($"ProjectElement.Index is not initalized for a {to.GetType()} instance!");
				}

				if (dual && index.DualIndexingMode == DualIndexingMode.Compositor)
				{
					index = new DualCompositorIndex(to);
				}


				indices.Add(index);
				to = to.IndexingParent;

				// Reaching the root without meeting from means from is not an indexing ancestor of
				// to.
				if (to == null)
				{
					throw new ArgumentException("The specified project elements cannot be reached from each other via IndexingParent", nameof(from));
				}
			}

			if (includeFromIndex)
			{
				// from.Index is added as is, never wrapped for dual mode. Example: A > B > C,
				// Between(A, C, includeFromIndex: true) collects C, B, then A, and reversing gives
				// A/B/C.
				indices.Add(from.Index);
			}

			indices.Reverse();

			return new ProjectElementPath(indices)
			{
				IsDual = dual
			};
		}

		#endregion

		#region Manipulation

		public void Verify()
		{
			if (_indices == null)
			{
				throw new InvalidOperationException("Invalid ProjectElementPath!");
			}
		}

		public ProjectElementPath Append(IProjectElementIndex index)
		{
			Verify();

			// Writes into a new array one longer, leaving this path unchanged.
			var indicesClone = new IProjectElementIndex[_indices.Length + 1];
			_indices.CopyTo(indicesClone, 0);
			indicesClone[indicesClone.Length - 1] = index;
			return new ProjectElementPath(indicesClone);
		}

		#endregion

		#region IProjectElementPath Members

		public IProjectElementIndex this[int idx] => _indices[idx];

		public bool Equals(ProjectElementPath other)
		{
			Verify();
			other.Verify();

			var otherElements = other._indices;

			// IsDual plays no part in equality; only the count and each index's Equals are
			// compared.
			if (_indices.Length != otherElements.Length)
			{
				return false;
			}

			for (var i = 0; i < _indices.Length; i++)
			{
				if (!_indices[i].Equals(otherElements[i]))
				{
					return false;
				}
			}

			return true;
		}
		public IEnumerator<IProjectElementIndex> GetEnumerator() => ((IEnumerable<IProjectElementIndex>)_indices).GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => _indices.GetEnumerator();

		#endregion

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj))
			{
				return false;
			}

			return obj is ProjectElementPath && Equals((ProjectElementPath)obj);
		}

		public override int GetHashCode()
		{
			Verify();

			var builder = new HashCodeBuilder(_indices.Length);
			builder.AppendLast2(_indices);
			return builder.Result;
		}

		public object Duplicate(DuplicationContext ctx)
		{
			// Dual paths are refused. Otherwise the index array goes through the context's
			// Duplicate, and the result is a non-dual path.
			if (IsDual)
			{
				throw new NotImplementedException("Can't duplicate a dual path yet!");
			}

			return new ProjectElementPath
			{
				_indices = ctx.Duplicate(_indices)
			};
		}

		public static bool operator ==(ProjectElementPath left, ProjectElementPath right)
		{
			// Two null paths are equal; a null path and a non-null path are not.
			if (ReferenceEquals(left, null))
			{
				return ReferenceEquals(right, null);
			}

			if (ReferenceEquals(right, null))
			{
				return false;
			}

			return left.Equals(right);
		}

		public static bool operator !=(ProjectElementPath left, ProjectElementPath right)
		{
			if (ReferenceEquals(left, null))
			{
				return !ReferenceEquals(right, null);
			}

			if (ReferenceEquals(right, null))
			{
				return true;
			}

			return !left.Equals(right);
		}

		public override string ToString()
		{
			if (_indices.Length == 0)
			{
				// The empty path prints as "0"; otherwise the indices are joined with '/', for
				// example "1/2/3".
				return "0";
			}

			var sb = new StringBuilder();

			sb.Append(_indices[0]);

			for (var i = 1; i < _indices.Length; i++)
			{
				sb.Append('/');
				sb.Append(_indices[i]);
			}

			return sb.ToString();
		}

		/// <summary>
		///   Resolves this path starting from <paramref name="projectElement"/>
		/// </summary>
		/// <param name="projectElement">the root of the path.</param>
		/// <param name="ctx">
		///   the context to use for the path-root/leaf traversal
		///   <remarks>this is just the default (global) context.
		///   it can be customized in the implementation, otherwise you can use the 'ctx' as used originally</remarks>
		/// </param>
		/// <returns>the project element identfied by this path, provided it has its indices assigned</returns>
		internal ICoreProjectElement FindDescendantImpl(ICoreProjectElement projectElement, IProjectElementLookupContext ctx)
		{
			// An empty path resolves to the start element itself.
			if (IsEmpty)
			{
				return projectElement;
			}
			int length = Length;
			ICoreProjectElement parent = projectElement;
			ICoreProjectElement child = null;

			// parent advances to child after each step, and the loop stops once a step yields
			// null, so any unresolvable index makes the lookup return null. Example: for path 1/2
			// from R, step 0 gives X, step 1 gives Y, and Y is returned.
			for (var i = 0; i < length && parent != null; parent = child, i++)
			{
				var pindex = _indices[i];

				// If a project element overrides the global context to provide
				// special relations between parent & child,
				// this is the game changer

				var specialChild = ctx.FindSpecialChild(parent, pindex);
				// The context's special child takes priority; the index's own FindChild runs only
				// when the context returns null, and it gets no indexOwner.
				child = specialChild ?? pindex.FindChild(parent, ctx);
			}

			return parent;
		}
	}
}
