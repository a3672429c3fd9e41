using Welnevan.Serialization.Attributes;
using Kernel.dotnet;

namespace Kernel.dotnet.Framework
{
	public class TypeReferencePtr : ClippableNode
	{
		[Skip]
		private string name;

		[Skip]
		private string description;

		[Skip]
		private string idCode;

		[Skip]
		private int subType;

		[Skip]
		private M_Error errors;

		[Skip]
		private bool isEditable;

		public string Name => name;

		public string Description => description;

		public string IDcode => idCode;

		public int SubType => subType;

		public M_Error Errors => errors;

		public bool Editable => isEditable;

		/// <summary>
		/// The name held by the native type reference itself; setting it renames the type.
		/// </summary>
		public unsafe string PtrName
		{
			get { return new string(Module1.FrameworkTypeReference_Name(pointer)); }
			set
			{
				Module1.FrameworkTypeReference_SetName(pointer, value);
				name = value;
			}
		}

		public unsafe TypeReferencePtr(H_FrameworkTypeReference* ptr)
		{
			pointer = ptr;
			errors = new M_Error();
		}

		/// <summary>
		/// Rereads the name, texts, sub type and editability from the native type reference.
		/// </summary>
		protected virtual unsafe void UpdateData()
		{
			name = new string(Module1.FrameworkTypeReference_Name(pointer));
			description = new string(Module1.FrameworkTypeReference_Description(pointer));
			idCode = new string(Module1.FrameworkTypeReference_IdCode(pointer));
			subType = Module1.FrameworkTypeReference_SubType(pointer);
			isEditable = Module1.FrameworkTypeReference_IsEditable(pointer);
		}

		/// <summary>
		/// The native type reference belongs to its framework; the wrapper only lets go of it.
		/// </summary>
		public virtual unsafe void Release()
		{
			pointer = null;
		}

		public unsafe bool IsUsed
		{
			get
			{
				return Module1.fki(pointer);
			}
			set
			{
				Module1.fkj(pointer, value);
			}
		}
	}
}
